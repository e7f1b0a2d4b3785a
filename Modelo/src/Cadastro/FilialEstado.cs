/*
 * A state registration for a branch. It defaults to the current branch from Comum.CodFilial, state
 * MG and registration ISENTO.
 */
namespace Modelo.Cadastro
{
  public class FilialEstado
  {
    public FilialEstado()
    {
      CodFilial = Comum.CodFilial;
      Pais = "Brasil";
      Estado = "MG";
      InscricaoEstadual = "ISENTO";
    }

    public string CodFilial { get; set; }
    public string Pais { get; set; }
    public string Estado { get; set; }
    public string InscricaoEstadual { get; set; }
  }
}
