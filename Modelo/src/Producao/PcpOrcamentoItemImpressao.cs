/*
 * Printable copy of one PcpOrcamentoItem: the copying constructor, or Converter which calls it,
 * takes code and unit from item.Produto, the name from ProdutoNome, plus the quantities, prices,
 * Ordem and Modelo, replacing null strings with "" (or "0" for Ordem). PcpOrcamentoImpressao
 * builds its Itens with this constructor.
 */
using System;

namespace Modelo.Producao
{
    public class PcpOrcamentoItemImpressao
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Unidade { get; set; } = "";
        private decimal _Quantidade = 0;
        public decimal Quantidade { get => _Quantidade; set => _Quantidade = value; }
        private decimal _QuantidadeTerceiro = 0;
        public decimal QuantidadeTerceiro { get => _QuantidadeTerceiro; set => _QuantidadeTerceiro = value; }
        private decimal _QuantidadeOriginal = 0;
        public decimal QuantidadeOriginal { get => _QuantidadeOriginal; set => _QuantidadeOriginal = value; }
        private decimal _ValorUnitario = 0;
        public decimal ValorUnitario { get => _ValorUnitario; set => _ValorUnitario = value; }
        private decimal _Valor = 0;
        public decimal Valor { get => _Valor; set => _Valor = value; }
        /// <summary>
        /// Ordem is "0" both here and when the source Ordem is null, but a source "" stays "".
        /// </summary>
        public string Ordem { get; set; } = "0";
        public string Modelo { get; set; } = "";
        public PcpOrcamentoItemImpressao() { }
        /// <summary>
        /// Unlike the budget-level conversion, strings are not trimmed, so padding in codes and
        /// names is kept; item and item.Produto must be non-null.
        /// </summary>
        public PcpOrcamentoItemImpressao(PcpOrcamentoItem item)
        {
            Codigo = item.Produto.Codigo ?? "";
            Nome = item.ProdutoNome ?? "";
            Unidade = item.Produto.Unidade ?? "";
            Quantidade = item.Quantidade;
            QuantidadeTerceiro = item.QuantidadeTerc;
            QuantidadeOriginal = item.QuantidadeOriginal;
            ValorUnitario = item.VrUnitario;
            Valor = item.Valor;
            Ordem = item.Ordem ?? "0";
            Modelo = item.Modelo ?? "";
        }
        public static PcpOrcamentoItemImpressao Converter(PcpOrcamentoItem item)
        {
            PcpOrcamentoItemImpressao imp = new PcpOrcamentoItemImpressao(item);
            return imp;
        }
    }

}
