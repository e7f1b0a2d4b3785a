using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Essa classe deve ser sobreposta na Models\Calnelio\SpedFiscalBll\SpfRegC195.cs
    /// para aumentar funcionalidade do objeto que foi gerado pelo CodeMaid.
    /// </summary>
    public class SpfRegC195
    {
        public long ID { get; set; }

        public long ID_PAI { get; set; }

        public long LINHA { get; set; }

        public long HASH { get; set; }

        public string REG { get; set; }

        public string COD_OBS { get; set; }

        public string TXT_COMPL { get; set; }

        public SpfRegC195()
		{
		}

		/// <summary>
		/// Esse construtor deve ser sobreposto na Models\Calnelio\SpedFiscalBll\SpfRegC195.cs
		/// para aumentar funcionalidade do objeto que foi gerado pelo CodeMaid.
		/// </summary>
		/// <param name="spedObj"></param>
		public SpfRegC195(RegistroC195 spedObj, long idPai, long hash, long linha)
        {
            // ID 0 marks a record not yet stored; the real id comes from Incluir.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            // Convert.ToString keeps null as null for string sources, and those nulls are stored
            // as DBNull by the DAL.
            REG = Convert.ToString(spedObj.Reg);
            COD_OBS = Convert.ToString(spedObj.CodObs);
            TXT_COMPL = Convert.ToString(spedObj.TxtCompl);
        }
    }
}
