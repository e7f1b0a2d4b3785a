/*
 * Extends ProdutoImpressao with a Quantidade that defaults to 1.
 */
namespace Modelo.Cadastro
{
    public class ProdutoEtiquetaImpressao : ProdutoImpressao
    {
        public int Quantidade { get; set; } = 1;
    }
}
