/*
 * Carries the agent, branch, operation, nature and product-type codes and the order date. Two
 * Valida methods report whether every field a price rule needs is non-empty. The parameterless
 * constructor sets every string to "" and the date to now, so both checks fail on a fresh
 * instance. The longer constructor fills every field, while the shorter one leaves TipoPedido,
 * Destinacao, AgenteTipo and AgenteTipoContribuinte null. With the rest non-empty, that passes
 * ValidaRegraTabelaPrecoCliente but fails ValidaRegraItemPedido.
 */
using System;

namespace Modelo.Cadastro
{
    /// <summary>
    /// Utilizados para montagem de SQLs base na regra de preco para alguns recursos de tabela de preço
    /// </summary>
    public class ParametrosRegrasPreco
    {
        public string TipoPedido { get; set; }
        public string Destinacao { get; set; }
        public DateTime DataPedido { get; set; }

        #region Caracteristicas de Produto        
        public string TipoProdutoCodigo { get; set; }
        #endregion

        public string Fato { get; set; }

        #region Agente        
        public string AgenteCodigo { get; set; }
        public string AgenteCodigoGrupoPreco { get; set; }
        public string AgenteEstado { get; set; }
        public string AgenteCodigoTerritorio { get; set; }
        public string AgenteCodGrupoImposto { get; set; }
        public string AgenteTipo { get; set; }
        public string AgenteTipoContribuinte { get; set; }
        public string AgenteVendedor { get; set; }
        #endregion

        #region Operacao
        public string OperacaoCodigo { get; set; }
        #endregion

        #region Filial
        public string FilialCodigo { get; set; }
        public string FilialEstado { get; set; }
        #endregion

        #region Natureza
        public string NaturezaCodigo { get; set; }
        #endregion

        public ParametrosRegrasPreco()
        {
            this.TipoPedido = "";
            this.Destinacao = "";
            // Uses local time at construction; neither validation looks at DataPedido, so it is
            // never checked.
            this.DataPedido = System.DateTime.Now;
            this.TipoProdutoCodigo = "";
            this.Fato = "";
            this.AgenteCodigo = "";
            this.AgenteCodigoGrupoPreco = "";
            this.AgenteEstado = "";
            this.AgenteCodigoTerritorio = "";
            this.AgenteCodGrupoImposto = "";
            this.AgenteTipo = "";
            this.AgenteTipoContribuinte = "";
            this.AgenteVendedor = "";
            this.OperacaoCodigo = "";
            this.FilialCodigo = "";
            this.FilialEstado = "";
            this.NaturezaCodigo = "";
        }

        /// <summary>
        /// The overloads are told apart by where dataPedido falls, as argument 11 here and argument
        /// 9 in the shorter one, so a positional call must place the DateTime accordingly.
        /// </summary>
        public ParametrosRegrasPreco(
            string agenteCodigo, 
            string agenteCodigoGrupoPreco, 
            string agenteEstado, 
            string agenteCodigoTerritorio, 
            string agenteCodigoGrupoImposto,  
            string agenteTipo,
            string agenteTipoContribuinte,
            string agenteVendedor,
            string filialCodigo,
            string filialEstado,
            DateTime dataPedido,
            string operacaoCodigo,
            string naturezaCodigo,
            string cCustoCodigo,
            string tipoPedido = "N", 
            string destinacao = "R",

            string fato = "SAI"
        )
        {
            this.TipoPedido = tipoPedido;
            this.Destinacao = destinacao;
            this.DataPedido = dataPedido;
            // The cCustoCodigo argument is what fills TipoProdutoCodigo, so it is the value the
            // product-type checks in both validations test.
            this.TipoProdutoCodigo = cCustoCodigo;
            this.Fato = fato;
            this.AgenteCodigo = agenteCodigo;
            this.AgenteCodigoGrupoPreco = agenteCodigoGrupoPreco;
            this.AgenteEstado = agenteEstado;
            this.AgenteCodigoTerritorio = agenteCodigoTerritorio;
            this.AgenteCodGrupoImposto = agenteCodigoGrupoImposto;
            this.AgenteTipo = agenteTipo;
            this.AgenteTipoContribuinte = agenteTipoContribuinte;
            this.AgenteVendedor = agenteVendedor;
            this.OperacaoCodigo = operacaoCodigo;
            this.FilialCodigo = filialCodigo;
            this.FilialEstado = filialEstado;
            this.NaturezaCodigo = naturezaCodigo;
        }

        public ParametrosRegrasPreco(
            string agenteCodigo,
            string agenteCodigoGrupoPreco,
            string agenteEstado,
            string agenteCodigoTerritorio,
            string agenteCodigoGrupoImposto,
            string agenteVendedor,
            string filialCodigo,
            string filialEstado,
            DateTime dataPedido,
            string operacaoCodigo,
            string naturezaCodigo,
            string cCustoCodigo,
            string fato = "SAI"
        )
        {
            // TipoPedido, Destinacao, AgenteTipo and AgenteTipoContribuinte are not assigned here
            // and stay null, since no initialiser sets them.
            this.AgenteCodigo = agenteCodigo;
            this.AgenteCodigoGrupoPreco = agenteCodigoGrupoPreco;
            this.AgenteEstado = agenteEstado;
            this.AgenteCodigoTerritorio = agenteCodigoTerritorio;
            this.AgenteCodGrupoImposto = agenteCodigoGrupoImposto;
            this.AgenteVendedor = agenteVendedor;

            this.FilialCodigo = filialCodigo;
            this.FilialEstado = filialEstado;

            this.DataPedido = dataPedido;

            this.OperacaoCodigo = operacaoCodigo;
            this.NaturezaCodigo = naturezaCodigo;

            this.TipoProdutoCodigo = cCustoCodigo;
            this.Fato = fato;
        }

        /// <summary>
        /// Returns true only when all twelve listed fields are non-empty: the eleven inside the
        /// negated group plus NaturezaCodigo. For example, AgenteVendedor "" makes it false, while
        /// TipoPedido, Destinacao, AgenteTipo and AgenteTipoContribuinte are ignored.
        /// </summary>
        public bool ValidaRegraTabelaPrecoCliente()
        {
            // IsNullOrEmpty treats a whitespace-only value such as " " as filled, so such a field
            // passes this check.
            if (
            !(!string.IsNullOrEmpty(TipoProdutoCodigo) && 
            !string.IsNullOrEmpty(Fato) && 
            !string.IsNullOrEmpty(AgenteCodigo) && 
            !string.IsNullOrEmpty(AgenteCodigoGrupoPreco) && 
            !string.IsNullOrEmpty(AgenteEstado) && 
            !string.IsNullOrEmpty(AgenteCodigoTerritorio) && 
            !string.IsNullOrEmpty(AgenteCodGrupoImposto) &&
            !string.IsNullOrEmpty(AgenteVendedor) &&              
            !string.IsNullOrEmpty(OperacaoCodigo) &&
            !string.IsNullOrEmpty(FilialCodigo) &&
            !string.IsNullOrEmpty(FilialEstado)) ||
            string.IsNullOrEmpty(NaturezaCodigo)
            )
            return false;
            return true;
        }

        /// <summary>
        /// Requires sixteen non-empty fields, the twelve of ValidaRegraTabelaPrecoCliente plus
        /// TipoPedido, Destinacao, AgenteTipo and AgenteTipoContribuinte. Any instance passing this
        /// check therefore also passes the other one.
        /// </summary>
        public bool ValidaRegraItemPedido()
        {
            if (
            !(!string.IsNullOrEmpty(TipoPedido) &&
            !string.IsNullOrEmpty(Destinacao) &&
            !string.IsNullOrEmpty(TipoProdutoCodigo) &&
            !string.IsNullOrEmpty(Fato) &&

            !string.IsNullOrEmpty(AgenteCodigo) &&
            !string.IsNullOrEmpty(AgenteCodigoGrupoPreco) &&
            !string.IsNullOrEmpty(AgenteEstado) &&
            !string.IsNullOrEmpty(AgenteCodigoTerritorio) &&
            !string.IsNullOrEmpty(AgenteCodGrupoImposto) &&
            !string.IsNullOrEmpty(AgenteTipo) &&
            !string.IsNullOrEmpty(AgenteTipoContribuinte) &&
            !string.IsNullOrEmpty(AgenteVendedor) &&

            !string.IsNullOrEmpty(OperacaoCodigo) &&
            !string.IsNullOrEmpty(FilialCodigo) &&
            !string.IsNullOrEmpty(FilialEstado)) ||
            string.IsNullOrEmpty(NaturezaCodigo)
            )
            return false;
            return true;
        }

    }
}
