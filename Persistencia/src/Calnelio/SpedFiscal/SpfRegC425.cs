using System;
using Microsoft.Data.SqlClient;
using FiscalBr.EFDFiscal.BlocoC;
using FiscalBr.Common.Sped;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
  /// <summary>
  /// Spf Registro C425
  /// </summary>
  public class SpfRegC425
  {
    public Int64 ID {get;set;}

    public Int64 ID_PAI {get;set;}

    public Int64 LINHA {get;set;}

    public Int64 HASH {get;set;}
    public string REG {get;set;}
    public string COD_ITEM {get;set;}
    public decimal? QTD {get;set;}
    public string UNID {get;set;}
    public decimal? VL_ITEM {get;set;}
    public decimal? VL_PIS {get;set;}
    public decimal? VL_COFINS {get;set;}
    /// <summary>
    /// Construtor () basico.
    /// </summary>
    public SpfRegC425()
    {
    }
    /// <summary>
    /// Construtor () com registro do SPED.
    /// </summary>
    /// <param name="spedObj">Registro do SPED.</param> 
    /// <param name="idPai">Id do Bloco pai deste registro.</param> 
    /// <param name="hash">Hash do registro do SPED.</param> 
    /// <param name="linha">Linha do registro do SPED.</param> 
    public SpfRegC425(RegistroC425 spedObj, Int64 idPai, Int64 hash, Int64 linha)
    {
      // Zero marks a row not yet stored; the database assigns the real ID when the row is
      // inserted.
      ID = 0;
      ID_PAI = idPai;
      LINHA = linha;
      HASH = hash;
      // The record code is read through the base SPED record type.
      REG = Convert.ToString(((RegistroBaseSped)spedObj).Reg);
      COD_ITEM = Convert.ToString(spedObj.CodItem);
      // Convert.ToDecimal maps a null source to 0, so quantity and the amounts below are never
      // null in rows built by this constructor.
      QTD = Convert.ToDecimal(spedObj.Qtd);
      UNID = Convert.ToString(spedObj.Unid);
      // Item value, PIS and COFINS follow the same rule: a missing value is stored as 0, not NULL.
      VL_ITEM = Convert.ToDecimal(spedObj.VlItem);
      VL_PIS = Convert.ToDecimal(spedObj.VlPis);
      VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
    }

  }
}
