/*
 * Ties a code and a description to a tax type; all three start as empty strings.
 */
namespace Modelo
{
  namespace Fiscal
  {
    public class LFCodAjusteApuracao
    {
      #region Propriedades
      public string TipoImposto { get; set; } = string.Empty;
      public string Codigo { get; set; } = string.Empty;
      public string Descricao { get; set; } = string.Empty;
      #endregion
    }
  }

}
