/*
 * Holds one Registro1975 record as a flat row with its own ID, a parent ID, a line number and a
 * hash. It is filled either property by property or by the constructor that copies the record's
 * fields.
 */
namespace Persistencia.Calnelio.SpedFiscal
{
    using FiscalBr.Common.Sped;
    using FiscalBr.EFDFiscal.Bloco1;

    public class SpfReg1975
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public decimal? ALIQ_IMP_BASE { get; set; }
        public decimal? G3_10 { get; set; }
        public decimal? G3_11 { get; set; }
        public decimal? G3_12 { get; set; }

        public SpfReg1975()
        {
        }

        public SpfReg1975(Registro1975 spedObj, long idPai, long hash, long linha)
        {
            // ID starts at zero because the source record supplies none. Each decimal is wrapped
            // as a value, so none of the four is ever null after this constructor.
            this.ID = 0L;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = System.Convert.ToString(spedObj.Reg);
            this.ALIQ_IMP_BASE = new decimal?(System.Convert.ToDecimal(spedObj.AliqImpBase));
            this.G3_10 = new decimal?(System.Convert.ToDecimal(spedObj.G310));
            this.G3_11 = new decimal?(System.Convert.ToDecimal(spedObj.G311));
            this.G3_12 = new decimal?(System.Convert.ToDecimal(spedObj.G312));
        }
    }
}
