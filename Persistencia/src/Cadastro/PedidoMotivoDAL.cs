/*
 * Provides static data-access routines for the PedidosMotivos table, whose rows hold a Codigo key
 * and a Nome. Each method opens its own SqlConnection from RegraNegocio.Conexao and wraps database
 * errors in a new Exception prefixed with "PedidoMotivoDAL". Incluir and Alterar first validate
 * through Consistir, and they and Excluir check the key with Existir on a separate connection
 * before writing. Each successful write is recorded through LoggDAL. Editar makes the table match
 * a given list by calling Excluir, Incluir and Alterar, using GetTable as the current state.
 */
using Modelo;
using System;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using System.Data;
using Persistencia;
using Modelo._Util;
using System.Collections.Generic;
using Modelo.Cadastro;
using System.Text.RegularExpressions;

namespace Persistencia.Cadastro
{
    public class PedidoMotivoDAL
    {
        // ====================================================================================================
        public static string Ler(PedidoMotivo motivo)
        {
            // Stays empty when a row is found; otherwise it carries a not-found message instead of
            // an exception being thrown.
            string ret = "";
            SqlDataReader qr = null;
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection is opened outside the try, so a failure to connect reaches the
                // caller unwrapped rather than with the PedidoMotivoDAL prefix.
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string sqlSelect = "";
                    sqlSelect += " select top 1 ";
                    sqlSelect += " Codigo, ";
                    sqlSelect += " Nome ";
                    sqlSelect += " from PedidosMotivos ";
                    sqlSelect += " where Codigo = @Codigo ";

                    cmd.CommandText = sqlSelect;
                    cmd.Parameters.Add(new SqlParameter("@Codigo", motivo.Codigo));
                    qr = cmd.ExecuteReader();
                    bool achou = false;
                    // Because the query uses top 1, this loop runs at most once and only serves to
                    // detect whether the key exists.
                    while (qr.Read())
                    {
                        achou = true;
                        // Overwrites the caller's object in place, so the passed motivo is the
                        // real output and the returned string only signals success or failure.
                        motivo.Codigo = qr["Codigo"].ToString();
                        motivo.Nome = qr["Nome"].ToString();
                    }

                    if (!achou)
                    {
                        ret = "Não existe motivo de pedido " + motivo.Codigo;
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoMotivoDAL - Falha na leitura de PedidoMotivo. \n" + ex.Message);
                }
                finally
                {
                    // The reader is closed here even when the read throws, before the using block
                    // disposes the connection.
                    if (qr != null)
                        qr.Close();
                }
                return ret;
            }
        }

        // ====================================================================================================
        public static bool Existir(string codigo)
        {
            // Starts as true and turns false only when the count is exactly zero.
            bool ret = true;
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    cmd.CommandText = "select count(*) from PedidosMotivos where Codigo = @Codigo "; ;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back as an int boxed in an object, so the direct cast to
                    // Int32 matches it.
                    Int32 i = (Int32)cmd.ExecuteScalar();
                    if (i == 0)
                    {
                        ret = false;
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoMotivoDAL - Falha na leitura rápida de PedidoMotivo. \n" + ex.Message);
                }

                return ret;
            }
        }

        // ====================================================================================================
        public static string Editar(List<PedidoMotivo> novas)
        {
            string ret = "";
            // Takes a snapshot of the table before any change, so the matching loops below compare
            // against the state at entry and not against rows changed during this call.
            IList<PedidoMotivo> atuais = GetTable();
            // remover os que estão nas atuais mas não nas novas
            foreach (PedidoMotivo local in atuais)
            {
                bool fAchou = false;
                foreach (PedidoMotivo antigo in novas)
                {
                    // Codes are compared after Trim on both sides, so "A1 " and "A1" count as the
                    // same motivo; a null Codigo on either side makes Trim throw.
                    if (local.Codigo.Trim().Equals(antigo.Codigo.Trim()))
                    {
                        fAchou = true;
                        break;
                    }
                }
                if (!fAchou)
                {
                    // Excluir throws when the row no longer exists or the delete fails, so the
                    // check of ret below only matters if it ever returns a non-empty string.
                    ret = Excluir(local);
                    if (!ret.Equals(""))
                    {
                        throw new Exception("PedidoMotivoDAL - Falha na exclusão de Pedido Motivo. \n" + ret);
                    }
                }
            }

            // incluir os que estão nas novas e não estão nas atuais
            foreach (PedidoMotivo novo in novas)
            {
                bool fAchou = false;
                foreach (PedidoMotivo local in atuais)
                {
                    if (local.Codigo.Trim().Equals(novo.Codigo.Trim()))
                    {
                        fAchou = true;
                        break;
                    }
                }
                if (!fAchou)
                {
                    // If the list holds the same new code twice, the first pass inserts it and the
                    // second Incluir throws because Existir now finds it.
                    ret = Incluir(novo);
                    if (!ret.Equals(""))
                    {
                        throw new Exception("PedidoMotivoDAL - Falha na inclusão de Pedido Motivo. \n" + ret);
                    }
                }

                // alterar se não foi incluído
                if (fAchou)
                {
                    // Rows present on both sides are always rewritten, even when Nome has not
                    // changed.
                    ret = Alterar(novo);
                    if (!ret.Equals(""))
                    {
                        throw new Exception("PedidoMotivoDAL - Falha na alteração de Pedido Motivo. \n" + ret);
                    }
                }
            }
            // Returns the result of the last call, which is empty after a full successful run or
            // when the list is empty and no update ran.
            return ret;
        }

        // ====================================================================================================
        public static string Incluir(PedidoMotivo motivo)
        {
            // Validation runs before any database access, so an invalid code or name never reaches
            // the database.
            string ret = Consistir(motivo);
            if (!ret.Equals(""))
            {
                throw new Exception("PedidoMotivoDAL - Erros detectados. \n" + ret);
            }

            // The existence check uses its own connection, separate from the insert below.
            if (PedidoMotivoDAL.Existir(motivo.Codigo))
            {
                throw new Exception("PedidoMotivoDAL - Já existe o motivo.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string sqlInsert = "";
                        sqlInsert += " insert into PedidosMotivos ( ";
                        sqlInsert += " Codigo, ";
                        sqlInsert += " Nome ";
                        sqlInsert += " ) Values ( ";
                        sqlInsert += " @Codigo, ";
                        sqlInsert += " @Nome ";
                        sqlInsert += " )";

                        cmd.CommandText = sqlInsert;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Codigo", motivo.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@Nome", motivo.Nome));
                        cmd.ExecuteNonQuery();
                        // The log entry is written inside the try, so a logging failure is
                        // reported as a failure of the insert even though the row is already
                        // stored.
                        LoggDAL.Incluir("PedidoMotivo", motivo.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PedidoMotivoDAL - Falha na inclusão de PedidoMotivo. \n" + ex.Message);
                    }
                    // A successful insert always returns an empty string; every error path throws.
                    return "";
                }
            }
        }

        // ====================================================================================================
        public static string Alterar(PedidoMotivo motivo)
        {
            string ret = Consistir(motivo);
            if (!ret.Equals(""))
            {
                throw new Exception("PedidoMotivoDAL - Erros detectados. \n" + ret);
            }

            // Only Nome is updated; Codigo is the key and cannot be changed through this method.
            if (!PedidoMotivoDAL.Existir(motivo.Codigo))
            {
                throw new Exception("PedidoMotivoDAL - Não existe o motivo.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string sqlUpdate = "";
                        sqlUpdate += " update PedidosMotivos set ";
                        sqlUpdate += " Nome = @Nome ";
                        sqlUpdate += " where Codigo = @Codigo ";

                        cmd.CommandText = sqlUpdate;
                        cmd.Connection = cn;
                        cmd.Parameters.Add(new SqlParameter("@Codigo", motivo.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@Nome", motivo.Nome));
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("PedidoMotivo", motivo.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PedidoMotivoDAL - Falha na alteração de PedidoMotivo. \n" + ex.Message);
                    }
                    // ret is still the empty result of Consistir at this point, since a non-empty
                    // one would have thrown above.
                    return ret;
                }
            }
        }

        // ====================================================================================================
        public static string Excluir(PedidoMotivo motivo)
        {
            string ret = "";
            // A missing row is reported as an exception here, unlike Ler, which returns a message.
            if (!PedidoMotivoDAL.Existir(motivo.Codigo))
            {
                throw new Exception("PedidoMotivoDAL - Não existe o motivo.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        cmd.CommandText = " delete from PedidosMotivos where Codigo = @Codigo ";
                        cmd.Parameters.Add(new SqlParameter("@Codigo", motivo.Codigo));
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("PedidoMotivo", motivo.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PedidoMotivoDAL - Falha na exclusão de PedidoMotivo com código " + motivo.Codigo.Trim() + "\n" + ex.Message);
                    }
                    return ret;
                }
            }
        }

        //=================================================================
        public static string Consistir(Modelo.Cadastro.PedidoMotivo local)
        {
            // Concatenates the messages of all checks, each ending in a newline, so an empty
            // result means the object passed every check.
            string s = "";
            s += ConsistirCodigo(local.Codigo);
            s += ConsistirNome(local.Nome);
            return s;
        }

        //=================================================================
        public static string ConsistirCodigo(string codigo)
        {
            string mens = "";

            // After Trim, the code must be 1 to 4 characters, each a digit or an uppercase letter
            // A–Z. For example "A1" passes, while "a1" and "ABCDE" fail.
            if (!System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,4}$)"))
            {
                // The message echoes the untrimmed input so surrounding spaces stay visible.
                mens = "Código inválido. " + codigo + Environment.NewLine;
            }
            return mens;
        }

        //=================================================================
        public static string ConsistirNome(string x)
        {
            string mens = "";
            // Any non-empty answer from Util.ConsistirAlfa, called with 40, marks the name
            // invalid; its own text is replaced by a fixed message.
            if (!Util.ConsistirAlfa(x, 40).Equals("")) mens = "Nome invalido. " + x + Environment.NewLine;
            return mens;
        }

        // ====================================================================================================
        public static IList<PedidoMotivo> GetTable()
        {
            // Returns an empty list, never null, when the table has no rows.
            IList<PedidoMotivo> lista = new List<PedidoMotivo>();
            SqlDataReader qr = null;
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    string sqlSelect = "";
                    sqlSelect += " select  ";
                    sqlSelect += " Codigo,  ";
                    sqlSelect += " Nome  ";
                    sqlSelect += " from PedidosMotivos ";
                    // Sorting by Codigo gives callers such as Editar and screens a stable order.
                    sqlSelect += " order by Codigo ";

                    cmd.CommandText = sqlSelect;
                    qr = cmd.ExecuteReader();
                    while (qr.Read())
                    {
                        PedidoMotivo municipio = new PedidoMotivo();
                        municipio.Codigo = qr["Codigo"].ToString();
                        municipio.Nome = qr["Nome"].ToString();
                        lista.Add(municipio);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoMotivoDAL - Falha na coleta de PedidoMotivos. \n" + ex.Message);
                }
                finally
                {
                    if (qr != null)
                        qr.Close();
                }
                return lista;
            }
        }

        //=================================================================
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            // The query puts Nome before Codigo and passes null as the third argument;
            // PesquisaDAL.Pesquisar fills ds with the result.
            PesquisaDAL.Pesquisar(""
 + " select "
 + "   Nome as Nome, "
 + "   Codigo as Codigo "
 + " from PedidosMotivos "
 + " order by Codigo "
 , ds
 , null);
            return ds;
        }
    }
}
