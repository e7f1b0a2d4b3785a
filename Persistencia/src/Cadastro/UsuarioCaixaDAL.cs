/*
 * Reads and maintains the UsuariosCaixas rows, each of which links a user code to a cash box code
 * with a withdrawal flag and a deposit flag. Every method opens its own SqlConnection from
 * RegraNegocio.Conexao and runs one parameterized statement. It wraps any failure in a new
 * Exception whose text starts with "UsuarioCaixaDAL" and carries the inner message. Writes follow
 * a fixed order: Consistir validates the fields, Existe confirms the row is absent or present,
 * Parametrizar binds the values, the statement runs, and LoggDAL records the action. Listar builds
 * a bare select and lets FiltraQuery add filters, a checked ordering and optional paging before
 * the connection is opened.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Persistencia._Util;
using Persistencia.Base;
using Persistencia.Financeiro;

namespace Persistencia.Cadastro
{
    public class UsuarioCaixaDAL : PersistenciaBase<UsuarioCaixa>
    {
        /// <summary>
        /// Looks up one row by both keys and copies its columns back into the same object it was
        /// given. It returns "" when a row is found, or a not-found message otherwise. Both keys
        /// are trimmed before binding, and the trim runs inside the try, so a null key surfaces as
        /// the wrapped read failure.
        /// </summary>
        public static string Ler(UsuarioCaixa usuarioCaixa)
        {
            string mensagem = "";


            using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                myConnection.Open();
                SqlCommand command = myConnection.CreateCommand();
                command.Connection = myConnection;

                try
                {
                    string sql = "";

                    sql += " select top 1 ";
                    sql += " Usuario, ";
                    sql += " Caixa, ";
                    sql += " FlagSaque, ";
                    sql += " FlagDeposito ";
                    sql += " from UsuariosCaixas ";
                    sql += " where Usuario = @Codigo ";
                    sql += "   and Caixa = @Caixa ";

                    command.CommandText = sql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", usuarioCaixa.IdUsuario.Trim()));
                    command.Parameters.Add(new SqlParameter("@Caixa", usuarioCaixa.IdCaixa.Trim()));

                    // With "top 1" the loop body runs at most once, so achou simply records
                    // whether a row came back.
                    bool achou = false;

                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            achou = true;

                            usuarioCaixa.IdUsuario = dr["Usuario"].ToString().Trim();
                            usuarioCaixa.IdCaixa = dr["Caixa"].ToString().Trim();
                            usuarioCaixa.FlagSaque = dr["FlagSaque"].ToString().Trim();
                            usuarioCaixa.FlagDeposito = dr["FlagDeposito"].ToString().Trim();
                        }
                    }
                    // When nothing matched, the object keeps the values the caller put in and only
                    // the message changes.
                    if (!achou)
                    {
                        mensagem = "Não existe o usuário caixa" + usuarioCaixa.IdUsuario;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("UsuarioCaixaDAL - Falha na leitura de usuário caixa. \n" + ex.Message);
                }

                return mensagem;
            }
        }

        /// <summary>
        /// Returns the Caixa of a row for the given user, or "" when the user has no row. The query
        /// has no order by, so it does not fix which box comes back when a user has several.
        /// </summary>
        public static string LerCaixaUsuario(string codigoUsuario)
        {
            string codigoCaixa = "";

            using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                myConnection.Open();
                SqlCommand command = myConnection.CreateCommand();
                command.Connection = myConnection;

                try
                {
                    string sql = "";

                    sql += " select top 1 ";
                    sql += " Caixa ";
                    sql += " from UsuariosCaixas ";
                    sql += " where Usuario = @Codigo ";

                    command.CommandText = sql;

                    command.Parameters.Clear();
                    // The code is bound as received, without the Trim that Ler applies.
                    command.Parameters.Add(new SqlParameter("@Codigo", codigoUsuario));

                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            codigoCaixa = dr["Caixa"].ToString().Trim();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("UsuarioCaixaDAL - Falha na leitura do Caixa do Usuário. \n" + ex.Message);
                }

                return codigoCaixa;
            }
        }

        /// <summary>
        /// Builds an unfiltered select and relies on FiltraQuery to append the where conditions,
        /// parameters, ordering and paging. FiltraQuery only edits the command text and parameters,
        /// so the connection is opened after it. An empty result gives an empty list, not null.
        /// </summary>
        public static List<UsuarioCaixa> Listar(ParametrosPesquisaUsuarioCaixa parametros)
        {
            try
            {
                List<UsuarioCaixa> lista = new List<UsuarioCaixa>();

                using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
                {
                    string sql = "";

                    sql += " select ";
                    sql += " Usuario, ";
                    sql += " Caixa, ";
                    sql += " FlagSaque, ";
                    sql += " FlagDeposito ";
                    sql += " from UsuariosCaixas ";

                    using (SqlCommand command = myConnection.CreateCommand())
                    {
                        command.Connection = myConnection;
                        command.CommandText = sql;

                        FiltraQuery(command, parametros);

                        myConnection.Open();

                        using (SqlDataReader dr = command.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                UsuarioCaixa usuarioCaixa = new UsuarioCaixa();

                                // SqlDataReader returns DBNull.Value rather than null for SQL
                                // NULL, and DBNull.ToString() yields "". A NULL flag column
                                // therefore arrives as "", and the "N" fallback only applies if
                                // the indexer itself returns null.
                                usuarioCaixa.IdUsuario = dr["Usuario"]?.ToString().Trim() ?? "";
                                usuarioCaixa.IdCaixa = dr["Caixa"]?.ToString().Trim() ?? "";
                                usuarioCaixa.FlagSaque = dr["FlagSaque"]?.ToString().Trim() ?? "N";
                                usuarioCaixa.FlagDeposito = dr["FlagDeposito"]?.ToString().Trim() ?? "N";

                                lista.Add(usuarioCaixa);
                            }
                        }
                    }
                }
                return lista;
            }
            catch (Exception ex)
            {
                throw new Exception("UsuarioCaixaDAL - Falha na Listagem de usuário / caixa. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Mutates the given command in place and also returns it. A null parametros leaves the
        /// command untouched: no filter, no order by and no paging. The user and box codes are each
        /// passed to UtilPersistencia.FiltraQuery with the connector "and".
        /// </summary>
        public static SqlCommand FiltraQuery(SqlCommand command, ParametrosPesquisaUsuarioCaixa parametros)
        {
            if (parametros == null) return command;

            UtilPersistencia.FiltraQuery("Usuario", parametros.CodigoUsuario, command, "and", "");
            UtilPersistencia.FiltraQuery("Caixa", parametros.CodigoCaixa, command, "and", "");

            // The ordering text is concatenated straight into the SQL rather than bound as a
            // parameter, so it is used only when OrdenacaoValida accepts it. Otherwise it is
            // silently dropped.
            bool ordenar = !Util.StringVaziaNulaEmBranco(parametros.Ordenacao) && OrdenacaoValida(parametros.Ordenacao);

            // Example: Ordenacao "Caixa desc" appends " order by Caixa desc ", while "Nome" fails
            // validation and appends nothing.
            command.CommandText += !ordenar ? "" : " order by " + parametros.Ordenacao + " ";

            if (parametros.AtivaPaginacao)
            {
                // This ensures a paged query always carries an order by, falling back to Usuario,
                // Caixa when no valid ordering was supplied. The whole text is then handed to
                // InserePaginacaoQuery with the page number and page size.
                if (!ordenar)
                {
                    command.CommandText += " order by Usuario, Caixa ";
                }

                command.CommandText = UtilPersistencia.InserePaginacaoQuery(command.CommandText, parametros.PaginaAtual, parametros.ItensPorPagina);
            }

            return command;
        }

        /// <summary>
        /// These are the only columns an ordering may name. Matching against them is
        /// case-insensitive and accepts an optional "UsuariosCaixas." prefix.
        /// </summary>
        private static readonly string[] ColunasOrdenacao = { "Usuario", "Caixa", "FlagSaque", "FlagDeposito" };

        /// <summary>
        /// Accepts a comma-separated list in which each term is a known column, optionally followed
        /// by asc or desc. Example: "UsuariosCaixas.Caixa DESC, usuario" passes. "Caixa desc,"
        /// fails because the empty term after the comma has zero parts, and "Caixa desc nulls"
        /// fails on its third part.
        /// </summary>
        private static bool OrdenacaoValida(string ordenacao)
        {
            const string prefixo = "UsuariosCaixas.";

            foreach (string termo in ordenacao.Split(','))
            {
                // Splitting with a null separator array splits on any whitespace, and
                // RemoveEmptyEntries drops runs of spaces. The term "  Caixa   asc " therefore
                // becomes exactly two parts.
                string[] partes = termo.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (partes.Length == 0 || partes.Length > 2) return false;

                // The prefix is stripped only from the start of the column part. Any other
                // qualifier, such as "Usuarios.Nome", stays in place and then fails the column
                // check.
                string coluna = partes[0].StartsWith(prefixo, StringComparison.OrdinalIgnoreCase) ? partes[0].Substring(prefixo.Length) : partes[0];
                if (!Array.Exists(ColunasOrdenacao, c => c.Equals(coluna, StringComparison.OrdinalIgnoreCase))) return false;

                if (partes.Length == 2
                    && !partes[1].Equals("asc", StringComparison.OrdinalIgnoreCase)
                    && !partes[1].Equals("desc", StringComparison.OrdinalIgnoreCase)) return false;
            }

            return true;
        }

        /// <summary>
        /// Counts the rows matching both keys and returns false only when the count is 0. The keys
        /// are compared exactly as passed, with no Trim or ToUpper.
        /// </summary>
        public static bool Existe(string usuario, string caixa)
        {
            bool existe = true;

            using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                myConnection.Open();
                SqlCommand command = myConnection.CreateCommand();
                command.Connection = myConnection;

                try
                {
                    command.CommandText = "select count(*) from UsuariosCaixas where Usuario = @Usuario and Caixa = @Caixa ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Usuario", usuario));
                    command.Parameters.Add(new SqlParameter("@Caixa", caixa));

                    // count(*) comes back from SQL Server as int, which is what makes the direct
                    // (int) cast valid.
                    int qtd = (int)command.ExecuteScalar();

                    if (qtd == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("UsuarioCaixaDAL - Falha em ver se existe de usuário caixa. \n" + ex.Message);
                }

                return existe;
            }
        }

        /// <summary>
        /// Runs validation first, then the duplicate check, and throws on either, so an insert is
        /// only attempted for valid, new pairs. On success it returns "".
        /// </summary>
        public static string Incluir(UsuarioCaixa usuarioCaixa)
        {
            string mensagem = Consistir(usuarioCaixa);

            if (!mensagem.Equals(""))
            {
                throw new Exception("UsuarioCaixaDAL - Erros detectados. \n" + mensagem);
            }

            if (Existe(usuarioCaixa.IdUsuario, usuarioCaixa.IdCaixa))
            {
                throw new Exception("UsuarioCaixaDAL - Já existe o usuário Caixa.");
            }

            using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = myConnection.CreateCommand())
                {
                    myConnection.Open();

                    try
                    {
                        string sql = "";

                        sql += " insert into UsuariosCaixas ( ";
                        sql += " Usuario, ";
                        sql += " Caixa, ";
                        sql += " FlagSaque, ";
                        sql += " FlagDeposito ";
                        sql += "  ) Values ( ";
                        sql += "  @Usuario,  ";
                        sql += "  @Caixa, ";
                        sql += "  @FlagSaque, ";
                        sql += "  @FlagDeposito ";
                        sql += " )";

                        command.CommandText = sql;

                        // Parametrizar binds all four columns. It uppercases and trims the user
                        // code and only trims the others, so the stored user code may differ in
                        // case from the value Existe checked.
                        Parametrizar(command, usuarioCaixa);

                        //Executa o comando no banco
                        command.ExecuteNonQuery();

                        // The log entry is written only after the insert has executed. An
                        // exception from LoggDAL is caught below and reported as an insert failure
                        // even though the row is already stored.
                        LoggDAL.Incluir("UsuarioCaixa", usuarioCaixa.IdUsuario, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("UsuarioCaixaDAL - Falha na inclusão de usuário Caixa. \n" + ex.Message);
                    }

                    return "";
                }
            }
        }

        /// <summary>
        /// Applies the same validation as Incluir but requires the row to exist, and then updates
        /// only the two flags. The key columns themselves are never changed. The returned mensagem
        /// is always "" here, because a non-empty one has already been thrown.
        /// </summary>
        public static string Alterar(UsuarioCaixa usuarioCaixa)
        {
            string mensagem = Consistir(usuarioCaixa);

            if (!mensagem.Equals(""))
            {
                throw new Exception("UsuarioCaixaDAL - Erros detectados. \n" + mensagem);
            }

            if (!Existe(usuarioCaixa.IdUsuario, usuarioCaixa.IdCaixa))
            {
                throw new Exception("UsuarioCaixaDAL - Não existe o usuário Caixa.");
            }

            using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = myConnection.CreateCommand())
                {
                    myConnection.Open();

                    try
                    {
                        string sql = "";

                        sql += " update UsuariosCaixas set ";
                        sql += "   FlagSaque = @FlagSaque, ";
                        sql += "   FlagDeposito = @FlagDeposito ";
                        sql += " where Usuario = @Usuario ";
                        sql += "   and Caixa = @Caixa ";

                        command.CommandText = sql;
                        // Parametrizar later clears and rebinds every parameter, so the same four
                        // names used by the insert also serve this update.
                        command.Connection = myConnection;

                        Parametrizar(command, usuarioCaixa);

                        //Executa o comando no banco
                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("UsuarioCaixa", usuarioCaixa.IdUsuario, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("UsuarioCaixaDAL - Falha na alteração de usuário Caixa. \n" + ex.Message);
                    }

                    return mensagem;
                }
            }
        }

        /// <summary>
        /// Needs only an existing row: no Consistir runs, so a pair whose user or box has since
        /// become invalid can still be deleted. The keys are bound untrimmed, matching how Existe
        /// looked them up.
        /// </summary>
        public static string Excluir(UsuarioCaixa usuarioCaixa)
        {
            string mensagem = "";

            if (!Existe(usuarioCaixa.IdUsuario, usuarioCaixa.IdCaixa))
            {
                throw new Exception("UsuarioCaixaDAL - Não existe o usuário Caixa.");
            }

            using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = myConnection.CreateCommand())
                {
                    myConnection.Open();

                    try
                    {
                        command.CommandText = " delete from UsuariosCaixas where Usuario = @Usuario and Caixa = @Caixa ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Usuario", usuarioCaixa.IdUsuario));
                        command.Parameters.Add(new SqlParameter("@Caixa", usuarioCaixa.IdCaixa));

                        command.ExecuteNonQuery();

                        // The deletion is logged under the user code with "EXCL", mirroring "INCL"
                        // and "ALTE" in the other writes.
                        LoggDAL.Incluir("UsuarioCaixa", usuarioCaixa.IdUsuario, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("UsuarioCaixaDAL - Falha na exclusão de usuário Caixa. \n" + ex.Message);
                    }

                    return mensagem;
                }
            }
        }

        /// <summary>
        /// Concatenates the four field checks, each of which returns "" or a single line ending in
        /// Environment.NewLine. An empty result means the object is valid. Example: a bad user and
        /// a bad withdrawal flag give "Usuário inválido. X" and "Flag saque inválido. Y" on two
        /// lines.
        /// </summary>
        public static string Consistir(UsuarioCaixa usuarioCaixa)
        {
            string mensagem = "";

            mensagem += ConsistirUsuario(usuarioCaixa.IdUsuario);
            mensagem += ConsistirCaixa(usuarioCaixa.IdCaixa);
            mensagem += ConsistirFlagSaque(usuarioCaixa.FlagSaque);
            mensagem += ConsistirFlagDeposito(usuarioCaixa.FlagDeposito);

            return mensagem;
        }

        /// <summary>
        /// Valid only when UsuarioDAL.Existe finds the code. This check costs a database round trip
        /// on every call.
        /// </summary>
        public static string ConsistirUsuario(string codigo)
        {
            string mensagem = "";

            // Verifica se existe o usuário
            if (!UsuarioDAL.Existe(codigo))
            {
                mensagem = "Usuário inválido. " + codigo + Environment.NewLine;
            }

            return mensagem;
        }

        /// <summary>
        /// Valid only when CaixaDAL.Existe finds the code.
        /// </summary>
        public static string ConsistirCaixa(string codigo)
        {
            string mensagem = "";

            if (!CaixaDAL.Existe(codigo))
            {
                mensagem = "Caixa inválido. " + codigo + Environment.NewLine;
            }

            return mensagem;
        }

        public static string ConsistirFlagSaque(string flag)
        {
            string mensagem = "";

            // A non-empty result from ConsistirFaixa against UsuarioCaixa.FlagsValidos counts as
            // invalid. Its own text is discarded in favour of this fixed message.
            if (!Modelo._Util.Util.ConsistirFaixa(flag, UsuarioCaixa.FlagsValidos).Equals(""))
            {
                mensagem = "Flag saque inválido. " + flag + Environment.NewLine;
            }

            return mensagem;
        }

        public static string ConsistirFlagDeposito(string flag)
        {
            string mensagem = "";

            // This uses the same allowed set as the withdrawal flag, so both flags accept exactly
            // the same values.
            if (!Modelo._Util.Util.ConsistirFaixa(flag, UsuarioCaixa.FlagsValidos).Equals(""))
            {
                mensagem = "Flag depósito inválido. " + flag + Environment.NewLine;
            }

            return mensagem;
        }

        /// <summary>
        /// Clears any existing parameters first so the same command can be rebound safely. Each
        /// property is trimmed, so a null field throws NullReferenceException, which the calling
        /// write reports as its own failure.
        /// </summary>
        private static void Parametrizar(SqlCommand command, UsuarioCaixa usuarioCaixa)
        {
            //Padrões
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Usuario", usuarioCaixa.IdUsuario.ToUpper().Trim()));
            command.Parameters.Add(new SqlParameter("@Caixa", usuarioCaixa.IdCaixa.Trim()));
            command.Parameters.Add(new SqlParameter("@FlagSaque", usuarioCaixa.FlagSaque.Trim()));
            command.Parameters.Add(new SqlParameter("@FlagDeposito", usuarioCaixa.FlagDeposito.Trim()));
        }

        /// <summary>
        /// Returns user and box codes with their names for display, through a comma-style inner
        /// join. A UsuariosCaixas row without a matching Usuarios or CaixaContas row is left out of
        /// the result. The DataSet is filled by PesquisaDAL.Pesquisar with null as its third
        /// argument.
        /// </summary>
        public static System.Data.DataSet GetLista()
        {
            System.Data.DataSet dsDados = new System.Data.DataSet();

            string sql = "";
            sql += "select ";
            sql += "  UsuariosCaixas.Usuario,  ";
            sql += "  Usuarios.Nome as NomeUsuario,  ";
            sql += "  UsuariosCaixas.Caixa,  ";
            sql += "  CaixaContas.Nome as NomeCaixa  ";
            sql += "from UsuariosCaixas, Usuarios, CaixaContas ";
            sql += "where UsuariosCaixas.Usuario = Usuarios.Codigo ";
            sql += "  and UsuariosCaixas.Caixa = CaixaContas.Codigo ";
            sql += "order by Usuarios.Codigo, CaixaContas.Codigo ";

            PesquisaDAL.Pesquisar(sql, dsDados, null);
            return dsDados;
        }
    }
}
