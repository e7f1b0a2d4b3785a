/*
 * Links an original product to a similar one, with the proportion between them, a type code and
 * name, and the similar product's saldo, price and brand. Static Tipos pairs each type label with
 * its code, and TiposValidos lists those codes in the same order.
 */
namespace Modelo.Cadastro
{

    public class ProdutoSimilar
    {

        public string CodOriginal { get; set; } = "";
        public string NomeOriginal { get; set; } = "";
        public string CodSimilar { get; set; } = "";
        public string NomeSimilar { get; set; } = "";
        public decimal Proporcao { get; set; } = 1;
        
        /// <summary>
        /// Tipo and TipoNome start as A and Ambos, the first Tipos entry, and nothing here keeps
        /// them matched afterwards.
        /// </summary>
        public string Tipo { get; set; } = "A";
        public string TipoNome { get; set; } = "Ambos";
        decimal saldo = 0;
        decimal preco = 0;
        public string Marca { get; set; } = "";

        public decimal Saldo { get => saldo; set => saldo = value; }
        public decimal Preco { get => preco; set => preco = value; }

        public static object Tipos = new Tupla<string, string>[]
        {
            new Tupla<string, string>( "Ambos", "A" ),
            new Tupla<string, string>( "Material", "M" ),
            new Tupla<string, string>( "Fiscal", "F" )
        };

        public static string[] TiposValidos = new string[]
        {
            "A",
            "M",
            "F"
        };

    }
}
