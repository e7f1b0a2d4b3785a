/*
 * Links a quality-control exam to a product, with a description, a specification, the kind of
 * result and numeric limits.
 */
namespace Modelo.Producao
{
    public class PcpCQExameProduto
    {
        public string CodExame { get; set;}
        public string CodProduto { get; set; }
        public string ProdutoNome { get; set; }
        public string Descricao { get; set; }
        public string NaturezaResultado { get; set; }
        public string Especificacao { get; set; }
        public decimal LimiteInferior { get; set; }
        public decimal LimiteSuperior { get; set; }

        public PcpCQExameProduto()
        {
            this.CodExame = "";
            this.CodProduto = "";
            this.ProdutoNome = "";
            this.Descricao = "";
            this.Especificacao = "";
            // The limits start at minus and plus 999,999,999, so until set they bound nothing in
            // practice. Nothing here checks that a result lies between them.
            this.LimiteInferior = -999999999;
            this.LimiteSuperior = 999999999;
            // "A" is the Descritivo entry of NaturezasResultados, so a new link expects a text
            // result.
            this.NaturezaResultado = "A";
        }
        public static object NaturezasResultados = new[] { new { Nome = "Numérico", Codigo = "N" }, new { Nome = "Descritivo", Codigo = "A" } };
        public static string[] NaturezasResultadosValidas = { "N", "A" };
	}
}
