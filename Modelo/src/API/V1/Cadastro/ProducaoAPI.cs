using Modelo.Configuracao;
using System;
using System.Collections.Generic;

namespace Modelo.API.V1.Cadastro
{
    /// <summary>
    /// Representa um Movimento de Estoque Interno
    /// </summary>
    public class ProducaoAPI
    {
        #region PROPRIEDADES

        /// <summary>
        /// Identificação do Movimento de Estoque Interno 
        /// </summary>
        public int? Id
        { get; set; } = 0;

        /// <summary>
        /// Número Interno do Movimento de Estoque
        /// </summary>
        public string NumeroInterno
        { get; set; } = string.Empty;

        /// <summary>
        /// Responsável Pelo Movimento de Estoque
        /// </summary>
        public string Responsavel
        { get; set; } = string.Empty;

        /// <summary>
        /// Origem do Movimento de Estoque. Conforme parametrizado no Mega ERP. Necess´rio para determinar o tipo do movimento
        /// </summary>
        public string Origem
        { get; set; } = string.Empty;

        /// <summary>
        /// Produto que será Produzido neste Movimento 
        /// </summary>
        public string CodigoProdutoProducao
        { get; set; } = null;

        /// <summary>
        /// Lista de Series que serão utilizadas na Producao
        /// </summary>
        public List<string> listaSeriesProdutoProducao
        { get; set; } = null;

        /// <summary>
        /// Código da Operação de Estoque
        /// </summary>
        public string CodigoOperacao
        { get; set; } = string.Empty;

        /// <summary>
        /// Quantidade do Produto a ser produzido
        /// </summary>
        public decimal QuantidadeProdutoProducao
        { get => quantidadeProdutoProducao; set => quantidadeProdutoProducao = value; }
        /// <summary>
        /// Quantity uses an explicit backing field hidden from the debugger. It defaults to zero,
        /// while the serial list and product code default to null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal quantidadeProdutoProducao = decimal.Zero;

        /// <summary>
        /// Centro de Custo do Movimento de Estoque 
        /// </summary>
        public CentroCustoAPI CentroCusto
        { get; set; } = null;

        /// <summary>
        /// Código do Centro de Custo do Movimento de Estoque 
        /// </summary>
        public string CodigoCentroCusto
        { get; set; } = string.Empty;

        /// <summary>
        /// Data de Emissão do Movimento de Estoque 
        /// </summary>
        public DateTime DataEmissao
        { get; set; } = DateTime.Now;

        /// <summary>
        /// Data de Entrega do Movimento de Estoque 
        /// </summary>
        public DateTime DataEntrega
        { get; set; } = DateTime.Now;

        /// <summary>
        /// Observações do Movimento de Estoque
        /// </summary>
        public string DadosAdicionais
        { get; set; } = string.Empty;

        /// <summary>
        /// Lista de Itens do Movimento de Estoque
        /// </summary>
        public List<MVInternaItemAPI> Itens
        { get; set; } = new List<MVInternaItemAPI>();

        #endregion
    }
}
