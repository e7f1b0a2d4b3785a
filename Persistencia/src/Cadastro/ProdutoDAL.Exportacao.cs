/*
 * Reads product data for export and synchronization. The Logg-based methods take a last processed
 * log number and return the distinct product codes whose log entries fall in a chosen set of table
 * names. They also report the current highest log number, so the caller can store it for the next
 * run. ListarAPartirLogg then loads the full products for those codes. FiltraQuery is the shared
 * step that appends product filters, the Filial restriction, ordering and paging from a
 * ParametrosPesquisaProduto to a command, and it runs after the base SELECT text is set. The
 * remaining methods list categories and brands, and check per product code whether it is flagged
 * for e-commerce, mobile or coupon export.
 */
using Microsoft.Data.SqlClient;
using Modelo._Util.Enums;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Persistencia._Util;
using Persistencia.Base;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Persistencia.Cadastro
{
    public partial class ProdutoDAL : PersistenciaBase<Produto>{
        /// <summary>
        /// Returns the full products whose codes were logged after ultimoNumeroProcessado under the
        /// six product-related table names. The codes come from the list-based overload and are
        /// handed to filtros through InserirCodigoProduto with an Equals operator before Listar
        /// runs, so the caller's filtros object carries those codes afterwards.
        /// ultimoNumeroAtualizar receives the log maximum read by that overload, even when no codes
        /// are found.
        /// </summary>
        public static List<Produto> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtros) {
            // Filial is required because the code query joins ProdutosFiliais and FiltraQuery
            // narrows it to that Filial; the check reads filtros.Filial directly, so filtros must
            // not be null when this method is called.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(filtros.Filial)) {
                throw new Exception("O código da filial deve ser definido no parametrosConsulta.");
            }
            try {
                List<Produto> lista = new List<Produto>();
                List<string> listaTelasConsultar = new List<string>() { "Produto", "FmProdutos", "ProdutoComposicao", "ProdutoCategoria", "ProdutoMarca", "GaleriaProduto" };
                List<string> codigos = ListarCodigosProdutosAPartirLogg(listaTelasConsultar, ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtros);
                // Both a null and an empty code list return an empty product list without calling
                // Listar.
                if (codigos == null) {
                    return lista;
                }
                if (codigos.Count == 0) {
                    return lista;
                }
                filtros = (filtros == null) ? new ParametrosPesquisaProduto() : filtros;
                filtros.InserirCodigoProduto(codigos, EnumSQLClausulaOperador.Equals);
                return Listar(filtros);
            }catch(Exception ex) {
                throw new Exception("CliforDAL - Falha ao executar método ListarAPartirLogg. \n" + ex.Message);
            }
        }
        /// <summary>
        /// Runs the same log query as ListarAPartirLogg but returns only the codes, never null, and
        /// does not require Filial. Without a Filial the inner join to ProdutosFiliais still
        /// applies, but no Filial condition is added.
        /// </summary>
        public static List<string> ListarCodigosProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtros) {
            try {
                List<Produto> lista = new List<Produto>();
                List<string> listaTelasConsultar = new List<string>() { "Produto", "FmProdutos", "ProdutoComposicao", "ProdutoCategoria", "ProdutoMarca", "GaleriaProduto" };
                List<string> codigos = ListarCodigosProdutosAPartirLogg(listaTelasConsultar, ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtros);
                return codigos ?? new List<string>();
            }catch(Exception ex) {
                throw new Exception("CliforDAL - Falha ao executar método ListarAPartirLogg. \n" + ex.Message);
            }
        }
        /// <summary>
        /// Uses fourteen table names instead of six, so log entries under any of those names also
        /// yield codes. filtros may be omitted; the list overload then creates a default
        /// ParametrosPesquisaProduto.
        /// </summary>
        public static List<string> ListarCodigosEstoqueProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtros = null) {
            try {
                List<Produto> lista = new List<Produto>();
                List<string> listaTelasConsultar = new List<string>() { "Produto", "FmProdutos", "fmpedidossc", "fmpedidosef", "fmmvsc", 
                                                                        "fmmvec", "fmimportadanfe", "fmmvcancelamento", "fmmvef", "fmmvsf", "fmmvsi", 
                                                                            "fmmvei", "fmbalancoexpressogrades", "fmbalancoexpresso" };
                List<string> codigos = ListarCodigosProdutosAPartirLogg(listaTelasConsultar, ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtros);
                return codigos ?? new List<string>();
            } catch (Exception ex) {
                throw new Exception("ProdutoDAL - Falha ao executar método ListarCodigosEstoqueProdutosAPartirLogg. \n" + ex.Message);
            }
        }

        /// <summary>
        /// ListarCodigosGaleriaProdutosAPartirLogg
        /// </summary>
        public static List<string> ListarCodigosGaleriaProdutosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtros = null) {
            // Only GaleriaProduto entries are considered, so a code appears here when a log entry
            // under that table name exists past the given number.
            try {
                List<Produto> lista = new List<Produto>();
                List<string> listaTelasConsultar = new List<string>() { "GaleriaProduto"};
                List<string> codigos = ListarCodigosProdutosAPartirLogg(listaTelasConsultar, ultimoNumeroProcessado, out ultimoNumeroAtualizar, filtros);
                return codigos ?? new List<string>();
            } catch (Exception ex) {
                throw new Exception("ProdutoDAL - Falha ao executar método ListarCodigosEstoqueProdutosAPartirLogg. \n" + ex.Message);
            }
        }
        /// <summary>
        /// Every Logg method goes through this overload. It first reads the current maximum
        /// Logg.Numero, then lists the distinct Logg.Codigo values newer than
        /// ultimoNumeroProcessado for the given table names and the operations incl, alte and excl.
        /// Both queries share one connection and one command, whose text and parameters are swapped
        /// between them.
        /// </summary>
        public static List<string> ListarCodigosProdutosAPartirLogg(List<string> listaTelasConsultar, long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaProduto filtros) {
            List<string> codigos = new List<string>();
            // Starts equal to the input number and is overwritten with the table maximum once the
            // first query has run.
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            filtros = (filtros == null) ? new ParametrosPesquisaProduto() : filtros;
            // Builds one parameter name per table name, by position: six names give @Tela0 through
            // @Tela5, joined as "@Tela0,@Tela1,...,@Tela5" into the IN list. The table names
            // themselves are passed only as parameter values.
            List<string> parametrosTelas = listaTelasConsultar.Select((x, i) => $"@Tela{i}").ToList();
            string telasConsulta = string.Join(',', parametrosTelas);
            // The caller's ordering is saved because this method overwrites filtros.Ordenacao for
            // its own query and puts it back at the end.
            string sqlOrdenacaoOriginal = filtros.Ordenacao;
            // Logg.Codigo is matched against ProdutosCodigos.CodigoPrincipal, so the inner joins
            // drop any log code that is not a main code, or whose product lacks a category, brand
            // or ProdutosFiliais row. The text ends inside the WHERE clause so FiltraQuery can
            // append further "and" conditions.
            string consultaCodigos = 
            $@"select  DISTINCT 
                    Logg.Codigo AS Codigo 
                from  
                    Logg 
                    INNER JOIN ProdutosCodigos ON ProdutosCodigos.CodigoPrincipal = Logg.Codigo 
                    INNER JOIN Produtos ON produtos.Codigo = ProdutosCodigos.CodigoPrincipal 
                    INNER JOIN ProdutosCategorias ON ProdutosCategorias.Codigo = Produtos.Categoria 
                    INNER JOIN ProdutosMarcas ON ProdutosMarcas.Codigo = Produtos.Marca  
                    INNER JOIN ProdutosFiliais ON ProdutosFiliais.Produto = ProdutosCodigos.Codigo 
                where   
                    Logg.Numero > @UltimoNumeroProcessado  
                    and Logg.Codigo  <> ''  
                    and Logg.Codigo is not null  
                    and lower(trim(Logg.Tabela)) in ({telasConsulta})  
                    and lower(trim(Logg.Operacao)) in ('incl', 'alte', 'excl')   ";

            // The maximum is taken over the whole Logg table, not only the listed table names, so
            // the stored position also moves past unrelated entries.
            string queryUltimoRegistroAlterado =
            $@"select  
                    Max(Logg.Numero) as Numero 
                from Logg ";

            try {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                    using (SqlCommand command = new SqlCommand()) {
                        command.Connection = connection;
                        command.CommandText = queryUltimoRegistroAlterado;
                        filtros.Ordenacao = " ";
                        command.Parameters.Add(new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));
                        connection.Open();
                        // The maximum is read before the code query, and that query has no upper
                        // bound. An entry logged between the two reads is returned now and again
                        // on the next run, because its number exceeds the stored maximum.
                        ultimoNumeroAtualizar = Modelo._Util.Util.ConverteParaInteiro(command.ExecuteScalar());
                        command.CommandText = consultaCodigos;
                        // Clearing gives the code query an empty parameter set. FiltraQuery adds
                        // its own parameters first, and @UltimoNumeroProcessado and the table
                        // parameters are added after it.
                        command.Parameters.Clear();
                        // With SELECT DISTINCT, SQL Server only allows ORDER BY on selected
                        // columns, so the caller's ordering is replaced by Logg.Codigo for this
                        // query. If filtros enables paging, that paging applies to this code list.
                        filtros.Ordenacao = " Logg.Codigo ASC   ";
                        // With a non-blank Filial, the query text contains ProdutosFiliais, so
                        // FiltraQuery adds the Filial and restricted-Filial conditions here.
                        FiltraQuery(command, filtros);
                        command.Parameters.Add(new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));
                        for (int i = 0; i < listaTelasConsultar.Count; i++) {
                            command.Parameters.Add(new SqlParameter(parametrosTelas[i], listaTelasConsultar[i]));
                        }
                        using (SqlDataReader reader = command.ExecuteReader()) {
                            while (reader.Read()) {
                                // DISTINCT in the query keeps each code once in the list.
                                codigos.Add(Modelo._Util.Util.ConverteParaString(reader["Codigo"]));
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                // Wraps the failure as a plain Exception and keeps only the inner message text.
                throw new Exception("ProdutoDAL - Falha na leitura de ListarCodigosProdutosAPartirLogg.\n" + ex.Message);
            }
            // Restores the saved ordering so callers that reuse filtros, such as ListarAPartirLogg
            // passing it on to Listar, get their own ordering back.
            filtros.Ordenacao = sqlOrdenacaoOriginal;
            return codigos;
        }

        /// <summary>
        /// Lists each category used by at least one product that has a ProdutosFiliais row, with
        /// its name. The Filial condition, the restriction list and the other filters come from
        /// FiltraQuery, which the third argument forces on.
        /// </summary>
        public static List<CodigoNomeModelo> ListarCategoriasEmUso(ParametrosPesquisaProduto parametrosConsulta) {
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(parametrosConsulta.Filial)) {
                throw new Exception("O código da filial deve ser definido no parametrosConsulta.");
            }
            List<CodigoNomeModelo> lista = new List<CodigoNomeModelo>();
            // Uses implicit joins in the FROM list, and the text ends inside the WHERE clause so
            // FiltraQuery can append "and" conditions.
            string sql = @"
  select distinct 
	Produtos.Categoria, 
	ProdutosCategorias.Nome 
  from 
	ProdutosCodigos, Produtos, ProdutosCategorias, ProdutosFiliais
  where 
     Produtos.Codigo = ProdutosCodigos.CodigoPrincipal 
	and ProdutosCategorias.Codigo = Produtos.Categoria 
	and ProdutosFiliais.Produto = Produtos.Codigo ";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand command = connection.CreateCommand()) {
                    command.Connection = connection;
                    command.CommandText = sql;
                    // Defaults the ordering to the category name and writes it back into
                    // parametrosConsulta, so the caller's object keeps this value afterwards.
                    // Because of DISTINCT, an ordering passed in must use a selected column.
                    parametrosConsulta.Ordenacao = (Modelo._Util.Util.StringVaziaNulaEmBranco(parametrosConsulta.Ordenacao)) ? $@"ProdutosCategorias.Nome " : parametrosConsulta.Ordenacao;
                    // Passing true forces the Filial block of FiltraQuery; the check above has
                    // already ensured that Filial is non-blank.
                    FiltraQuery(command, parametrosConsulta, true);
                    connection.Open();

                    using (SqlDataReader reader = command.ExecuteReader()) {
                        if (reader != null) {
                            while (reader.Read()) {
                                // A database NULL arrives as DBNull, whose ToString is empty, so a
                                // null code or name becomes an empty string; the ?. only guards a
                                // null reference.
                                CodigoNomeModelo tabelaPreco = new CodigoNomeModelo {
                                    Codigo = reader["Categoria"]?.ToString().Trim(),
                                    Nome = reader["Nome"]?.ToString().Trim()
                                };
                                lista.Add(tabelaPreco);
                            }
                        } else {
                            return null;
                        }
                    }
                }
            }
            return lista;
        }

        
        /// <summary>
        /// Lista todas as marcas
        /// </summary>
        public static List<Modelo.Cadastro.ProdutoMarca> ListarMarcas() {
            List<Modelo.Cadastro.ProdutoMarca> lista = new List<Modelo.Cadastro.ProdutoMarca>();
            // Reads every row of ProdutosMarcas with no filter and no ORDER BY, so rows come back
            // in whatever order SQL Server returns them.
            string sql = @"
  select 
	ProdutosMarcas.Codigo as Codigo, 
	ProdutosMarcas.Nome as Nome 
  from 
	ProdutosMarcas ";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand command = connection.CreateCommand()) {
                    command.Connection = connection;
                    command.CommandText = sql;
                    connection.Open();

                    using (SqlDataReader reader = command.ExecuteReader()) {
                        if (reader != null) {
                            while (reader.Read()) {
                                // The brand code goes into Id on ProdutoMarca, whereas the in-use
                                // lists fill Codigo on CodigoNomeModelo.
                                Modelo.Cadastro.ProdutoMarca tabelaPreco = new Modelo.Cadastro.ProdutoMarca {
                                    Id = Modelo._Util.Util.ConverteParaString(reader["Codigo"]),
                                    Nome = Modelo._Util.Util.ConverteParaString(reader["Nome"])
                                };
                                lista.Add(tabelaPreco);
                            }
                        } else {
                            return null;
                        }
                    }
                }
            }
            return lista;
        }
        /// <summary>
        /// Lista marcas em uso
        /// </summary>
        public static List<CodigoNomeModelo> ListarMarcasEmUso(ParametrosPesquisaProduto parametrosConsulta) {
            // Works like ListarCategoriasEmUso for brands: Filial is required, and the result
            // lists each brand used by a product that has a ProdutosFiliais row.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(parametrosConsulta.Filial)) {
                throw new Exception("O código da filial deve ser definido no parametrosConsulta.");
            }
            List<CodigoNomeModelo> lista = new List<CodigoNomeModelo>();
            string sql = @"
  select distinct 
	Produtos.Marca as Codigo, 
	ProdutosMarcas.Nome as Nome 
  from 
	ProdutosCodigos, Produtos, ProdutosMarcas, ProdutosFiliais
  where 
     Produtos.Codigo = ProdutosCodigos.CodigoPrincipal 
	and ProdutosMarcas.Codigo = Produtos.Marca 
	and ProdutosFiliais.Produto = Produtos.Codigo ";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand command = connection.CreateCommand()) {
                    command.Connection = connection;
                    command.CommandText = sql;
                    // Defaults the ordering to the brand name and writes it back to
                    // parametrosConsulta. Because of DISTINCT, an ordering passed in must name a
                    // selected column.
                    parametrosConsulta.Ordenacao = (Modelo._Util.Util.StringVaziaNulaEmBranco(parametrosConsulta.Ordenacao)) ? $@"ProdutosMarcas.Nome " : parametrosConsulta.Ordenacao;
                    FiltraQuery(command, parametrosConsulta, true);
                    connection.Open();

                    using (SqlDataReader reader = command.ExecuteReader()) {
                        if (reader != null) {
                            while (reader.Read()) {
                                CodigoNomeModelo tabelaPreco = new CodigoNomeModelo {
                                    Codigo = reader["Codigo"]?.ToString().Trim(),
                                    Nome = reader["Nome"]?.ToString().Trim()
                                };
                                lista.Add(tabelaPreco);
                            }
                        } else {
                            return null;
                        }
                    }
                }
            }
            return lista;
        }

        /// <summary>
        /// FiltraQuery
        /// </summary>
        public static SqlCommand FiltraQuery(SqlCommand command, ParametrosPesquisaProduto parametros, bool queryComConsultaSaldoFilial = false) {
            // Appends text to command.CommandText in a fixed order: filters first, then ORDER BY,
            // then paging. It must therefore be called once, after a base SELECT that ends inside
            // a WHERE clause. A null parametros leaves the command unchanged.
            if (parametros == null) {
                return command;
            }
            // Collects a status letter for each checked option: both checked gives [I, A] and one
            // gives a single letter. The list is handed to UtilPersistencia.FiltraQuery with
            // Equals and "and".
            List<string> statusLista = new List<string>();
            if (parametros.MostrarInativos) {
                statusLista.Add("I");
            }

            if (parametros.MostrarAtivos) {
                statusLista.Add("A");
            }

            // Collects a product type code for each checked option, in the same way as the status
            // list.
            List<string> tiposLista = new List<string>();
            if (parametros.MostrarProdutosRevenda) {
                tiposLista.Add("REV");
            }

            if (parametros.MostrarMateriasPrimas) {
                tiposLista.Add("MAP");
            }

            if (parametros.MostrarSemiAcabados) {
                tiposLista.Add("PSA");
            }

            if (parametros.MostrarProdutosAcabados) {
                tiposLista.Add("PAC");
            }

            if (parametros.MostrarProdutosConsumo) {
                tiposLista.Add("CON");
            }

            if (parametros.MostrarServicos) {
                tiposLista.Add("SER");
            }

            if (parametros.MostrarEmbalagens) {
                tiposLista.Add("EMB");
            }

            if (parametros.MostrarImobilizados) {
                tiposLista.Add("IMO");
            }

            if (parametros.MostrarOutros) {
                tiposLista.Add("OUT");
            }

            // Each call passes "and" as connector, so every condition adds to those already in the
            // text.
            UtilPersistencia.FiltraQuery("Produtos.Tipo", tiposLista, EnumSQLClausulaOperador.Equals, command, "and", "");
            UtilPersistencia.FiltraQuery("Produtos.Status", statusLista, EnumSQLClausulaOperador.Equals, command, "and", "");
            UtilPersistencia.FiltraQuery("Produtos.Nome", parametros.Nome, command, "and", "");
            UtilPersistencia.FiltraQuery("Produtos.Fornecedor", parametros.Fornecedores, command, "and", "");
            UtilPersistencia.FiltraQuery("Produtos.Categoria", parametros.Categorias, command, "and", "");
            UtilPersistencia.FiltraQuery("ProdutosCodigos.Codigo", parametros.Codigo, command, "and", "");
            // None of the queries in this file join MVItens, so a SeqNota filter only fits a base
            // query that does.
            UtilPersistencia.FiltraQuery("MVItens.SeqNota", parametros.SeqNota, command, "and", "");
            // Export flags are combined with OR: a product passes when any checked flag column
            // equals "S".
            List<string> listaFlagsExportacao = new List<string>();
            if (parametros.ExportaParaNFCE.HasValue && parametros.ExportaParaNFCE.Value) {
                listaFlagsExportacao.Add("VaiParaCupom");
            }

            if (parametros.ExportaParaEcommerce.HasValue && parametros.ExportaParaEcommerce.Value) {
                listaFlagsExportacao.Add("VaiParaECommerce");
            }

            if (parametros.ExportaParaMobile.HasValue && parametros.ExportaParaMobile.Value) {
                listaFlagsExportacao.Add("VaiParaMobile");
            }

            // The opening parenthesis keeps the OR-ed flags as one condition inside the AND chain.
            // For example, with NFCE and Mobile checked the text gains roughly " and (
            // ProdutosCodigos.VaiParaCupom ... or ProdutosCodigos.VaiParaMobile ... ) ". With no
            // flags checked, nothing is appended.
            if (!(listaFlagsExportacao.Count < 1)) {
                command.CommandText += " and (";
            }

            for (int i = 0; i < listaFlagsExportacao.Count; i++) {
                string flag = listaFlagsExportacao[i];
                // The first flag gets an empty connector so it follows "(" directly; later flags
                // are joined with "or".
                if (i > 0) {
                    UtilPersistencia.FiltraQuery("ProdutosCodigos." + flag, "S", EnumSQLClausulaOperador.Equals, command, "or", "");
                } else {
                    UtilPersistencia.FiltraQuery("ProdutosCodigos." + flag, "S", EnumSQLClausulaOperador.Equals, command, "", "");
                }
            }

            if (!(listaFlagsExportacao.Count < 1)) {
                command.CommandText += " ) ";
            }

            // The Filial block runs only with a non-blank Filial and either the forced flag or a
            // base query that mentions ProdutosFiliais. The text is upper-cased so the check
            // ignores case, and without that table in the query the ProdutosFiliais.Filial
            // condition would not resolve.
            if (!Modelo._Util.Util.StringVaziaNulaEmBranco(parametros.Filial) &&
                (queryComConsultaSaldoFilial || command.CommandText.ToUpper().Contains("PRODUTOSFILIAIS"))) {
                UtilPersistencia.FiltraQuery("ProdutosFiliais.Filial", parametros.Filial, EnumSQLClausulaOperador.Equals, command, "and", "");
                // A product with an empty FiliaisRestritasLista passes for any Filial; otherwise
                // the Filial must be one of its comma-separated entries, split with string_split.
                // Example: a list of "01,03" passes Filial "03" and drops "02".
                command.CommandText += $@"and (Produtos.FiliaisRestritasLista = ''
        or @FilialRestrita in 
            (select value from string_split(Produtos.FiliaisRestritasLista, ',')))";
                command.Parameters.AddWithValue("@FilialRestrita", parametros.Filial);
                // Balance conditions are combined with OR inside one parenthesis and only apply
                // within the Filial block. With all three options checked, the condition accepts
                // any non-null balance.
                if (parametros.MostrarSaldoNegativo || parametros.MostrarSaldoPositivo || parametros.MostrarSaldoZerado) {
                    List<string> saldoLista = new List<string>();
                    if (parametros.MostrarSaldoNegativo) {
                        saldoLista.Add(" ProdutosFiliais.Saldo < 0 ");
                    }

                    if (parametros.MostrarSaldoPositivo) {
                        saldoLista.Add(" ProdutosFiliais.Saldo > 0 ");
                    }

                    if (parametros.MostrarSaldoZerado) {
                        saldoLista.Add(" ProdutosFiliais.Saldo = 0 ");
                    }

                    command.CommandText += $" and ({string.Join(" or ", saldoLista)})";
                }
            }

            // With a chosen price column, only that column must be above zero. Otherwise all four
            // PrecoVenda columns must each be above zero, because the four conditions are joined
            // with "and".
            if (parametros.OcultarSemPrecos) {
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(parametros.TabelaPrecoCadastroProdutoVerificar)) {
                    // The column name comes from TabelaPrecoCadastroProdutoVerificar and enters
                    // the text as Produtos.<value>.
                    UtilPersistencia.FiltraQuery($@"Produtos.{parametros.TabelaPrecoCadastroProdutoVerificar}", "0", EnumSQLClausulaOperador.GreaterThan, command, "and", "");
                } else {
                    UtilPersistencia.FiltraQuery($@"Produtos.{EnumTabelaPrecoProduto.PrecoVenda1}", "0", EnumSQLClausulaOperador.GreaterThan, command, "and", "");
                    UtilPersistencia.FiltraQuery($@"Produtos.{EnumTabelaPrecoProduto.PrecoVenda2}", "0", EnumSQLClausulaOperador.GreaterThan, command, "and", "");
                    UtilPersistencia.FiltraQuery($@"Produtos.{EnumTabelaPrecoProduto.PrecoVenda3}", "0", EnumSQLClausulaOperador.GreaterThan, command, "and", "");
                    UtilPersistencia.FiltraQuery($@"Produtos.{EnumTabelaPrecoProduto.PrecoVenda4}", "0", EnumSQLClausulaOperador.GreaterThan, command, "and", "");
                }
            }

            // Showing alternative codes restricts ProdutosCodigos.Tipo to PRC, EMB or BAR.
            command.CommandText += (parametros.MostrarAlternativos) ? @"  and ProdutosCodigos.Tipo in ('PRC', 'EMB', 'BAR') " : "";
            // ORDER BY goes after all filters, so any condition appended after this point would
            // land behind it.
            command.CommandText += (Modelo._Util.Util.StringVaziaNulaEmBranco(parametros.Ordenacao)) ? "" : " order by " + parametros.Ordenacao + " ";
            // When paging is on without an ordering, Produtos.Nome is used so pages follow a fixed
            // order. UtilPersistencia.InserePaginacaoQuery then rewrites the whole text using
            // PaginaAtual and ItensPorPagina.
            if (parametros.AtivaPaginacao) {
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(parametros.Ordenacao)) {
                    command.CommandText += " order by Produtos.Nome ";
                }

                command.CommandText = UtilPersistencia.InserePaginacaoQuery(
                    command.CommandText, parametros.PaginaAtual, parametros.ItensPorPagina);
            }

            // Returns the same command object, so callers may use either the return value or their
            // own reference.
            return command;
        }
        /// <summary>
        /// consulta de exportaçao de produto e-commerce
        /// </summary>
        public static bool ExportaParaEcommerce(string codigoProduto, List<string> statusAceitos = null, List<string> tiposProdutos = null) {
            // Decides whether one product code may go to e-commerce: its VaiParaECommerce flag
            // must be "S", its status must be in statusAceitos and its type in tiposProdutos,
            // where a null or empty list accepts any value. A blank code throws, and a code with
            // no row returns false.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoProduto)) {
                throw new Exception("Parametro codigoProduto deve ser especificado.");
            }

            string sql = @"
  select 
	ProdutosCodigos.VaiParaECommerce, 
	Produtos.Tipo, 
	Produtos.Status
  from 
	ProdutosCodigos, Produtos
  where 
		Produtos.Codigo = ProdutosCodigos.CodigoPrincipal 
		and ProdutosCodigos.Codigo = @Codigo ";
            bool var = false;
            statusAceitos = (statusAceitos == null) ? new List<string>() : statusAceitos;
            tiposProdutos = (tiposProdutos == null) ? new List<string>() : tiposProdutos;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand command = connection.CreateCommand()) {
                    command.Connection = connection;
                    command.CommandText = sql;
                    command.Parameters.AddWithValue("@Codigo", codigoProduto);
                    connection.Open();
                    // SingleRow tells the provider that one row is expected; var holds the result
                    // computed for the last row read.
                    using (SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleRow)) {
                        if (reader != null) {
                            while (reader.Read()) {
                                // A database NULL reads as an empty string, so the flag is false;
                                // the ?? fallbacks only apply to a null reference. Matching is
                                // case-sensitive, so "s" fails. Example: flag "S ", status "A" and
                                // type "REV", with statusAceitos [A] and an empty tiposProdutos,
                                // gives true.
                                bool parametro1 = ("S" ==
                                    (reader["VaiParaECommerce"]?.ToString().Trim() ?? "N"));
                                bool parametro2 = (statusAceitos.Count == 0) || (statusAceitos.Contains(
                                    reader["Status"]?.ToString().Trim() ?? "I"));
                                bool parametro3 = (tiposProdutos.Count == 0) || (tiposProdutos.Contains(
                                    reader["Tipo"]?.ToString().Trim() ?? "REV"));
                                var = parametro1 && parametro2 && parametro3;
                            }
                        } else {
                            return false;
                        }
                    }
                }
            }
            return var;
        }

        /// <summary>
        /// consulta de exportaçao de produto app mobile
        /// </summary>
        public static bool ExportaParaAplicativo(string codigoProduto, List<string> statusAceitos = null, List<string> tiposProdutos = null) {
            // Performs the same check as ExportaParaEcommerce but reads VaiParaMobile, the column
            // FiltraQuery ties to ExportaParaMobile.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoProduto)) {
                throw new Exception("Parametro codigoProduto deve ser especificado.");
            }

            string sql = @"
  select 
	ProdutosCodigos.VaiParaMobile, 
	Produtos.Tipo, 
	Produtos.Status
  from 
	ProdutosCodigos, Produtos
  where 
		Produtos.Codigo = ProdutosCodigos.CodigoPrincipal 
		and ProdutosCodigos.Codigo = @Codigo ";
            bool var = false;
            statusAceitos = (statusAceitos == null) ? new List<string>() : statusAceitos;
            tiposProdutos = (tiposProdutos == null) ? new List<string>() : tiposProdutos;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand command = connection.CreateCommand()) {
                    command.Connection = connection;
                    command.CommandText = sql;
                    command.Parameters.AddWithValue("@Codigo", codigoProduto);
                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleRow)) {
                        if (reader != null) {
                            while (reader.Read()) {
                                bool parametro1 = ("S" ==
                                    (reader["VaiParaMobile"]?.ToString().Trim() ?? "N"));
                                // Status and type are compared after trimming and
                                // case-sensitively, and an empty list skips that test.
                                bool parametro2 = (statusAceitos.Count == 0) || (statusAceitos.Contains(
                                    reader["Status"]?.ToString().Trim() ?? "I"));
                                bool parametro3 = (tiposProdutos.Count == 0) || (tiposProdutos.Contains(
                                    reader["Tipo"]?.ToString().Trim() ?? "REV"));
                                var = parametro1 && parametro2 && parametro3;
                            }
                        } else {
                            return false;
                        }
                    }
                }
            }
            return var;
        }
        /// <summary>
        /// ConsultaExportacao
        /// </summary>
        public static bool ExportaParaCupom(string codigoProduto, List<string> statusAceitos = null, List<string> tiposProdutos = null) {
            // Performs the same check for VaiParaCupom, the column FiltraQuery ties to
            // ExportaParaNFCE.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoProduto)) {
                throw new Exception("Parametro codigoProduto deve ser especificado.");
            }

            string sql = @"
  select 
	ProdutosCodigos.VaiParaCupom, 
	Produtos.Tipo, 
	Produtos.Status
  from 
	ProdutosCodigos, Produtos
  where 
		Produtos.Codigo = ProdutosCodigos.CodigoPrincipal 
		and ProdutosCodigos.Codigo = @Codigo ";
            bool var = false;
            statusAceitos = (statusAceitos == null) ? new List<string>() : statusAceitos;
            tiposProdutos = (tiposProdutos == null) ? new List<string>() : tiposProdutos;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand command = connection.CreateCommand()) {
                    command.Connection = connection;
                    command.CommandText = sql;
                    command.Parameters.AddWithValue("@Codigo", codigoProduto);
                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleRow)) {
                        if (reader != null) {
                            while (reader.Read()) {
                                // If no row matches the code, var stays false, so an unknown code
                                // is reported as not going to the coupon.
                                bool parametro1 = ("S" ==
                                    (reader["VaiParaCupom"]?.ToString().Trim() ?? "N"));
                                bool parametro2 = (statusAceitos.Count == 0) || (statusAceitos.Contains(
                                    reader["Status"]?.ToString().Trim() ?? "I"));
                                bool parametro3 = (tiposProdutos.Count == 0) || (tiposProdutos.Contains(
                                    reader["Tipo"]?.ToString().Trim() ?? "REV"));
                                var = parametro1 && parametro2 && parametro3;
                            }
                        } else {
                            return false;
                        }
                    }
                }
            }
            return var;
        }

    }
}
