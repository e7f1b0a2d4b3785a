using System;

namespace Modelo.Configuracao
{
    /// <summary>
    /// Picture stored in Imagens: Conteudo is the image file as Base64 text. Ordem is the position
    /// of the image in the gallery list it was read into.
    /// </summary>
    public class Imagem
    {
        /// <summary>
        /// Origins the table accepts: "LOGO" marks a branch or report logo.
        /// </summary>
        public static string[] OrigensValidas = { "LOGO" };

        public int Id { get; set; }
        public string Origem { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Descricao { get; set; } = "";
        public string Conteudo { get; set; } = "";
        public int Ordem { get; set; }

        public Imagem()
        {
        }

        /// <summary>
        /// Image to be read by its id; a blank or non-numeric id gives 0.
        /// </summary>
        public Imagem(object id)
        {
            Id = _Util.Util.ConverteParaInteiro(id);
        }

        public Imagem(int id, string nome, string descricao, string conteudo, int ordem)
        {
            Id = id;
            Nome = nome ?? "";
            Descricao = descricao ?? "";
            Conteudo = conteudo ?? "";
            Ordem = ordem;
        }

        public void DefineId(int id)
        {
            Id = id;
        }

        /// <summary>
        /// Bytes of the image file held in Conteudo; empty when there is no content.
        /// </summary>
        public byte[] ConverteBase64ParaByteArray()
        {
            return string.IsNullOrWhiteSpace(Conteudo) ? new byte[0] : Convert.FromBase64String(Conteudo.Trim());
        }

        /// <summary>
        /// Picture of largura x altura pixels drawn from the content, for previews; null when
        /// there is no content or it is not an image.
        /// </summary>
        public System.Drawing.Image RenderizaMiniatura(int largura, int altura)
        {
            try
            {
                byte[] bytes = ConverteBase64ParaByteArray();
                if (bytes.Length == 0) return null;
                using (var memoria = new System.IO.MemoryStream(bytes))
                using (var original = System.Drawing.Image.FromStream(memoria))
                {
                    return new System.Drawing.Bitmap(original, largura, altura);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
