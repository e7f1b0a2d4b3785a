/*
 * Image base that names its service nomeAPI plus "Imagem", so "Loja" becomes "LojaImagem".
 */
namespace Servico.API.TagLoja.Bases
{
    public class TagLojaImagemServicoBase<TApi, TApiErro, T> : TagLojaBase<TApi, TApiErro, T>
    {
        public TagLojaImagemServicoBase(string nomeAPI) : base($"{nomeAPI}Imagem")
        {
        }        
    }
}
