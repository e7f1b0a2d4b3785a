/*
 * Links an image to a product, with flags for main image and e-commerce use and a display order.
 * The string constructors turn "S"/"N" codes into booleans, and the String* properties turn them
 * back. A null image is replaced by an empty Imagem in every constructor. ProdutoImagemAPI is a
 * flattened, base64 form made by explicit cast.
 */
using Modelo.Configuracao;

namespace Modelo.Cadastro
{
    public class ProdutoImagem
    {
        public string CodigoProduto { get; set; } = "";
        public Imagem Imagem { get; set; } = new Imagem();
        public bool FlagPrincipal { get; set; } = false;
        public bool FlagECommerce { get; set; } = false;
        public int Ordem { get; set; } = 0;

        /// <summary>
        /// Maps the boolean back to the "S"/"N" codes used by the string constructors.
        /// </summary>
        public string StringFlagPrincipal { get { return FlagPrincipal ? "S" : "N"; } }
        public string StringFlagECommerce { get { return FlagECommerce ? "S" : "N"; } }

        public ProdutoImagem()
        {
            CodigoProduto = "";
            Imagem = new Modelo.Configuracao.Imagem();
            FlagPrincipal = false;
            FlagECommerce = false;
            Ordem = 0;
        }

        /// <summary>
        /// Each flag is trimmed and compared to "S" exactly: " S " gives true, while "s", "N" or
        /// null give false.
        /// </summary>
        public ProdutoImagem(string codigoProduto, Imagem imagem, string flagPrincipal = "N", string flagECommerce = "N", int ordem = 0)
        {
            CodigoProduto = codigoProduto;
            Imagem = imagem ?? new Imagem();
            FlagPrincipal = (flagPrincipal?.Trim() ?? "") == "S";
            FlagECommerce = (flagECommerce?.Trim() ?? "") == "S";
            Ordem = ordem;
        }

        /// <summary>
        /// Same parsing as above, but CodigoProduto is left empty.
        /// </summary>
        public ProdutoImagem(Imagem imagem, string flagPrincipal = "N", string flagECommerce = "N", int ordem = 0)
        {
            CodigoProduto = "";
            Imagem = imagem ?? new Imagem();
            FlagPrincipal = (flagPrincipal?.Trim() ?? "") == "S";
            FlagECommerce = (flagECommerce?.Trim() ?? "") == "S";
            Ordem = ordem;
        }

        /// <summary>
        /// Takes the flags already as booleans, so no parsing is done.
        /// </summary>
        public ProdutoImagem(Imagem imagem, bool flagPrincipal, bool flagECommerce = false, int ordem = 0)
        {
            CodigoProduto = "";
            Imagem = imagem ?? new Imagem();
            FlagPrincipal = flagPrincipal;
            FlagECommerce = flagECommerce;
            Ordem = ordem;
        }

        /// <summary>
        /// Option lists pair the labels "Sim" and "Não" with the codes "S" and "N". Their element
        /// type is anonymous, so they are exposed only as object.
        /// </summary>
        public static object FlagPrincipals = new[] { new { Text = "Sim", Value = "S" }, new { Text = "Não", Value = "N" } };
        public static string[] FlagPrincipalsValidos = { "S", "N" };
        public static object FlagECommerces = new[] { new { Text = "Sim", Value = "S" }, new { Text = "Não", Value = "N" } };
        public static string[] FlagECommercesValidos = { "S", "N" };
    }

    public class ProdutoImagemAPI
    {
        public string CodigoProduto { get; set; } = "";
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public string ConteudoBase64 { get; set; }
        public bool FlagPrincipal { get; set; } = false;
        public int Ordem { get; set; }

        /// <summary>
        /// Copies fields to the API shape. Ordem is taken from Imagem.Ordem, not from
        /// ProdutoImagem.Ordem, and FlagECommerce is not carried over. A null source, or a null
        /// Imagem set through the property, throws NullReferenceException.
        /// </summary>
        public static explicit operator ProdutoImagemAPI(ProdutoImagem v)
        {
            return new ProdutoImagemAPI
            {
                CodigoProduto = v.CodigoProduto,
                FlagPrincipal = v.FlagPrincipal,
                Nome = v.Imagem.Nome,
                Descricao = v.Imagem.Descricao,
                ConteudoBase64 = v.Imagem.Conteudo,
                Ordem = v.Imagem.Ordem
            };
        }
    }
}
