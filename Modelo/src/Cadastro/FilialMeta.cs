/*
 * A dated decimal value tied to a branch code, starting at zero.
 */
namespace Modelo.Cadastro
{
  public class FilialMeta
  {
    public FilialMeta()
    {
    }

    public string CodFilial { get; set; } = "";
    public DateTime Data { get; set; } = DateTime.Now.Date;
    public decimal Valor { get; set; } = 0m;
  }
}
