using FiscalBr.Common.Sped;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Classe para a manutenção dos dados relacinados ao SpfRegB035
    /// </summary>
    public class SpfRegB035
    {
        #region [Atributos]
        /// <summary>
		/// Côdigo de identificação - PK
        /// </summary>
		public long ID { get; set; }
        /// <summary>
		/// ID do registro pai do SpfRegB035 - FK[SpfRegB030]
        /// </summary>
        public long ID_PAI { get; set; }
        /// <summary>
		/// Linha referente ao SpfRegB035
        /// </summary>
        public long LINHA { get; set; }
        /// <summary>
		/// Hash para segurança do SpfRegB035
        /// </summary>
        public long HASH { get; set; }

        /// <summary>
        /// REG
        /// </summary>
        public string? REG { get; set; }

        /// <summary>
        /// VL_CONT_P
        /// </summary>
        public decimal? VL_CONT_P { get; set; }

        /// <summary>
        /// VL_BC_ISS_P
        /// </summary>
        public decimal? VL_BC_ISS_P { get; set; }

        /// <summary>
        /// ALIQ_ISS
        /// </summary>
        public decimal? ALIQ_ISS { get; set; }

        /// <summary>
        /// VL_ISS_P
        /// </summary>
        public decimal? VL_ISS_P { get; set; }

        /// <summary>
        /// VL_ISNT_ISS_P
        /// </summary>
        public decimal? VL_ISNT_ISS_P { get; set; }

        /// <summary>
        /// COD_SERV
        /// </summary>
        public string? COD_SERV { get; set; }

        #endregion
        public SpfRegB035()
        {
            
        }
        /// <summary>
        /// Builds a storable row from a parsed SPED B035 record. Parent ID, hash and line number
        /// come from the caller, not from spedObj.
        /// </summary>
        public SpfRegB035(FiscalBr.EFDFiscal.BlocoB.RegistroB035 spedObj, long idPai, long hash, long linha)
        {
            // ID starts at 0 here; it is not taken from spedObj.
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            // Convert.ToDecimal turns a null source into 0, so these properties are never null
            // after this constructor even though they are nullable.
            this.VL_CONT_P = Convert.ToDecimal(spedObj.VlContP);
            this.VL_BC_ISS_P = Convert.ToDecimal(spedObj.VlBcIssP);
            this.ALIQ_ISS = Convert.ToDecimal(spedObj.AliqIss);
            this.VL_ISS_P = Convert.ToDecimal(spedObj.VlIssP);
            this.VL_ISNT_ISS_P = Convert.ToDecimal(spedObj.VlIsntIssP);
            this.COD_SERV = Convert.ToString(spedObj.CodServ);
        }
    }
}
