/*
 * Holds one D180 record as a set of public properties, matching one table row, and copies its
 * values from a FiscalBr RegistroD180. ID, ID_PAI, LINHA and HASH travel next to the record's own
 * fields: the constructor takes the last three as arguments and sets ID to 0.
 */
using FiscalBr.EFDFiscal.BlocoD;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD180
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string NUM_SEQ { get; set; }
        public string IND_EMIT { get; set; }
        public string CNPJ_CPF_EMIT { get; set; }
        public string UF_EMIT { get; set; }
        public string IE_EMIT { get; set; }
        public string COD_MUN_ORIG { get; set; }
        public string CNPJ_CPF_TOM { get; set; }
        public string UF_TOM { get; set; }
        public string IE_TOM { get; set; }
        public string COD_MUN_DEST { get; set; }
        public string COD_MOD { get; set; }
        public string SER { get; set; }
        public string SUB { get; set; }
        public string NUM_DOC { get; set; }
        public DateTime? DT_DOC { get; set; }
        public Decimal? VL_DOC { get; set; }

		/// <summary>
		/// Copies each field of the parsed record through Convert, turning the text fields into
		/// strings. ID stays 0, and idPai, hash and linha are passed in by the caller.
		/// </summary>
		public SpfRegD180(RegistroD180 spedObj, long idPai, long hash, long linha)
        {
            ID        = 0;
            ID_PAI    = idPai;
            LINHA     = linha;
            HASH      = hash;
            REG = Convert.ToString(spedObj.Reg);
            NUM_SEQ = Convert.ToString(spedObj.NumSeq);
            IND_EMIT = Convert.ToString(spedObj.IndEmit);
            CNPJ_CPF_EMIT = Convert.ToString(spedObj.CnpjCpfEmit);
            UF_EMIT = Convert.ToString(spedObj.UfEmit);
            IE_EMIT = Convert.ToString(spedObj.IeEmit);
            COD_MUN_ORIG = Convert.ToString(spedObj.CodMunOrig);
            CNPJ_CPF_TOM = Convert.ToString(spedObj.CnpjCpfTom);
            UF_TOM = Convert.ToString(spedObj.UfTom);
            IE_TOM = Convert.ToString(spedObj.IeTom);
            COD_MUN_DEST = Convert.ToString(spedObj.CodMunDest);
            COD_MOD = Convert.ToString(spedObj.CodMod);
            SER = Convert.ToString(spedObj.Ser);
            SUB = Convert.ToString(spedObj.Sub);
            NUM_DOC = Convert.ToString(spedObj.NumDoc);
            // DT_DOC and VL_DOC are declared nullable, but Convert.ToDateTime and
            // Convert.ToDecimal always return a value, so after this constructor they are never
            // null.
            DT_DOC = Convert.ToDateTime(spedObj.DtDoc);
            VL_DOC = Convert.ToDecimal(spedObj.VlDoc);
        }

        /// <summary>
        /// Leaves every property at its default: null for strings and nullables, 0 for the long
        /// fields.
        /// </summary>
        public SpfRegD180()
        {

        }
    }
}
