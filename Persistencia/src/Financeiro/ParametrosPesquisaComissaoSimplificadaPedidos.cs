/*
 * Carries the filter and calculation options for a simplified commission search over orders. The
 * filters are destination, order and item status, order type and SAI/ENT flags as nullable
 * booleans, plus date lists and text filters, and plain switches set the calculation. Every
 * property starts with a default value, so a new instance can be used without further setup.
 */
using System;
using System.Collections.Generic;

namespace Persistencia.Financeiro
{
    public class ParametrosPesquisaComissaoSimplificadaPedidos
    {
        /// <summary>
        /// Only resale destination is on by default; bool? also admits null as a third value
        /// besides true and false.
        /// </summary>
        public bool? DestinacaoRevenda { get; set; } = true;
        public bool? DestinacaoIndustrializacao { get; set; } = false;
        public bool? DestinacaoConsumo { get; set; } = false;
        
		/// <summary>
		/// All order and item statuses start selected, so status excludes nothing until a caller
		/// clears one.
		/// </summary>
		public bool? StatusAberto { get; set; } = true;
        public bool? StatusFechado { get; set; } = true;
        public bool? StatusCancelado { get; set; } = true;
        public bool? StatusItemAberto { get; set; } = true;
        public bool? StatusItemFechado { get; set; } = true;
        public bool? StatusItemCancelado { get; set; } = true;
        /// <summary>
        /// By default only the normal order type is selected.
        /// </summary>
        public bool? TipoNormal { get; set; } = true;
        public bool? TipoColeta { get; set; } = false;
        public bool? TipoBackOrder { get; set; } = false;
        public bool? FatoSAI { get; set; } = true;
        public bool? FatoENT { get; set; } = true;
		
        /// <summary>
        /// Lists start empty rather than null, so consumers can enumerate them without a null
        /// check.
        /// </summary>
        public List<DateTime> DataEmissao { get; set; } = new List<DateTime>();
        public List<DateTime> DataEntrega { get; set; } = new List<DateTime>();
        public List<DateTime> DataLiberacao { get; set; } = new List<DateTime>();

        /// <summary>
        /// Text filters default to empty strings, never null.
        /// </summary>
        public string CentroCusto { get; set; } = string.Empty;  
        public string CliFor { get; set; } = string.Empty;
        public string CPG { get; set; } = string.Empty;
        public string Filial { get; set; } = string.Empty;
        public string Natureza { get; set; } = string.Empty;
        public string Operador { get; set; } = string.Empty;
        public string Pedido { get; set; } = string.Empty;
        public string Produto { get; set; } = string.Empty;
        public string Territorio { get; set; } = string.Empty;
        public string Tic { get; set; } = string.Empty;
        public string Origem { get; set; } = string.Empty;
        public string VendedorComprador { get; set; } = string.Empty;
		
        /// <summary>
        /// Plain bool switches, all off by default; unlike the filters above they cannot be null.
        /// </summary>
        public bool CalcularItemAItem { get; set; } = false;
        public bool UsarVendedorCadastro { get; set; } = false;
        public bool OrdernarPorFilial { get; set; } = false;
        public bool SubtrairAcrescimos { get; set; } = false;
        public bool SubtrairImpostos { get; set; } = false;
        public bool SomarDescontos { get; set; } = false;
        public bool UtilizarVendedorCadastro { get; set; } = false;

    }
}
