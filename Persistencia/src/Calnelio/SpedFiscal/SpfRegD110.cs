/*
 * Holds one D110 record as a flat row: database ID, parent ID_PAI, source LINHA and HASH, next to
 * the item number, item code and two amounts. The parameterless constructor leaves everything at
 * its default. The other constructor copies a parsed FiscalBr RegistroD110 with ID set to 0.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo;
using Persistencia;
using FiscalBr.Common.Sped;
using static System.Net.Mime.MediaTypeNames;
using Microsoft.Win32;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD110
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string NUM_ITEM { get; set; }
        public string COD_ITEM { get; set; }
        public decimal? VL_SERV { get; set; }
        public decimal? VL_OUT { get; set; }

        public SpfRegD110() { }

        /// <summary>
		/// Construtor
		/// </summary>
        public SpfRegD110(FiscalBr.EFDFiscal.BlocoD.RegistroD110 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;

			this.REG = Convert.ToString(spedObj.Reg);
			this.NUM_ITEM = Convert.ToString(spedObj.NumItem);
			this.COD_ITEM = Convert.ToString(spedObj.CodItem);
			// A null source amount becomes 0 through Convert.ToDecimal, so VL_SERV and VL_OUT are
			// never null after this constructor.
			this.VL_SERV = Convert.ToDecimal(spedObj.VlServ);
			this.VL_OUT = Convert.ToDecimal(spedObj.VlOut);
        }
    }
}
