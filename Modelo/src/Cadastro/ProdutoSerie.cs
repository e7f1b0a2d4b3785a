/*
 * Serial unit of a product, with an in-stock flag and that flag's name, manufacturer invoice data,
 * warranty dates, position and client, plus static EmEstoques label and code pairs, whose codes
 * EmEstoquesValidos lists.
 */
namespace Modelo.Cadastro
{
    public class ProdutoSerie
    {

        public string CodProduto { get; set; } = "";
        public string NomeProduto { get; set; } = "";
        public string CodSerie { get; set; } = "";
        public string Descricao { get; set; } = "";

        /// <summary>
        /// The class does not keep FlagEmEstoque and FlagEmEstoqueNome in step; they start as F and
        /// Fora to match EmEstoques, and whoever sets one must also set the other.
        /// </summary>
        public string FlagEmEstoque { get; set; } = "F";
        public string FlagEmEstoqueNome { get; set; } = "Fora";

        public string Fabricante { get; set; } = "";
        public string NFSerieFabricante { get; set; } = "";
        public string NFNumeroFabricante { get; set; } = "";
        public System.DateTime NFDataFabricante { get; set; } = System.DateTime.Now.Date;
        public System.DateTime DataGarantia { get; set; } = System.DateTime.Now.Date;
        public System.DateTime DataGarantiaExtendida { get; set; } = System.DateTime.Now.Date;

        public string Posicao { get; set; } = "ND";

        public string CodClifor { get; set; } = "";
        public string NomeClifor { get; set; } = "";

        public static object EmEstoques = new Tupla<string, string>[]
        {
            new Tupla<string, string>( "Dentro", "D" ),
            new Tupla<string, string>( "Fora", "F" )
        };

        public static string[] EmEstoquesValidos = new string[]
        {
            "D",
            "F"
        };

    }
}
