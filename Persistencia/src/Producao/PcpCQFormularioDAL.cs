/*
 * Reads, validates, inserts, updates and deletes rows of the PcpCQFormularios table, opening a new
 * connection from RegraNegocio.Conexao on each call. Incluir and Alterar first run Consistir,
 * which concatenates the field validators' messages. They then call VerSeExiste to refuse a
 * duplicate or a missing code before sending the statement; Excluir only checks existence. Each
 * successful write records an INCL, ALTE or EXCL entry through LoggDAL. Errors inside the command
 * blocks are rethrown as new exceptions carrying a class prefix and the original message. Ler
 * fills a caller's object in place, while GetTable and GetCombo list all rows ordered by name.
 */
using Microsoft.Data.SqlClient;

using Modelo.Configuracao;
using Modelo.Producao;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

using Util = Modelo._Util.Util;

namespace Persistencia.Producao
{
    /// <summary>
    /// PcpCQFormularioDAL
    /// </summary>
    public partial class PcpCQFormularioDAL
    {
        /// <summary>
        /// Overwrites the given object's fields with the stored row whose Codigo matches. It
        /// returns an error text when no row matches, leaving the object as it was, and an empty
        /// string otherwise.
        /// </summary>
        public static string Ler(PcpCQFormularios formulario)
        {
            string strResultado = string.Empty;
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                SqlCommand comando = conexao.CreateCommand();
                comando.Connection = conexao;
                try
                {
                    // "top 1" limits the read loop below to at most one pass.
                    string strSQL = @"select top 1
    Codigo,
    Nome,
    Elaborado,
    Revisado,
    Aprovado,
    Versao
from PcpCQFormularios
where Codigo = @Codigo";
                    comando.CommandText = strSQL;
                    comando.Parameters.Add(new SqlParameter("@Codigo", formulario.Codigo));
                    bool existe = false;
                    conexao.Open();
                    using (SqlDataReader leitor = comando.ExecuteReader())
                    {
                        while (leitor.Read())
                        {
                            existe = true;
                            formulario.Codigo = Util.ConverteParaString(leitor["Codigo"]);
                            formulario.Nome = Util.ConverteParaString(leitor["Nome"]);
                            formulario.Elaborado = Util.ConverteParaString(leitor["Elaborado"]);
                            formulario.Revisado = Util.ConverteParaString(leitor["Revisado"]);
                            formulario.Aprovado = Util.ConverteParaString(leitor["Aprovado"]);
                            formulario.Versao = Util.ConverteParaString(leitor["Versao"]);
                        }
                    }
                    if (!existe)
                    {
                        strResultado = "Não existe o formlario. ";
                    }
                }
                catch (Exception excecao)
                {
                    throw new Exception("PcpCQFormularioDAL - Falha na leitura de exame de qualidade. \n" + excecao.Message);
                }
            }
            return strResultado;
        }

        /// <summary>
        /// Counts rows with this code: zero returns false, and any other count returns true.
        /// </summary>
        public static bool VerSeExiste(string codigo)
        {
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand comando = conexao.CreateCommand();
                comando.Connection = conexao;
                try
                {
                    string strSQL = @"select count(*) from PcpCQFormularios where Codigo = @Codigo ";
                    comando.CommandText = strSQL;
                    comando.Parameters.Clear();
                    comando.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // SQL Server returns count(*) as int, which is why the direct cast works.
                    int nRetorno = (int)comando.ExecuteScalar();
                    if (nRetorno == 0)
                    {
                        return false;
                    }
                }
                catch (Exception excecao)
                {
                    throw new Exception("PcpCQFormularioDAL - Falha em ver se existe de exame de qualidade. \n" + excecao.Message);
                }
                return true;
            }
        }

        /// <summary>
        /// Order matters: Consistir rejects bad input before any database access, and VerSeExiste
        /// rejects a code already stored, so the insert only runs for a new, valid code.
        /// </summary>
        public static string Incluir(PcpCQFormularios formulario)
        {
            string strResultado = Consistir(formulario);
            if (!strResultado.Equals(""))
            {
                throw new Exception("PcpCQFormularioDAL - Erros detectados.\n" + strResultado);
            }
            if (VerSeExiste(formulario.Codigo))
            {
                throw new Exception("PcpCQFormularioDAL - Já existe o formulario.");
            }
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand comando = conexao.CreateCommand())
                {
                    conexao.Open();
                    try
                    {
                        string strSQL = @"insert into PcpCQFormularios
(
    Codigo,
    Nome,
    Elaborado,
    Revisado,
    Aprovado,
    Versao
) values 
(
    @Codigo,
    @Nome,
    @Elaborado,
    @Revisado,
    @Aprovado,
    @Versao
)";
                        comando.CommandText = strSQL;
                        // Text fields are trimmed before storing and Versao is stored as given. A
                        // code " A1 " passes ConsistirCodigo after trimming and is saved as "A1".
                        comando.Parameters.Add(new SqlParameter("@Codigo", formulario.Codigo.Trim()));
                        comando.Parameters.Add(new SqlParameter("@Nome", formulario.Nome.Trim()));
                        comando.Parameters.Add(new SqlParameter("@Elaborado", formulario.Elaborado.Trim()));
                        comando.Parameters.Add(new SqlParameter("@Revisado", formulario.Revisado.Trim()));
                        comando.Parameters.Add(new SqlParameter("@Aprovado", formulario.Aprovado.Trim()));
                        comando.Parameters.Add(new SqlParameter("@Versao", formulario.Versao));
                        comando.ExecuteNonQuery();
                        // The log entry is written after the insert has run, inside the same try,
                        // so a logging failure surfaces with the inclusion error message.
                        Cadastro.LoggDAL.Incluir("PcpCQFormularios", formulario.Codigo, "INCL", "");
                    }
                    catch (Exception excecao)
                    {
                        throw new Exception("PcpCQFormularioDAL - Falha na inclusão de exame de qualidade. \n" + excecao.Message);
                    }
                    // Success returns an empty string; every failure is thrown rather than
                    // returned.
                    return "";
                }
            }
        }


        /// <summary>
        /// Same sequence as Incluir, except the code must already exist. The code is only used in
        /// the where clause, so this method cannot change a form's code.
        /// </summary>
        public static string Alterar(PcpCQFormularios formulario)
        {
            string strResultado = Consistir(formulario);
            if (!strResultado.Equals(""))
            {
                throw new Exception("PcpCQFormularioDAL - Erros detectados.\n" + strResultado);
            }
            if (!VerSeExiste(formulario.Codigo))
            {
                throw new Exception("PcpCQFormularioDAL - Não existe o exame.");
            }
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand comando = conexao.CreateCommand())
                {
                    conexao.Open();
                    try
                    {
                        string strSQL = @"update PcpCQFormularios
set
    Nome = @Nome,
    Elaborado = @Elaborado,
    Revisado = @Revisado,
    Aprovado = @Aprovado,
    Versao = @Versao
where
    Codigo = @Codigo";
                        comando.CommandText = strSQL;
                        comando.Connection = conexao;
                        comando.Parameters.Add(new SqlParameter("@Codigo", formulario.Codigo.Trim()));
                        comando.Parameters.Add(new SqlParameter("@Nome", formulario.Nome.Trim()));
                        comando.Parameters.Add(new SqlParameter("@Elaborado", formulario.Elaborado.Trim()));
                        comando.Parameters.Add(new SqlParameter("@Revisado", formulario.Revisado.Trim()));
                        comando.Parameters.Add(new SqlParameter("@Aprovado", formulario.Aprovado.Trim()));
                        comando.Parameters.Add(new SqlParameter("@Versao", formulario.Versao));
                        comando.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("PcpCQFormularios", formulario.Codigo, "ALTE", "");
                    }
                    catch (Exception excecao)
                    {
                        throw new Exception("PcpCQFormularioDAL - Falha na alteração de exame de qualidade. \n" + excecao.Message);
                    }
                    // strResultado is always empty here, because a non-empty one was thrown above.
                    return strResultado;
                }
            }
        }

        /// <summary>
        /// Only existence is checked, with no Consistir, and the code is passed without trimming,
        /// unlike Incluir and Alterar.
        /// </summary>
        public static string Excluir(PcpCQFormularios exame)
        {
            string strResultado = "";
            if (!VerSeExiste(exame.Codigo))
            {
                throw new Exception("PcpCQFormularioDAL - Não existe o exame.");
            }
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand comando = conexao.CreateCommand())
                {
                    conexao.Open();
                    try
                    {
                        comando.CommandText = @" delete from PcpCQFormularios where Codigo = @Codigo ";
                        comando.Parameters.Add(new SqlParameter("@Codigo", exame.Codigo));
                        comando.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("PcpCQFormularios", exame.Codigo, "EXCL", "");
                    }
                    catch (Exception excecao)
                    {
                        throw new Exception("PcpCQFormularioDAL - Falha na exclusão de exame de qualidade. \n" + excecao.Message);
                    }
                    return strResultado;
                }
            }
        }

        /// <summary>
        /// Runs all six validators and concatenates their messages, each ending in a newline, so
        /// one call reports every bad field; an empty string means valid. Example: code "ab" gives
        /// "Código inválido. ab" plus a newline.
        /// </summary>
        public static string Consistir(PcpCQFormularios exame)
        {
            string strResultado = "";
            strResultado += ConsistirCodigo(exame.Codigo);
            strResultado += ConsistirNome(exame.Nome);
            strResultado += ConsistirElaborado(exame.Elaborado);
            strResultado += ConsistirRevisado(exame.Revisado);
            strResultado += ConsistirAprovado(exame.Aprovado);
            strResultado += ConsistirVersao(exame.Versao);
            return strResultado;
        }

        public static string ConsistirCodigo(string codigo)
        {
            string strResultado = "";
            // The trimmed code must be 1 to 20 characters, using only digits and uppercase A to Z:
            // "F01" passes, while "f01" and "F-01" fail. A null code throws from Trim before any
            // message is built.
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,20}$)"))
            {
                strResultado = "Código inválido. " + codigo + Environment.NewLine;
            }
            return strResultado;
        }

        public static string ConsistirNome(string nome)
        {
            string strResultado = "";
            // Any non-empty reply from ConsistirAlfa with limit 60 marks the field invalid, and
            // its text is replaced by this field-specific message; the next three validators
            // follow the same rule.
            if (!Util.ConsistirAlfa(nome, 60).Equals(""))
                strResultado = "Nome inválido.  " + nome + Environment.NewLine;

            return strResultado;
        }

        public static string ConsistirElaborado(string nome)
        {
            string strResultado = "";
            if (!Util.ConsistirAlfa(nome, 60).Equals(""))
                strResultado = "Nome Elaborador inválido.  " + nome + Environment.NewLine;

            return strResultado;
        }


        public static string ConsistirRevisado(string nome)
        {
            string strResultado = "";
            if (!Util.ConsistirAlfa(nome, 60).Equals(""))
                strResultado = "Nome Revisor inválido.  " + nome + Environment.NewLine;

            return strResultado;
        }

        public static string ConsistirAprovado(string nome)
        {
            string strResultado = "";
            if (!Util.ConsistirAlfa(nome, 60).Equals(""))
                strResultado = "Nome Aprovador inválido.  " + nome + Environment.NewLine;

            return strResultado;
        }

        public static string ConsistirVersao(string versao)
        {
            string strResultado = "";
            // The version goes through the same ConsistirAlfa check with limit 60.
            if (!Util.ConsistirAlfa(versao, 60).Equals(""))
                strResultado = "Versão inválida.  " + versao + Environment.NewLine;

            return strResultado;
        }

        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            // Selects only Nome and Codigo, sorted by name, and PesquisaDAL.Pesquisar fills the
            // DataSet with the result.
            string strSQL = @" select " +
        " PcpCQFormularios.Nome as Nome, " +
        " PcpCQFormularios.Codigo as Codigo " +
" from PcpCQFormularios " +
" order by PcpCQFormularios.Nome ";
            Cadastro.PesquisaDAL.Pesquisar(strSQL, ds, null);
            return ds;
        }

        /// <summary>
        /// Returns all rows as objects ordered by name; an empty table gives an empty list.
        /// </summary>
        public static List<PcpCQFormularios> GetTable()
        {
            List<PcpCQFormularios> lista = new List<PcpCQFormularios>();
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand comando = conexao.CreateCommand();
                comando.Connection = conexao;
                try
                {
                    string strSQL = @"select
    Codigo,
    Nome,
    Elaborado,
    Revisado,
    Aprovado,
    Versao
from PcpCQFormularios
order by Nome";
                    comando.CommandText = strSQL;
                    using (SqlDataReader leitor = comando.ExecuteReader())
                    {
                        while (leitor.Read())
                        {
                            PcpCQFormularios formulario = new PcpCQFormularios();
                            formulario.Codigo = Util.ConverteParaString(leitor["Codigo"]);
                            formulario.Nome = Util.ConverteParaString(leitor["Nome"]);
                            formulario.Elaborado = Util.ConverteParaString(leitor["Elaborado"]);
                            formulario.Revisado = Util.ConverteParaString(leitor["Revisado"]);
                            formulario.Aprovado = Util.ConverteParaString(leitor["Aprovado"]);
                            formulario.Versao = Util.ConverteParaString(leitor["Versao"]);
                            lista.Add(formulario);
                        }
                    }
                }
                catch (Exception excecao)
                {
                    throw new Exception("PcpCQFormularioDAL - Falha na coleta de posições. \n" + excecao.Message);
                }
                return lista;
            }
        }
    }
}
