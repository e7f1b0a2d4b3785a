/*
 * Defines flat rows for listing orders. PedidoListagemGrid holds order header values for a grid.
 * PedidoListagemImpressao repeats those header values next to item and tax values, so one instance
 * pairs a single item with its order. Only the printing row has a constructor, and it gives every
 * field a starting value.
 */
using System;

namespace Modelo.Cadastro
{
    /// <summary>
    /// Holds header values only and has no constructor, so its strings start as null and its
    /// numbers as zero. It has VendedorCompradorCodigo where the printing row has
    /// VendedorComprador.
    /// </summary>
    public class PedidoListagemGrid
    {
        public string? Numero { get; set; }
        public string? Fato { get; set; }
        public string? Operacao { get; set; }
        public string? Filial { get; set; }
        public string? Tipo { get; set; }
        public string? TIC { get; set; }
        public DateTime DataEmissao { get; set; }
        public string? CPG { get; set; }
        public string? CentroCusto { get; set; }
        public string? Status { get; set; }
        public decimal Valor { get; set; }
        public decimal Desconto { get; set; }
        public decimal TaxaEntrega { get; set; }
        public decimal Despesas { get; set; }
        public string? DestinatarioCodigo { get; set; }
        public string? DestinatarioNome { get; set; }
        public string? VendedorCompradorCodigo { get; set; }
        public string? VendedorCompradorNome { get; set; }
    }

    public class PedidoListagemImpressao
    {
        public string? Numero { get; set; }
        public string? Fato { get; set; }
        public string? Operacao { get; set; }
        public string? Filial { get; set; }
        public string? Tipo { get; set; }
        public string? TIC { get; set; }
        public DateTime DataEmissao { get; set; }
        public string? CPG { get; set; }
        public string? CentroCusto { get; set; }
        public string? Status { get; set; }
        public decimal Valor { get; set; }
        public decimal Desconto { get; set; }
        public decimal TaxaEntrega { get; set; }
        public decimal Despesas { get; set; }
        public string? DestinatarioCodigo { get; set; }
        public string? DestinatarioNome { get; set; }
        public string? VendedorComprador { get; set; }
        public string? VendedorCompradorNome { get; set; }

        /// <summary>
        /// From here on the fields describe one item, with each tax held as its own decimal next to
        /// the item's quantities, price, value and discount.
        /// </summary>
        public string? ItemProdutoCodigo { get; set; }
        public string? ItemProdutoNatureza { get; set; }
        public int ItemOrdem { get; set; }
        public string? ItemProdutoNome { get; set; }
        public string? ItemUnidade { get; set; }
        public decimal ItemProporcao { get; set; }
        public string? ItemSeq { get; set; }
        public string? ItemCFOP { get; set; }
        public string? ItemDestinacao { get; set; }
        public string? ItemPropriedade { get; set; }
        public string? ItemVendedor { get; set; }
        public decimal ItemQuantidadePedida { get; set; }
        public decimal ItemQuantidadeExpedida { get; set; }
        public decimal ItemQuantidadeFaturada { get; set; }
        public decimal ItemQuantidadeCancelada { get; set; }
        public decimal ItemPrecoUnitario { get; set; }
        public decimal ItemValor { get; set; }
        public decimal ItemDesconto { get; set; }
        public decimal COFINS { get; set; }
        public decimal ICMS { get; set; }
        public decimal II { get; set; }
        public decimal IPI { get; set; }
        public decimal PIS { get; set; }
        public decimal VALOR_IMP { get; set; }
        public string PedidoAssociado { get; set; }
        public DateTime ItemDataPrev { get; set; }
        /// <summary>
        /// Every string starts empty rather than null and every number at zero, except the two set
        /// otherwise below. Both dates start at the moment of construction, so a date left unset
        /// shows that moment rather than DateTime.MinValue.
        /// </summary>
        public PedidoListagemImpressao() 
        {
            Numero = "";
            Fato = "";
            Operacao = "";
            Filial = "";
            Tipo = "";
            TIC = "";
            DataEmissao = DateTime.Now;
            CPG = "";
            CentroCusto = "";
            Status = "";
            Valor = 0;
            Desconto = 0;
            TaxaEntrega = 0;
            Despesas = 0;
            DestinatarioCodigo = "";
            DestinatarioNome = "";
            VendedorComprador = "";
            VendedorCompradorNome = "";

            ItemProdutoCodigo = "";
            // ItemProdutoNatureza starts as "M" and ItemProporcao as 1, instead of empty and zero
            // like the other fields.
            ItemProdutoNatureza = "M";
            ItemOrdem = 0;
            ItemProdutoNome = "";
            ItemUnidade = "";
            ItemProporcao = 1;
            ItemSeq = "";
            ItemCFOP = "";
            ItemDestinacao = "";
            ItemPropriedade = "";
            ItemVendedor = "";
            ItemQuantidadePedida = 0;
            ItemQuantidadeExpedida = 0;
            ItemQuantidadeFaturada = 0;
            ItemQuantidadeCancelada = 0;
            ItemPrecoUnitario = 0;
            ItemValor = 0;
            ItemDesconto = 0;
            COFINS = 0;
            ICMS = 0;
            II = 0;
            IPI = 0;
            PIS = 0;
            VALOR_IMP = 0;
            PedidoAssociado = "";
            ItemDataPrev = DateTime.Now;
        }
    }
}
