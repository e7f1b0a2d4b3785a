/*
 * Holds one H005 row, with its inventory date, value and reason text, alongside the parent ID,
 * hash and line number. It is built either empty or from a RegistroH005 together with the caller's
 * parent ID, hash and line.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal.BlocoH;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegH005 
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public DateTime? DT_INV { get; set; }
        public decimal? VL_INV { get; set; }
        public string MOT_INV { get; set; }

        public SpfRegH005()
        {
        }

        /// <summary>
        /// Convert.ToDateTime and Convert.ToDecimal either return a value or throw. So objects
        /// built here never have a null DT_INV or VL_INV; only the parameterless constructor leaves
        /// them null.
        /// </summary>
        public SpfRegH005(RegistroH005 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = System.Convert.ToString(spedObj.Reg);
            DT_INV = System.Convert.ToDateTime(spedObj.DtInv);
            VL_INV = System.Convert.ToDecimal(spedObj.VlInv);
            MOT_INV = System.Convert.ToString(spedObj.MotInv);
        }

    }
}
