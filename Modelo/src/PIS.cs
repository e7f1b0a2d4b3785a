/*
 * Holds the amounts and rate of one PIS line plus its CST code.
 */
namespace Modelo
{
  namespace Fiscal
  {
    public class PIS
    {
      #region Propriedades
      public decimal VrContabil { get; set; }
      public decimal BaseCalculo { get; set; }
      public decimal VrImposto { get; set; }
      public decimal Aliquota { get; set; }
      public decimal Isento { get; set; }
      public decimal Outros { get; set; }
      public string CST { get; set; }

      /// <summary>
      /// CST is set to empty so it is never null after construction; the decimals would already be
      /// zero.
      /// </summary>
      public PIS()
      {
        VrContabil = 0;
        BaseCalculo = 0;
        VrImposto = 0;
        Aliquota = 0;
        Isento = 0;
        Outros = 0;
        CST = "";
      }
      #endregion
    }
  }

}
