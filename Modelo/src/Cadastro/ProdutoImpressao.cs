/*
 * Flat product record for printing, with no logic and no defaults, so its strings start null and
 * its decimals at zero until filled. It holds brand and category as both code and name, and saldo
 * both overall and for one branch, next to four numbered sale prices and a tabled unit price with
 * its minimum and maximum.
 */
namespace Modelo.Cadastro
{

    public class ProdutoImpressao
    {

        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string NomeExtra { get; set; }
        public string MarcaCodigo { get; set; }
        public string MarcaNome { get; set; }
        public string CategoriaCodigo { get; set; }
        public string CategoriaNome { get; set; }
        public string Status { get; set; }
        public decimal Saldo { get; set; }
        public decimal SaldoFilial { get; set; }
        public string Unidade { get; set; }
        public decimal PesoBruto { get; set; }
        public string FilialCodigo { get; set; }
        public string GTIN { get; set; }
        public string NCM { get; set; }
        public string Imagem { get; set; }

        public decimal PrecoVenda1 { get; set; }
        public decimal PrecoVenda2 { get; set; }
        public decimal PrecoVenda3 { get; set; }
        public decimal PrecoVenda4 { get; set; }
        /// <summary>
        /// Nothing in this class ties PrecoVendaExibir to PrecoVenda1 through PrecoVenda4; whatever
        /// fills the record sets it on its own.
        /// </summary>
        public decimal PrecoVendaExibir { get; set; }


        public decimal PrecoUnitTab { get; set; }
        public decimal PrecoUnitTabMin { get; set; }
        public decimal PrecoUnitTabMax { get; set; }

    }
}
