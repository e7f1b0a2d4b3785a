/*
 * Holds one C120 record of the fiscal file as plain properties, next to the bookkeeping fields ID,
 * ID_PAI, LINHA and HASH, and builds it from a FiscalBr RegistroC120 object.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC120
    {
        public long ID { get; set; }

        public long ID_PAI { get; set; }

        public long LINHA { get; set; }

        public long HASH { get; set; }

        public string REG { get; set; }

        public string COD_DOC_IMP { get; set; }

        public string NUM_DOC_IMP { get; set; }

        public decimal? PIS_IMP { get; set; }

        public decimal? COFINS_IMP { get; set; }

        public string NUM_ACDRAW { get; set; }

        public SpfRegC120() { }

        /// <summary>
        /// Copies the FiscalBr record field by field with Convert, while the parent ID, hash and
        /// line number come from the caller. PIS_IMP and COFINS_IMP always get a value from
        /// Convert.ToDecimal here, whereas the empty constructor leaves them null.
        /// </summary>
        public SpfRegC120(FiscalBr.EFDFiscal.BlocoC.RegistroC120 spedObj, long idPai, long hash, long linha)
        {
            ID = 0; // Variável apenas declarada, para seguir o padrão de classes SpfReg e poder incluir novos campos aqui e no banco sem adaptações.
            ID_PAI = idPai;
            LINHA = linha;        
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            COD_DOC_IMP = Convert.ToString(spedObj.CodDocImp);
            NUM_DOC_IMP = Convert.ToString(spedObj.NumDocImp);
            PIS_IMP = Convert.ToDecimal(spedObj.PisImp);
            COFINS_IMP = Convert.ToDecimal(spedObj.CofinsImp);
            NUM_ACDRAW = Convert.ToString(spedObj.NumAcDraw);
        }
    }
}
