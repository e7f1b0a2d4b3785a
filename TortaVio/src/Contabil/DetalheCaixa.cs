/*
 * Holds one record as a flat data object with only public get/set auto-properties and no logic or
 * validation, so unset strings stay null, Data stays DateTime.MinValue and Valor stays zero.
 */
using System;

namespace TortaVio.Contabil
{
    public class DetalheCaixa
    {
        public int Id { get; set; }
        public string Filial { get; set; }
        public string Fato { get; set; }
        public DateTime Data { get; set; }
        /// <summary>
        /// No sign or range check applies here, so negative amounts are stored as given.
        /// </summary>
        public decimal Valor { get; set; }
        public string CodEspecie { get; set; }
        public string NomeEspecie { get; set; }
        public string Tic { get; set; }
        public string CodOrigem { get; set; }
        public string Historico { get; set; }
        /// <summary>
        /// Natureza, Caixa and CliFor each repeat the same five fields: code, name, account,
        /// reduced account and account name, all flat in this record.
        /// </summary>
        public string Natureza { get; set; }
        public string NomeNatureza { get; set; }
        public string ContaNatureza { get; set; }
        public string ReduzidaNatureza { get; set; }
        public string NomeContaNatureza { get; set; }
        public string Caixa { get; set; }
        public string NomeCaixa { get; set; }
        public string ContaCaixa { get; set; }
        public string ReduzidaCaixa { get; set; }
        public string NomeContaCaixa { get; set; }
        public string CliFor { get; set; }
        public string NomeCliFor { get; set; }
        public string ContaCliFor { get; set; }
        public string ReduzidaCliFor { get; set; }
        public string NomeContaCliFor { get; set; }
    }

}
