using System;

namespace Persistencia.Calnelio.SpedFiscal;

/// <summary>
/// Holds one consumption/return entry linked to its parent through ID_PAI; it is built from the
/// parsed entry and carries no database logic itself.
/// </summary>
public class SpfRegK265
{
    public long ID { get; set; }

    // O ID do registro k260 que é seu pai
    public long ID_PAI { get; set; }

    // O número da linha do arquivo
    public long LINHA { get; set; }

    // O número que representa o índice de quando o processamento foi realizado
    public long HASH { get; set; }
    public string? REG { get; set; }
    public string? COD_ITEM { get; set; }
    public decimal? QTD_CONS { get; set; }
    public decimal? QTD_RET { get; set; }
    

    /// <summary>
    /// Construtor que recebe o registro k265 da FiscalBr.EFDFiscal e monta o objeto para conversar com o banco de dados
    /// </summary>
    /// <param name="spedObj">objeto do tipo RegistroK265 da lib FiscalBr.EFDFiscal</param>
    /// <param name="idPai">Id do registro pai do registro que está sendo enviado</param>
    /// <param name="hash">Hash que representa o numero de identificação do processamento do sped</param>
    /// <param name="linha">Qual é a linha do registro que está sendo enviado</param>
    public SpfRegK265(FiscalBr.EFDFiscal.BlocoK.RegistroK265 spedObj, long idPai, long hash, long linha)
    {
        // Zero marks a record not yet stored, since the database assigns the identity on insert.
        ID = 0;
        ID_PAI = idPai;
        LINHA = linha;
        HASH = hash;
        REG = Convert.ToString(spedObj.Reg);
        COD_ITEM = Convert.ToString(spedObj.CodItem);
        // Quantities are always converted, so the nullable properties end up holding a value
        // whenever the constructor that takes the parsed entry is used.
        QTD_CONS = Convert.ToDecimal(spedObj.QtdCons);
        QTD_RET = Convert.ToDecimal(spedObj.QtdRet);
    }

    public SpfRegK265()
    {
    }
}
