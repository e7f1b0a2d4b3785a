/*
 * Holds one 9001 record as a flat object whose properties match the [dbo].[SpfReg9001] columns
 * used by SpfReg9001DAL. The empty constructor serves the DAL's row parsing, and the other copies
 * Reg and IndMov from a Registro9001 along with the given parent ID, hash and line.
 */
using System;
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.Bloco9;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg9001 
    {

	public System.Int64 ID { get; set; }
	public System.Int64 ID_PAI { get; set; }
	public System.Int64 LINHA { get; set; }
	public System.Int64 HASH { get; set; }
	public string REG { get; set; }
	public string IND_MOV { get; set; }


        public SpfReg9001()
        {

        }

        /// <summary>
        /// Carrega a com base em um Registro9001 do SpedFiscal
        /// </summary>
        /// <param name="spedObj"></param>
        public SpfReg9001(Registro9001 spedObj, Int64 idPai, Int64 hash, Int64 linha)
        {
            // ID stays 0 because SpfReg9001DAL.Incluir leaves ID out of its INSERT and returns the
            // generated value.
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.IND_MOV = Convert.ToString(spedObj.IndMov);
        }

    }

}
