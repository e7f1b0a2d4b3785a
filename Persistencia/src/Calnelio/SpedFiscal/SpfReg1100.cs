/*
 * Holds one 1100 record as flat properties. It can be filled from a FiscalBr Registro1100, to
 * which it adds a database key, a parent key, a line number and a hash supplied separately.
 */
using System;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1100
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string IND_DOC { get; set; }
        public string NRO_DE { get; set; }
        public DateTime? DT_DE { get; set; }
        public string NAT_EXP { get; set; }
        public string NRO_RE { get; set; }
        public DateTime? DT_RE { get; set; }
        public string CHC_EMB { get; set; }
        public DateTime? DT_CHC { get; set; }
        public DateTime? DT_AVB { get; set; }
        public string TP_CHC { get; set; }
        public string PAIS { get; set; }
        public SpfReg1100()
        {
        }
        /// <summary>
        /// Copies each field of spedObj, turning the text fields into strings with Convert.ToString
        /// and assigning the four dates directly. ID starts at 0, while idPai, hash and linha come
        /// from the caller rather than from spedObj.
        /// </summary>
        public SpfReg1100(Registro1100 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            IND_DOC = Convert.ToString(spedObj.IndDoc);
            NRO_DE = Convert.ToString(spedObj.NroDe);
            DT_DE = spedObj.DtDe;
            NAT_EXP = Convert.ToString(spedObj.NatExp);
            NRO_RE = Convert.ToString(spedObj.NroRe);
            DT_RE = spedObj.DtRe;
            CHC_EMB = Convert.ToString(spedObj.ChcEmb);
            DT_CHC = spedObj.DtChc;
            DT_AVB = spedObj.DtAvb;
            TP_CHC = Convert.ToString(spedObj.TpChc);
            PAIS = Convert.ToString(spedObj.Pais);
        }
    }
}
