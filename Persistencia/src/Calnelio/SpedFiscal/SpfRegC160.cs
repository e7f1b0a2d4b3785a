/*
 * Holds one C160 record as stored in the database, with parent ID, line and hash fields alongside
 * the record's own values. The second constructor copies a RegistroC160 from the FiscalBr library
 * into these properties.
 */
using FiscalBr.Common;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal;

public class SpfRegC160
{
    public SpfRegC160()
    {
    }

    public SpfRegC160(RegistroC160 spedObj, long idPai, long hash, long linha)
    {
        // ID starts at zero; the other three key fields come from the caller rather than from the
        // parsed record.
        ID = 0;
        ID_PAI = idPai;
        LINHA = linha;
        HASH = hash;
        REG = Convert.ToString(spedObj.Reg);
        COD_PART = Convert.ToString(spedObj.CodPart);
        VEIC_ID = Convert.ToString(spedObj.VeicId);
        QTD_VOL = Convert.ToString(spedObj.QtdVol);        
        PESO_BRT = Convert.ToDecimal(spedObj.PesoBrt);
        PESO_LIQ = Convert.ToDecimal(spedObj.PesoLiq);
        UF_ID = Convert.ToString(spedObj.UfId);
    }

    public long ID { get; set; }
    public long ID_PAI { get; set; }
    public long LINHA { get; set; }
    public long HASH { get; set; }
    public string? REG { get; set; }
    public string? COD_PART { get; set; }
    public string? VEIC_ID { get; set; }
    public string? QTD_VOL { get; set; }
    public decimal? PESO_BRT { get; set; }
    public decimal? PESO_LIQ { get; set; }
    public string? UF_ID { get; set; }
}
