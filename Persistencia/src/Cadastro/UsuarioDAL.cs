/*
 * Reads, lists, checks and writes rows of the Usuarios table in SQL Server. Each public method
 * opens its own connection from RegraNegocio.Conexao and rethrows any failure as a new Exception
 * whose text starts with the class name and carries only the original message. Incluir, Alterar,
 * AlterarSenha and Excluir run the Consistir checks and/or Existe on separate connections first.
 * They then write the row and record a Logg entry through LoggDAL.Incluir with table "Usuario" and
 * operation INCL, ALTE or EXCL. The two Logg readers return rows logged after a caller-held
 * Numero, and pass the new highest Numero back through an out parameter.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using Persistencia.Configuracao;
using Persistencia._Util;
using static Modelo._Util.Util;
using static Persistencia._Util.UtilPersistencia;
using System.Data;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// All members are static and each opens its own SqlConnection, so calls share no connection or
    /// transaction. A sequence such as Existe followed by an insert therefore runs as separate
    /// round trips.
    /// </summary>
    public class UsuarioDAL : Persistencia.Base.PersistenciaBase<Usuario>
    {
        /// <summary>
        /// Fills the given Usuario in place from the row whose Codigo matches usuario.Codigo after
        /// trimming. It returns an empty string when the row is found and a message when it is not;
        /// database or parse errors are thrown instead.
        /// </summary>
        public static string Ler(Usuario usuario)
        {
            string mensagem = "";
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    string
                     query = " select top 1 \r\n" +
                     "   Codigo, \r\n" +
                     "   Nome, \r\n" +
                     "   RegraSeguranca, \r\n" +
                     "   Senha, \r\n" +
                     "   ValidadeSenha, \r\n" +
                     "   Liberacao, \r\n" +
                     "   EMail, \r\n" +
                     "   Conexao, \r\n" +
                     "   Funcao, \r\n" +
                     "   DescontoAdicional\r\n" +
                     " from Usuarios \r\n" +
                     " where Codigo = @Codigo ";

                    command.CommandText = query;
                    // Only the lookup value is trimmed; usuario.Codigo itself is replaced by the
                    // stored, trimmed value once a row is read.
                    command.Parameters.Add(new SqlParameter("@Codigo", usuario.Codigo.Trim()));
                    bool achou = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // "top 1" limits this loop to at most one pass, so achou only records
                        // whether that one row came back.
                        while (reader.Read())
                        {
                            achou = true;
                            usuario.Codigo = reader["Codigo"].ToString().Trim();
                            usuario.Nome = reader["Nome"].ToString().Trim();
                            usuario.CodRegraSeguranca = reader["RegraSeguranca"].ToString().Trim();
                            usuario.Senha = reader["Senha"].ToString().Trim();
                            // DBNull.ToString() gives an empty string, which DateTime.Parse
                            // rejects, so a NULL ValidadeSenha ends in the wrapped exception
                            // below. The parse also follows the current culture's date format.
                            usuario.DataValidadeSenha = System.DateTime.Parse(reader["ValidadeSenha"].ToString());
                            usuario.Liberacao = reader["Liberacao"].ToString().Trim();
                            usuario.EMail = reader["EMail"].ToString().Trim();
                            usuario.Conexao = reader["Conexao"].ToString().Trim();
                            usuario.Funcao = reader["Funcao"].ToString().Trim();
                            // A NULL DescontoAdicional likewise becomes an empty string and fails
                            // decimal.Parse, which lands in the catch.
                            usuario.DescontoAdicional = decimal.Parse(reader["DescontoAdicional"].ToString());
                        }
                    }
                    // When no row matches, the caller's object gets a fixed Senha and Liberacao
                    // "B". "B" is the value that GetComboAtivos and ListarCodigoNome exclude, and
                    // the message is returned rather than thrown.
                    if (!achou)
                    {
                        mensagem = "Não existe o usuário " + usuario.Codigo;
                        usuario.Senha = "&¨*(";
                        usuario.Liberacao = "B";
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("UsuarioDAL - Falha na leitura de usuário. \n" + e.Message);
                }
                return mensagem;
            }
        }

        /// <summary>
        /// Reads only FiliaisRestritasLista for usuario.Codigo and fills both the raw text and its
        /// comma-split array. When the code is missing it returns a message and applies the same
        /// Senha and Liberacao overwrite as Ler.
        /// </summary>
        public static string LerRestricao(Usuario usuario)
        {
            string mensagem = "";
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    string
                     query = " select top 1 \r\n" +
                     "   FiliaisRestritasLista\r\n" +
                     " from Usuarios \r\n" +
                     " where Codigo = @Codigo ";

                    command.CommandText = query;
                    command.Parameters.Add(new SqlParameter("@Codigo", usuario.Codigo.Trim()));
                    bool achou = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            achou = true;
                            usuario.FiliaisRestritasLista = reader["FiliaisRestritasLista"].ToString().Trim();
                            // The split keeps empty parts. "01,03" gives ["01", "03"], and an
                            // empty column gives a one-element array holding "".
                            usuario.FiliaisRestritas = usuario.FiliaisRestritasLista.Split(',');
                        }
                    }
                    if (!achou)
                    {
                        mensagem = "Não existe o usuário de restrição. " + usuario.Codigo;
                        usuario.Senha = "&¨*(";
                        usuario.Liberacao = "B";
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("UsuarioDAL - Falha na leitura de restrição de usuário. \n" + e.Message);
                }
                return mensagem;
            }
        }

        /// <summary>
        /// Counts rows with exactly this Codigo and returns false only for a zero count. The value
        /// is sent untrimmed and in its given case, unlike Ler, which trims, and Parametrizar,
        /// which trims and uppercases.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool retorno = true;
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    command.CommandText = "select count(*) from Usuarios where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back as an Int32 in SQL Server, which is what makes this
                    // direct cast work.
                    int result = (int)command.ExecuteScalar();
                    if (result == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("UsuarioDAL - Falha em ver se existe de usuário. \n" + e.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Returns every Usuarios row that passes the filters in parametros, in the order and page
        /// FiltraQuery appends. A null parametros yields all rows in the database's own order.
        /// </summary>
        public static List<Usuario> Listar(ParametrosPesquisaUsuario parametros)
        {
            try
            {
                List<Usuario> lista = new List<Usuario>();
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    // "where 1 = 1" gives FiltraQuery a where clause it can always extend with
                    // "and" conditions, whether or not any filter is set.
                    string query = " select  \r\n" +
                        "   Codigo, \r\n" +
                        "   Nome, \r\n" +
                        "   RegraSeguranca, \r\n" +
                        "   Senha, \r\n" +
                        "   ValidadeSenha, \r\n" +
                        "   Liberacao, \r\n" +
                        "   EMail, \r\n" +
                        "   Conexao, \r\n" +
                        "   Funcao,\r\n" +
                        "   FiliaisRestritasLista,\r\n" +
                        "   DescontoAdicional \r\n" +
                        " from Usuarios \r\n" +
                        " where 1 = 1 ";

                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Connection = conexao;
                        command.CommandText = query;
                        // The command text and parameters must be complete before ExecuteReader.
                        // FiltraQuery only edits the command, so calling it before Open is fine.
                        FiltraQuery(command, parametros);
                        conexao.Open();
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                Usuario usuario = new Usuario();
                                usuario.Codigo = reader["Codigo"]?.ToString().Trim() ?? "";
                                usuario.Nome = reader["Nome"]?.ToString().Trim() ?? "";
                                usuario.CodRegraSeguranca = reader["RegraSeguranca"]?.ToString().Trim() ?? "";
                                usuario.Senha = reader["Senha"].ToString().Trim();
                                // DateTime.Parse runs per row, so one row whose ValidadeSenha text
                                // cannot be parsed aborts the whole list through the outer catch.
                                usuario.DataValidadeSenha = DateTime.Parse(reader["ValidadeSenha"]?.ToString().Trim() ?? "");
                                usuario.Liberacao = reader["Liberacao"]?.ToString().Trim() ?? "";
                                usuario.EMail = reader["EMail"]?.ToString().Trim() ?? "";
                                usuario.Conexao = reader["Conexao"]?.ToString().Trim() ?? "";
                                usuario.Funcao = reader["Funcao"]?.ToString().Trim() ?? "";
                                usuario.DescontoAdicional = decimal.Parse(reader["DescontoAdicional"]?.ToString().Trim() ?? "0");
                                usuario.FiliaisRestritasLista = reader["FiliaisRestritasLista"].ToString().Trim();
                                // Same comma split as LerRestricao; an empty list column yields an
                                // array with one empty string.
                                usuario.FiliaisRestritas = usuario.FiliaisRestritasLista.Split(',');
                                lista.Add(usuario);
                            }
                        }
                    }
                }
                return lista;
            }
            catch (Exception e)
            {
                throw new Exception("UsuarioDAL - Falha na leitura de usuário. \n" + e.Message);
            }
        }

        /// <summary>
        /// Appends "and" conditions for Codigo, Nome, RegraSeguranca and EMail through
        /// UtilPersistencia.FiltraQuery. It then appends a checked "order by" from Ordenacao and,
        /// when AtivaPaginacao is set, rewrites the text through InserePaginacaoQuery. It returns
        /// the same command it was given.
        /// </summary>
        public static SqlCommand FiltraQuery(SqlCommand command, ParametrosPesquisaUsuario parametros)
        {
            if (parametros == null) return command;

            UtilPersistencia.FiltraQuery("Codigo", parametros.Codigo, command, "and", "");
            UtilPersistencia.FiltraQuery("Nome", parametros.Nome, command, "and", "");
            UtilPersistencia.FiltraQuery("RegraSeguranca", parametros.RegraSeguranca, command, "and", "");
            UtilPersistencia.FiltraQuery("EMail", parametros.EMail, command, "and", "");

            // Ordenacao is pasted into the SQL text rather than sent as a parameter, which is why
            // it passes through ValidarOrdenacao first.
            command.CommandText += StringVaziaNulaEmBranco(parametros.Ordenacao) ? ""
                : " order by " + ValidarOrdenacao(parametros.Ordenacao) + " ";
                
            if (parametros.AtivaPaginacao)
            {
                // With paging on and no ordering given, "order by Nome" is added so the paged
                // query always carries an order by. With an ordering given, only that one is
                // added.
                if (StringVaziaNulaEmBranco(parametros.Ordenacao)) command.CommandText += " order by Nome ";
                command.CommandText = InserePaginacaoQuery(command.CommandText, parametros.PaginaAtual, parametros.ItensPorPagina);
            }
            return command;
        }

        /// <summary>
        /// Accepts only a comma-separated list of items. Each item is an identifier (dotted parts
        /// allowed) or a column number, optionally followed by ASC or DESC in any case, with
        /// whitespace around it. "Logg.Codigo ASC, 2 desc" passes, while "Nome; delete" or "Nome,"
        /// throws ArgumentException. The text is returned unchanged.
        /// </summary>
        private static string ValidarOrdenacao(string ordenacao)
        {
            const string item = @"\s*(?:[A-Za-z_][A-Za-z0-9_]*(?:\.[A-Za-z_][A-Za-z0-9_]*)*|[0-9]+)(?:\s+(?:ASC|DESC))?\s*";
            // \A and \z anchor the pattern to the whole string, so no trailing text can slip past
            // after a valid prefix.
            if (!System.Text.RegularExpressions.Regex.IsMatch(ordenacao, @"\A" + item + "(?:," + item + @")*\z",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                throw new ArgumentException("Ordenação inválida.");
            }
            return ordenacao;
        }

        /// <summary>
        /// Returns one Usuario per code that has INCL, ALTE or EXCL entries in Logg with Numero
        /// above ultimoNumeroProcessado, built from the newest of those entries.
        /// ultimoNumeroAtualizar starts at the given mark and stays there when no rows come back.
        /// </summary>
        public static List<Usuario> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaUsuario filtros = null)
        {
            ultimoNumeroAtualizar = ultimoNumeroProcessado;
            try
            {
                List<Usuario> lista = new List<Usuario>();
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    string query = " select  \r\n" +
                        "   Lg.Numero, \r\n" +
                        "   Coalesce(Lg.Codigo,'') Codigo, \r\n" +
                        "   Coalesce(Nome,'EXCLUIDO') Nome, \r\n" +
                        "   Coalesce(RegraSeguranca,'') RegraSeguranca, \r\n" +
                        "   Coalesce(Senha,'') Senha, \r\n" +
                        "   Coalesce(ValidadeSenha,'') ValidadeSenha, \r\n" +
                        "   Coalesce(Liberacao,'') Liberacao, \r\n" +
                        "   Coalesce(EMail,'') EMail, \r\n" +
                        "   Coalesce(Conexao,'') Conexao, \r\n" +
                        "   Coalesce(Funcao,'CAIXA') Funcao,\r\n" +
                        "   Coalesce(FiliaisRestritasLista,'') FiliaisRestritasLista,\r\n" +
                        "   Coalesce(DescontoAdicional,0) DescontoAdicional";

                    query += " FROM  (SELECT Numero, Tabela, Codigo, Operacao, ";
                    // ROW_NUMBER restarts for each Tabela and Codigo pair and counts from the
                    // highest Numero down, so "rn = 1" below keeps one row per code. If code AB
                    // has entries 10 INCL and 12 ALTE after mark 5, only Numero 12 is returned.
                    query += " ROW_NUMBER() OVER(PARTITION BY Tabela, Codigo ORDER BY Numero DESC) as rn ";
                    query += " FROM Logg WHERE Tabela = 'Usuario' ";
                    // Table name and operation codes match what Incluir, Alterar, AlterarSenha and
                    // Excluir pass to LoggDAL.Incluir; lower and trim make the comparison ignore
                    // case and padding.
                    query += " and lower(trim(Operacao)) in ('incl', 'alte', 'excl') ";
                    query += " and Numero > @UltimoNumeroProcessado";
                    // LEFT JOIN keeps log entries whose user no longer exists in Usuarios, so
                    // deletions still appear in the result.
                    query += " ) AS Lg LEFT JOIN Usuarios ON Lg.Codigo = Usuarios.Codigo ";
                    query += " WHERE rn = 1 ";

                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Connection = conexao;
                        command.CommandText = query;
                        command.Parameters.Add(new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));
                        conexao.Open();
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                Usuario usuario = new Usuario();
                                usuario.Codigo = reader["Codigo"]?.ToString().Trim() ?? "";
                                usuario.Nome = reader["Nome"]?.ToString().Trim() ?? "";
                                usuario.CodRegraSeguranca = reader["RegraSeguranca"]?.ToString().Trim() ?? "";
                                usuario.Senha = reader["Senha"].ToString().Trim();
                                usuario.DataValidadeSenha = DateTime.Parse(reader["ValidadeSenha"]?.ToString().Trim() ?? "");
                                usuario.Liberacao = reader["Liberacao"]?.ToString().Trim() ?? "";
                                usuario.EMail = reader["EMail"]?.ToString().Trim() ?? "";
                                usuario.Conexao = reader["Conexao"]?.ToString().Trim() ?? "";
                                usuario.Funcao = reader["Funcao"]?.ToString().Trim() ?? "";
                                usuario.DescontoAdicional = decimal.Parse(reader["DescontoAdicional"]?.ToString().Trim() ?? "0");
                                usuario.FiliaisRestritasLista = reader["FiliaisRestritasLista"].ToString().Trim();
                                usuario.FiliaisRestritas = usuario.FiliaisRestritasLista.Split(',');
                                // Keeps the highest Numero seen, since the query has no order by.
                                ultimoNumeroAtualizar = Math.Max(ultimoNumeroAtualizar, long.Parse(reader["Numero"]?.ToString()));

                                lista.Add(usuario);
                            }
                        }
                    }
                }
                return lista;
            }
            catch (Exception e)
            {
                throw new Exception("UsuarioDAL - Falha ao executar método ListarAPartir. \n" + e.Message);
            }
        }

        /// <summary>
        /// Returns the distinct codes with Usuario entries in Logg after ultimoNumeroProcessado
        /// whose row still exists in Usuarios, sorted by code. It runs two queries on one
        /// connection: a MAX(Numero) query for the new mark, then the code list, both under the
        /// same filters. filtros is required here.
        /// </summary>
        public static List<string> ListarCodigosUsuariosAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar, ParametrosPesquisaUsuario filtros)
        {
            List<string> retorno = new List<string>();

            ultimoNumeroAtualizar = ultimoNumeroProcessado;

            List<string> tabelas = new List<string> { "Usuario" };

            // Each table name is lowered and quoted for the IN list, so { "Usuario" } becomes
            // 'usuario' to match the lower(trim(Tabela)) test.
            string tabs = string.Join(',', tabelas.Select(x => "'" + x.ToLower() + "'").ToList());

            // filtros is dereferenced outside the try, so a null filtros ends in a
            // NullReferenceException that is not wrapped. Its Ordenacao is saved here because the
            // two queries below overwrite it.
            var filtroOrd = filtros.Ordenacao;

            var query = " select DISTINCT " +
                        "      Logg.Codigo AS Codigo " +
                        " from " +
                        "     Logg " +
                        "     inner join Usuarios on Usuarios.codigo = Logg.Codigo " +
                        " where  " +
                        "      Logg.Numero > @UltimoNumeroProcessado " +
                        "      and Logg.Codigo  <> '' " +
                        "      and Logg.Codigo is not null " +
                        "      and lower(trim(Logg.Tabela)) in (" + tabs + ") " +
                        "      and lower(trim(Logg.Operacao)) in ('incl', 'alte', 'excl')   ";

            var queryCont = " select " +
                        "      Max(Logg.Numero) as Numero " +
                        " from " +
                        "     Logg " +
                        "     inner join Usuarios on Usuarios.codigo = Logg.Codigo " +
                        " where  " +
                        "      Logg.Numero > @UltimoNumeroProcessado " +
                        "      and Logg.Codigo  <> '' " +
                        "      and Logg.Codigo is not null " +
                        "      and lower(trim(Logg.Tabela)) in (" + tabs + ") " +
                        "      and lower(trim(Logg.Operacao)) in ('incl', 'alte', 'excl')   ";


            try
            {
                using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = new SqlCommand())
                    {
                        command.Connection = Conexao;
                        command.CommandText = queryCont;
                        // A blank Ordenacao sends the MAX query through FiltraQuery with the same
                        // filters as the list query but no ordering of its own.
                        filtros.Ordenacao = " ";
                        FiltraQuery(command, filtros);
                        command.Parameters.Add(new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));
                        Conexao.Open();
                        // MAX returns NULL when no entries match, and the mark then stays where it
                        // was.
                        object ultimoNumeroLido = command.ExecuteScalar();
                        // A found maximum replaces the mark even when it is lower than nothing;
                        // when no entry matches, the mark stays at ultimoNumeroProcessado.
                        ultimoNumeroAtualizar = ultimoNumeroLido is null || ultimoNumeroLido is DBNull ? ultimoNumeroProcessado : ConverteParaInteiro(ultimoNumeroLido);

                        command.CommandText = query;
                        // FiltraQuery and the previous step added parameters to this same command.
                        // They are cleared before the filters and @UltimoNumeroProcessado are
                        // added again for the second text.
                        command.Parameters.Clear();
                        // The list is ordered by code through the same ValidarOrdenacao check,
                        // which accepts the dotted name Logg.Codigo.
                        filtros.Ordenacao = " Logg.Codigo ASC   ";
                        FiltraQuery(command, filtros);
                        command.Parameters.Add(new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado));
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                retorno.Add(ConverteParaString(reader["Codigo"]));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("UsuarioDAL - Falha na leitura de ListarCodigosClientesAPartir.\n" + e.Message);
            }
            
            // The caller's ordering is restored only on the normal path. The catch above rethrows
            // first, so after a failure filtros.Ordenacao keeps the last value set here.
            filtros.Ordenacao = filtroOrd;
            return retorno;
        }

        /// <summary>
        /// Validates with Consistir and rejects an existing Codigo before opening its own
        /// connection to insert. It replaces usuario.Senha on the caller's object with
        /// Crypto(Codigo, Senha) before writing, and returns "" on success. Consistir has no
        /// password rule, so Senha is not checked by ConsistirSenha on this path.
        /// </summary>
        public static string Incluir(Usuario usuario)
        {
            string msg = Consistir(usuario);
            if (!msg.Equals(""))
            {
                throw new Exception("UsuarioDAL - Erros detectados. \n" + msg);
            }

            if (Existe(usuario.Codigo))
            {
                throw new Exception("UsuarioDAL - Já existe o usuário.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand command = conexao.CreateCommand())
            {
                conexao.Open();
                try
                {
                    // The stored Senha is the Crypto result, computed from the untrimmed Codigo
                    // and Senha. Calling Incluir twice with the same object would feed the already
                    // converted value back into Crypto.
                    usuario.Senha = Crypto(usuario.Codigo, usuario.Senha);
                    string query = " insert into Usuarios ( \r\n" +
                     "   Codigo, \r\n" +
                     "   Nome, \r\n" +
                     "   RegraSeguranca, \r\n" +
                     "   Senha, \r\n" +
                     "   ValidadeSenha, \r\n" +
                     "   Liberacao, \r\n" +
                     "   EMail, \r\n" +
                     "   Conexao, \r\n" +
                     "   Funcao, \r\n" +
                     "   DescontoAdicional, \r\n" +
                     "   XComissao,\r\n" +
                     "   FiliaisRestritasLista\r\n" +
                     "  ) Values ( \r\n" +
                     "    @Codigo,  \r\n" +
                     "    @Nome,  \r\n" +
                     "    @RegraSeguranca, \r\n" +
                     "    @Senha, \r\n" +
                     "    @ValidadeSenha, \r\n" +
                     "    @Liberacao, \r\n" +
                     "    @EMail, \r\n" +
                     "    @Conexao, \r\n" +
                     "    @Funcao, \r\n" +
                     "    @DescontoAdicional, \r\n" +
                     "    @XComissao,\r\n" +
                     "    @FiliaisRestritasLista\r\n" +
                     " ) ";

                    command.CommandText = query;
                    // Parametrizar adds the full set of twelve parameters, covering every
                    // placeholder in this insert including @XComissao.
                    Parametrizar(command, usuario);
                    command.ExecuteNonQuery();

                    // The Logg entry is a separate call made after the insert has run. A failure
                    // there is reported as an inclusion failure even though the row is already
                    // written.
                    LoggDAL.Incluir("Usuario", usuario.Codigo, "INCL", "");
                }
                catch (Exception e)
                {
                    throw new Exception("UsuarioDAL - Falha na inclusão de usuário. \n" + e.Message);
                }
                return "";
            }
        }

        /// <summary>
        /// Validates with Consistir, requires the Codigo to exist, then updates every column except
        /// Senha, XComissao and Codigo itself. It returns the empty validation message on success.
        /// </summary>
        public static string Alterar(Usuario usuario)
        {
            string msg = Consistir(usuario);
            if (!msg.Equals(""))
            {
                throw new Exception("UsuarioDAL - Erros detectados. \n" + msg);
            }

            if (!Existe(usuario.Codigo))
            {
                throw new Exception("UsuarioDAL - Não existe o usuário.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand command = conexao.CreateCommand())
            {
                conexao.Open();
                try
                {
                    // Senha is not in this update, so a password change goes only through
                    // AlterarSenha. @Senha and @XComissao are still added by Parametrizar, but
                    // this text does not use them.
                    string query = " update Usuarios set \r\n" +
                     "   Nome = @Nome, \r\n" +
                     "   RegraSeguranca = @RegraSeguranca, \r\n" +
                     "   ValidadeSenha = @ValidadeSenha, \r\n" +
                     "   Liberacao = @Liberacao, \r\n" +
                     "   EMail = @EMail, \r\n" +
                     "   Conexao = @Conexao, \r\n" +
                     "   Funcao = @Funcao, \r\n" +
                     "   DescontoAdicional =  @DescontoAdicional,\r\n" +
                     "   FiliaisRestritasLista = @FiliaisRestritasLista\r\n" +
                     " where Codigo = @Codigo ";

                    command.CommandText = query;
                    command.Connection = conexao;
                    Parametrizar(command, usuario);
                    command.ExecuteNonQuery();

                    LoggDAL.Incluir("Usuario", usuario.Codigo, "ALTE", "");
                }
                catch (Exception e)
                {
                    throw new Exception("UsuarioDAL - Falha na alteração de usuário. \n" + e.Message);
                }
                return msg;
            }
        }

        /// <summary>
        /// Stores senha on the caller's object, checks it with ConsistirSenha, then overwrites it
        /// with Crypto of the trimmed code and password before updating only the Senha column. It
        /// logs the change as ALTE, like Alterar.
        /// </summary>
        public static string AlterarSenha(Usuario usuario, string senha)
        {
            usuario.Senha = senha;
            // The format check runs on the raw password before encryption. ConsistirSenha trims
            // first, so surrounding spaces do not count toward the 4 to 8 characters.
            string msg = ConsistirSenha(usuario.Senha);
            if (!msg.Equals(""))
            {
                throw new Exception("UsuarioDAL - Senha inválida. \n" + msg);
            }

            if (!Existe(usuario.Codigo))
            {
                throw new Exception("UsuarioDAL - Não existe o usuário.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand command = conexao.CreateCommand())
            {
                conexao.Open();
                try
                {
                    usuario.Senha = Crypto(usuario.Codigo.Trim(), senha.Trim());
                    string query = "";
                    query += " update Usuarios set ";
                    query += " Senha = @Senha ";
                    query += " where Codigo = @Codigo ";

                    command.CommandText = query;
                    command.Connection = conexao;
                    // All twelve parameters are added although this text only references @Senha
                    // and @Codigo. @Codigo goes in uppercased and trimmed.
                    Parametrizar(command, usuario);
                    command.ExecuteNonQuery();

                    LoggDAL.Incluir("Usuario", usuario.Codigo, "ALTE", "");
                }
                catch (Exception e)
                {
                    throw new Exception("UsuarioDAL - Falha na alteração de senha de usuário. \n" + e.Message);
                }
                return msg;
            }
        }

        /// <summary>
        /// Requires the code to exist, deletes the row by its Codigo as given, and logs EXCL.
        /// ListarAPartirLogg later reports that code with the 'EXCLUIDO' defaults.
        /// </summary>
        public static string Excluir(Usuario usuario)
        {
            string mensagem = "";
            if (!Existe(usuario.Codigo))
            {
                throw new Exception("UsuarioDAL - Não existe o usuário.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand command = conexao.CreateCommand())
            {
                conexao.Open();
                try
                {
                    command.CommandText = " delete from Usuarios where Codigo = @Codigo ";
                    // Unlike Parametrizar, this parameter is neither trimmed nor uppercased,
                    // matching the untrimmed check Existe has just made.
                    command.Parameters.Add(new SqlParameter("@Codigo", usuario.Codigo));
                    command.ExecuteNonQuery();

                    LoggDAL.Incluir("Usuario", usuario.Codigo, "EXCL", "");
                }
                catch (Exception e)
                {
                    throw new Exception("UsuarioDAL - Falha na exclusão de usuário. \n" + e.Message);
                }
                return mensagem;
            }
        }

        /// <summary>
        /// Runs every field check and concatenates their results. Each check adds "" when valid or
        /// a message ending in a newline, so an empty return means the whole Usuario passed and
        /// several failures come back as one multi-line text.
        /// </summary>
        public static string Consistir(Usuario usuario)
        {
            string retorno = "";
            retorno += ConsistirCodigo(usuario.Codigo);
            retorno += ConsistirNome(usuario.Nome);
            retorno += ConsistirRegra(usuario.CodRegraSeguranca);
            // The date and the discount are checked through their ToString text, so the format
            // seen by ConsistirData and ConsistirNum follows the current culture.
            retorno += ConsistirValidade(usuario.DataValidadeSenha.ToString());
            retorno += ConsistirLiberacao(usuario.Liberacao);
            retorno += ConsistirEMail(usuario.EMail);
            retorno += ConsistirConexao(usuario.Conexao);
            retorno += ConsistirDescontoAdicional(usuario.DescontoAdicional.ToString());
            retorno += ConsistirFuncao(usuario.Funcao);
            retorno += ConsistirFiliaisRestritas(usuario.FiliaisRestritasLista);
            return retorno;
        }

        public static string ConsistirCodigo(string codigo)
        {
            string retorno = "";
            // After trimming, the code must be 1 to 8 uppercase ASCII letters or digits. "AB12"
            // passes, while "ab12" or a 9-character code fails, since validation runs before
            // Parametrizar uppercases the value. A null code throws from Trim.
            if (!System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,8}$)"))
            {
                retorno = "Código inválido. " + codigo + Environment.NewLine;
            }
            return retorno;
        }

        public static string ConsistirNome(string nome)
        {
            string retorno = "";
            // ConsistirAlfa returns "" for a valid value; any other result makes the name invalid.
            // No separator precedes the name in this message.
            if (!ConsistirAlfa(nome, 40).Equals("")) retorno = "Nome inválido" + nome + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirRegra(string regra)
        {
            string retorno = "";
            // Checks the rule code against the database through RegraSegurancaDAL, so Consistir
            // makes a database call for this field.
            if (!RegraSegurancaDAL.VerSeExiste(regra))
            {
                retorno = "Regra de segurança inválida. " + regra + Environment.NewLine;
            }
            return retorno;
        }

        public static string ConsistirSenha(string senha)
        {
            string retorno = "";
            // After trimming, 4 to 8 ASCII letters or digits in either case are accepted. "Ab12cd"
            // passes, while "abc" or "ab-12" fails.
            if (!System.Text.RegularExpressions.Regex.IsMatch(senha.Trim(), "(^[0-9a-zA-Z]{4,8}$)"))
            {
                retorno = "Senha inválida. " + Environment.NewLine;
            }
            return retorno;
        }

        public static string ConsistirValidade(string validade)
        {
            string retorno = "";
            if (!ConsistirData(validade, 720, 7200).Equals("")) retorno = "Data de validade da senha inválida. " + validade + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirLiberacao(string validade)
        {
            string retorno = "";
            // The value must pass ConsistirFaixa against Usuario.LiberacoesValidas; the parameter
            // keeps the name validade although it holds the Liberacao value.
            if (!ConsistirFaixa(validade, Usuario.LiberacoesValidas).Equals("")) retorno = "Liberação inválida. " + validade + Environment.NewLine;
            return retorno;
        }
        
        public static string ConsistirEMail(string email)
        {
            string retorno = "";
            // E-mail is only checked as text of up to the given length through
            // ConsistirAlfaBranco; no address format is tested here.
            if (!ConsistirAlfaBranco(email, 100).Equals("")) retorno = "eMail inválido. " + email + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirConexao(string conexao)
        {
            string retorno = "";
            if (!ConsistirAlfaBranco(conexao, 180).Equals("")) retorno = "Conexão inválida. " + conexao + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirFuncao(string funcao)
        {
            string retorno = "";
            if (!ConsistirAlfaBranco(funcao, 40).Equals("")) retorno = "Função inválida. " + funcao + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirDescontoAdicional(string desconto)
        {
            string retorno = "";
            if (!ConsistirNum(desconto, 4, 0, 100).Equals("")) retorno = "Desconto adicional inválido. " + desconto + Environment.NewLine;
            return retorno;
        }
        public static string ConsistirFiliaisRestritas(string filiaisRestritas)
        {
            string retorno = "";
            // The comma-separated list is checked as a single text, not item by item.
            if (!ConsistirAlfaBranco(filiaisRestritas, 512).Equals(""))
            {
                retorno = "Lista de filiais restritas inválida. " + filiaisRestritas + Environment.NewLine;
            }
            return retorno;
        }

        /// <summary>
        /// Adds the same twelve parameters to any command, whether or not its text uses them. Only
        /// Codigo is uppercased; text fields are trimmed except FiliaisRestritasLista, which goes
        /// as is. A null text field throws here before anything is sent.
        /// </summary>
        private static void Parametrizar(SqlCommand command, Usuario usuario)
        {
            command.Parameters.Add(new SqlParameter("@Codigo", usuario.Codigo.ToUpper().Trim()));
            command.Parameters.Add(new SqlParameter("@Nome", usuario.Nome.Trim()));
            command.Parameters.Add(new SqlParameter("@RegraSeguranca", usuario.CodRegraSeguranca.Trim()));
            command.Parameters.Add(new SqlParameter("@ValidadeSenha", usuario.DataValidadeSenha));
            command.Parameters.Add(new SqlParameter("@Liberacao", usuario.Liberacao.Trim()));
            command.Parameters.Add(new SqlParameter("@EMail", usuario.EMail.Trim()));
            command.Parameters.Add(new SqlParameter("@Conexao", usuario.Conexao.Trim()));
            command.Parameters.Add(new SqlParameter("@Funcao", usuario.Funcao.Trim()));
            command.Parameters.Add(new SqlParameter("@Senha", usuario.Senha.Trim()));
            command.Parameters.Add(new SqlParameter("@DescontoAdicional", usuario.DescontoAdicional));
            command.Parameters.Add(new SqlParameter("@XComissao", usuario.XComissao));
            command.Parameters.Add(new SqlParameter("@FiliaisRestritasLista", usuario.FiliaisRestritasLista));
        }

        /// <summary>
        /// Returns the total number of Usuarios rows with no filter, cast from the Int32 that
        /// count(*) yields.
        /// </summary>
        public static int GetContagem()
        {
            int retorno = 0;
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    command.CommandText = "select count(*) from Usuarios ";
                    retorno = (int)command.ExecuteScalar();
                }
                catch (Exception e)
                {
                    throw new Exception("UsuarioDAL - Falha em contagem de usuários. \n" + e.Message);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Builds rows for a selection list with a display text of the trimmed name followed by the
        /// code in brackets. Nome "Caixa 1" with code "AB1" shows as "Caixa 1 [AB1]".
        /// PesquisaDAL.Pesquisar fills retorno with the result.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet retorno = new DataSet();
            string query = "";
            query += " select ";
            query += " (trim(Nome) + ' [' + trim(codigo) + ']') as Nome, ";
            query += "  Codigo as Codigo ";
            query += " from Usuarios ";
            query += " order by Codigo ";
            PesquisaDAL.Pesquisar(query, retorno, null);
            return retorno;
        }

        /// <summary>
        /// Same display rows as GetCombo, but users whose Liberacao is 'B' are left out, which
        /// includes the value Ler and LerRestricao set on a missing user.
        /// </summary>
        public static DataSet GetComboAtivos()
        {
            DataSet retorno = new DataSet();
            string query = "";
            query += "select ";
            query += " (trim(Nome) + ' [' + trim(codigo) + ']') as Nome, ";
            query += "  Usuarios.Codigo as Codigo ";
            query += "from Usuarios ";
            query += "where Usuarios.Liberacao <> 'B' ";
            query += "order by Codigo ";
            PesquisaDAL.Pesquisar(query, retorno, null);
            return retorno;
        }

        /// <summary>
        /// Appends one extra row, 'Nenhum Exclusivo' with an empty code, to the full user list. The
        /// "top 1 ... from Usuarios" branch yields that row only when the table has at least one
        /// user.
        /// </summary>
        public static DataSet GetComboExclusivo()
        {
            DataSet retorno = new DataSet();
            string query = "";
            query += " select ";
            query += " (trim(Nome) + ' [' + trim(codigo) + ']') as Nome, ";
            query += " Codigo as Codigo ";
            query += " from Usuarios ";
            query += " union all ";
            query += " select top 1";
            query += " 'Nenhum Exclusivo' as Nome, ";
            query += " '' as Codigo ";
            query += "from Usuarios ";
            // "order by 2" sorts the combined union by the second column, Codigo, so the extra row
            // is placed among the user rows by its empty code.
            query += "order by 2 ";
            PesquisaDAL.Pesquisar(query, retorno, null);
            return retorno;
        }

        /// <summary>
        /// Returns every user ordered by code with only Codigo, Nome, RegraSeguranca and
        /// FiliaisRestritasLista filled. Values are not trimmed, and FiliaisRestritas is not split,
        /// unlike Listar.
        /// </summary>
        public static IList<Usuario> GetTable()
        {
            IList<Usuario> retorno = new List<Usuario>();
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                command.Connection = conexao;
                try
                {
                    string query = "";
                    query += " select  ";
                    query += " Codigo,  ";
                    query += " Nome,  ";
                    query += " RegraSeguranca,  ";
                    query += " FiliaisRestritasLista  ";
                    query += " from Usuarios ";
                    query += " order by Codigo ";

                    command.CommandText = query;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Usuario usuario = new Usuario();
                            usuario.Codigo = reader["Codigo"].ToString();
                            usuario.Nome = reader["Nome"].ToString();
                            usuario.CodRegraSeguranca = reader["RegraSeguranca"].ToString();
                            usuario.FiliaisRestritasLista = reader["FiliaisRestritasLista"].ToString();
                            retorno.Add(usuario);
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("usuarioDAL - Falha na coleta de usuários. \n" + e.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Same query as GetComboAtivos, users with Liberacao 'B' excluded, but materialized as
        /// CodigoNomeModelo items through ConverteParaString instead of a DataSet.
        /// </summary>
        public static List<CodigoNomeModelo> ListarCodigoNome()
        {
            string query = "";
            query += "select ";
            query += " (trim(Nome) + ' [' + trim(codigo) + ']') as Nome, ";
            query += "  Usuarios.Codigo as Codigo ";
            query += "from Usuarios ";
            query += "where Usuarios.Liberacao <> 'B' ";
            query += "order by Codigo ";

            List<CodigoNomeModelo> lista = new List<CodigoNomeModelo>();
            try
            {
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand command = conexao.CreateCommand())
                {
                    command.Connection = conexao; 
                    command.CommandText = query;
                    conexao.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CodigoNomeModelo codigoNome = new CodigoNomeModelo();
                            codigoNome.Codigo = ConverteParaString(reader["Codigo"]);
                            codigoNome.Nome = ConverteParaString(reader["Nome"]);
                            lista.Add(codigoNome);
                        }
                    }
                    return lista;
                }
            }
            catch (Exception e)
            {
                throw new Exception("usuarioDAL - Falha ao listar codigo nome de usuários. \n" + e.Message);
            }
        }
    }
}
