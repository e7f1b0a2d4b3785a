/*
 * Holds one Bloco 1 record 1010 from the EFD Fiscal file as flat string fields plus the ID,
 * ID_PAI, LINHA and HASH bookkeeping columns. The second constructor copies a Registro1010 from
 * the FiscalBr library field by field, running each value through System.Convert.ToString. It
 * leaves ID at 0 until a database insert assigns the real key. The parameterless constructor
 * leaves every property at its default, for filling through an object initializer.
 */
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1010
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string IND_EXP { get; set; }
        public string IND_CCRF { get; set; }
        public string IND_COMB { get; set; }
        public string IND_USINA { get; set; }
        public string IND_VA { get; set; }
        public string IND_EE { get; set; }
        public string IND_CART { get; set; }
        public string IND_FORM { get; set; }
        public string IND_AER { get; set; }
        public string IND_GIAF1 { get; set; }
        public string IND_GIAF3 { get; set; }
        public string IND_GIAF4 { get; set; }
        public string IND_REST_RESSARC_COMPL_ICMS { get; set; }

        public SpfReg1010()
        {
        }

        /// <summary>
        /// idPai, hash and linha are stored as given in ID_PAI, HASH and LINHA. Only the record's
        /// own fields are read from spedObj.
        /// </summary>
        public SpfReg1010(Registro1010 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;

            REG = System.Convert.ToString(spedObj.Reg);
            IND_EXP = System.Convert.ToString(spedObj.IndExp);
            IND_CCRF = System.Convert.ToString(spedObj.IndCcrf);
            IND_COMB = System.Convert.ToString(spedObj.IndComb);
            IND_USINA = System.Convert.ToString(spedObj.IndUsina);
            IND_VA = System.Convert.ToString(spedObj.IndVa);
            IND_EE = System.Convert.ToString(spedObj.IndEe);
            IND_CART = System.Convert.ToString(spedObj.IndCart);
            IND_FORM = System.Convert.ToString(spedObj.IndForm);
            IND_AER = System.Convert.ToString(spedObj.IndAer);
            IND_GIAF1 = System.Convert.ToString(spedObj.IndGiaf1);
            IND_GIAF3 = System.Convert.ToString(spedObj.IndGiaf3);
            IND_GIAF4 = System.Convert.ToString(spedObj.IndGiaf4);
            IND_REST_RESSARC_COMPL_ICMS = System.Convert.ToString(spedObj.IndRestRessarcComplIcms);
        }
    }
}
