/*
 * A team record whose XComissao and XPreco both start at 1.
 */
namespace Modelo.Cadastro
{
  public class Equipe
  {
    public Equipe()
    {
    }

    public string Id { get; set; } = "";
    public string Nome { get; set; } = "";
    public decimal XComissao { get; set; } = 1m;
    public decimal XPreco { get; set; } = 1m;
  }
}
