using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.Bloco1; //Registro1980
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
  /// <summary>
  /// Persistence image of a 1980 record: the indicator IND_AP plus twelve G4 decimal columns.
  /// </summary>
  public class SpfReg1980
  {
    #region DefaultProp

    public Int64 ID { get; set; }
    public Int64 ID_PAI { get; set; }
    public Int64 LINHA { get; set; }
    public Int64 HASH { get; set; }
    public String REG { get; set; }
    public String IND_AP { get; set; }
    public Nullable<Decimal> G4_01 { get; set; }
    public Nullable<Decimal> G4_02 { get; set; }
    public Nullable<Decimal> G4_03 { get; set; }
    public Nullable<Decimal> G4_04 { get; set; }
    public Nullable<Decimal> G4_05 { get; set; }
    public Nullable<Decimal> G4_06 { get; set; }
    public Nullable<Decimal> G4_07 { get; set; }
    public Nullable<Decimal> G4_08 { get; set; }
    public Nullable<Decimal> G4_09 { get; set; }
    public Nullable<Decimal> G4_10 { get; set; }
    public Nullable<Decimal> G4_11 { get; set; }
    public Nullable<Decimal> G4_12 { get; set; }

    #endregion

    /// <summary>
    /// Contrutor vazio / base.
    /// </summary>
    public SpfReg1980() { }

    /// <summary>
    /// O Construtor com objeto de sped gera o objeto de persistência.
    /// </summary>
    /// <param name="spedObj"></param>
    /// <param name="idPai">ID do registro PAI do novo objeto.</param>
    /// <param name="hash">HASH calculado para o objeto.</param>
    /// <param name="linha">Numero de linha na contabilização dos objetos do Sped.</param>
    public SpfReg1980(Registro1980 spedObj, long idPai, long hash, long linha)
    {
      // An ID of 0 marks an object that has not been stored yet. The real identity comes from the
      // insert.
      ID = 0;
      ID_PAI = idPai;
      LINHA = linha;
      HASH = hash;
      REG = Convert.ToString(spedObj.Reg); //System.String REG
      IND_AP = Convert.ToString(spedObj.IndAp); //System.String IND_AP
      // Convert.ToDecimal turns a null source into 0, not null. So a field missing from the
      // tax-file object is stored as 0, and these nullable properties never end up null through
      // this constructor.
      G4_01 = Convert.ToDecimal(spedObj.G401); //Decimal G4_01
      G4_02 = Convert.ToDecimal(spedObj.G402); //Decimal G4_02
      G4_03 = Convert.ToDecimal(spedObj.G403); //Decimal G4_03
      G4_04 = Convert.ToDecimal(spedObj.G404); //Decimal G4_04
      G4_05 = Convert.ToDecimal(spedObj.G405); //Decimal G4_05
      G4_06 = Convert.ToDecimal(spedObj.G406); //Decimal G4_06
      G4_07 = Convert.ToDecimal(spedObj.G407); //Decimal G4_07
      G4_08 = Convert.ToDecimal(spedObj.G408); //Decimal G4_08
      G4_09 = Convert.ToDecimal(spedObj.G409); //Decimal G4_09
      G4_10 = Convert.ToDecimal(spedObj.G410); //Decimal G4_10
      G4_11 = Convert.ToDecimal(spedObj.G411); //Decimal G4_11
      G4_12 = Convert.ToDecimal(spedObj.G412); //Decimal G4_12
    }
  }
}
