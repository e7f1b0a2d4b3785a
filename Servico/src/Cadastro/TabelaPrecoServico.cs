/*
 * Reads price tables and lists them for printing, for product pricing and for the API, including
 * incremental sync driven by the change log. The incremental methods ask LoggServico for log
 * entries after a given sequence number and split them by operation: "EXCL" entries are deletions
 * and all others are updates. For product tables and API deletions, the codes are first limited to
 * the tables that ListarCodigosTabelas finds for the client filters. Errors go to the notification
 * service, and the method returns null, whereas an empty log gives an empty list.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Persistencia.Base;
using Notificacoes = Servico.Ferramenta.Notificacao.NotificacaoServico;

namespace Servico.Cadastro
{
    /// <summary>
    /// TabelaPrecoServico <see cref="ITabelaPrecoServico"/>
    /// </summary>
    public class TabelaPrecoServico : Base.ServicoCRUDBase<TabelaPreco>, ITabelaPrecoServico
    {

        /// <summary>
        /// TabelaPrecoServico
        /// </summary>
        public TabelaPrecoServico(string tela = "TabelaPrecos")
            : base(tela, new PersistenciaBase<TabelaPreco>())
        { }


        /// <summary>
        /// Ler entidade do banco a partir do seu ID
        /// </summary>
        /// <param name="idCodigoEntidade">código ou ID da entidade</param>
        internal override TabelaPreco PersistenciaLer(object idCodigoEntidade)
        {
            string metodo = "PersistenciaLer";

            try
            {
                // The identifier is turned into a string code, and the DAL fills this same
                // instance in place, so the object returned at the end is the one loaded here.
                var entidade = new TabelaPreco(Util.ConverteParaString(idCodigoEntidade));
                string resposta = Persistencia.Cadastro.TabelaPrecoDAL.Ler(entidade);
                // The data layer reports errors as text; any non-blank response stops the read
                // before the extra data is loaded.
                if (!Util.StringVaziaNulaEmBranco(resposta))
                {
                    AdicionaErro(resposta, metodo);
                    return null;
                }

                // The two responses are joined so that both calls always run, and an error from
                // either one makes the whole read fail. For example, an empty header result plus a
                // client error text yields just that error text.
                resposta = Persistencia.Cadastro.TabelaPrecoDAL.GetTabelaPreco(entidade);
                resposta += Persistencia.Cadastro.TabelaPrecoDAL.AgregarClifor(entidade);
                if (!Util.StringVaziaNulaEmBranco(resposta))
                {
                    AdicionaErro(resposta, metodo);
                    return null;
                }
                return entidade;
            }
            catch (Exception e)
            {
                AdicionaErro(e, metodo);
                return null;
            }
        }

        /// <summary>
        /// Listar em formato de impressão
        /// </summary>
        /// <param name="filtros"></param>
        /// <returns></returns>
        public List<TabelaPrecoImpressao> ListarImpressao(ParametrosPesquisaTabelaPrecos filtros, bool exibirHistorico)
        {
            string metodo = "ListarImpressao";

            // Here the access check is outside the try, so it runs before any error handling.
            if (!PodeAcessar()) return null;

            try
            {
                return Persistencia.Cadastro.TabelaPrecoDAL.ListarImpressao(filtros, exibirHistorico);
            }
            catch (Exception e)
            {
                AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Listar em formato de Tabela de Preço Produto de Acordo com o filtro
        /// </summary>
        /// <param name="filtros"></param>
        /// <returns></returns>
        public List<TabelaPrecoProduto> ListarTabelasPrecoProduto(ParametrosPesquisaClifor filtros = null)
        {
            string metodo = "ListarTabelasPrecoProduto";

            if (!PodeAcessar()) return null;

            try
            {
                // Passing null as the code list asks the DAL for the tables matching the client
                // filters without narrowing them by code.
                return Persistencia.Cadastro.TabelaPrecoDAL.ListarTabelas(filtros, null);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Listar tabelaPrecoProduto a partir da ultima sincronização
        /// </summary>
        /// <param name="ultimoNumeroProcessado"></param>
        /// <returns></returns>
        public List<TabelaPrecoProduto> ListarTabelasPrecoProdutoAPartir(long ultimoNumeroProcessado, ParametrosPesquisaClifor filtros = null)
        {
            string metodo = "ListarTabelasPrecoProdutoAPartir";

            try
            {
                // This list of codes, which are compared trimmed below, restricts both deletions
                // and updates to the tables that apply to the filtered clients.
                var codigosTabelasFiltradas = ListarCodigosTabelas(filtros);

                LoggServico loggServico = new LoggServico(ProgramaExecucao);
                var logsTabelas = loggServico.ListarTabelaPrecos(ultimoNumeroProcessado);

                // With no log entries since ultimoNumeroProcessado there is nothing to sync, and
                // an empty list is returned.
                if (logsTabelas == null || logsTabelas.Count == 0)
                    return new List<TabelaPrecoProduto>();

                // Each deleted code appears once, even if it was logged several times. For
                // example, the logs A:EXCL, A:EXCL and B:ALT give exclusions [A] and updates [B].
                var codigosTabelasExclusao = logsTabelas.Where(x => x.Operacao == "EXCL" && codigosTabelasFiltradas.Contains(x.Codigo.Trim())).DistinctBy(x => x.Codigo).Select(x => x.Codigo).ToList();
                // A code that has both a deletion and a later change shows up in both lists, so
                // its rows are sent as updates and also as deletions.
                var codigosTabelasAtualizacao = logsTabelas.Where(x => x.Operacao != "EXCL" && codigosTabelasFiltradas.Contains(x.Codigo.Trim())).DistinctBy(x => x.Codigo).Select(x => x.Codigo).ToList();

                List<TabelaPrecoProduto> tabelasExcluir = new List<TabelaPrecoProduto>();
                // Deleted tables are loaded only when there are codes to delete, so that an empty
                // code list is never passed to ListarTabelas.
                if (codigosTabelasExclusao.Count > 0)
                {
                    tabelasExcluir = Persistencia.Cadastro.TabelaPrecoDAL.ListarTabelas(filtros, codigosTabelasExclusao);
                    for (int i = 0; i < tabelasExcluir.Count; i++)
                    {
                        tabelasExcluir[i].ValidadeInicio = DateTime.MinValue; //Para poder excluir na hora de sincronizar. Módulo tem que tratar exclusão com essa informação.
                    }
                }

                List<TabelaPrecoProduto> tabelasAtualizar = Persistencia.Cadastro.TabelaPrecoDAL.ListarTabelas(filtros, codigosTabelasAtualizacao);
                // Deletions are appended after updates, so the receiver meets a table's update
                // rows before its deletion rows.
                tabelasAtualizar.AddRange(tabelasExcluir);

                return tabelasAtualizar;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Listar os codigos dos produtos que esta aplicada em uma tabela de acordo com o cliente
        /// </summary>
        public List<string> ListarCodigosProdutos(ParametrosPesquisaClifor filtrosCliente = null, ParametrosPesquisaProduto filtrosProduto = null)
        {
            string metodo = "ListarCodigosProdutos";

            if (!PodeAcessar()) return null;

            try
            {
                return Persistencia.Cadastro.TabelaPrecoDAL.ListarCodigosProdutos(filtrosCliente, filtrosProduto);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Listar os codigos das tabelas aplicadas de acordo com o cliente
        /// </summary>
        public List<string> ListarCodigosTabelas(ParametrosPesquisaClifor filtros = null)
        {
            string metodo = "ListarCodigosTabelas";

            if (!PodeAcessar()) return null;

            try
            {
                return Persistencia.Cadastro.TabelaPrecoDAL.ListarCodigosTabelasClientes(filtros);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Listar os grupos de preços em uso pelos clientes
        /// </summary>
        /// <returns></returns>
        public List<string> ListarRegrasPrecos(ParametrosPesquisaClifor filtros = null)
        {
            string metodo = "ListarRegrasPrecos";

            if (!PodeAcessar()) return null;

            try
            {
                return Persistencia.Cadastro.CliforDAL.ListarGruposPrecosEmUso(filtros);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Listar Tabelas de Preço
        /// </summary>
        /// <returns></returns>
        public List<TabelaPrecoAPI> ListarTabelasPrecoAPI()
        {
            string metodo = "ListarTabelasPrecoAPI";

            if (!PodeAcessar()) return null;

            try
            {
                return Persistencia.Cadastro.TabelaPrecoDAL.ListarTabelasAPI(null);
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Picks out every logged code that is not a deletion, de-duplicated, and loads those API
        /// tables. This method returns only changes, while ListarTabelasPrecoAPIExcluirAPartir
        /// returns deletions for the same log range.
        /// </summary>
        public List<TabelaPrecoAPI> ListarTabelasPrecoAPIAPartir(long ultimoNumeroProcessado, ParametrosPesquisaClifor filtros = null)
        {
            string metodo = "ListarTabelasPrecoAPIAPartir";

            if (!PodeAcessar()) return null;

            try
            {
                LoggServico loggServico = new LoggServico(ProgramaExecucao);
                var logsTabelas = loggServico.ListarTabelaPrecos(ultimoNumeroProcessado);

                if (logsTabelas == null || logsTabelas.Count == 0)
                    return new List<TabelaPrecoAPI>();

                // For example, the logs X:ALT, X:INCL and Y:EXCL result in a request for [X] only.
                var codigosTabelasAtualizar = logsTabelas.Where(x => x.Operacao != "EXCL").DistinctBy(x => x.Codigo).Select(x => x.Codigo).ToList();
                List<TabelaPrecoAPI> tabelasAtualizar = Persistencia.Cadastro.TabelaPrecoDAL.ListarTabelasAPI(codigosTabelasAtualizar);
                return tabelasAtualizar;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        /// <summary>
        /// Returns the API form of tables whose log entries since ultimoNumeroProcessado are
        /// deletions, limited to the tables that apply to the filtered clients.
        /// </summary>
        public List<TabelaPrecoAPI> ListarTabelasPrecoAPIExcluirAPartir(long ultimoNumeroProcessado, ParametrosPesquisaClifor filtros = null)
        {
            string metodo = "ListarTabelasPrecoAPIExcluirAPartir";

            try
            {
                var codigosTabelasFiltradas = ListarCodigosTabelas(filtros);

                LoggServico loggServico = new LoggServico(ProgramaExecucao);
                var logsTabelas = loggServico.ListarTabelaPrecos(ultimoNumeroProcessado);

                if (logsTabelas == null || logsTabelas.Count == 0)
                    return new List<TabelaPrecoAPI>();

                // Codes are trimmed for the filter match but used untrimmed for the distinct step
                // and for the DAL lookup.
                var codigosTabelasExcluir = logsTabelas.Where(x => x.Operacao == "EXCL" && codigosTabelasFiltradas.Contains(x.Codigo.Trim())).DistinctBy(x => x.Codigo).Select(x => x.Codigo).ToList();
                List<TabelaPrecoAPI> tabelasAtualizar = Persistencia.Cadastro.TabelaPrecoDAL.ListarTabelasAPI(codigosTabelasExcluir);
                return tabelasAtualizar;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }
    }
}
