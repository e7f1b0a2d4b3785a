/*
 * Holds one 1300 record in the shape of its table columns: three link fields (ID_PAI, LINHA, HASH)
 * plus nullable data fields. It is built either empty, to be filled property by property, or from
 * a FiscalBr Registro1300 together with the parent ID, hash and line given by the caller.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1300
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string? REG { get; set; }
        public string? COD_ITEM { get; set; }
        public DateTime? DT_FECH { get; set; }
        public decimal? ESTQ_ABERT { get; set; }
        public decimal? VOL_ENTR { get; set; }
        public decimal? VOL_DISP { get; set; }
        public decimal? VOL_SAIDAS { get; set; }
        public decimal? ESTQ_ESCR { get; set; }
        public decimal? VAL_AJ_PERDA { get; set; }
        public decimal? VAL_AJ_GANHO { get; set; }
        public decimal? FECH_FISICO { get; set; }
        public SpfReg1300()
        {
        }

        /// <summary>
        /// ID is set to 0 and the link fields come from the arguments; DT_FECH is copied as is,
        /// while each decimal goes through Convert.ToDecimal, which returns a plain decimal, so
        /// those properties are never null after this constructor.
        /// </summary>
        public SpfReg1300(FiscalBr.EFDFiscal.Bloco1.Registro1300 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.COD_ITEM = Convert.ToString(spedObj.CodItem);
            this.DT_FECH = spedObj.DtFech;
            this.ESTQ_ABERT = Convert.ToDecimal(spedObj.EstqAbert);
            this.VOL_ENTR = Convert.ToDecimal(spedObj.VolEntr);
            this.VOL_DISP = Convert.ToDecimal(spedObj.VolDisp);
            this.VOL_SAIDAS = Convert.ToDecimal(spedObj.VolSaidas);
            this.ESTQ_ESCR = Convert.ToDecimal(spedObj.EstqEscr);
            this.VAL_AJ_PERDA = Convert.ToDecimal(spedObj.ValAjPerda);
            this.VAL_AJ_GANHO = Convert.ToDecimal(spedObj.ValAjGanho);
            this.FECH_FISICO = Convert.ToDecimal(spedObj.FechFisico);
        }
    }
}
