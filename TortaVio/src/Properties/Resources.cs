// Recursos do programa: a data da compilação e as imagens dos botões. Cada imagem é um
// quadro em branco que ocupa o lugar da arte original.
namespace TortaVio.Properties
{
    /// <summary>
    /// BuildDate reads the file's timestamp from disk each time it is accessed, and the "/" in its
    /// pattern is replaced by the current culture's date separator, so a culture that uses dots
    /// shows dots there.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Data e hora da compilação (a do arquivo do programa), como "dd/MM/yyyy, HH:mm".
        /// </summary>
        internal static string BuildDate =>
            System.IO.File.GetLastWriteTime(typeof(Resources).Assembly.Location).ToString("dd/MM/yyyy, HH:mm");

        /// <summary>
        /// Each call allocates a new 16 by 16 bitmap, and nothing here disposes it, so each caller
        /// owns the object it receives.
        /// </summary>
        private static Bitmap EmBranco() => new Bitmap(16, 16);

        /// <summary>
        /// Every property below calls EmBranco on each read, so two reads of the same property give
        /// different objects that are not equal by reference.
        /// </summary>
        internal static Bitmap Alterar => EmBranco();
        internal static Bitmap AlterarV => EmBranco();
        internal static Bitmap AtualizarConfirmar => EmBranco();
        internal static Bitmap Avancar => EmBranco();
        internal static Bitmap Bloqueado => EmBranco();
        internal static Bitmap BolaAzul => EmBranco();
        internal static Bitmap Desbloquear => EmBranco();
        internal static Bitmap Excel => EmBranco();
        internal static Bitmap Excluir => EmBranco();
        internal static Bitmap financeiro1 => EmBranco();
        internal static Bitmap Funcoes => EmBranco();
        internal static Bitmap Gravar => EmBranco();
        internal static Bitmap icons8_galeria_de_imagens_96 => EmBranco();
        internal static Bitmap Ideia => EmBranco();
        internal static Bitmap Imagem => EmBranco();
        internal static Bitmap Importar => EmBranco();
        internal static Bitmap Importar2 => EmBranco();
        internal static Bitmap Imprimir => EmBranco();
        /// <summary>
        /// Inside this class, Memoria names this bitmap property and not the Memoria type that the
        /// quote form uses for saved defaults.
        /// </summary>
        internal static Bitmap Memoria => EmBranco();
        internal static Bitmap Pasta => EmBranco();
        internal static Bitmap Pesquisar => EmBranco();
        internal static Bitmap QuadradoAmarelo => EmBranco();
        internal static Bitmap QuadradoBranco => EmBranco();
        internal static Bitmap QuadradoLaranja => EmBranco();
        internal static Bitmap QuadradoVerde => EmBranco();
        internal static Bitmap QuadradoVermelho => EmBranco();
        internal static Bitmap Sair => EmBranco();
        internal static Bitmap Seguro => EmBranco();
        internal static Bitmap Somatorio => EmBranco();
        internal static Bitmap Start => EmBranco();
        internal static Bitmap Voltar => EmBranco();
    }
}
