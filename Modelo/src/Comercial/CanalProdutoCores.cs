/*
 * One color entry of a product in a sales channel, keyed by channel, product and color ids, with
 * string fields defaulting to empty.
 */
namespace Modelo.Comercial {
    public class CanalProdutoCores {
        public string IdCanal { get; set; } = "";
        public string IdProduto { get; set; } = "";
        public string IdCor { get; set; } = "";
        public string Nome { get; set; } = "";
        private decimal QuantDisponibilizada { get; set; } = decimal.Zero;
        private decimal SaldoDisponivel { get; set; } = decimal.Zero;
    }
}
