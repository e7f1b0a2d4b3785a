/*
 * Holds the product-level part of a proposal printout: product identity, requested quantity and
 * stock figures. It also keeps a list of per-supplier offers for that product. Converte fills only
 * the product and stock fields from a CompraProposta, leaving the supplier list empty for the
 * caller to populate.
 */
using System.Collections.Generic;

namespace Modelo.Comercial
{
    public class CompraPropostaProdutoImpressao
    {        
        /// <summary>
        /// A public field that starts as an empty list and is never filled by Converte. Callers
        /// append the per-supplier rows themselves.
        /// </summary>
        public List<CompraPropostaProdutoFornecedorImpressao> ListaPropostasFornecedores = new List<CompraPropostaProdutoFornecedorImpressao>();


        public string CodProduto { get; set; } = "";
        public string NomeProduto { get; set; } = "";
        public string Unidade { get; set; } = "UNID";
        public string Marca { get; set; } = "";

        private decimal _quantidade = 0;
        public decimal Quantidade { get => _quantidade; set => _quantidade = value; }        
        public string Observacao { get; set; } = "";

        private decimal _saldo = 0;
        public decimal Saldo { get => _saldo; set => _saldo = value; }
        private decimal _saldoLiquido = 0;
        public decimal SaldoLiquido { get => _saldoLiquido; set => _saldoLiquido = value; }
        private decimal _minimo = 0;
        public decimal Minimo { get => _minimo; set => _minimo = value; }
        private decimal _aChegar = 0;
        public decimal AChegar { get => _aChegar; set => _aChegar = value; }
        private decimal _aSair = 0;
        public decimal ASair { get => _aSair; set => _aSair = value; }
        private decimal _media = 0;
        public decimal Media { get => _media; set => _media = value; }
        private decimal _prazo = 0;
        public decimal Prazo { get => _prazo; set => _prazo = value; }
        private decimal _giro = 0;
        public decimal Giro { get => _giro; set => _giro = value; }
        private decimal _negativo = 0;
        public decimal Negativo { get => _negativo; set => _negativo = value; }
        /// <summary>
        /// Unlike the other numeric fields, which start at 0, this one starts at 1.
        /// </summary>
        public decimal Margem { get; set; } = 1M;
        private decimal _aRepor = 0;
        public decimal ARepor { get => _aRepor; set => _aRepor = value; }




        public CompraPropostaProdutoImpressao() { }

        /// <summary>
        /// Returns null for a null proposal. Otherwise it copies only the product, quantity,
        /// observation and stock fields; supplier, price and payment-condition data stay out of
        /// this type.
        /// </summary>
        public static CompraPropostaProdutoImpressao? Converte(Comercial.CompraProposta? proposta)
        {
            if (proposta == null) return null;

            CompraPropostaProdutoImpressao retorno = new CompraPropostaProdutoImpressao();
            retorno.CodProduto = proposta.CodProduto;
            retorno.NomeProduto = proposta.NomeProduto;
            retorno.Unidade = proposta.Unidade;
            retorno.Marca = proposta.Marca;
            retorno.Quantidade = proposta.Quantidade;
            retorno.Observacao = proposta.Observacao;

            retorno.Saldo = proposta.Saldo;
            retorno.SaldoLiquido = proposta.SaldoLiquido;
            retorno.Minimo = proposta.Minimo;
            retorno.AChegar = proposta.AChegar;
            retorno.ASair = proposta.ASair;
            retorno.Media = proposta.Media;
            retorno.Prazo = proposta.Prazo;
            retorno.Giro = proposta.Giro;
            retorno.Negativo = proposta.Negativo;
            retorno.Margem = proposta.Margem;
            retorno.ARepor = proposta.ARepor;

            return retorno;
        }

    }
}
