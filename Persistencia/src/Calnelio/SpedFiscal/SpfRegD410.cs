/*
 * Copies one parsed EFD Block D record D410 into a flat object whose properties use column-style
 * names, along with a parent row id, a hash and a line number supplied by the caller. The mapping
 * constructor holds all the logic, and the parameterless one leaves every property at its default.
 */
using FiscalBr.Common;
using FiscalBr.Common.Sped;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD410
    {

        public long ID { get; set; }

        public long ID_PAI { get; set; }

        public long LINHA { get; set; }

        public long HASH { get; set; }

        public string REG { get; set; }

        public string COD_MOD { get; set; }

        public string SER { get; set; }

        public string SUB { get; set; }

        public string NUM_DOC_INI { get; set; }

        public string NUM_DOC_FIN { get; set; }

        public DateTime? DT_DOC { get; set; }

        public string CST_ICMS { get; set; }

        public string CFOP { get; set; }

        public decimal? ALIQ_ICMS { get; set; }

        public decimal? VL_OPR { get; set; }

        public decimal? VL_DESC { get; set; }

        public decimal? VL_SERV { get; set; }

        public decimal? VL_BC_ICMS { get; set; }

        public decimal? VL_ICMS { get; set; }

        public SpfRegD410() { }

        public SpfRegD410(FiscalBr.EFDFiscal.BlocoD.RegistroD410 spedObj, long idPai, long hash, long linha)
        {
            // ID always starts at 0, while the parent link, hash and line number come from the
            // caller rather than from the record.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            COD_MOD = Convert.ToString(spedObj.CodMod);
            SER = Convert.ToString(spedObj.Ser);
            SUB = Convert.ToString(spedObj.Sub);
            NUM_DOC_INI = Convert.ToString(spedObj.NumDocIni);
            NUM_DOC_FIN = Convert.ToString(spedObj.NumDocFin);
            // Convert.ToDateTime never returns null, so DT_DOC is always set here, and a null
            // source value becomes DateTime.MinValue.
            DT_DOC = Convert.ToDateTime(spedObj.DtDoc);
            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            CFOP = Convert.ToString(spedObj.Cfop);
            // Convert.ToDecimal likewise turns a null source into 0, so none of these nullable
            // amounts is null after this constructor.
            ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            VL_OPR = Convert.ToDecimal(spedObj.VlOpr);
            VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
            VL_SERV = Convert.ToDecimal(spedObj.VlServ);
            VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
        }
    }
}
