/*
 * Abstract root for the TagLoja service bases; it only passes the given service name and three
 * true flags to ServicoBase.
 */
using Modelo.Cadastro;
using Modelo._Util;
using Newtonsoft.Json;
using Servico.Base;
using System.Net.Http;

namespace Servico.API.TagLoja.Bases
{
    public abstract class TagLojaBase<TApi, TApiErro, T> : ServicoBase
    {
        protected TagLojaBase(string nomeServicoTagLoja) : base(nomeServicoTagLoja, true, true, true)
        {
        }        
    }
}
