using System;
using Microsoft.Data.SqlClient;
using FiscalBr.EFDFiscal.BlocoC;
using FiscalBr.Common.Sped;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
  /// <summary>
  /// Spf Registro C420
  /// </summary>
  public class SpfRegC420
  {
    public Int64 ID {get;set;}

    public Int64 ID_PAI {get;set;}

    public Int64 LINHA {get;set;}

    public Int64 HASH {get;set;}
    public string REG {get;set;}
    public string COD_TOT_PAR {get;set;}
    public decimal? VLR_ACUM_TOT {get;set;}
    public string NR_TOT {get;set;}
    public string DESCR_NR_TOT {get;set;}
    /// <summary>
    /// Construtor () basico.
    /// </summary>
    public SpfRegC420()
    {
    }
    /// <summary>
    /// Construtor () com registro do SPED.
    /// </summary>
    /// <param name="spedObj">Registro do SPED.</param> 
    /// <param name="idPai">Id do Bloco pai deste registro.</param> 
    /// <param name="hash">Hash do registro do SPED.</param> 
    /// <param name="linha">Linha do registro do SPED.</param> 
    public SpfRegC420(RegistroC420 spedObj, Int64 idPai, Int64 hash, Int64 linha)
    {
      // Zero marks a row not yet stored; Incluir never sends ID, and the database assigns it.
      ID = 0;
      ID_PAI = idPai;
      LINHA = linha;
      HASH = hash;
      // Reg is read through the base SPED record type, so the record code comes from the shared
      // base class.
      REG = Convert.ToString(((RegistroBaseSped)spedObj).Reg);
      COD_TOT_PAR = Convert.ToString(spedObj.CodTotPar);
      // Convert.ToDecimal turns a null source value into 0, so rows built here never carry a null
      // total.
      VLR_ACUM_TOT = Convert.ToDecimal(spedObj.VlrAcumTot);
      NR_TOT = Convert.ToString(spedObj.NrTot);
      DESCR_NR_TOT = Convert.ToString(spedObj.DescrNrTot);
    }

  }
}
