/*
 * Reads, lists, validates, inserts, updates and deletes rows of UsuariosVendedores, which pair a
 * user code (Usuario) with a seller code (Vendedor); every write is keyed on Usuario. Each public
 * method opens its own SqlConnection from RegraNegocio.Conexao and rethrows any failure as a new
 * Exception prefixed with the class name. Writes follow one order: Consistir checks both codes in
 * their own tables, Existe checks whether the user row is present, Parametrizar binds the
 * normalized codes, and LoggDAL.Incluir records the action. Listar builds its query through
 * FiltraQuery.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Patrimonio;
using Modelo.Pesquisa;
using Persistencia.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Util = Modelo._Util.Util;

namespace Persistencia.Cadastro
{
    public class UsuarioVendedorDAL : PersistenciaBase<UsuarioVendedor>
    {
        /// <summary>
        /// Looks up the row for the trimmed CodUsuario and copies both columns, trimmed, back into
        /// the same object. It returns an empty string when a row is found and a not-found message
        /// when none is, so callers must check the text; only database errors throw. A null
        /// CodUsuario fails at Trim inside the try and is rethrown wrapped.
        /// </summary>
        public static string Ler(UsuarioVendedor usuarioVendedor)
        {
            string retorno = "";

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao ))
            {
                conexao.Open();

                SqlCommand command = conexao.CreateCommand(); command.Connection = conexao;

                try
                {
                    string consulta = "";
                    consulta += " select top 1 ";
                    consulta += " Usuario, ";
                    consulta += " Vendedor ";
                    consulta += " from UsuariosVendedores ";
                    consulta += " where Usuario = @Codigo ";

                    command.CommandText = consulta;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", usuarioVendedor.CodUsuario.Trim()));

                    bool encontrado = false;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            encontrado = true;
                            usuarioVendedor.CodUsuario = reader["Usuario"].ToString().Trim();
                            usuarioVendedor.CodVendedor = reader["Vendedor"].ToString().Trim();
                        }
                    }
                    if (!encontrado)
                    {
                        retorno = "Não existe o usuário vendedor" + usuarioVendedor.CodUsuario;
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("UsuarioVendedorDAL - Falha na leitura de usuário vendedor. \n" + erro.Message);
                }

                return retorno;
                //fim using connection
            }
        }
        /// <summary>
        /// Same read as Ler but matched on the trimmed CodVendedor. If a seller is linked to
        /// several users, top 1 without an order by takes whichever row the server returns first,
        /// and both codes on the object are overwritten from it.
        /// </summary>
        public static string LerPorVendedor(UsuarioVendedor usuarioVendedor)
        {
            string retorno = "";

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao ))
            {
                conexao.Open();

                SqlCommand command = conexao.CreateCommand(); command.Connection = conexao;

                try
                {
                    string consulta = "";
                    consulta += " select top 1 ";
                    consulta += " Usuario, ";
                    consulta += " Vendedor ";
                    consulta += " from UsuariosVendedores ";
                    consulta += " where Vendedor = @Codigo ";

                    command.CommandText = consulta;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", usuarioVendedor.CodVendedor.Trim()));

                    bool encontrado = false;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            encontrado = true;
                            usuarioVendedor.CodUsuario = reader["Usuario"].ToString().Trim();
                            usuarioVendedor.CodVendedor = reader["Vendedor"].ToString().Trim();
                        }
                    }
                    if (!encontrado)
                    {
                        retorno = "Não existe o usuário vendedor" + usuarioVendedor.CodUsuario;
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("UsuarioVendedorDAL - Falha na leitura de usuário vendedor. \n" + erro.Message);
                }

                return retorno;
                //fim using connection
            }
        }
        /// <summary>
        /// Returns every row passing the filters, codes trimmed, or an empty list when nothing
        /// matches. The connection opens only after FiltraQuery has finished rewriting CommandText.
        /// </summary>
        public static List<UsuarioVendedor> Listar(ParametrosPesquisaUsuarioVendedor parametros)
        {
            try
            {
                List<UsuarioVendedor> lista = new List<UsuarioVendedor>();

                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao ))
                {
                    String consulta = "";
                    consulta += " select ";
                    consulta += " Usuario, ";
                    consulta += " Vendedor ";
                    consulta += " from UsuariosVendedores ";
                    // where 1 = 1 gives FiltraQuery a clause to extend, so each filter can start
                    // with the and connector whether or not another came before it.
                    consulta += " where 1 = 1 ";

                    using (SqlCommand command = conexao.CreateCommand())
                    {
                        command.Connection = conexao;
                        command.CommandText = consulta;

                        FiltraQuery(command, parametros);

                        conexao.Open();

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                UsuarioVendedor objeto = new UsuarioVendedor();

                                objeto.CodUsuario = reader["Usuario"]?.ToString().Trim() ?? "";
                                objeto.CodVendedor = reader["Vendedor"]?.ToString().Trim() ?? "";

                                lista.Add(objeto);
                            }
                        }
                    }
                }

                return lista;
            }
            catch (Exception erro)
            {
                throw new Exception("UsuarioVendedorDAL - Falha na Listagem de usuário / vendedor. \n" + erro.Message);
            }
        }

        /// <summary>
        /// Appends to CommandText in a fixed order: column filters, then order by, then paging,
        /// which must come last because InserePaginacaoQuery receives the finished text. With null
        /// parametros the command is returned unchanged and Listar returns all rows unordered.
        /// </summary>
        public static SqlCommand FiltraQuery(SqlCommand command, ParametrosPesquisaUsuarioVendedor? parametros)
        {
            if (parametros == null)
                return command;

            Persistencia._Util.UtilPersistencia.FiltraQuery("Usuario", parametros.CodigoUsuario, command, "and", "");
            Persistencia._Util.UtilPersistencia.FiltraQuery("Vendedor", parametros.CodigoVendedor, command, "and", "");

            // Caller text reaches the SQL only after OrdenacaoValida accepts it; otherwise it is
            // dropped silently and the query stays unordered instead of failing.
            string ordenacao = !Util.StringVaziaNulaEmBranco(parametros.Ordenacao) && OrdenacaoValida(parametros.Ordenacao)
                ? parametros.Ordenacao
                : "";

            command.CommandText += Util.StringVaziaNulaEmBranco(ordenacao) ? "" : " order by " + ordenacao + " ";

            // Example: with paging on and Ordenacao "Nome", validation rejects the text, so order
            // by Usuario is added before the paging rewrite with PaginaAtual and ItensPorPagina.
            if (parametros.AtivaPaginacao)
            {
                if (Util.StringVaziaNulaEmBranco(ordenacao))
                    command.CommandText += " order by Usuario ";

                command.CommandText = Persistencia._Util.UtilPersistencia
                    .InserePaginacaoQuery(command.CommandText, parametros.PaginaAtual, parametros.ItensPorPagina);
            }

            return command;
        }

        /// <summary>
        /// Accepts comma-separated terms, each one of the two column names (case-insensitive)
        /// optionally followed by asc or desc. Example: "usuario desc, Vendedor" gives terms of two
        /// and one parts, both valid, so true; "Usuario," leaves an empty term with zero parts and
        /// "Usuario desc x" has three parts, so both return false.
        /// </summary>
        private static bool OrdenacaoValida(string ordenacao)
        {
            string[] colunas = { "Usuario", "Vendedor" };

            foreach (string termo in ordenacao.Split(','))
            {
                // A null separator array splits on whitespace; RemoveEmptyEntries drops blanks
                // left by extra spaces.
                string[] partes = termo.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);

                if (partes.Length == 0 || partes.Length > 2)
                    return false;
                if (!colunas.Contains(partes[0], StringComparer.OrdinalIgnoreCase))
                    return false;
                if (partes.Length == 2
                    && !partes[1].Equals("asc", StringComparison.OrdinalIgnoreCase)
                    && !partes[1].Equals("desc", StringComparison.OrdinalIgnoreCase))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Counts rows whose Usuario equals codigo exactly as passed, without trim or case change,
        /// and returns false only when the count is zero.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool exists = true;

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao ))
            {
                conexao.Open();

                SqlCommand command = conexao.CreateCommand(); command.Connection = conexao;

                try
                {
                    command.CommandText = "select count(*) from UsuariosVendedores where Usuario = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    int quantidade = (int)command.ExecuteScalar();

                    if (quantidade == 0)
                    {
                        exists = false;
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("UsuarioVendedorDAL - Falha em ver se existe de usuário vendedor. \n" + erro.Message);
                }

                return exists;
                //fim using connection
            }
        }
        /// <summary>
        /// Throws with all Consistir messages when either code is unknown, and throws again when
        /// the user already has a row; both checks finish before the insert connection opens.
        /// Returns an empty string on success.
        /// </summary>
        public static string Incluir(UsuarioVendedor usuarioVendedor)
        {
            String consistencia = Consistir(usuarioVendedor);

            if (!consistencia.Equals(""))
            {
                throw new Exception("UsuarioVendedorDAL - Erros detectados. \n" + consistencia);
            }
            if (Existe(usuarioVendedor.CodUsuario))
            {
                throw new Exception("UsuarioVendedorDAL - Já existe o usuário vendedor.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao ))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();

                    try
                    {
                        string sql = "";
                        sql += " insert into UsuariosVendedores ( ";
                        sql += " Usuario, ";
                        sql += " Vendedor ";
                        sql += "  ) Values ( ";
                        sql += "  @Usuario,  ";
                        sql += "  @Vendedor ";
                        sql += " )";

                        command.CommandText = sql;
                        Parametrizar(command, usuarioVendedor);
                        command.ExecuteNonQuery();
                        // Logged with INCL only after the insert ran; a failure in LoggDAL.Incluir
                        // lands in the same catch and is reported as an inclusion failure with the
                        // row already stored.
                        LoggDAL.Incluir("UsuarioVendedor", usuarioVendedor.CodUsuario, "INCL", ""); ;
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("UsuarioVendedorDAL - Falha na inclusão de usuário vendedor. \n" + erro.Message);
                    }

                    return "";
                }
            }
        }

        /// <summary>
        /// Updates only Vendedor; Usuario is the key and cannot change here, so moving a link to
        /// another user takes Excluir then Incluir.
        /// </summary>
        public static string Alterar(UsuarioVendedor usuarioVendedor)
        {
            String consistencia = Consistir(usuarioVendedor);
            if (!consistencia.Equals(""))
            {
                throw new Exception("UsuarioVendedorDAL - Erros detectados. \n" + consistencia);
            }
            if (!Existe(usuarioVendedor.CodUsuario))
            {
                throw new Exception("UsuarioVendedorDAL - Não existe o usuário vendedor.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao ))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();

                    try
                    {
                        string sql = "";
                        sql += " update UsuariosVendedores set ";
                        sql += " Vendedor = @Vendedor ";
                        sql += " where Usuario = @Usuario ";

                        command.CommandText = sql; command.Connection = conexao;
                        Parametrizar(command, usuarioVendedor);
                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("UsuarioVendedor", usuarioVendedor.CodUsuario, "ALTE", ""); ;
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("UsuarioVendedorDAL - Falha na alteração de usuário vendedor. \n" + erro.Message);
                    }

                    // consistencia is necessarily empty here, since any message would have thrown
                    // above.
                    return consistencia;
                }
            }
        }
        /// <summary>
        /// Checks existence but skips Consistir, so a pair whose user or seller no longer exists
        /// can still be deleted, then logs EXCL.
        /// </summary>
        public static string Excluir(UsuarioVendedor usuarioVendedor)
        {
            string retorno = "";

            if (!Existe(usuarioVendedor.CodUsuario))
            {
                throw new Exception("UsuarioVendedorDAL - Não existe o usuário vendedor.");
            }

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao ))
            {
                using (SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();

                    try
                    {
                        command.CommandText = " delete from UsuariosVendedores where Usuario = @Usuario ";
                        // The command is new, so no Clear is needed; the code is bound as passed,
                        // not uppercased as Parametrizar does.
                        command.Parameters.Add(new SqlParameter("@Usuario", usuarioVendedor.CodUsuario));
                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("UsuarioVendedor", usuarioVendedor.CodUsuario, "EXCL", ""); ;
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("UsuarioVendedorDAL - Falha na exclusão de usuário vendedor. \n" + erro.Message);
                    }

                    return retorno;
                }
            }
        }
        /// <summary>
        /// Concatenates both check results; empty means both codes exist. Example: unknown user U1
        /// and seller V9 give "Usuário inválido. U1" and "Vendedor inválido. V9", each ending in
        /// Environment.NewLine.
        /// </summary>
        public static string Consistir(UsuarioVendedor usuarioVendedor)
        {
            string erros = "";

            erros += ConsistirUsuario(usuarioVendedor.CodUsuario);
            erros += ConsistirVendedor(usuarioVendedor.CodVendedor);

            return erros;
        }

        /// <summary>
        /// Returns one message line when UsuarioDAL.Existe rejects the code, otherwise an empty
        /// string.
        /// </summary>
        public static string ConsistirUsuario(string codigo)
        {
            string erros = "";

            if (!UsuarioDAL.Existe(codigo))
            {
                erros = "Usuário inválido. " + codigo + Environment.NewLine;
            }

            return erros;
        }
        /// <summary>
        /// Same as ConsistirUsuario, checked through VendedorDAL.Existe.
        /// </summary>
        public static string ConsistirVendedor(string codigo)
        {
            string erros = "";

            if (!VendedorDAL.Existe(codigo))
            {
                erros = "Vendedor inválido. " + codigo + Environment.NewLine;
            }

            return erros;
        }

        private static void Parametrizar(SqlCommand command, UsuarioVendedor usuarioVendedor)
        {
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Usuario", usuarioVendedor.CodUsuario.ToUpper().Trim()));
            command.Parameters.Add(new SqlParameter("@Vendedor", usuarioVendedor.CodVendedor.Trim()));
        }

        /// <summary>
        /// The comma join with where conditions behaves as an inner join, so pairs whose user or
        /// seller has no row in Usuarios or Vendedores are left out; names come back as NomeUsuario
        /// and NomeVendedor, sorted by user then seller.
        /// </summary>
        public static DataSet GetLista()
        {
            DataSet dados = new DataSet();

            string sql = "";
            sql += "select ";
            sql += "  UsuariosVendedores.Usuario,  ";
            sql += "  Usuarios.Nome as NomeUsuario,  ";
            sql += "  UsuariosVendedores.Vendedor,  ";
            sql += "  Vendedores.Nome as NomeVendedor  ";
            sql += "from UsuariosVendedores, Usuarios, Vendedores ";
            sql += "where UsuariosVendedores.Usuario = Usuarios.Codigo ";
            sql += "  and UsuariosVendedores.Vendedor = Vendedores.Codigo ";
            sql += "order by Usuario, Vendedor ";

            // Hands the SQL and the empty DataSet to PesquisaDAL.Pesquisar with null as the third
            // argument; this method opens no connection itself.
            PesquisaDAL.Pesquisar(sql, dados, null);

            return dados;
        }
    }
}
