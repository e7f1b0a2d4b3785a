using Modelo.API.V1.Cadastro;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Notificacoes = Servico.Ferramenta.Notificacao.NotificacaoServico;

namespace Servico.Cadastro
{
    /// <summary>
    /// RegraCreditoServico <see cref="IRegraCreditoServico"/>
    /// </summary>
    public class RegraCreditoServico : Base.ServicoCRUDBase<RegraCredito>, IRegraCreditoServico
    {

        /// <summary>
        /// RegraCreditoServico
        /// </summary>
        public RegraCreditoServico(string tela = "FmRegrasCredito")
            : base(tela, new Persistencia.Base.PersistenciaBase<RegraCredito>())
        { }


        /// <summary>
        /// Listar as regras de credito existentes no banco de dados de acordo com a lista de códigos
        /// </summary>
        /// <param name="listaCodigos">códigos das regras a listar</param>
        public List<RegraCredito> ListarRegrasCredito(List<string> listaCodigos = null)
        {
            string metodo = "ListarRegrasCredito";

            try
            {
                // A refused access check returns null, never an empty list, so callers can tell
                // denial apart from "no rules".
                if (!PodeAcessar()) return null;

                var listaRegras = Persistencia.Configuracao.RegraCreditoDAL.Listar(listaCodigos);
                // A null from the data layer becomes an empty list; null from this method only
                // ever means denied access or a recorded error.
                return listaRegras ?? new List<RegraCredito>();
            }
            catch (Exception e)
            {
                // The exception is recorded rather than rethrown, so callers see failure only as a
                // null result.
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Incremental sync: returns the credit rules whose codes appear in the change log after
        /// ultimoNumeroProcessado, and hands back the log position to store for the next call.
        /// </summary>
        public List<RegraCredito> ListarRegrasCreditoAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string metodo = "ListarRegrasCreditoAPartir";
            // Set before the try because an out parameter must be assigned on every path,
            // including denial and exceptions; zero then marks "nothing to advance to".
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar()) return null;

                // The data layer fills ultimoNumeroAtualizar, so the new log position is known
                // even when no codes come back.
                var codigos = Persistencia.Configuracao.RegraCreditoDAL.ListarCodigosRegrasAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar); ;

                // An empty code list must stop here: passing it on could be read by the full-list
                // call as "no filter" and return every rule.
                if (codigos == null || codigos.Count == 0)
                    return new List<RegraCredito>();

                // Reuses the coded listing, so the access check runs a second time and its errors
                // are recorded under that method's name.
                var listaRegras = ListarRegrasCredito(codigos);
                if (listaRegras == null) ultimoNumeroAtualizar = 0;
                return listaRegras;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Listar as regras de credito existentes no banco de dados de acordo com a lista de códigos
        /// </summary>
        public List<RegraCreditoCPG> ListarRegrasCreditoCPG(List<string> listaCodigos = null)
        {
            string metodo = "ListarRegrasCreditoCPG";

            try
            {
                if (!PodeAcessar()) return null;

                var listaRegras = Persistencia.Configuracao.RegraCreditoDAL.ListarRegrasECPG(listaCodigos);
                return listaRegras ?? new List<RegraCreditoCPG>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Listar as categorias de credito existentes no banco de dados de acordo com a lista de códigos
        /// </summary>
        public List<CatCredito> ListarCategoriasCredito(List<string> listaCodigos = null)
        {
            string metodo = "ListarCategoriasCredito";

            try
            {
                if (!PodeAcessar()) return null;

                var listaCategorias = Persistencia.Cadastro.CatCreditoDAL.Listar(listaCodigos);
                return listaCategorias ?? new List<CatCredito>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Listar as categorias de credito existentes no banco de dados de acordo com a ultima sincronização
        /// </summary>
        public List<CatCredito> ListarCategoriasCreditoAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string metodo = "ListarCategoriasCreditoAPartir";
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar()) return null;

                // Same pattern as the credit-rule sync: the log query sets the position to save,
                // and an empty result returns early instead of listing all categories.
                var codigos = Persistencia.Cadastro.CatCreditoDAL.ListarCodigosCategoriasAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar); ;

                if (codigos == null || codigos.Count == 0)
                    return new List<CatCredito>();

                var listaRegras = ListarCategoriasCredito(codigos);
                if (listaRegras == null) ultimoNumeroAtualizar = 0;
                return listaRegras;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Listar as condições de pagamento existentes no banco de dados de acordo com a lista de códigos
        /// </summary>
        public List<CondicaoPagamento> ListarCondicoesPagamentos(List<string> listaCodigos = null)
        {
            string metodo = "ListarCondicoesPagamentos";

            try
            {
                if (!PodeAcessar()) return null;

                var listaCPG = Persistencia.Cadastro.CPGDAL.Lista(listaCodigos);
                return listaCPG ?? new List<CondicaoPagamento>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Listar as condições de pagamento existentes no banco de dados de acordo com a ultima sincronização
        /// </summary>
        public List<CondicaoPagamento> ListarCondicoesPagamentosAPartir(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar)
        {
            string metodo = "ListarCondicoesPagamentosAPartir";
            ultimoNumeroAtualizar = 0;

            try
            {
                if (!PodeAcessar()) return null;

                // The log query returns the changed payment-term codes and the next position; an
                // empty set returns before the full listing is reached.
                var codigos = Persistencia.Cadastro.CPGDAL.ListaAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar); ;

                if (codigos == null || codigos.Count == 0)
                    return new List<CondicaoPagamento>();

                var listaCPG = ListarCondicoesPagamentos(codigos);
                if (listaCPG == null) ultimoNumeroAtualizar = 0;
                return listaCPG;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Listar regras de credito e condições de pagamento por vendedor
        /// </summary>
        /// <param name="codigoVendedor"></param>
        /// <returns></returns>
        public List<RegraCreditoAPIAntigo> ListarRegrasECPGPorVendedor(string codigoVendedor)
        {
            // The seller code is appended to the method name so the recorded error shows which
            // seller failed.
            string metodo = "ListarRegrasECPGPorVendedor-" + codigoVendedor;

            try
            {
                if (!PodeAcessar()) return null;

                var listaRegras = Persistencia.Configuracao.RegraCreditoDAL.ListaCategoriasCreditoECPGPorVendedor(codigoVendedor);
                return listaRegras ?? new List<RegraCreditoAPIAntigo>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Listar regras de credito por vendedor
        /// </summary>
        /// <param name="codigoVendedor"></param>
        /// <returns></returns>
        public List<CodigoNomeModelo> ListarRegrasPorVendedor(string codigoVendedor)
        {
            // Method name carries the seller code for the error record.
            string metodo = "ListarRegrasPorVendedor-" + codigoVendedor;

            try
            {
                if (!PodeAcessar()) return null;

                var listaRegras = Persistencia.Configuracao.RegraCreditoDAL.ListaCategoriasCreditoPorVendedor(codigoVendedor);
                return listaRegras ?? new List<CodigoNomeModelo>();
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }
    }
}
