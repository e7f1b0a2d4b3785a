/*
 * Holds a grid variant of a product with its main product, branch, grid code and balances. The
 * constructor sets every string to "" except NomeProdutoPrincipal, which stays null.
 */
namespace Modelo.Cadastro
{
    public class ProdutoGrade
    {
        public string CodProduto { get; set; }
        public string NomeProduto { get; set; }
        public string CodProdutoPrincipal { get; set; }
        public string NomeProdutoPrincipal { get; set; }
        public string CodFilial { get; set; }
        public string NomeFilial { get; set; }
        public string CodGrade { get; set; }
        public decimal Saldo { get; set; }
        public decimal SaldoFilial { get; set; }

        public ProdutoGrade()
        {
            this.CodProduto = "";
            this.NomeProduto = "";
            this.CodProdutoPrincipal = "";
            this.CodFilial = "";
            this.NomeFilial = "";
            this.CodGrade = "";
            this.Saldo = 0;
            this.SaldoFilial = 0;
        }
    }
}
