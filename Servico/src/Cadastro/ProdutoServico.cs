/*
 * Product service that sits between callers and the product DAL classes. Each public method checks
 * access, checks its required filters, and calls a DAL or another service. Exceptions and DAL
 * error texts are recorded in Notificacoes. On failure a method returns null, false or -1, and it
 * returns an empty list when nothing matches. The "VerificandoTabelaPreco" variants first get
 * product codes from TabelaPrecoServico, then either narrow the caller's filter object in place or
 * check a single code against that list. The "APartirLogg" variants take the last processed log
 * number and hand back a new position through an out parameter, which starts equal to the input.
 */
namespace Servico.Cadastro
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Modelo;
    using Modelo._Util;
    using Modelo._Util.Enums;
    using Modelo.Cadastro;
    using Modelo.Configuracao;
    using Modelo.Pesquisa;
    using Modelo.Producao;
    using Persistencia.Cadastro;
    using Persistencia.Configuracao;
    using Servico.Base;
    using Servico.Ferramenta.Notificacao;
    using ProdutoPdv = Modelo.Cadastro.ProdutoPdv;

    /// <summary>
    /// Product service built on ServicoCRUDBase2. The internal overrides supply the insert, read
    /// and key/description hooks, and Valida is overridden as well. The remaining methods are
    /// product-specific queries and writes. Public methods catch their exceptions, record them in
    /// Notificacoes, and return null, false or -1 instead of throwing.
    /// </summary>
    public class ProdutoServico : ServicoCRUDBase2<Produto>, IProdutoServico
    {
        /// <summary>
        /// bancoConexao is passed to the base class.
        /// </summary>
        public ProdutoServico(string tela = "FmProdutos", BancoStringConexao bancoConexao = null) : base(tela, bancoConexao) { }

        /// <summary>
        /// Returns the DAL's error text unchanged. An exception is both recorded and returned as
        /// its message, so a caller must treat any non-blank result as a failed insert and an empty
        /// or blank one as success.
        /// </summary>
        internal override string PersistenciaIncluir(Produto entidade)
        {
            string nomeMetodo = "PersistenciaIncluir";

            try
            {
                string erroIncluir = ProdutoDAL.Incluir(entidade);

                return erroIncluir;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return ex.Message;
            }
        }

        /// <summary>
        /// Builds an empty Produto keyed by the ToString of idCodigoEntidade and lets the DAL fill
        /// it. A null key throws and ends in the catch as a recorded error and a null result.
        /// Reading is two ordered steps on the same object: Ler loads the product, then
        /// AgregarSaldos adds its balances.
        /// </summary>
        internal override Produto PersistenciaLer(object idCodigoEntidade)
        {
            string nomeMetodo = "PersistenciaLer";

            try
            {
                var produto = new Produto();
                produto.Codigo = idCodigoEntidade.ToString();

                //-------------------------------------------------
                // Persistencia.Cadastro.ProdutoDAL.Ler
                //-------------------------------------------------
                string erroLer = ProdutoDAL.Ler(produto);
                if (!erroLer.StringVaziaNulaEmBranco())
                {
                    Notificacoes.AdicionaErro(erroLer);
                    return null;
                }

                //-------------------------------------------------
                // Persistencia.Cadastro.ProdutoDAL.AgregarSaldos
                //-------------------------------------------------
                erroLer = ProdutoDAL.AgregarSaldos(produto);
                // A failure in the balance step also returns null, so a product is never handed
                // back without its balances after a successful first read.
                if (!erroLer.StringVaziaNulaEmBranco())
                {
                    Notificacoes.AdicionaErro(erroLer);
                    return null;
                }

                return produto;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Any text other than exactly "" from Consistir counts as invalid, including a
        /// whitespace-only string. A null result from Consistir makes Equals throw, and the catch
        /// turns that into a recorded error and false.
        /// </summary>
        public override bool Valida(Produto entidade)
        {
            string nomeMetodo = "Valida";

            try
            {
                string erroConsistir = ProdutoDAL.Consistir(entidade);
                if (!erroConsistir.Equals(""))
                {
                    Notificacoes.AdicionaErro(erroConsistir);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return false;
            }
        }

        /// <summary>
        /// These two overrides give the base class the product's Codigo as its identifier and its
        /// Nome as its description text.
        /// </summary>
        internal override string RetornaCodigoIDEntidade(Produto entidade)
        {
            return entidade.Codigo;
        }

        internal override string RetornaNomeDescricaoEntidade(Produto entidade)
        {
            return entidade.Nome;
        }

        #region Metodos Do Corp (Não Implementados Classe Base)

        /// <summary>
        /// A blank GTIN is rejected before the access check and outside the try. The DAL is asked
        /// for an exact (Equals) GTIN match. When several products share the GTIN, the first row of
        /// the DAL's list is returned, in whatever order the DAL produced. A null or empty list
        /// records an error naming the GTIN and returns null.
        /// </summary>
        public Produto LerPorGtin(string codigoGtin)
        {
            string nomeMetodo = "LerPorGtin-" + codigoGtin;
            if (codigoGtin.StringVaziaNulaEmBranco())
            {
                Notificacoes.AdicionaErro("Código Gtin não especificado - nulo ou em branco.");
                return null;
            }

            try
            {
                if (!PodeAcessar())
                {
                    return null;
                }

                ParametrosPesquisaProduto filtro = ParametrosPesquisaProduto.FilrarPorGtinProduto(codigoGtin, clausula: EnumSQLClausulaOperador.Equals);

                List<Produto> listaProds = ProdutoDAL.Listar(filtro);
                if (listaProds == null || listaProds.Count == 0)
                {
                    Notificacoes.AdicionaErro("Nenhum produto encontrado com o codigo gtin " + codigoGtin, nomeMetodo);
                    return null;
                }

                return listaProds[0];
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }
        /// <summary>
        /// Reads one product only if its code appears in the price-table codes for the given client
        /// filter. Only the first value in filtrosProduto.Codigo is checked against the tables. The
        /// final Listar still applies the whole filter, though, so a product found in a table can
        /// still yield null, with no further error, if other filter fields exclude it.
        /// </summary>
        public Produto LerVerificandoTabelaPreco(ParametrosPesquisaProduto filtrosProduto, ParametrosPesquisaClifor filtrosCliente = null)
        {
            string nomeMetodo = "LerVerificandoTabelaPreco";
            try
            {
                if (!PodeAcessar()) return null;

                // A null filter makes the ?. chain yield a null bool?, and null != false is true,
                // so the filter is rejected. The code-count test after || is reached only when the
                // filter is non-null and has a filial.
                if (filtrosProduto?.Filial.StringVaziaNulaEmBranco() != false || filtrosProduto.Codigo.Valores.Count == 0)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo; código da filial e código de produto devem ser informados no parametro.", nomeMetodo);
                    return null;
                }

                var codigoProduto = filtrosProduto.Codigo.Valores[0];

                // codigoVend is used only in the error text below. It is "*" when there is no
                // client filter or the filter has no vendor value.
                var codigoVend = filtrosCliente == null || filtrosCliente.Vendedor.Valores.Count == 0 ? "*" : filtrosCliente.Vendedor.Valores[0];
                var codigosProdutosEmTabelaPrecos = ListarCodigosEmTabelasPrecos(filtrosProduto, filtrosCliente);
                // Null from ListarCodigosEmTabelasPrecos means the lookup failed or access was
                // denied. An empty list is not caught here and ends at the "not associated"
                // message instead.
                if (codigosProdutosEmTabelaPrecos is null)
                {
                    Notificacoes.AdicionaErro("O produto " + codigoProduto + " não está associado a uma tabela de preços ou não foi localizado utilizando os critérios de pesquisa.");
                    return null;
                }

                // Each listed code is trimmed and uppercased, but the requested code is only
                // uppercased. For example, a list entry "abc " matches a request for "ABC", while
                // a request for "abc " matches nothing.
                var produtoEmTabelaPreco = codigosProdutosEmTabelaPrecos.FirstOrDefault(x => x?.Trim().ToUpper() == codigoProduto?.ToUpper()) != null;

                if (!produtoEmTabelaPreco)
                {
                    Notificacoes.AdicionaErro($"O produto código {codigoProduto} não está associado à um cliente do vendedor {codigoVend} através de uma tabela de preços.");
                    return null;
                }

                List<Produto> listaProdutos = Listar(filtrosProduto);
                if (listaProdutos == null || listaProdutos.Count == 0) return null;

                return listaProdutos[0];
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }
        /// <summary>
        /// Null means the call was refused (no access, null filter, blank filial) or threw. A null
        /// from the DAL is turned into an empty list, so "nothing found" is always an empty list.
        /// The other listing methods below follow this same convention.
        /// </summary>
        public List<Produto> Listar(ParametrosPesquisaProduto parametros)
        {
            string nomeMetodo = "Listar";
            try
            {
                if (!PodeAcessar()) return null;

                // One comparison covers both a null filter and a blank filial: with parametros
                // null, the chain yields a null bool?, which is not equal to false. The same guard
                // shape is repeated in the methods below.
                if (parametros?.Filial.StringVaziaNulaEmBranco() != false)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo e código da filial deve ser informado no parametro.", nomeMetodo);
                    return null;
                }

                return ProdutoDAL.Listar(parametros) ?? new List<Produto>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }
        /// <summary>
        /// Lists products restricted to price-table codes. The codes are inserted with an In clause
        /// into the caller's own filter object, and Listar then runs with it. The filter is changed
        /// in place, so a caller that reuses it keeps the code restriction. A null code list
        /// records an error and returns null. An empty code list is not rejected here and is passed
        /// on to InserirCodigoProduto.
        /// </summary>
        public List<Produto> ListarVerificandoTabelaPreco(ParametrosPesquisaProduto filtrosProduto, ParametrosPesquisaClifor filtrosCliente = null)
        {
            string nomeMetodo = "ListarVerificandoTabelaPreco";
            try
            {
                if (!PodeAcessar()) return null;

                if (filtrosProduto?.Filial.StringVaziaNulaEmBranco() != false)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo e código da filial deve ser informado no parametro.", nomeMetodo);
                    return null;
                }

                var codigosProdutosEmTabelaPrecos = ListarCodigosEmTabelasPrecos(filtrosProduto, filtrosCliente);
                if (codigosProdutosEmTabelaPrecos is null)
                {
                    Notificacoes.AdicionaErro("A consulta por produtos associados à tabelas de preços não retornou resultados.");
                    return null;
                }

                filtrosProduto = filtrosProduto == null ? ParametrosPesquisaProduto.FiltrarAtivosExportarTodasPlataformas() : filtrosProduto;
                filtrosProduto.InserirCodigoProduto(codigosProdutosEmTabelaPrecos, EnumSQLClausulaOperador.In);

                return Listar(filtrosProduto) ?? new List<Produto>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }
        /// <summary>
        /// Incremental listing: it takes the product codes changed in the log since
        /// ultimoNumeroProcessado and keeps only those that also appear in price tables. The out
        /// position is set by the log read and is kept even when a later step returns an empty
        /// list. A caller that stores it therefore moves past those log entries even when no
        /// products are returned.
        /// </summary>
        public List<Produto> ListarVerificandoTabelaPrecoAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtrosProduto, ParametrosPesquisaClifor filtrosCliente = null)
        {
            string nomeMetodo = "ListarVerificandoTabelaPrecoAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            try
            {
                if (!PodeAcessar()) return null;
                if (filtrosProduto?.Filial.StringVaziaNulaEmBranco() != false)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo e código da filial deve ser informado no parametro.", nomeMetodo);
                    return null;
                }

                var codigosProdutosLogg = ListarCodigosProdutosAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtrosProduto);
                // No log changes returns an empty list without running the price-table lookup.
                if (codigosProdutosLogg == null || codigosProdutosLogg.Count == 0) return new List<Produto>();

                var codigosProdutosEmTabelaPrecos = ListarCodigosEmTabelasPrecos(filtrosProduto, filtrosCliente);
                if (codigosProdutosEmTabelaPrecos == null || codigosProdutosEmTabelaPrecos.Count == 0) return new List<Produto>();

                // Intersect keeps the order of the price-table list, drops duplicates and compares
                // codes exactly, without the trimming and uppercasing used in
                // LerVerificandoTabelaPreco. For example, table {"A1","B2","A1"} and log
                // {"A1","C3"} give {"A1"}.
                var codigosSelecionados = codigosProdutosEmTabelaPrecos.Intersect(codigosProdutosLogg).ToList();
                if (codigosSelecionados == null || codigosSelecionados.Count == 0) return new List<Produto>();

                filtrosProduto = filtrosProduto == null ? new ParametrosPesquisaProduto() : filtrosProduto;
                filtrosProduto.InserirCodigoProduto(codigosSelecionados, EnumSQLClausulaOperador.In);

                return Listar(filtrosProduto) ?? new List<Produto>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }
        /// <summary>
        /// Passes the position and filter straight to the DAL. The out value is whatever the DAL
        /// sets, or the input when access or the filial check stops the call first.
        /// </summary>
        public List<Produto> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtros)
        {
            string nomeMetodo = "ListarAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            try
            {
                if (!PodeAcessar()) return null;

                if (filtros?.Filial.StringVaziaNulaEmBranco() != false)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo e código da filial deve ser informado no parametro.", nomeMetodo);
                    return null;
                }

                return ProdutoDAL.ListarAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtros) ?? new List<Produto>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }
        public List<ProdutoPdv> ListarPdvAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtros)
        {
            string nomeMetodo = "ListarPdvAPartirLogg";
            // Starts equal to the input so that a failed call leaves the caller's log position
            // unchanged. It moves on to the last log number, read before the listing, once the
            // listing succeeds.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            try
            {
                if (!PodeAcessar()) return null;

                if (filtros?.Filial.StringVaziaNulaEmBranco() != false)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo e código da filial deve ser informado no parametro.", nomeMetodo);
                    return null;
                }

                long ultimoNumero = LoggDAL.LerUltimoNumeroLogg();
                // A null listing becomes an empty list, and the out position still advances to the
                // number read above.
                var lista = ProdutoDAL.ListarPdv(ultimoNumeroProcessado) ?? new List<ProdutoPdv>();
                ultimoNumeroAtualizar = ultimoNumero;
                return lista;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// Same checks and empty-list convention as Listar, but returns the lighter ProdutoResumido
        /// rows from ProdutoDAL.ListarResumidos.
        /// </summary>
        public List<ProdutoResumido> ListarResumido(ParametrosPesquisaProduto parametros)
        {
            string nomeMetodo = "ListarResumido";
            try
            {
                if (!PodeAcessar()) return null;

                if (parametros?.Filial.StringVaziaNulaEmBranco() != false)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo e código da filial deve ser informado no parametro.", nomeMetodo);
                    return null;
                }

                return ProdutoDAL.ListarResumidos(parametros) ?? new List<ProdutoResumido>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nameof(ListarCodigoNome));
                return null;
            }
        }
        /// <summary>
        /// After the same filial check, calls the DAL listing used by ListarPdvAPartirLogg, passing
        /// 0 as the log number argument.
        /// </summary>
        public List<ProdutoPdv> ListarPdv(ParametrosPesquisaProduto parametros)
        {
            string nomeMethod = "ListarPdv";
            try
            {
                if (!PodeAcessar()) return null;

                if (parametros?.Filial.StringVaziaNulaEmBranco() != false)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo e código da filial deve ser informado no parametro.", nomeMethod);
                    return null;
                }

                return ProdutoDAL.ListarPdv(0) ?? new List<ProdutoPdv>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nameof(ListarCodigoNome));
                return null;
            }
        }
        /// <summary>
        /// Summary version of the price-table listing. Unlike ListarVerificandoTabelaPreco, both a
        /// null and an empty code list return an empty list here; a failed lookup has already
        /// recorded its own error. The caller's filter is narrowed in place before ListarResumido
        /// runs.
        /// </summary>
        public List<ProdutoResumido> ListarResumidoVerificandoTabelaPreco(ParametrosPesquisaProduto filtrosProduto, ParametrosPesquisaClifor filtrosCliente = null)
        {
            var nomeMethod = "ListarResumidoVerificandoTabelaPreco";
            try
            {
                if (!PodeAcessar()) return null;

                if (filtrosProduto?.Filial.StringVaziaNulaEmBranco() != false)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo e código da filial deve ser informado no parametro.", nomeMethod);
                    return null;
                }

                var codigosProdutosEmTabelaPrecos = ListarCodigosEmTabelasPrecos(filtrosProduto, filtrosCliente);
                if (codigosProdutosEmTabelaPrecos == null || codigosProdutosEmTabelaPrecos.Count == 0) return new List<ProdutoResumido>();

                filtrosProduto = filtrosProduto == null ? ParametrosPesquisaProduto.FiltrarAtivosExportarTodasPlataformas() : filtrosProduto;
                filtrosProduto.InserirCodigoProduto(codigosProdutosEmTabelaPrecos, EnumSQLClausulaOperador.In);

                return ListarResumido(filtrosProduto) ?? new List<ProdutoResumido>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nameof(ListarCodigoNome));
                return null;
            }
        }
        /// <summary>
        /// Same checks as Listar, returning code/name pairs from ProdutoDAL.ListarCodigoNome.
        /// </summary>
        public List<CodigoNomeModelo> ListarCodigoNome(ParametrosPesquisaProduto parametros)
        {
            string nomeMethod = "ListarCodigoNome";
            try
            {
                if (!PodeAcessar()) return null;

                if (parametros?.Filial.StringVaziaNulaEmBranco() != false)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo e código da filial deve ser informado no parametro.", nomeMethod);
                    return null;
                }

                return ProdutoDAL.ListarCodigoNome(parametros) ?? new List<CodigoNomeModelo>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nameof(ListarCodigoNome));
                return null;
            }
        }
        /// <summary>
        /// In this variant a null code list, meaning a failed lookup, gives an empty result rather
        /// than null. An empty code list is not stopped and goes on to InserirCodigoProduto and
        /// ListarCodigoNome.
        /// </summary>
        public List<CodigoNomeModelo> ListarCodigoNomeVerificandoTabelaPreco(ParametrosPesquisaProduto filtrosProduto, ParametrosPesquisaClifor filtrosCliente = null)
        {
            var nomeMethod = "ListarCodigoNomeVerificandoTabelaPreco";
            try
            {
                if (!PodeAcessar()) return null;

                if (filtrosProduto?.Filial.StringVaziaNulaEmBranco() != false)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo e código da filial deve ser informado no parametro.", nomeMethod);
                    return null;
                }

                var codigosProdutosEmTabelaPrecos = ListarCodigosEmTabelasPrecos(filtrosProduto, filtrosCliente);
                if (codigosProdutosEmTabelaPrecos is null) return new List<CodigoNomeModelo>();

                filtrosProduto = filtrosProduto == null ? ParametrosPesquisaProduto.FiltrarAtivosExportarTodasPlataformas() : filtrosProduto;
                filtrosProduto.InserirCodigoProduto(codigosProdutosEmTabelaPrecos, EnumSQLClausulaOperador.In);

                return ListarCodigoNome(filtrosProduto) ?? new List<CodigoNomeModelo>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nameof(ListarCodigoNome));
                return null;
            }
        }
        /// <summary>
        /// The parameter is optional, but the guard rejects null, so callers must still pass a
        /// filter with a filial.
        /// </summary>
        public List<string> ListarCodigos(ParametrosPesquisaProduto filtrosProduto = null)
        {
            string nomeMetodo = "ListarCodigos";
            try
            {
                if (!PodeAcessar()) return null;

                if (filtrosProduto?.Filial.StringVaziaNulaEmBranco() != false)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo e código da filial deve ser informado no parametro.", nomeMetodo);
                    return null;
                }

                return ProdutoDAL.ListarCodigos(filtrosProduto) ?? new List<string>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }
        /// <summary>
        /// Delegates to a new TabelaPrecoServico built with this instance's ProgramaExecucao,
        /// passing the client filter first and the product filter second. Errors it records are
        /// copied into this service's notifications. Null is returned on denied access, on inner
        /// errors or on an exception. A null list from a lookup without errors becomes empty, and
        /// the callers above rely on null meaning failure and empty meaning no codes.
        /// </summary>
        public List<string> ListarCodigosEmTabelasPrecos(ParametrosPesquisaProduto filtrosProduto = null, ParametrosPesquisaClifor filtrosCliente = null)
        {
            string nomeMethod = "ListarCodigosEmTabelasPrecos";
            try
            {
                if (!PodeAcessar()) return null;

                TabelaPrecoServico regraTabelaPreco = new TabelaPrecoServico(ProgramaExecucao);
                var listaTabelas = regraTabelaPreco.ListarCodigosProdutos(filtrosCliente, filtrosProduto);
                if (regraTabelaPreco.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(regraTabelaPreco.Notificacoes.ExibeErros);
                    return null;
                }
                return listaTabelas ?? new List<string>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return null;
            }
        }

        /// <summary>
        /// Unlike the full listing methods, this does no filial check and passes the filter
        /// straight to the DAL. The out position starts at the input and is overwritten by the DAL
        /// call.
        /// </summary>
        public List<string> ListarCodigosProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtros)
        {
            string nomeMethod = "ListarCodigosProdutosAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            try
            {
                if (!PodeAcessar()) return null;

                return ProdutoDAL.ListarCodigosProdutosAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtros) ?? new List<string>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return null;
            }
        }
        /// <summary>
        /// Same shape as the method above, but for stock changes. Its codes feed both
        /// ListarEstoques…APartirLogg methods.
        /// </summary>
        public List<string> ListarCodigosEstoqueProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtros)
        {
            string nomeMethod = "ListarCodigosEstoqueProdutosAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            try
            {
                if (!PodeAcessar()) return null;

                return ProdutoDAL.ListarCodigosEstoqueProdutosAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtros) ?? new List<string>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return null;
            }
        }

        /// <summary>
        /// Both parameter checks run before returning, so a call with both values blank records two
        /// errors before the null result. TemErros is given this method's name when deciding
        /// whether to stop.
        /// </summary>
        public ProdutoFilial LerEstoque(string codigoProduto, string codigoFilial)
        {
            string nomeMetodo = "LerEstoque";

            try
            {
                if (!PodeAcessar()) return null;
                if (codigoProduto.StringVaziaNulaEmBranco())
                {
                    Notificacoes.AdicionaErro("O parametro codigoProduto deve ser informado.", nomeMetodo);
                }
                if (codigoFilial.StringVaziaNulaEmBranco())
                {
                    Notificacoes.AdicionaErro("o parametro codigoFilial deve ser informado.", nomeMetodo);
                }
                if (Notificacoes.TemErros(nomeMetodo))
                {
                    return null;
                }

                var produtoFilial = new ProdutoFilial();
                produtoFilial.CodProduto = codigoProduto;
                produtoFilial.CodFilial = codigoFilial;


                //-------------------------------------------------
                // Persistencia.Cadastro.ProdutoDAL.LerProdutoFilial
                //-------------------------------------------------
                string erroLer = ProdutoDAL.LerProdutoFilial(produtoFilial);
                // Error text from the DAL is dropped without a notification, so a caller gets the
                // same null when the row does not exist as when the read failed.
                if (!erroLer.StringVaziaNulaEmBranco())
                {
                    // Inexistente mas não inválido
                    return null;
                }

                return produtoFilial;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }
        /// <summary>
        /// filtrosProduto is dereferenced without a null check, so a null filter throws and ends in
        /// the catch as a recorded error and null. When the price-table lookup fails or returns no
        /// codes, the result is a new, empty ProdutoFilial rather than null, so callers must tell
        /// it apart from a real row. Only the first code is checked, and stock is then read for the
        /// filter's filial.
        /// </summary>
        public ProdutoFilial LerEstoqueVerificandoTabelaPreco(ParametrosPesquisaProduto filtrosProduto, ParametrosPesquisaClifor filtrosCliente = null)
        {
            var nomeMethod = "LerEstoque";
            try
            {
                if (!PodeAcessar()) return null;

                if (filtrosProduto.Codigo.Valores.Count == 0 || filtrosProduto.Filial.StringVaziaNulaEmBranco())
                {
                    Notificacoes.AdicionaErro("Parametro codigoProduto e filial não podem ser nulo ou em branco.", nomeMethod);
                    return null;
                }

                var codigoProduto = filtrosProduto.Codigo.Valores[0];
                var codigoFilial = filtrosProduto.Filial;
                var codigosProdutosEmTabelaPrecos = ListarCodigosEmTabelasPrecos(filtrosProduto, filtrosCliente);
                if (codigosProdutosEmTabelaPrecos == null || codigosProdutosEmTabelaPrecos.Count == 0) return new ProdutoFilial();

                // Same matching rule as in LerVerificandoTabelaPreco: list entries are trimmed and
                // uppercased, and the requested code is only uppercased.
                var produtoEmTabelaPreco = codigosProdutosEmTabelaPrecos.FirstOrDefault(x => x?.Trim().ToUpper() == codigoProduto?.ToUpper()) != null;

                if (!produtoEmTabelaPreco)
                {
                    Notificacoes.AdicionaErro("O produto código " + codigoProduto + " não está associado à uma tabela de preços ou não pode ser localizada com os parametros de pesquisa atual.");
                    return null;
                }

                return LerEstoque(codigoProduto, codigoFilial);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return null;
            }
        }

        /// <summary>
        /// Reads stock rows for the products whose stock changed in the log since the given
        /// position, all for the filter's filial. The out position comes from the log read and
        /// stays advanced even when no rows are returned.
        /// </summary>
        public List<ProdutoFilial> ListarEstoquesAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtrosProduto = null, ParametrosPesquisaClifor filtrosCliente = null)
        {
            var nomeMethod = "ListarEstoquesAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            try
            {
                if (!PodeAcessar())return null;
                if (filtrosProduto?.Filial.StringVaziaNulaEmBranco() != false)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo e código da filial deve ser informado no parametro.", nomeMethod);
                    return null;
                }

                var produtosFiliais = new List<ProdutoFilial>();
                var codigosProdutosEstoqueLogg = ListarCodigosEstoqueProdutosAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar,  filtrosProduto);

                if (codigosProdutosEstoqueLogg == null || codigosProdutosEstoqueLogg.Count == 0) return new List<ProdutoFilial>();

                // Each code costs one LerEstoque read. Codes whose read yields null, such as a
                // missing product/filial row or a blank code, are skipped, so the result can be
                // shorter than the code list.
                for (int i = 0; i < codigosProdutosEstoqueLogg.Count; i++)
                {
                    var codigoProduto = codigosProdutosEstoqueLogg[i];
                    var produtoFilial = LerEstoque(codigoProduto, filtrosProduto.Filial);
                    if (produtoFilial is null) continue;
                    produtosFiliais.Add(produtoFilial);
                }

                return produtosFiliais ?? new List<ProdutoFilial>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return null;
            }
        }
        /// <summary>
        /// Like ListarEstoquesAPartirLogg, but keeps only stock-changed codes that also appear in
        /// price tables before reading each row. The out position is advanced by the log read even
        /// when the intersection is empty.
        /// </summary>
        public List<ProdutoFilial> ListarEstoquesVerificandoTabelaPrecoAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtrosProduto = null, ParametrosPesquisaClifor filtrosCliente = null)
        {
            var nomeMethod = "ListarEstoquesVerificandoTabelaPrecoAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            try
            {
                if (!PodeAcessar()) return null;
                if (filtrosProduto?.Filial.StringVaziaNulaEmBranco() != false)
                {
                    Notificacoes.AdicionaErro("FiltrosProduto não pode ser nulo e código da filial deve ser informado no parametro.", nomeMethod);
                    return null;
                }

                var produtosFiliais = new List<ProdutoFilial>();
                var codigosProdutosEstoqueLogg = ListarCodigosEstoqueProdutosAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar,  filtrosProduto);
                if (codigosProdutosEstoqueLogg == null || codigosProdutosEstoqueLogg.Count == 0) return new List<ProdutoFilial>();

                var codigosProdutosEmTabelaPrecos = ListarCodigosEmTabelasPrecos(filtrosProduto, filtrosCliente);
                if (codigosProdutosEmTabelaPrecos == null || codigosProdutosEmTabelaPrecos.Count == 0) return new List<ProdutoFilial>();

                // Exact intersection, in the order of the price-table list and without duplicates,
                // with no trimming or case folding of the codes.
                var codigosSelecionados = codigosProdutosEmTabelaPrecos.Intersect(codigosProdutosEstoqueLogg).ToList();
                if (codigosSelecionados == null || codigosSelecionados.Count == 0) return new List<ProdutoFilial>();

                for (int i = 0; i < codigosSelecionados.Count; i++)
                {
                    var codigoProduto = codigosSelecionados[i];
                    var produtoFilial = LerEstoque(codigoProduto, filtrosProduto.Filial);
                    if (produtoFilial is null) continue;
                    produtosFiliais.Add(produtoFilial);
                }

                return produtosFiliais ?? new List<ProdutoFilial>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return null;
            }
        }

        /// <summary>
        /// The parameter checks run before the try, and both are recorded before the method
        /// returns. GetCustoFilial works on the product passed in, and that same instance is
        /// returned. On DAL error text, the recorded message names the product and filial instead
        /// of the DAL's text.
        /// </summary>
        public Produto ConsisteCustoFilial(Produto produto, string filialCodigo)
        {
            string nomeMetodo = "ConsisteCustoFilial";
            if (!PodeAcessar()) return null;

            if (filialCodigo.StringVaziaNulaEmBranco())
            {
                Notificacoes.AdicionaErro("O parametro filialCodigo deve ser informado.", nomeMetodo);
            }
            if (produto == null)
            {
                Notificacoes.AdicionaErro("o parametro produto deve ser informado.", nomeMetodo);
            }
            if (Notificacoes.TemErros(nomeMetodo))
            {
                return null;
            }

            try
            {
                //-------------------------------------------------
                // Persistencia.Cadastro.ProdutoDAL.GetCustoFilial
                //-------------------------------------------------
                string erroConsulta = ProdutoDAL.GetCustoFilial(produto, filialCodigo);
                if (!erroConsulta.StringVaziaNulaEmBranco())
                {
                    AdicionaErro($"Erro ao consistir o custo do produto {produto.Codigo} na filial código {filialCodigo}.", nomeMetodo);
                    return null;
                }
                return produto;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }
        
        /// <summary>
        /// Passes the caller's image filter straight to the DAL. A null result becomes an empty
        /// list.
        /// </summary>
        public List<ProdutoImagem> ListarImagensProduto(ParametrosPesquisaProdutoImagem parametros)
        {
            var nomeMethod = "ListarImagensProduto - ParametrosPesquisaProdutoImagem";

            try
            {
                if (!PodeAcessar())return null;

                var produtosImagens = ProdutoImagemDAL.LerImagensProduto(parametros);

                return produtosImagens?? new List<ProdutoImagem>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return null;
            }
        }

        /// <summary>
        /// Builds a fresh image filter holding this single product code and the ecommerce flag.
        /// </summary>
        public List<ProdutoImagem> ListarImagensProduto(string codigoProduto, bool ecommerce = false)
        {
            string nomeMethod = "ListarImagensProduto - codigoProduto " + codigoProduto;

            try
            {
                if (!PodeAcessar())
                {
                    return null;
                }

                if (codigoProduto.StringVaziaNulaEmBranco())
                {
                    Notificacoes.AdicionaErro("O parametro codigoProduto deve ser informado.", nomeMethod);
                    return null;
                }

                ParametrosPesquisaProdutoImagem parametros = new ParametrosPesquisaProdutoImagem();
                parametros.CodigoProduto.AdicionaValor(codigoProduto);
                parametros.Ecommerce = ecommerce;

                List<ProdutoImagem> listaImagens = ProdutoImagemDAL.LerImagensProduto(parametros);

                return listaImagens ?? new List<ProdutoImagem>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return null;
            }
        }
        /// <summary>
        /// The filter carries only the ecommerce flag and no product code, so images are requested
        /// without a product restriction.
        /// </summary>
        public List<ProdutoImagem> ListarImagensProdutos(bool ecommerce = false)
        {
            string nomeMethod = "ListarImagensProduto";

            try
            {
                if (!PodeAcessar()) return null;

                ParametrosPesquisaProdutoImagem parametros = new ParametrosPesquisaProdutoImagem();
                parametros.Ecommerce = ecommerce;

                List<ProdutoImagem> listaImagens = ProdutoImagemDAL.LerImagensProduto(parametros);

                return listaImagens ?? new List<ProdutoImagem>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return null;
            }
        }
        /// <summary>
        /// Gets the codes of products whose images changed since the position. It then replaces the
        /// code values on the caller's parametros with those codes (In clause) and sets the
        /// ordering to the product column before reading the images. The caller's object is
        /// modified. The out position advances even when no codes are found.
        /// </summary>
        public List<ProdutoImagem> ListarImagensProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProdutoImagem parametros)
        {
            var nomeMethod = "ListarImagensProdutosAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            try
            {
                if (!PodeAcessar())return null;

                var codigosProdutosImagensLogg = ProdutoImagemDAL.ListarCodigosProdutosAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, parametros);
                if (codigosProdutosImagensLogg.Count == 0) return new List<ProdutoImagem>();

                parametros.CodigoProduto.DefineValores(codigosProdutosImagensLogg, EnumSQLClausulaOperador.In);
                parametros.CampoOrdenacao = " ProdutosImagens.Produto ";

                var produtosImagens = ProdutoImagemDAL.LerImagensProduto(parametros);

                return produtosImagens ?? new List<ProdutoImagem>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return null;
            }
        }

        /// <summary>
        /// parametros is dereferenced without a null check, so null ends in the catch. The DAL's
        /// result is returned as is, without the empty-list substitution used elsewhere.
        /// </summary>
        public List<CodigoNomeModelo> ListarMarcasEmUso(ParametrosPesquisaProduto parametros)
        {
            var nomeMethod = "ListarMarcasEmUso";
            try
            {
                if (!PodeAcessar()) return null;

                if (parametros.Filial.StringVaziaNulaEmBranco())
                {
                    Notificacoes.AdicionaErro("O código da filial deve ser informado no parametro.", nomeMethod);
                    return null;
                }

                return ProdutoDAL.ListarMarcasEmUso(parametros);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nameof(ListarCodigoNome));
                return null;
            }
        }
        /// <summary>
        /// Returns the DAL's full mark list unchanged after the access check.
        /// </summary>
        public List<ProdutoMarca> ListarMarcas()
        {
            var nomeMethod = "ListarMarcas";
            try
            {
                if (!PodeAcessar()) return null;
                return ProdutoDAL.ListarMarcas();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nameof(ListarCodigoNome));
                return null;
            }
        }
        /// <summary>
        /// Every mark is attempted even after a failure. The flag turns true on any failed save,
        /// and the result is its negation. For example, with three marks where the second fails,
        /// all three are still attempted and false is returned. The failure's own text is recorded
        /// by GravarMarca.
        /// </summary>
        public bool GravarMarcas(List<ProdutoMarca> listaMarcas)
        {
            var nomeMethod = "GravarMarcas";
            if (listaMarcas == null || listaMarcas.Count < 1)
            {
                Notificacoes.AdicionaErro("Lista de marcas nula ou vazia.", nomeMethod);
                return false;
            }
            try
            {
                var gravouTodas = false;
                for (int i = 0; i < listaMarcas.Count; i++)
                {
                    var marca = listaMarcas[i];
                    bool gravouMarca = GravarMarca(marca);
                    if (!gravouMarca) gravouTodas = true;
                }

                return !gravouTodas;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return false;
            }
        }
        /// <summary>
        /// Single insert through ProdutoMarcaDAL.Incluir. Any non-blank returned text is recorded
        /// and yields false.
        /// </summary>
        public bool GravarMarca(ProdutoMarca marca)
        {
            var nomeMethod = nameof(GravarMarca);
            try
            {
                var resultado = ProdutoMarcaDAL.Incluir(marca);

                if (!resultado.StringVaziaNulaEmBranco())
                {
                    Notificacoes.AdicionaErro(resultado ?? "", nomeMethod);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return false;
            }
        }
        /// <summary>
        /// Same rule as GravarMarcas, applied to categories: every item is tried, and any single
        /// failure makes the whole call return false.
        /// </summary>
        public bool GravarCategorias(List<ProdutoCategoria> listaCategorias)
        {
            var nomeMethod = nameof(GravarCategorias);
            if (listaCategorias == null || listaCategorias.Count < 1)
            {
                Notificacoes.AdicionaErro("Lista de categorias nula ou vazia.", nomeMethod);
                return false;
            }
            try
            {
                var gravouTodas = false;
                for (int i = 0; i < listaCategorias.Count; i++)
                {
                    var marca = listaCategorias[i];
                    bool gravouMarca = GravarCategoria(marca);
                    if (!gravouMarca) gravouTodas = true;
                }

                return !gravouTodas;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return false;
            }
        }
        /// <summary>
        /// Single insert through ProdutoCategoriaDAL.Incluir. Non-blank returned text is recorded
        /// and yields false.
        /// </summary>
        public bool GravarCategoria(ProdutoCategoria categoria)
        {
            var nomeMethod = nameof(GravarCategoria);
            try
            {
                var resultado = ProdutoCategoriaDAL.Incluir(categoria);

                if (!resultado.StringVaziaNulaEmBranco())
                {
                    Notificacoes.AdicionaErro(resultado ?? "", nomeMethod);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return false;
            }
        }

        /// <summary>
        /// Materializes the whole category table from GetTable into a list.
        /// </summary>
        public List<ProdutoCategoria> ListarCategorias()
        {
            var nomeMethod = "ListarCategorias";
            try
            {
                if (!PodeAcessar()) return null;
                return ProdutoCategoriaDAL.GetTable().ToList() ?? new List<ProdutoCategoria>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nameof(ListarCodigoNome));
                return null;
            }
        }
        /// <summary>
        /// As in ListarMarcasEmUso, a null parametros throws and ends in the catch. A null DAL
        /// result becomes an empty list.
        /// </summary>
        public List<CodigoNomeModelo> ListarCategoriasEmUso(ParametrosPesquisaProduto parametros)
        {
            var nomeMethod = "ListarCategoriasEmUso";
            try
            {
                if (!PodeAcessar()) return null;

                if (parametros.Filial.StringVaziaNulaEmBranco())
                {
                    Notificacoes.AdicionaErro("O código da filial deve ser informado no parametro.", nomeMethod);
                    return null;
                }

                return ProdutoDAL.ListarCategoriasEmUso(parametros) ?? new List<CodigoNomeModelo>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nameof(ListarCodigoNome));
                return null;
            }
        }

        /// <summary>
        /// The aliquota filter goes to the DAL unchecked. Null results become empty lists.
        /// </summary>
        public List<ProdutoAliquota> ListarProdutosAliquotas(ParametrosPesquisaProdutoAliquota filtros)
        {
            var nomeMethod = "ListarProdutosAliquotas";
            try
            {
                if (!PodeAcessar()) return null;

                return ProdutoAliquotaDAL.Listar(filtros ) ?? new List<ProdutoAliquota>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return null;
            }
        }
        /// <summary>
        /// Incremental aliquota listing. The out position starts at the input and is overwritten by
        /// the DAL.
        /// </summary>
        public List<ProdutoAliquota> ListarProdutosAliquotasAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProdutoAliquota filtros)
        {
            var nomeMethod = "ListarProdutosAliquotasAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            try
            {
                if (!PodeAcessar()) return null;

                return ProdutoAliquotaDAL.ListarAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtros) ?? new List<ProdutoAliquota>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return null;
            }
        }
        /// <summary>
        /// Same as the listing above but returns only the changed codes, from
        /// ListarCodigosAliquotasAPartirLogg.
        /// </summary>
        public List<string> ListarCodigosProdutosAliquotasAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProdutoAliquota filtros)
        {
            var nomeMethod = "ListarCodigosProdutosAliquotasAPartirLogg";
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            try
            {
                if (!PodeAcessar()) return null;

                return ProdutoAliquotaDAL.ListarCodigosAliquotasAPartirLogg(ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtros) ?? new List<string>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return null;
            }
        }

        /// <summary>
        /// Requires a code and a non-empty list. It loads the product through the base class's Ler;
        /// a missing product returns false without a message of its own here. The product's
        /// Componentes are then replaced entirely by the given list and written with
        /// AtualizacaoComponentes. DAL error text is recorded after a line break, following a
        /// header naming the product.
        /// </summary>
        public bool GravarComposicao(string codigoProduto, List<ProdutoComposicao> listaComposicao)
        {
            var nomeMethod = "GravarComposicao";

            try
            {
                if (!PodeAcessar())return false;
                if (codigoProduto.StringVaziaNulaEmBranco())
                {
                    AdicionaErro("Erro ao gravar Composição do Produto. Codigo do produto nulo ou em branco.", nomeMethod);
                    return false;
                }
                if (listaComposicao == null || listaComposicao.Count == 0)
                {
                    AdicionaErro("Erro ao gravar Composição do Produto. Lista de composição nula ou vazia.", nomeMethod);
                    return false;
                }


                Produto produto = Ler(codigoProduto);
                if (produto == null) return false;
                produto.Componentes = listaComposicao;

                var erroComponentes = ProdutoDAL.AtualizacaoComponentes(produto);
                if (!erroComponentes.StringVaziaNulaEmBranco())
                {
                    Notificacoes.AdicionaErro($"Erro ao gravar Composição do Produto {codigoProduto}.{Environment.NewLine}{erroComponentes}", nomeMethod);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return false;
            }
        }
        /// <summary>
        /// Expands a product's composition into consumption lines for a production quantity. The
        /// product is loaded, its components are attached by AgregarComposicao, and each component
        /// is read in full to build a PcpOSInsumo. The quantity must be positive.
        /// </summary>
        public List<PcpOSInsumo> BuscarComposicao(string codigoProduto, decimal quantidade)
        {
            string nomeMetodo = "BuscarComposicao";
            try
            {
                if (quantidade <= 0)
                {
                    AdicionaErro("Quantidade deve ser maior do que zero.");
                    return null;
                }

                var listaPcpOSInsumo = new List<PcpOSInsumo>();
                Produto produto = Ler(codigoProduto);
                if (produto == null) return null;
                bool agregou = AgregarComposicao(produto);
                if (!agregou) return null;

                if (produto.Componentes.Count > 0)
                {
                    foreach (ProdutoComposicao item in produto.Componentes)
                    {
                        PcpOSInsumo pcpOSInsumo = new PcpOSInsumo();

                        Produto Insumo = Ler(item.CodComponente);
                        // Components that cannot be read are skipped rather than failing the whole
                        // list.
                        if (Insumo == null) continue;

                        pcpOSInsumo.Produto = Insumo;
                        // The quantity is scaled by the batch: for example, component Quantidade
                        // 2, Batelada 10 and quantidade 50 give 2 × 50 / 10 = 10 before rounding
                        // by the component's Multiplo. A Batelada of zero throws
                        // DivideByZeroException on decimal, and the catch turns that into a null
                        // result.
                        pcpOSInsumo.QuantidadeConsumidaPrevista = Util.Arredondar((item.Quantidade * quantidade) / item.Batelada, Insumo.Multiplo);
                        listaPcpOSInsumo.Add(pcpOSInsumo);
                    }
                }
                // When the notifications hold errors after the loop, the built list is discarded
                // and null returned. A skipped component that left an error therefore turns the
                // whole result into null.
                if (TemErros()) return null;

                return listaPcpOSInsumo;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }
        /// <summary>
        /// Attaches the product's components to the given object through the DAL. The error text is
        /// recorded prefixed with the product code, and false is returned.
        /// </summary>
        public bool AgregarComposicao(Produto produto)
        {

            var nomeMethod = "AgregarComposicao";
            try
            {
              
                //----------------------------------------------------------
                // Persistencia.Cadastro.ProdutoDAL.AgregarComposicao
                //----------------------------------------------------------
                string erroAgregar = ProdutoDAL.AgregarComposicao(produto);
                if (!erroAgregar.StringVaziaNulaEmBranco())
                {
                    AdicionaErro("Erro ao agregar composição do produto " + produto.Codigo + ". " + erroAgregar);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return false;
            }
        }


        /// <summary>
        /// In-memory check: all three conditions must hold. For example, VaiParaECommerce "S",
        /// Status "A" and Tipo "MPR" give false, while Tipo "PAC" gives true. The comparisons are
        /// exact and case-sensitive, and Secundario must be set or the access throws, since nothing
        /// here catches it.
        /// </summary>
        public bool ConsisteExportacaoLojaVirtual(Produto produto)
        {
            bool exportar = false;

            //VAIECCOMMERCE	Produto 1.2
            //CODSTATUS	Produto 1.3
            //                  A   Ativo
            //                  D   Obsoleto - Não Vende
            //                  I   Inativo - Não Faturar
            //                  N	Inativo – Em Desenvolvimento
            // TIPO			Produto 1.8
            //					REV = Revenda / Mercadoria de Revenda
            //					PAC = Promocional / Acessoria
            //					MPR = Mat. Prima – Baixa por Cômp.
            //					INS = Insumo – Baixa por Produção
            //					MPK = Mat. Prima – Baixa por Kit
            //					ITK = Item do Kit

            if (produto.Secundario.VaiParaECommerce == "S" && produto.Status == "A" && (produto.Tipo == "REV" || produto.Tipo == "PAC"))
                exportar = true;

            return exportar;
        }
        /// <summary>
        /// Database-side version of the same check. A null or empty StatusAceitos falls back to
        /// {"A"}, and a null or empty TiposAceitos to {"REV","PAC"}, matching the in-memory rule. A
        /// null parametrosExportacao throws inside the try and yields false.
        /// </summary>
        public bool ConsisteExportacaoLojaVirtual(string codigoProduto, ParametrosExportacaoProduto parametrosExportacao)
        {
            var nomeMethod = "ConsisteExportacaoLojaVirtual";

            try
            {
                var statusAceitos = parametrosExportacao.StatusAceitos != null && parametrosExportacao.StatusAceitos.Count > 0 ? parametrosExportacao.StatusAceitos : new List<string>() { "A" };
                var tiposAceitos = parametrosExportacao.TiposAceitos != null && parametrosExportacao.TiposAceitos.Count > 0 ? parametrosExportacao.TiposAceitos : new List<string>() { "REV", "PAC" };
                return ProdutoDAL.ExportaParaEcommerce(codigoProduto, statusAceitos, tiposAceitos);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return false;
            }
        }
        /// <summary>
        /// Converts the search parameters to export parameters with a cast. If the cast throws, the
        /// catch records it and returns false.
        /// </summary>
        public bool ConsisteExportacaoLojaVirtual(string codigoProduto, ParametrosPesquisaProduto parametros)
        {
            var nomeMethod = "ConsisteExportacaoLojaVirtual";

            try
            {
                return ConsisteExportacaoLojaVirtual(codigoProduto, (ParametrosExportacaoProduto)parametros);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return false;
            }
        }

        /// <summary>
        /// Same rule as the store check, but using the VaiParaMobile flag: it must be "S", Status
        /// must be "A" and Tipo must be REV or PAC.
        /// </summary>
        public bool ConsisteExportacaoAplicativo(Produto produto)
        {
            //VAIECCOMMERCE	Produto 1.5
            //CODSTATUS		Produto 1.6
            //                  A   Ativo
            //                  D   Obsoleto - Não Vende
            //                  I   Inativo - Não Faturar
            //                  N	Inativo – Em Desenvolvimento
            // TIPO			Produto 1.8
            //					REV = Revenda / Mercadoria de Revenda
            //					PAC = Promocional / Acessoria
            //					MPR = Mat. Prima – Baixa por Cômp.
            //					INS = Insumo – Baixa por Produção
            //					MPK = Mat. Prima – Baixa por Kit
            //					ITK = Item do Kit

            if (produto.Secundario.VaiParaMobile == "S" && produto.Status == "A" && (produto.Tipo == "REV" || produto.Tipo == "PAC"))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Database-side app check with the same defaults for status and type lists as the store
        /// version.
        /// </summary>
        public bool ConsisteExportacaoAplicativo(string codigoProduto, ParametrosExportacaoProduto parametrosExportacao)
        {
            var nomeMethod = "ConsisteExportacaoAplicativo";

            try
            {
                var statusAceitos = parametrosExportacao.StatusAceitos != null && parametrosExportacao.StatusAceitos.Count > 0 ? parametrosExportacao.StatusAceitos : new List<string>() { "A" };
                var tiposAceitos = parametrosExportacao.TiposAceitos != null && parametrosExportacao.TiposAceitos.Count > 0 ? parametrosExportacao.TiposAceitos : new List<string>() { "REV", "PAC" };
                return ProdutoDAL.ExportaParaAplicativo(codigoProduto, statusAceitos, tiposAceitos);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return false;
            }
        }
        /// <summary>
        /// Casts to export parameters and delegates. A failing cast yields false.
        /// </summary>
        public bool ConsisteExportacaoAplicativo(string codigoProduto, ParametrosPesquisaProduto parametros)
        {
            var nomeMethod = "ConsisteExportacaoAplicativo";

            try
            {
                return ConsisteExportacaoAplicativo(codigoProduto, (ParametrosExportacaoProduto)parametros);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return false;
            }
        }
       
        /// <summary>
        /// Same rule again, using the VaiParaCupom flag.
        /// </summary>
        public bool ConsisteExportacaoCupom(Produto produto)
        {
            //VAIECCOMMERCE	Produto 1.5
            //CODSTATUS		Produto 1.6
            //                  A   Ativo
            //                  D   Obsoleto - Não Vende
            //                  I   Inativo - Não Faturar
            //                  N	Inativo – Em Desenvolvimento
            // TIPO			Produto 1.8
            //					REV = Revenda / Mercadoria de Revenda
            //					PAC = Promocional / Acessoria
            //					MPR = Mat. Prima – Baixa por Cômp.
            //					INS = Insumo – Baixa por Produção
            //					MPK = Mat. Prima – Baixa por Kit
            //					ITK = Item do Kit

            if (produto.Secundario.VaiParaCupom == "S" && produto.Status == "A" && (produto.Tipo == "REV" || produto.Tipo == "PAC"))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Database-side coupon check with the same default status and type lists.
        /// </summary>
        public bool ConsisteExportacaoCupom(string codigoProduto, ParametrosExportacaoProduto parametrosExportacao)
        {
            var nomeMethod = "ConsisteExportacaoCupom";

            try
            {
                var statusAceitos = parametrosExportacao.StatusAceitos != null && parametrosExportacao.StatusAceitos.Count > 0 ? parametrosExportacao.StatusAceitos : new List<string>() { "A" };
                var tiposAceitos = parametrosExportacao.TiposAceitos != null && parametrosExportacao.TiposAceitos.Count > 0 ? parametrosExportacao.TiposAceitos : new List<string>() { "REV", "PAC" };
                return ProdutoDAL.ExportaParaCupom(codigoProduto, statusAceitos, tiposAceitos);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return false;
            }
        }
        /// <summary>
        /// Casts to export parameters and delegates. A failing cast yields false.
        /// </summary>
        public bool ConsisteExportacaoCupom(string codigoProduto, ParametrosPesquisaProduto parametros)
        {
            var nomeMethod = "ConsisteExportacaoCupom";

            try
            {
                return ConsisteExportacaoCupom(codigoProduto, (ParametrosExportacaoProduto)parametros);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
                return false;
            }
        }

        /// <summary>
        /// Returns -1 both when a parameter is blank and when an exception occurs. Otherwise it
        /// returns the DAL's available quantity, computed with the configured SaldoVerificacao
        /// rule.
        /// </summary>
        public decimal RetornaSaldoProdutoVerificandoPedidos(string codigoProduto, string codigoFilial)
        {
            string nomeMetodo = "RetornaSaldoProdutoVerificandoPedidos";

            try
            {
                if (codigoProduto.StringVaziaNulaEmBranco() || codigoFilial.StringVaziaNulaEmBranco())
                {
                    Notificacoes.AdicionaErro("Parametros codigoProduto e codigoFilial devem ser informados.", nomeMetodo);
                    return -1;
                }

                return ProdutoDAL.GetDisponivel(Modelo.Configuracao.RegraNegocio.SaldoVerificacao, codigoProduto, codigoFilial, "");
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return -1;
            }
        }
        /// <summary>
        /// Only exceptions are recorded. Any error text returned by ProdutoDAL.AgregarSaldos is
        /// ignored.
        /// </summary>
        public void AgregarSaldos(Produto produto)
        {
            string nomeMethod = "AgregarSaldos";
            try
            {
                ProdutoDAL.AgregarSaldos(produto);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
            }
        }
        /// <summary>
        /// After loading balances, SaldoFilial takes the first ProdutosFiliais entry whose
        /// CodFilial equals codigoFilial exactly, or 0 when none matches. For example, entries for
        /// "01" and "02" with codigoFilial "02" give the "02" row's Saldo. A null ProdutosFiliais
        /// throws and is recorded.
        /// </summary>
        public void AgregarSaldosFilial(Produto produto, string codigoFilial)
        {
            string nomeMethod = "AgregarSaldos";
            try
            {
                ProdutoDAL.AgregarSaldosFilial(produto, codigoFilial);
                produto.SaldoFilial = produto.ProdutosFiliais.FirstOrDefault(x => x.CodFilial == codigoFilial)?.Saldo ?? 0;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMethod);
            }
        }

        /// <summary>
        /// Integrar must run before the copy, because the three prices are read from regra
        /// afterwards. The same produto instance is returned with those prices set.
        /// </summary>
        public Produto IntegrarRegraPreco(Produto produto, RegraPreco regra)
        {
            string nomeMetodo = "IntegrarRegraPreco";

            try
            {
                if (produto == null || regra == null)
                {
                    Notificacoes.AdicionaErro("Parametros produto e regra devem ser informados.", nomeMetodo);
                    return null;
                }

                RegraPrecoDAL.Integrar(regra, produto);
                produto.PrecoUnitTab = regra.PrecoUnitTab;
                produto.PrecoUnitTabMax = regra.PrecoUnitTabMax;
                produto.PrecoUnitTabMin = regra.PrecoUnitTabMin;

                return produto;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetodo);
                return null;
            }
        }

        /// <summary>
        /// A blank idMV leaves SeqNota unfiltered. The filter is created fresh and, unlike the
        /// listing methods above, is not required to carry a filial.
        /// </summary>
        public List<ProdutoEtiquetaImpressao> ListarEtiquetasImpressao(string idMV = null)
        {
            var nomeMetado = "ListarEtiquetasImpressao";
            try
            {
                if (!PodeAcessar())return null;
                var filtros = new ParametrosPesquisaProduto();
                if (!idMV.StringVaziaNulaEmBranco()) filtros.SeqNota.AdicionaValor(idMV);
                var etiquetas = ProdutoDAL.ListarEtiquetaImpressao(filtros);
                return etiquetas ?? new List<ProdutoEtiquetaImpressao>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, nomeMetado);
                return null;
            }
        }

        #endregion
    }
}
