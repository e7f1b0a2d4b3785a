/*
 * Plain data class holding one D695 record of the fiscal file as table columns, with a constructor
 * that copies a FiscalBr RegistroD695 into it along with its parent ID, hash and line number.
 */
using FiscalBr.Common;
using FiscalBr.EFDFiscal.BlocoD;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// SPED FISCAL - REG D695
    /// </summary>
    public class SpfRegD695
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string? REG { get; set; }
        public string? COD_MOD { get; set; }
        public string? SER { get; set; }
        public string? NRO_ORD_INI { get; set; }
        public string? NRO_ORD_FIN { get; set; }
        public DateTime? DT_DOC_INI { get; set; }
        public DateTime? DT_DOC_FIN { get; set; }
        public string? NOM_MEST { get; set; }
        public string? CHV_COD_DIG { get; set; }

        public SpfRegD695()
        {
        }

        // Construtor: converte do objeto do FiscalBr para o DAL
        public SpfRegD695(
        RegistroD695 spedObj,
        long idPai,
        long hash,
        long linha)
        {
            // ID starts at 0 because this constructor only converts the parsed record; ID_PAI,
            // LINHA and HASH come from the caller, not from spedObj.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            COD_MOD = Convert.ToString(spedObj.CodMod);
            SER = Convert.ToString(spedObj.Ser);
            NRO_ORD_INI = Convert.ToString(spedObj.NroOrdIni);
            NRO_ORD_FIN = Convert.ToString(spedObj.NroOrdFin);
            // Convert.ToDateTime returns DateTime.MinValue for a null input, so these dates are
            // never left null by this constructor.
            DT_DOC_INI = Convert.ToDateTime(spedObj.DtDocIni);
            DT_DOC_FIN = Convert.ToDateTime(spedObj.DtDocFin);
            NOM_MEST = Convert.ToString(spedObj.NomMest);
            CHV_COD_DIG = Convert.ToString(spedObj.ChvCodDig);
        }

    }
}
