/*
 * Shorter product record that carries brand and category as codes rather than names, along with
 * two saldos and an image; it has no initializers, so its strings start null.
 */
namespace Modelo.Cadastro
{

    public class ProdutoResumido
    {

        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string NomeExtra { get; set; }
        public string Unidade { get; set; }
        public string MarcaCodigo { get; set; }
        public string CategoriaCodigo { get; set; }
        public string Status { get; set; }
        public decimal Saldo { get; set; }
        
        public decimal SaldoFilial{get;set;}

        public string Imagem { get; set; }
    }
}
