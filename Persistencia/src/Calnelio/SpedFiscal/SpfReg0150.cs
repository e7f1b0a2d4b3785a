/*
 * Holds one Registro0150 entry as flat properties, filled either one by one after the
 * parameterless constructor or copied in one step from a parsed Registro0150 together with the
 * parent ID, hash and line number supplied by the caller.
 */
using System;
using FiscalBr.EFDFiscal.Bloco0;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg0150
    {
        /// <summary>
        /// ID, ID_PAI, LINHA and HASH are numeric bookkeeping kept apart from the record's text
        /// fields, and the copying constructor takes the last three from its arguments.
        /// </summary>
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string COD_PART { get; set; }
        public string NOME { get; set; }
        public string COD_PAIS { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string IE { get; set; }
        public string COD_MUN { get; set; }
        public string SUFRAMA { get; set; }
        public string ENDERECO { get; set; }
        public string NUM { get; set; }
        public string COMPL { get; set; }
        public string BAIRRO { get; set; }

        public SpfReg0150()
        {
        }

        /// <summary>
        /// Builds the model from a parsed Registro0150. ID starts at 0 until storage assigns one.
        /// ENDERECO is copied from the End field of spedObj.
        /// </summary>
        public SpfReg0150(Registro0150 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            // Every copied field goes through Convert.ToString, so any field that is not already a
            // string is turned into text, and numbers are formatted with the current culture.
            this.REG = Convert.ToString(spedObj.Reg);
            this.COD_PART = Convert.ToString(spedObj.CodPart);
            this.NOME = Convert.ToString(spedObj.Nome);
            this.COD_PAIS = Convert.ToString(spedObj.CodPais);
            this.CNPJ = Convert.ToString(spedObj.Cnpj);
            this.CPF = Convert.ToString(spedObj.Cpf);
            this.IE = Convert.ToString(spedObj.Ie);
            this.COD_MUN = Convert.ToString(spedObj.CodMun);
            this.SUFRAMA = Convert.ToString(spedObj.Suframa);
            this.ENDERECO = Convert.ToString(spedObj.End);
            this.NUM = Convert.ToString(spedObj.Num);
            this.COMPL = Convert.ToString(spedObj.Compl);
            this.BAIRRO = Convert.ToString(spedObj.Bairro);
        }
    }
}
