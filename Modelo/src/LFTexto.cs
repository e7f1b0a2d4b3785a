/*
 * Holds a code and a description, both starting empty.
 */
namespace Modelo
{
  namespace Fiscal
  {
    public class LFTexto
    {
      #region Propriedades
      public string Codigo { get; set; } = "";
      public string Descricao { get; set; } = "";

      #endregion
    }
  }

}
