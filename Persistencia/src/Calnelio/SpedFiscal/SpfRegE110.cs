/// <summary>  
/// Classe mae TABELA dbo.SpfRegE110  
/// </summary>  
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Row model for table dbo.SpfRegE110. All amounts are nullable decimals so NULL columns can
	/// round-trip, but the populated constructor never leaves them null.
	/// </summary>
	public class SpfRegE110
    {
        
        /// <summary>  
        /// Campo ID
        /// </summary> 
        //CHAVE PRIMARIA
        public Int64 ID { get; set; }

        /// <summary>  
        /// Campo ID_PAI
        /// </summary> 
        public Int64 ID_PAI {get;set;}

        /// <summary>  
        /// Campo LINHA
        /// </summary> 
        public Int64 LINHA {get;set;}

        /// <summary>  
        /// Campo HASH
        /// </summary> 
        public Int64 HASH {get;set;}

        /// <summary>  
        /// Campo REG
        /// </summary> 
        public string REG {get;set;}

        /// <summary>  
        /// Campo VL_TOT_DEBITOS
        /// </summary> 
        public decimal? VL_TOT_DEBITOS {get;set;}

        /// <summary>  
        /// Campo VL_AJ_DEBITOS
        /// </summary> 
        public decimal? VL_AJ_DEBITOS {get;set;}

        /// <summary>  
        /// Campo VL_TOT_AJ_DEBITOS
        /// </summary> 
        public decimal? VL_TOT_AJ_DEBITOS {get;set;}

        /// <summary>  
        /// Campo VL_ESTORNOS_CRED
        /// </summary> 
        public decimal? VL_ESTORNOS_CRED {get;set;}

        /// <summary>  
        /// Campo VL_TOT_CREDITOS
        /// </summary> 
        public decimal? VL_TOT_CREDITOS {get;set;}

        /// <summary>  
        /// Campo VL_AJ_CREDITOS
        /// </summary> 
        public decimal? VL_AJ_CREDITOS {get;set;}

        /// <summary>  
        /// Campo VL_TOT_AJ_CREDITOS
        /// </summary> 
        public decimal? VL_TOT_AJ_CREDITOS {get;set;}

        /// <summary>  
        /// Campo VL_ESTORNOS_DEB
        /// </summary> 
        public decimal? VL_ESTORNOS_DEB {get;set;}

        /// <summary>  
        /// Campo VL_SLD_CREDOR_ANT
        /// </summary> 
        public decimal? VL_SLD_CREDOR_ANT {get;set;}

        /// <summary>  
        /// Campo VL_SLD_APURADO
        /// </summary> 
        public decimal? VL_SLD_APURADO {get;set;}

        /// <summary>  
        /// Campo VL_TOT_DED
        /// </summary> 
        public decimal? VL_TOT_DED {get;set;}

        /// <summary>  
        /// Campo VL_ICMS_RECOLHER
        /// </summary> 
        public decimal? VL_ICMS_RECOLHER {get;set;}

        /// <summary>  
        /// Campo VL_SLD_CREDOR_TRANSPORTAR
        /// </summary> 
        public decimal? VL_SLD_CREDOR_TRANSPORTAR {get;set;}

        /// <summary>  
        /// Campo DEB_ESP
        /// </summary> 
        public decimal? DEB_ESP {get;set;}
   
        /// <summary>  
        /// Construtor vazio
        /// </summary> 
        public SpfRegE110()
        {}
      
        /// <summary>  
        /// Construtor populado
        /// </summary> 
        public SpfRegE110(
FiscalBr.EFDFiscal.BlocoE.RegistroE110 spedObj,
long idPai, long hash, long linha)
        {
            // ID stays 0 until the row is inserted; the table generates the key.
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            // Convert.ToDecimal turns a null source value into 0, not null. An amount missing from
            // the parsed line is therefore stored as 0.00 instead of NULL.
            this.VL_TOT_DEBITOS = Convert.ToDecimal(spedObj.VlTotDebitos);
            this.VL_AJ_DEBITOS = Convert.ToDecimal(spedObj.VlAjDebitos);
            this.VL_TOT_AJ_DEBITOS = Convert.ToDecimal(spedObj.VlTotAjDebitos);
            this.VL_ESTORNOS_CRED = Convert.ToDecimal(spedObj.VlEstornosCred);
            this.VL_TOT_CREDITOS = Convert.ToDecimal(spedObj.VlTotCreditos);
            this.VL_AJ_CREDITOS = Convert.ToDecimal(spedObj.VlAjCreditos);
            this.VL_TOT_AJ_CREDITOS = Convert.ToDecimal(spedObj.VlTotAjCreditos);
            this.VL_ESTORNOS_DEB = Convert.ToDecimal(spedObj.VlEstornosDeb);
            this.VL_SLD_CREDOR_ANT = Convert.ToDecimal(spedObj.VlSldCredorAnt);
            this.VL_SLD_APURADO = Convert.ToDecimal(spedObj.VlSldApurado);
            this.VL_TOT_DED = Convert.ToDecimal(spedObj.VlTotDed);
            this.VL_ICMS_RECOLHER = Convert.ToDecimal(spedObj.VlIcmsRecolher);
            this.VL_SLD_CREDOR_TRANSPORTAR = Convert.ToDecimal(spedObj.VlSldCredorTransportar);
            this.DEB_ESP = Convert.ToDecimal(spedObj.DebEsp);
        }
	}
}
