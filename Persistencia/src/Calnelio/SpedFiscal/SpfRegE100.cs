/// <summary>  
/// Classe mae TABELA dbo.SpfRegE100  
/// </summary>  
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Row model for table dbo.SpfRegE100. DT_INI and DT_FIN are nullable so NULL dates can
	/// round-trip through the DAL.
	/// </summary>
	public class SpfRegE100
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
        /// Campo DT_INI
        /// </summary> 
        public DateTime? DT_INI {get;set;}

        /// <summary>  
        /// Campo DT_FIN
        /// </summary> 
        public DateTime? DT_FIN {get;set;}
   
        /// <summary>  
        /// Construtor vazio
        /// </summary> 
        public SpfRegE100()
        {}
      
        /// <summary>  
        /// Construtor populado
        /// </summary> 
        public SpfRegE100(
FiscalBr.EFDFiscal.BlocoE.RegistroE100 spedObj,
long idPai, long hash, long linha)
        {
            // ID stays 0 until the row is inserted. The DAL's Incluir returns the generated key
            // but does not write it back here.
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            // Convert.ToDateTime turns a null source value into DateTime.MinValue, not null. A
            // date that is missing in the parsed line is therefore stored as that date rather than
            // NULL.
            this.DT_INI = Convert.ToDateTime(spedObj.DtIni);
            this.DT_FIN = Convert.ToDateTime(spedObj.DtFin);
        }
	}
}
