/*
 * Holds one line of a production budget: product, quantities, unit price, total, ordering text,
 * model and natureza, all starting at zero or empty. Values are stored as given; Valor is not
 * derived from Quantidade and VrUnitario, and the quantity fields are not checked against each
 * other.
 */
using Modelo.Cadastro;

namespace Modelo.Producao
{
    public class PcpOrcamentoItem
    {
        private decimal _Quantidade = 0;
        public decimal Quantidade { get => _Quantidade; set => _Quantidade = value; }
        private decimal _QuantidadeTerc = 0;
        public decimal QuantidadeTerc { get => _QuantidadeTerc; set => _QuantidadeTerc = value; }
        private decimal _QuantidadeOriginal = 0;
        public decimal QuantidadeOriginal { get => _QuantidadeOriginal; set => _QuantidadeOriginal = value; }
        /// <summary>
        /// QuantidadeFalta, QuantidadeAChegar, QuantidadeDisponivel and Natureza are not copied by
        /// PcpOrcamentoItemImpressao, so they do not reach the printed item.
        /// </summary>
        private decimal _QuantidadeFalta = 0;
        public decimal QuantidadeFalta { get => _QuantidadeFalta; set => _QuantidadeFalta = value; }
        private decimal _QuantidadeAChegar = 0;
        public decimal QuantidadeAChegar { get => _QuantidadeAChegar; set => _QuantidadeAChegar = value; }
        private decimal _QuantidadeDisponivel = 0;
        public decimal QuantidadeDisponivel { get => _QuantidadeDisponivel; set => _QuantidadeDisponivel = value; }
        public string Ordem { get; set; } = "";
        public Produto Produto { get; set; } = new();
        public string ProdutoNome { get; set; } = "";
        public string Modelo { get; set; } = "";
        private decimal _VrUnitario = 0;
        public decimal VrUnitario { get => _VrUnitario; set => _VrUnitario = value; }
        private decimal _Valor = 0;
        public decimal Valor { get => _Valor; set => _Valor = value; }
        public string Natureza { get; set; } = "";
        public PcpOrcamentoItem() { }
    }

}
