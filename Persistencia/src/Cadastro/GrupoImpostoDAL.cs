/*
 * Maintains the ImpostosGrupos table, each row a code and a name, mapped to GrupoImposto objects
 * whose Id holds the code. Incluir and Alterar validate with Consistir, check presence with
 * Existe, write and then record the action through LoggDAL.Incluir, each on its own connection.
 * Existe returns a bool, unlike the message-string check in GradeDAL. GetCombo and GetComboTodos
 * feed pickers through PesquisaDAL.Pesquisar. The three-argument Alterar reassigns Clifor
 * customers from one group to another inside one transaction.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace Persistencia.Cadastro
{
    public class GrupoImpostoDAL
    {

        /// <summary>
        /// Looks the group up by grupo.Id and overwrites Id and Nome in place. It returns "" when
        /// found and a "Não existe" message otherwise, without throwing.
        /// </summary>
        public static string Ler(GrupoImposto grupo)
        {
            string msg = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand qry = conn.CreateCommand();
                qry.Connection = conn;
                try
                {
                    string sql = "";
                    sql += " select top 1 Codigo, Nome ";
                    sql += "   from ImpostosGrupos ";
                    sql += "  where Codigo = @Codigo ";
                    qry.CommandText = sql;
                    qry.Parameters.Add(new SqlParameter("@Codigo", grupo.Id));

                    bool leu = false;
                    using (SqlDataReader dr = qry.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            leu = true;
                            grupo.Id = dr["Codigo"].ToString();
                            grupo.Nome = dr["Nome"].ToString();
                        }
                    }

                    // With no row, the object is left unchanged and only the message signals
                    // absence.
                    if (!leu)
                    {
                        msg = "Não existe o grupo de imposto " + grupo.Id;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("GrupoImpostoDAL - Falha na leitura de grupo de imposto. \n" + ex.Message);
                }

                return msg;
            }
        }

        /// <summary>
        /// Counts rows with this code; true when one or more exist, false for zero. Database errors
        /// throw instead of returning false.
        /// </summary>
        public static bool Existe(string codigo)
        {
            // Starts at true and flips only on a zero count, so reaching the return always
            // reflects the count.
            bool existe = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand qry = conn.CreateCommand();
                qry.Connection = conn;
                try
                {
                    qry.CommandText = "select count(*) from ImpostosGrupos where Codigo = @Codigo ";
                    qry.Parameters.Clear();
                    qry.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    int leu = (int)qry.ExecuteScalar();
                    if (leu == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("GrupoImpostoDAL - Falha na leitura para ver se existe de grupo de imposto. \n" + ex.Message);
                }

                return existe;
            }
        }

        /// <summary>
        /// Validates, rejects an existing code, then inserts; failures throw, and the return value
        /// is always "".
        /// </summary>
        public static string Incluir(GrupoImposto grupo)
        {
            string msg = Consistir(grupo);
            if (!msg.Equals(""))
            {
                throw new Exception("GrupoImpostoDAL - Erros detectados. \n" + msg);
            }

            if (Existe(grupo.Id))
            {
                throw new Exception("GrupoImpostoDAL - Já existe o grupo de imposto.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand qry = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();
                        string sql = "";
                        sql += " insert into ImpostosGrupos ( ";
                        sql += " Codigo, ";
                        sql += " Nome ";
                        sql += " ) values ( ";
                        sql += " @Codigo, ";
                        sql += " @Nome  ";
                        sql += " ) ";
                        qry.CommandText = sql;
                        // ToUpper has no effect on codes that passed ConsistirCodigo, which
                        // already requires uppercase; the code is not trimmed before writing.
                        qry.Parameters.Add(new SqlParameter("@Codigo", grupo.Id.ToUpper()));
                        qry.Parameters.Add(new SqlParameter("@Nome", grupo.Nome));
                        qry.ExecuteNonQuery();
                        // The log entry uses grupo.Id as given, and runs after the insert outside
                        // any transaction, so a logging failure surfaces as an inclusion failure
                        // with the row already written.
                        LoggDAL.Incluir("GrupoImposto", grupo.Id, "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("GrupoImpostoDAL - Falha na inclusão de grupo de imposto. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Updates only Nome for an existing code; the code itself is the key and never changes.
        /// </summary>
        public static string Alterar(GrupoImposto grupo)
        {
            string msg = Consistir(grupo);
            if (!msg.Equals(""))
            {
                throw new Exception("GrupoImpostoDAL - Erros detectados. \n" + msg);
            }

            if (!Existe(grupo.Id))
            {
                throw new Exception("GrupoImpostoDAL - Não existe o grupo de imposto.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand qry = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();
                        string sql = "";
                        sql += " update ImpostosGrupos set ";
                        sql += " Nome = @Nome ";
                        sql += " where Codigo = @Codigo ";
                        qry.CommandText = sql;
                        qry.Connection = conn;
                        // Matching on the uppercased Id finds the same row Existe found, since
                        // valid codes are already uppercase.
                        qry.Parameters.Add(new SqlParameter("@Codigo", grupo.Id.ToUpper()));
                        qry.Parameters.Add(new SqlParameter("@Nome", grupo.Nome));
                        qry.ExecuteNonQuery();
                        LoggDAL.Incluir("GrupoImposto", grupo.Id, "ALTE", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("GrupoImpostoDAL - Falha na alteração de grupo de imposto. \n" + ex.Message);
                    }
                    return msg;
                }
            }
        }

        /// <summary>
        /// Removes the group after an existence check. It does not check for Clifor rows that still
        /// reference this code; the three-argument Alterar can move them first.
        /// </summary>
        public static string Excluir(GrupoImposto grupo)
        {
            string msg = "";

            if (!Existe(grupo.Id))
            {
                throw new Exception("GrupoImpostoDAL - Não existe o grupo de imposto.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand qry = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();

                        qry.CommandText = " delete from ImpostosGrupos where Codigo = @Codigo ";
                        // The code is sent as given here, without ToUpper.
                        qry.Parameters.Add(new SqlParameter("@Codigo", grupo.Id));

                        qry.ExecuteNonQuery();
                        LoggDAL.Incluir("GrupoImposto", grupo.Id, "EXCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("GrupoImpostoDAL - Falha na exclusão de grupo de imposto. \n" + ex.Message);
                    }
                    return msg;
                }
            }
        }

        /// <summary>
        /// Concatenates the code and name messages; "" means both passed.
        /// </summary>
        public static string Consistir(GrupoImposto grupo)
        {
            string msg = "";
            msg += ConsistirCodigo(grupo.Id);
            msg += ConsistirNome(grupo.Nome);
            return msg;
        }

        public static string ConsistirCodigo(string codigo)
        {
            string msg = "";
            // Same rule as the grade code but capped at 16: after trimming, 1 to 16 digits or
            // uppercase letters. "ICMS1" passes, "icms" fails, and null throws at Trim.
            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,16}$)"))
            {
                msg = "Código inválido. " + codigo + System.Environment.NewLine;
            }
            return msg;
        }

        public static string ConsistirNome(string nome)
        {
            string msg = "";
            nome = Util.LimparCaracteres(nome);
            // The cleaned name is used only for the check and the message; grupo.Nome keeps its
            // original value.
            if (!Util.ConsistirAlfa(nome, 40).Equals("")) msg = "Nome inválido. " + nome + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Every group ordered by code; an empty table gives an empty list.
        /// </summary>
        public static IList<GrupoImposto> GetTable()
        {
            IList<GrupoImposto> lista = new List<GrupoImposto>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand qry = conn.CreateCommand();
                qry.Connection = conn;
                try
                {
                    string sql = "";
                    sql += " select  ";
                    sql += " Codigo,  ";
                    sql += " Nome  ";
                    sql += " from ImpostosGrupos ";
                    sql += " order by Codigo ";

                    qry.CommandText = sql;
                    using (SqlDataReader dr = qry.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            GrupoImposto grupo = new GrupoImposto();
                            grupo.Id = dr["Codigo"].ToString();
                            grupo.Nome = dr["Nome"].ToString();
                            lista.Add(grupo);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("GrupoImpostoDAL - Falha na coleta de Grupos de Impostos. \n" + ex.Message);
                }

                return lista;
            }
        }

        /// <summary>
        /// Display text joins the trimmed name and code, so Nome "Geral   " with Codigo "G1" shows
        /// as "Geral [G1]". The value column keeps Codigo untrimmed.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            string sql = "";
            sql += " select ";
            sql += "   (RTRIM(Nome) + ' [' + RTRIM(Codigo) + ']') as Nome, ";
            sql += "   Codigo as Codigo ";
            sql += " from ImpostosGrupos ";
            sql += " order by Codigo ";
            PesquisaDAL.Pesquisar(sql, ds, null);

            return ds;
        }

        public static DataSet GetComboTodos()
        {
            DataSet ds = new DataSet();
            string sql = "";
            sql += " select ";
            sql += "   Nome as Nome, ";
            sql += "   Codigo as Codigo ";
            sql += " from ImpostosGrupos ";
            // UNION, unlike UNION ALL, also removes duplicate name/code pairs from the result.
            sql += " union ";
            sql += " select ";
            sql += "   'Todos' as Nome, ";
            sql += "   '' as Codigo ";
            sql += " order by 2 ";
            PesquisaDAL.Pesquisar(sql, ds, null);

            return ds;

        }

        /// <summary>
        /// Moves every Clifor customer from the old group to the new one and, if excluir is set,
        /// then deletes the old group. The new group must exist; the old one is not checked. Both
        /// statements run in one transaction, so a failed delete leaves no customer moved.
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir)
        {

            // The target group is checked with the raw value, while the update below writes the
            // trimmed, uppercased one.
            if (!Existe(nova))
            {
                throw new Exception("GrupoImpostoDAL - Novo grupo de imposto inválida");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand qry = conn.CreateCommand())
                {
                    // Open and BeginTransaction run before the try, so their failures escape
                    // unwrapped.
                    conn.Open();
                    qry.Connection = conn;
                    // Both statements must share the one transaction, so the command is bound to
                    // it before either runs.
                    SqlTransaction trans = conn.BeginTransaction();
                    qry.Transaction = trans;
                    try
                    {
                        qry.CommandText = "update Clifor set GrupoImpostos = @Nova where GrupoImpostos = @Antiga ";
                        qry.Parameters.Clear();
                        // Only the new code is uppercased; the old code is only trimmed, so it
                        // must match the stored Clifor value's case as given.
                        qry.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        qry.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        // When no customer uses the old group, zero rows change and the method
                        // continues normally.
                        qry.ExecuteNonQuery();

                        if (excluir) {
                            // The parameters are cleared and added again; the statement references
                            // only @Antiga.
                            qry.CommandText = "delete from ImpostosGrupos where Codigo = @Antiga ";
                            qry.Parameters.Clear();
                            qry.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            qry.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            qry.ExecuteNonQuery();
                        }
                        trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Commit is skipped on failure, and leaving the using blocks disposes the
                        // connection, which ends the uncommitted transaction.
                        throw new Exception("GrupoImpostoDAL - Falha na alteração global de grupo de imposto. \n" + ex.Message);
                    }

                    // Success always returns ""; every failure throws.
                    return "";
                }
            }
        }

    }
}
