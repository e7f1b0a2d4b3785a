/*
 * Holds order settings: the CodigoOperacao, CodigoCentroCusto and CodigoNatureza codes, each in a
 * Venda and a Bonificacao form, plus a list of per-client settings. Both constructors set every
 * string to empty and every list to a new empty one, so no member starts null.
 */
using System.Collections.Generic;

namespace Modelo.Neogrid
{
    public class ConfiguracaoNeogrid
    {
        /// <summary>
        /// readonly fixes only the reference; names can still be added to or removed from the list.
        /// The six names appear in the same order as the six Codigo properties below.
        /// </summary>
        public readonly List<string> listaRegrasNeogridValidas;
        public List<ConfiguracaoNeogridCliente> Clientes { get; set; }

        public string CodigoOperacaoVenda { get; set; }
        public string CodigoOperacaoBonificacao { get; set; }
        public string CodigoCentroCustoVenda { get; set; }
        public string CodigoCentroCustoBonificacao { get; set; }
        public string CodigoNaturezaVenda { get; set; }
        public string CodigoNaturezaBonificacao { get; set; }

        public ConfiguracaoNeogrid()
        {
            listaRegrasNeogridValidas = new List<string> { "NeogridOpVenda", "NeogridOpBonif", "NeogridCCustoVenda", "NeogridCCustoBonif", "NeogridNatVenda","NeogridNatBonif"};

            Clientes = new List<ConfiguracaoNeogridCliente>();
            CodigoOperacaoVenda = "";
            CodigoOperacaoBonificacao = "";                        
            CodigoCentroCustoVenda = "";
            CodigoCentroCustoBonificacao = "";
            CodigoNaturezaVenda = "";
            CodigoNaturezaBonificacao = "";
        }   
    }

    public class ConfiguracaoNeogridCliente
    {
            public int Id { get; set; }
            public string CentralizadoraCodigo { get; set; }
            public string CentralizadoraNome { get; set; }
            public string CondicaoPagamentoCodigo { get; set; }
            public string CondicaoPagamentoNome { get; set; }
            public string TransportadoraCodigo { get; set; }
            public string TransportadoraNome { get; set; }
            public string VendedorCodigo { get; set; }
            public string VendedorNome { get; set; }
            public bool BloqueiaPedido { get; set; }
            public bool AceitaCondicaoPagamentoCliente { get; set; }
            /// <summary>
            /// Id starts at 0, and BloqueiaPedido and AceitaCondicaoPagamentoCliente start false.
            /// Each Codigo and Nome pair is stored separately, so setting one does not fill the
            /// other.
            /// </summary>
            public ConfiguracaoNeogridCliente()
            {
                Id = 0;
                CentralizadoraCodigo = "";
                CentralizadoraNome = "";
                CondicaoPagamentoCodigo = "";
                CondicaoPagamentoNome = "";
                TransportadoraCodigo = "";
                TransportadoraNome = "";
                VendedorCodigo = "";
                VendedorNome = "";
                BloqueiaPedido = false;
                AceitaCondicaoPagamentoCliente = false;
            }

    }
}
