/*
 * Pairs a format with a column name and an order number, defaulting to Nome.
 */
namespace Modelo.Cadastro
{
  public class FormatoColuna
  {
    public string Formato { get; set; } = "";
    public int Ordem { get; set; } = 0;
    public string Coluna { get; set; } = "Nome";
  }
}
