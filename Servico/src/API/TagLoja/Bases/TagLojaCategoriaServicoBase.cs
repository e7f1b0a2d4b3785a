/*
 * Category base that names its service nomeAPI plus "Categoria", so "Loja" becomes
 * "LojaCategoria".
 */
namespace Servico.API.TagLoja.Bases
{
    public class TagLojaCategoriaServicoBase<TApi, TApiErro, T> : TagLojaBase<TApi, TApiErro, T>
    {
        public TagLojaCategoriaServicoBase(string nomeAPI) : base($"{nomeAPI}Categoria")
        {
        }
    }
}
