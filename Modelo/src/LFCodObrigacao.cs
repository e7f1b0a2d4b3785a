/*
 * Pairs a code with a description, both initialised to empty strings.
 */
namespace Modelo
{
  namespace Fiscal
  {
    public class LFCodObrigacao
    {
      #region Propriedades
      public string Codigo { get; set; } = string.Empty;
      public string Descricao { get; set; } = string.Empty;
      #endregion
    }
  }

}
