/*
 * Models one Wave product photo and builds it from a catalogue product image, copying its content
 * and flagging it active.
 */
namespace Modelo.Canais.Wave.Produto
{
    public class WaveProdutoFoto
    {
        public string Foto { get; set; } = string.Empty;
        public bool Ativa { get; set; } = true;

        public WaveProdutoFoto()
        {
        }

        /// <summary>
        /// A null produtoImagem throws when Imagem is read.
        /// </summary>
        public static WaveProdutoFoto Converte(Modelo.Cadastro.ProdutoImagem produtoImagem)
        {
            WaveProdutoFoto wpf = new WaveProdutoFoto();

            wpf.Ativa = true;
            // Every photo is sent as active. Imagem must be non-null.
            wpf.Foto = produtoImagem.Imagem.Conteudo;

            return wpf;
        }
    }
}
