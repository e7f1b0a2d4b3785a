/*
 * Groups a product's code and name with its list of ProdutoImagem entries, which starts empty.
 */
namespace Modelo.Cadastro
{
  public class GaleriaProdutoImagem
  {
    public string CodigoProduto { get; set; } = "";
    public string NomeProduto { get; set; } = "";
    public List<ProdutoImagem> ListaImagens { get; set; } = [];
  }
}
