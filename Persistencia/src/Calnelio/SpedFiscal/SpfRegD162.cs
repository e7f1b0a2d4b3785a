/*
 * Holds the values of one RegistroD162 from the FiscalBr EFD Fiscal library as flat properties,
 * plus ID, ID_PAI, LINHA and HASH supplied by the caller.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoD;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD162
    {
        // Construtores
        public SpfRegD162() { }

        /// <summary>
        /// Copies each field of spedObj through Convert, takes ID_PAI, HASH and LINHA exactly as
        /// passed, and leaves ID at 0.
        /// </summary>
        public SpfRegD162(RegistroD162 spedObj, long idPai, long hash, long linha)
        {

            ID = 0; // o id zero deve ser pra autoincrement
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;

            REG = Convert.ToString(spedObj.Reg);
            COD_MOD = Convert.ToString(spedObj.CodMod);
            SER = Convert.ToString(spedObj.Ser);
            NUM_DOC = Convert.ToString(spedObj.NumDoc);
            // Convert.ToDateTime and Convert.ToDecimal turn a null source into DateTime.MinValue
            // and 0. As a result, DT_DOC, VL_DOC, VL_MERC, PESO_BRT and PESO_LIQ are never null
            // after this constructor, even though their types allow it.
            DT_DOC = Convert.ToDateTime(spedObj.DtDoc);
            VL_DOC = Convert.ToDecimal(spedObj.VlDoc);
            VL_MERC = Convert.ToDecimal(spedObj.VlMerc);
            QTD_VOL = Convert.ToString(spedObj.QtdVol);
            PESO_BRT = Convert.ToDecimal(spedObj.PesoBrt);
            PESO_LIQ = Convert.ToDecimal(spedObj.PesoLiq);
        }

        // Propriedades
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string COD_MOD { get; set; }
        public string SER { get; set; }
        public string NUM_DOC { get; set; }
        public DateTime? DT_DOC { get; set; }
        public decimal? VL_DOC { get; set; }
        public decimal? VL_MERC { get; set; }
        public string QTD_VOL { get; set; }
        public decimal? PESO_BRT { get; set; }
        public decimal? PESO_LIQ { get; set; }
    }
}
