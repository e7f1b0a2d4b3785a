using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{	
	/// <summary>
	/// In-memory form of a C111 record: a process reference linked to its parent row through
	/// ID_PAI.
	/// </summary>
	public class SpfRegC111
    {
        #region Propriedades
        public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string NUM_PROC { get; set; }
		public string IND_PROC { get; set; }
		#endregion

		#region Construtor
        public SpfRegC111()// Construtor vazio gerado para facilitar iniciar registros em outras rotinas
		{			
        }
		/*
		* Contrutor
		* O construtor recebe o objeto Orinal do componente importado(spedObj), 
		* o id do registro pai (idPai),
		* Id de HASH para identificar registros em blocos (hash),
		* Qual a linha que está sendo processado no arquivo (linha),
		* QUALQUER REGISTRO TEM ESTES ATRIBUTOS.---
		* 
		* Para convesão de tipos usar Convert.ToString/ToBoolean/.... evita exceções
		*/
		public SpfRegC111(RegistroC111 spedObj, long idPai, long hash, long linha)
		{
			// ID 0 marks a record not yet stored. The real value comes from the return of Incluir.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			// Convert.ToString turns a null from the imported object into an empty string, so
			// these fields are never null here.
			REG = Convert.ToString(spedObj.Reg);
			NUM_PROC = Convert.ToString(spedObj.NumProc);
			IND_PROC = Convert.ToString(spedObj.IndProc);
		}
        #endregion
	}
}
