using System;
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.Bloco9;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Row shape of [dbo].[SpfReg9900]; numeric counts are kept as text.
    /// </summary>
    public class SpfReg9900 
    {

	/// <summary>
	/// ID is 0 until the DAL insert sets it from the identity column.
	/// </summary>
	public System.Int64 ID { get; set; }
	public System.Int64 ID_PAI { get; set; }
	public System.Int64 LINHA { get; set; }
	public System.Int64 HASH { get; set; }
	public string REG { get; set; }
	public System.String SpfRegBLC { get; set; }
	public System.String QTD_SpfRegBLC { get; set; }


        public SpfReg9900()
        {

        }

        /// <summary>
        /// Carrega a com base em um Registro9900 do SpedFiscal
        /// </summary>
        /// <param name="spedObj"></param>
        public SpfReg9900(Registro9900 spedObj, Int64 idPai, Int64 hash, Int64 linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            // Both block fields are copied from the source record.
            this.SpfRegBLC = Convert.ToString(spedObj.RegBlc);
            this.QTD_SpfRegBLC = Convert.ToString(spedObj.QtdRegBlc);
        }

    }

}
