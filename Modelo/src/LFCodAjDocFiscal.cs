/*
 * Pairs a code with its description; both start empty, never null.
 */
namespace Modelo
{
  namespace Fiscal
  {
    public class LFCodAjDocFiscal
    {
      #region Propriedades
      public string Codigo { get; set; } = string.Empty;
      public string Descricao { get; set; } = string.Empty;
      #endregion
    }
  }

}
