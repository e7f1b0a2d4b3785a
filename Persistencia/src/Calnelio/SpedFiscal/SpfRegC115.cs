/*
 * Holds the fields of one C115 record as text, plus a row ID, a parent ID, a line number and a
 * hash. The parameterless constructor leaves every property at its default for later filling. The
 * other constructor copies each field of a FiscalBr EFD Fiscal RegistroC115 and takes the
 * bookkeeping values from its caller.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC115
    {
        public long ID { get; set; }

        public long ID_PAI { get; set; }

        public long LINHA { get; set; }

        public long HASH { get; set; }

        public string REG { get; set; }

        public string IND_CARGA { get; set; }

        public string CNPJ_COL { get; set; }

        public string IE_COL { get; set; }

        public string CPF_COL { get; set; }

        public string COD_MUN_COL { get; set; }

        public string CNPJ_ENTG { get; set; }

        public string IE_ENTG { get; set; }

        public string CPF_ENTG { get; set; }

        public string COD_MUN_ENTG { get; set; }
        public SpfRegC115()
        {

            
        }
        /// <summary>
        /// ID_PAI, HASH and LINHA come from the arguments, not from spedObj, and ID is set to 0.
        /// The argument order is idPai, hash, linha, which differs from the property order ID_PAI,
        /// LINHA, HASH, so callers must pass hash before linha.
        /// </summary>
        public SpfRegC115(FiscalBr.EFDFiscal.BlocoC.RegistroC115 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            // Each source field goes through Convert.ToString, so every property is stored as a
            // string whatever the field's own type.
            this.REG = Convert.ToString(spedObj.Reg);
            this.IND_CARGA = Convert.ToString(spedObj.IndCarga);
            this.CNPJ_COL = Convert.ToString(spedObj.CnpjCol);
            this.IE_COL = Convert.ToString(spedObj.IeCol);
            this.CPF_COL = Convert.ToString(spedObj.CpfCol);
            this.COD_MUN_COL = Convert.ToString(spedObj.CodMunCol);
            this.CNPJ_ENTG = Convert.ToString(spedObj.CnpjEntg);
            this.IE_ENTG = Convert.ToString(spedObj.IeEntg);
            this.CPF_ENTG = Convert.ToString(spedObj.CpfEntg);
            this.COD_MUN_ENTG = Convert.ToString(spedObj.CodMunEntg);
        }
    }
}
