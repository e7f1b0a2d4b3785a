/*
 * Plain data holder for one asset record, with no logic of its own. String codes and names start
 * as empty strings. Money amounts are decimals starting at zero. Each date starts as the date part
 * of DateTime.Now, taken when the object is constructed.
 */
using System;

namespace Modelo.Patrimonio
{
    public class PatBem
    {
        public string Id { get; set; } = "";
        public string CodFilial { get; set; } = "";
        public string CodLocalizacao { get; set; } = "";
        public string CodGrupo { get; set; } = "";
        public string CodAgregador { get; set; } = "";
        public string NomeAgregador { get; set; } = "";
        public string CodProduto { get; set; } = "";
        public string NomeProduto { get; set; } = "";
        public string NumPatrimonio { get; set; } = "";
        public string Descricao { get; set; } = "";
        public string Caracteristica { get; set; } = "";
        public string Observacao { get; set; } = "";
        public string CodCCusto { get; set; } = "";
        /// <summary>
        /// The explicit backing fields behave the same as auto-properties: no checks, rounding or
        /// range limits are applied to the amounts.
        /// </summary>
        private decimal vrSegurado = 0;
        public decimal VrSegurado
        {
            get { return vrSegurado; }
            set { vrSegurado = value; }
        }
        private decimal vrPremio = 0;
        public decimal VrPremio
        {
            get { return vrPremio; }
            set { vrPremio = value; }
        }
        public string CodSeguradora { get; set; } = "";
        /// <summary>
        /// These dates default to the construction day rather than DateTime.MinValue, so an unset
        /// date reads as today. For example, nothing here distinguishes a missing DataBaixa from a
        /// disposal recorded today.
        /// </summary>
        public DateTime DataVencimentoSeguro { get; set; } = DateTime.Now.Date;
        public string CodResponsavel { get; set; } = "";
        public DateTime DataResponsavel { get; set; } = DateTime.Now.Date;
        public string CodFornecedor { get; set; } = "";
        public string NomeFornecedor { get; set; } = "";
        public DateTime DataBaixa { get; set; } = DateTime.Now.Date;
        public string CodMotivoBaixa { get; set; } = "";
        private decimal vrCompra = 0;
        public decimal VrCompra
        {
            get { return vrCompra; }
            set { vrCompra = value; }
        }
        private decimal vrVenda = 0;
        public decimal VrVenda
        {
            get { return vrVenda; }
            set { vrVenda = value; }
        }
        public string Imagem { get; set; } = "";
        public PatBem() 
        {
        }
    }
}
