/*
 * Holds one supplier's offer for one product in a flat, print-ready shape. It is built from a
 * CompraProposta by Converte. The stored fields cover the supplier, product, unit prices,
 * quantity, delivery time and charges, payment condition and buyer. Total and TotalFinal are not
 * stored but computed from price and quantity on each read.
 */
using System;

namespace Modelo.Comercial
{
    public class CompraPropostaProdutoFornecedorImpressao
    {
        public string CodFornecedor { get; set; } = "";
        public string NomeFornecedor { get; set; } = "";

        public string CodProduto { get; set; } = "";
        public string NomeProduto { get; set; } = "";
        public string Unidade { get; set; } = "UNID";
        public string Marca { get; set; } = "";
        public string ProdutoCodigoFornecedor { get; set; } = "";

        /// <summary>
        /// Defaults to today's date with the time part dropped, evaluated when the object is
        /// constructed.
        /// </summary>
        public DateTime DataProposta { get; set; } = DateTime.Now.Date;

        private decimal _precoUnit = 0;
        public decimal PrecoUnit { get => _precoUnit; set => _precoUnit = value; }
        private decimal _precoUnitFinal = 0;
        public decimal PrecoUnitFinal { get => _precoUnitFinal; set => _precoUnitFinal = value; }
        /// <summary>
        /// Recomputed on every read, so it follows later changes to either factor. For a PrecoUnit
        /// of 2.50 and a Quantidade of 4, Total is 10.00.
        /// </summary>
        public decimal Total { get => PrecoUnit * Quantidade; }
        /// <summary>
        /// Same computation as Total but using PrecoUnitFinal. Taxes, surcharges and freight held
        /// in the fields below are not added to it here.
        /// </summary>
        public decimal TotalFinal { get => PrecoUnitFinal * Quantidade; }
        private decimal _quantidade = 0;
        public decimal Quantidade { get => _quantidade; set => _quantidade = value; }

        public int PrazoEntrega { get; set; } = 0;

        private decimal _impostos = 0;
        public decimal Impostos { get => _impostos; set => _impostos = value; }
        private decimal _acrescimos = 0;
        public decimal Acrescimos { get => _acrescimos; set => _acrescimos = value; }
        private decimal _frete = 0;
        public decimal Frete { get => _frete; set => _frete = value; }
        private decimal _difAliquota = 0;
        public decimal DifAliquota { get => _difAliquota; set => _difAliquota = value; }

        /// <summary>
        /// Takes the value of Cadastro.Generico.CPG at construction time; Converte overwrites it
        /// with the proposal's own value.
        /// </summary>
        public string CodCPG { get; set; } = Cadastro.Generico.CPG;
        public string NomeCPG { get; set; } = "";
        public DateTime DataValidade { get; set; } = DateTime.Now.Date;
        public string CodComprador { get; set; } = Cadastro.Generico.Comprador;
        public string Observacao { get; set; } = "";


        public CompraPropostaProdutoFornecedorImpressao() { }

        /// <summary>
        /// Returns null for a null proposal. Otherwise it copies the supplier, product, price,
        /// quantity and condition fields. The totals need no copying because they derive from the
        /// copied prices and quantity.
        /// </summary>
        public static CompraPropostaProdutoFornecedorImpressao? Converte(Comercial.CompraProposta? proposta)
        {
            if (proposta == null) return null;

            CompraPropostaProdutoFornecedorImpressao retorno = new CompraPropostaProdutoFornecedorImpressao();
            retorno.CodFornecedor = proposta.CodFornecedor;
            retorno.NomeFornecedor = proposta.NomeFornecedor;
            retorno.CodProduto = proposta.CodProduto;
            retorno.NomeProduto = proposta.NomeProduto;
            retorno.Unidade = proposta.Unidade;
            retorno.Marca = proposta.Marca;
            retorno.ProdutoCodigoFornecedor = proposta.ProdutoCodigoFornecedor;
            retorno.DataProposta = proposta.DataProposta;
            retorno.PrecoUnit = proposta.PrecoUnit;
            retorno.PrecoUnitFinal = proposta.PrecoUnitFinal;
            retorno.Quantidade = proposta.Quantidade;

            retorno.PrazoEntrega = proposta.PrazoEntrega;
            retorno.Impostos = proposta.Impostos;
            retorno.Acrescimos = proposta.Acrescimos;
            retorno.Frete = proposta.Frete;
            retorno.DifAliquota = proposta.DifAliquota;

            retorno.CodCPG = proposta.CodCPG;
            retorno.NomeCPG = proposta.NomeCPG;
            retorno.DataValidade = proposta.DataValidade;
            retorno.CodComprador = proposta.CodComprador;
            retorno.Observacao = proposta.Observacao;

            return retorno;
        }

    }
}
