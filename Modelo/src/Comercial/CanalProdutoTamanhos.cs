/*
 * One size entry of a product in a channel, with name and caption. FlagPrincipal starts as "S"
 * unless it is set, and the remaining strings start empty.
 */
namespace Modelo.Comercial {
    public class CanalProdutoTamanhos {
        public string IdCanal { get; set; } = "";
        public string IdProduto { get; set; } = "";
        public string IdTamanho { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Legenda { get; set; } = "";
        public string FlagPrincipal { get; set; } = "S";

        private decimal QuantDisponibilizada { get; set; } = decimal.Zero;
        private decimal SaldoDisponivel { get; set; } = decimal.Zero;
    }
}
