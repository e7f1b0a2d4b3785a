/*
 * Links a format to a security rule, both starting as empty strings.
 */
namespace Modelo.Cadastro
{
  public class FormatoPermissao
  {
    public FormatoPermissao()
    {
      Formato = "";
      RegraSeguranca = "";
    }
    public string Formato { get; set; }
    public string RegraSeguranca { get; set; }
  }
}
