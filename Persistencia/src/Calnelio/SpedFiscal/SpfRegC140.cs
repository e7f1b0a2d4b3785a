/*
 * Holds one C140 record of an EFD Fiscal file as flat columns, built from a FiscalBr RegistroC140
 * plus its parent ID, hash and line number.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC140
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string IND_EMIT { get; set; }
        public string IND_TIT { get; set; }
        public string DESC_TIT { get; set; }
        public string NUM_TIT { get; set; }
        public string QTD_PARC { get; set; }
        public decimal? VL_TIT { get; set; }

        public SpfRegC140()
        { }

        /// <summary>
        /// Copies each record field into its column, text fields through Convert.ToString; idPai,
        /// hash and linha are stored unchanged.
        /// </summary>
        public SpfRegC140(RegistroC140 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            IND_EMIT = Convert.ToString(spedObj.IndEmit);
            IND_TIT = Convert.ToString(spedObj.IndTit);
            DESC_TIT = Convert.ToString(spedObj.DescTit);
            NUM_TIT = Convert.ToString(spedObj.NumTit);
            QTD_PARC = Convert.ToString(spedObj.QtdParc);
            // Convert.ToDecimal always returns a value, so this constructor never leaves VL_TIT
            // null; only the parameterless constructor does.
            VL_TIT = Convert.ToDecimal(spedObj.VlTit);
        }
    }
}
