/*
 * A user's saved favorite. The default constructor takes the current user from Comum.CodUsuario,
 * and the copy constructor duplicates all three strings.
 */
namespace Modelo.Cadastro
{
  public class Favorito
  {
    public Favorito()
    {
      Usuario = Comum.CodUsuario;
      Programa = "";
      Texto = "";
    }

    public Favorito(Favorito favorito)
    {
      Usuario = favorito.Usuario;
      Programa = favorito.Programa;
      Texto = favorito.Texto;
    }

    public string Usuario { get; set; }
    public string Programa { get; set; }
    public string Texto { get; set; }
  }
}
