/*
 * Carries one flat order row with no behavior: order-level fields such as number, branch, date,
 * totals, recipient and seller sit beside Item fields for a single product line, followed by the
 * commission percentage and value. Nullable annotations are not used here, so the uninitialized
 * string properties start as null, numbers start at zero and DataEmissao at DateTime.MinValue.
 */
using System;

namespace Modelo.Comissao
{
    public class ComissaoSimplificadaPedido
    {
        public string Numero { get; set; }
        public string Fato { get; set; }
        public string Operacao { get; set; }
        public string Filial { get; set; }
        public string Tipo { get; set; }
        public string TIC { get; set; }
        public DateTime DataEmissao { get; set; }
        public string CPG { get; set; }
        public string CentroCusto { get; set; }
        public string Status { get; set; }
        public decimal Valor { get; set; }
        public decimal Desconto { get; set; }
        public decimal TaxaEntrega { get; set; }
        public decimal Despesas { get; set; }
        public string DestinatarioCodigo { get; set; }
        public string DestinatarioNome { get; set; }
        public string VendedorComprador { get; set; }
        public string VendedorCompradorNome { get; set; }



        public string ItemProdutoCodigo { get; set; }
        public string ItemProdutoNatureza { get; set; }
        public int ItemOrdem { get; set; }
        public string ItemProdutoNome { get; set; }
        public string ItemUnidade { get; set; }
        public decimal ItemProporcao { get; set; }
        /// <summary>
        /// ItemSeq is a string while ItemOrdem above is an int, and nothing here ties the two
        /// together.
        /// </summary>
        public string ItemSeq { get; set; }
        public string ItemCFOP { get; set; }
        public string ItemDestinacao { get; set; }
        public string ItemPropriedade { get; set; }
        public string ItemVendedor { get; set; }
        /// <summary>
        /// The four quantities are stored independently; nothing here derives
        /// ItemQuantidadeCalculada from the pedida, faturada or cancelada values.
        /// </summary>
        public decimal ItemQuantidadePedida { get; set; }
        public decimal ItemQuantidadeFaturada { get; set; }
        public decimal ItemQuantidadeCancelada { get; set; }
        public decimal ItemQuantidadeCalculada { get; set; }
        public decimal ItemPrecoUnitario { get; set; }
        public decimal ItemValor { get; set; }
        public decimal ItemDesconto { get; set; }
        public decimal ItemDescontoPercentual { get; set; }
        public decimal ItemImposto { get; set; }
        public string PedidoAssociado { get; set; }

        /// <summary>
        /// Neither commission field is computed from the item values in this class.
        /// </summary>
        public decimal ComissaoPercentual { get; set; }
        public decimal ComissaoValor { get; set; }

    }
}
