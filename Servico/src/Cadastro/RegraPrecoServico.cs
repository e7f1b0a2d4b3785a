/*
 * Exposes price rules and registration defaults through the CRUD service base, bound to the
 * price-rules screen. Each method catches exceptions, reports them through the notification
 * service and returns null, so null means failure and a list means success.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Notificacoes = Servico.Ferramenta.Notificacao.NotificacaoServico;

namespace Servico.Cadastro
{
    /// <summary>
    /// RegraPrecoServico <see cref="IRegraPrecoServico"/>
    /// </summary>
    public class RegraPrecoServico : Base.ServicoCRUDBase<RegraPreco>, IRegraPrecoServico
    {

        /// <summary>
        /// RegraPrecoServico
        /// </summary>
        public RegraPrecoServico(string tela = "FmRegrasPreco")
            : base(tela, new Persistencia.Base.PersistenciaBase<RegraPreco>())
        { }

        /// <summary>
        /// Listar Regras de Preco
        /// </summary>
        /// <param name="listaFiliais"></param>
        /// <param name="listaFatos"></param>
        /// <returns></returns>
        public List<RegraPrecoAPI> ListarAPI(List<string> listaFiliais = null, List<string> listaFatos = null)
        {
            string metodo = "ListarAPI";

            try
            {
                // A caller without access gets null, the same value a failure returns, not an
                // empty list.
                if (!PodeAcessar()) return null;

                var listaItens = Persistencia.Configuracao.RegraPrecoDAL.Listar(listaFiliais, listaFatos);
                // A null from the data layer becomes an empty list, so null from ListarAPI only
                // means denied access or an exception.
                return listaItens ?? new List<RegraPrecoAPI>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Carregar defaults do cadastro
        /// </summary>
        /// <returns></returns>
        public List<RegraNegocio> CarregaDefaultsCadastro()
        {
            string metodo = "CarregaDefaultsCadastro";

            try
            {
                // Only this one key is requested; adding keys here loads more defaults in the same
                // call.
                var listaChaves = new List<string>()
                {
                    "InicialOperacaoSaida",
                };

                var listaItens = Persistencia.Configuracao.RegraNegocioDAL.ListaRegras(listaChaves);
                // The data-layer result is returned unchanged, without the null-to-empty step that
                // ListarAPI applies.
                return listaItens;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }
    }
}
