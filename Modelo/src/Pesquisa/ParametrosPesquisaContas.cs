/*
 * Filter set for searching receivable and payable accounts. Text filters default to empty strings,
 * date bounds to DateOnly's default value, and every status and both account kinds start included.
 * Totalizer choices go in ListaTotalizadoresSelecionados, and the static ListaTotalizadores
 * supplies the names available.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaContas
    {
        public string Numero { get; set; } = string.Empty;
        /// <summary>
        /// new DateOnly() is DateOnly's default value, which serves as the starting value for every
        /// date bound here.
        /// </summary>
        public DateOnly DataEmissaoInf { get; set; } = new DateOnly();
        public DateOnly DataEmissaoSup { get; set; } = new DateOnly();
        public string Filial { get; set; } = string.Empty;
        public string CentroCusto { get; set; } = string.Empty;
        public string Natureza { get; set; } = string.Empty;
        public string Carteira { get; set; } = string.Empty;
        public string Especie { get; set; } = string.Empty;
        public DateOnly DataVencimentoInf { get; set; } = new DateOnly();
        public DateOnly DataVencimentoSup { get; set; } = new DateOnly();
        public string Texto { get; set; } = string.Empty;
        public string Cliente { get; set; } = string.Empty;
        public string CategoriaCredito { get; set; } = string.Empty;
        public string Vendedor { get; set; } = string.Empty;
        public string EquipeVenda { get; set; } = string.Empty;
        public string NotaNumero { get; set; } = string.Empty;
        public string NotaSerie { get; set; } = string.Empty;
        public string Produto { get; set; } = string.Empty;
        public string ProdutoCategoria { get; set; } = string.Empty;
        public string ProdutoTipo { get; set; } = string.Empty;
        public string ProdutoNCM { get; set; } = string.Empty;
        /// <summary>
        /// All four status flags and both account kinds start true, so an untouched instance
        /// matches every status and both kinds.
        /// </summary>
        public bool StatusAberta { get; set; } = true;
        public bool StatusLiquidadaPaga { get; set; } = true;
        public bool StatusLiquidadaRenegociada { get; set; } = true;
        public bool StatusLiquidadaCancelada { get; set; } = true;
        public bool ContaReceber { get; set; } = true;
        public bool ContaPagar { get; set; } = true;
        public DateOnly DataPagamentoInf { get; set; } = new DateOnly();
        public DateOnly DataPagamentoSup { get; set; } = new DateOnly();

        public List<string> ListaTotalizadoresSelecionados { get; set; } = new List<string>();

        public string OrdenarPor { get; set; } = string.Empty;
        /// <summary>
        /// Unlike its neighbours this is a field, not a property; it starts false.
        /// </summary>
        public bool OrdenarMaiorParaMenor = false;

        /// <summary>
        /// Builds a new list of 13 names on every read, so a caller that changes the returned list
        /// does not affect later reads.
        /// </summary>
        public static List<string> ListaTotalizadores
        {
            get
            {
                var lista = new List<string>();
                lista.Add("Essencia");
                lista.Add("SituacaoMotivo");
                lista.Add("Especie");
                lista.Add("Natureza");
                lista.Add("Carteira");
                lista.Add("CentroCusto");
                lista.Add("Cliente");
                lista.Add("DataEmissao");
                lista.Add("DataVencimento");
                lista.Add("DataPagamento");
                lista.Add("Vendedor");
                lista.Add("EquipeVenda");
                lista.Add("Filial");

                return lista;
            }

        }


    }
}
