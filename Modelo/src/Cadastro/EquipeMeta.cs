/*
 * A dated decimal value tied to a team code, starting at zero.
 */
namespace Modelo.Cadastro
{
  public class EquipeMeta
  {
    public EquipeMeta()
    {
    }
    public string CodEquipe { get; set; } = "";
    public DateTime Data { get; set; } = DateTime.Now.Date;
    public decimal Valor { get; set; } = 0m;
  }
}
