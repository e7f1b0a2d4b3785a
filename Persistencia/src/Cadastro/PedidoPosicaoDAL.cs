/*
 * Reads, checks and writes the order statuses kept in the PedidosPosicoes table, one row per
 * Codigo with Nome and Bloqueio. Most methods open their own SQL Server connection from
 * RegraNegocio.Conexao; one Ler overload instead runs on a command the caller supplies. Incluir
 * and Alterar first run the Consistir validators and an Existe lookup, then write the row and
 * record it through LoggDAL. Editar brings the table in line with a full list by calling Excluir,
 * Incluir and Alterar, with no transaction around them. Alterar with two codes moves orders and
 * their PedidosApontamentos rows from one status to another inside a single transaction.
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
    /// <summary>
    /// Data access for the PedidosPosicoes table, the order statuses. It follows the same pattern
    /// as PedidoMotivoDAL and adds the Bloqueio flag and a bulk move of orders from one status to
    /// another.
    /// </summary>
    public class PedidoPosicaoDAL
    {
        // ====================================================================================================
        public static string Ler(PedidoPosicao posicao)
        {
            // Opens a private connection and passes a command on it to the overload below. That
            // overload fills posicao and returns "" when the row exists, or a not-found message
            // otherwise.
            string ret = "";
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    ret = Ler(posicao, cmd);
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoPosicaoDAL - Falha na leitura de posição de pedido. \n" + ex.Message);
                }
                return ret;
            }
        }

        // ====================================================================================================
        public static string Ler(PedidoPosicao posicao, SqlCommand command)
        {
            // The caller must give a command whose connection is already open. Only posicao.Id is
            // read on entry. When the row is found, Id, Nome and Bloqueio are overwritten with the
            // stored values.
            string ret = "";
            try
            {
                string sqlSelect = "select top 1 \r\n"
      + "      Codigo, \r\n"
      + "      Nome,\r\n"
      + "      Bloqueio\r\n"
      + " from PedidosPosicoes \r\n"
      + "where Codigo = @Codigo ";
                command.CommandText = sqlSelect;
                // The command may be reused, so old parameters have to go before @Codigo is added
                // again.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", posicao.Id));
                using (SqlDataReader qr = command.ExecuteReader())
                {
                    bool achou = false;
                    // The query uses "top 1", so this loop reads at most one row. A missing row
                    // only leaves achou false.
                    while (qr.Read())
                    {
                        achou = true;
                        posicao.Id = qr["Codigo"].ToString();
                        posicao.Nome = qr["Nome"].ToString();
                        posicao.Bloqueio = qr["Bloqueio"].ToString();
                    }

                    // A missing status is reported as a returned message, not an exception. In
                    // that case posicao keeps the values it came in with.
                    if (!achou)
                    {
                        ret = "Não existe posição de pedido " + posicao.Id;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("PedidoPosicaoDAL - Falha na leitura de posição de pedido. \n" + ex.Message);
            }
            return ret;
        }

        // ====================================================================================================
        public static bool Existe(string codigo)
        {
            // Starts as true, and only a count of zero turns it false. Any failure to query is
            // thrown rather than read as "does not exist".
            bool ret = true;
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    cmd.CommandText = "select count(*) from PedidosPosicoes where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back as an Int32, which is why this cast is direct.
                    Int32 i = (Int32)cmd.ExecuteScalar();
                    if (i == 0)
                    {
                        ret = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoPosicaoDAL - Falha na leitura rápida de posição de pedido. \n" + ex.Message);
                }

                return ret;
            }
        }

        // ====================================================================================================
        public static string Editar(List<PedidoPosicao> novas)
        {
            // Returns "" or throws. Incluir, Excluir and Alterar(PedidoPosicao) each return "" or
            // throw themselves, so ret stays "" whenever the loops finish.
            string ret = "";
            // Snapshot of the table taken before any change. Both loops below compare against this
            // list, not against the table as it changes.
            IList<PedidoPosicao> atuais = GetTable();
            // remover os que estão nas atuais mas não nas novas
            foreach (PedidoPosicao local in atuais)
            {
                bool fAchou = false;
                foreach (PedidoPosicao antigo in novas)
                {
                    // Ids are matched after Trim with case-sensitive Equals. For example, "AB" in
                    // the table and "AB  " in the list count as the same status.
                    if (local.Id.Trim().Equals(antigo.Id.Trim()))
                    {
                        fAchou = true;
                        break;
                    }
                }
                if (!fAchou)
                {
                    // Each delete uses its own connection and commits at once. If a later step
                    // throws, rows already deleted stay deleted. Example: table {A, B} and list
                    // {B, C} deletes A, inserts C and updates B.
                    ret = Excluir(local);
                    if (!ret.Equals(""))
                    {
                        throw new Exception("PedidoPosicaoDAL - Falha na exclusão de Pedido Posicao. \n" + ret);
                    }
                }
            }

            // incluir os que estão nas novas e não estão nas atuais
            foreach (PedidoPosicao novo in novas)
            {
                bool fAchou = false;
                foreach (PedidoPosicao local in atuais)
                {
                    if (local.Id.Trim().Equals(novo.Id.Trim()))
                    {
                        fAchou = true;
                        break;
                    }
                }
                if (!fAchou)
                {
                    // If the list holds the same new Id twice, the first copy is inserted. The
                    // second copy is also absent from the snapshot, so Incluir runs again, finds
                    // it with Existe, and throws.
                    ret = Incluir(novo);
                    if (!ret.Equals(""))
                    {
                        throw new Exception("PedidoPosicaoDAL - Falha na inclusão de Pedido Posicao. \n" + ret);
                    }
                }

                // alterar se não foi incluído
                if (fAchou)
                {
                    // Statuses present in both lists are always rewritten, even if Nome and
                    // Bloqueio are unchanged, and each rewrite adds an "ALTE" log entry.
                    ret = Alterar(novo);
                    if (!ret.Equals(""))
                    {
                        throw new Exception("PedidoPosicaoDAL - Falha na alteração de Pedido Posicao. \n" + ret);
                    }
                }
            }
            return ret;
        }

        // ====================================================================================================
        public static string Incluir(PedidoPosicao posicao)
        {
            // Runs every validator and joins their messages. Any non-empty result stops the insert
            // before the database is touched.
            string ret = Consistir(posicao);
            if (!ret.Equals(""))
            {
                throw new Exception("PedidoPosicaoDAL - Erros detectados. \n" + ret);
            }

            // The duplicate check runs on its own connection, separate from the insert that
            // follows.
            if (PedidoPosicaoDAL.Existe(posicao.Id))
            {
                throw new Exception("PedidoPosicaoDAL - Já existe a posição.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string sqlInsert = "insert into PedidosPosicoes ( \r\n"
    + "    Codigo, \r\n"
    + "    Nome,\r\n"
    + "    Bloqueio\r\n"
    + ") values ( \r\n"
    + "    @Codigo, \r\n"
    + "    @Nome,\r\n"
    + "    @Bloqueio\r\n"
    + ") ";
                        cmd.CommandText = sqlInsert;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Codigo", posicao.Id));
                        cmd.Parameters.Add(new SqlParameter("@Nome", posicao.Nome));
                        cmd.Parameters.Add(new SqlParameter("@Bloqueio", posicao.Bloqueio));
                        cmd.ExecuteNonQuery();
                        // The log call sits after ExecuteNonQuery inside the same try. A failure
                        // here is reported as an insert failure.
                        LoggDAL.Incluir("PedidoPosicao", posicao.Id, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PedidoPosicaoDAL - Falha na inclusão de Pedido Posicao. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        // ====================================================================================================
        public static string Alterar(PedidoPosicao posicao)
        {
            // Only Nome and Bloqueio can change here, because Codigo is the key in the WHERE
            // clause. To move orders to a different code, use the overload with antiga and nova.
            string ret = Consistir(posicao);
            if (!ret.Equals(""))
            {
                throw new Exception("PedidoPosicaoDAL - Erros detectados. \n" + ret);
            }

            if (!PedidoPosicaoDAL.Existe(posicao.Id))
            {
                throw new Exception("PedidoPosicaoDAL - Não existe a posicao.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        string sqlUpdate = "update PedidosPosicoes set \r\n"
      + "      Nome = @Nome,\r\n"
      + "      Bloqueio = @Bloqueio\r\n"
      + "where Codigo = @Codigo ";
                        cmd.CommandText = sqlUpdate;
                        cmd.Connection = cn;
                        cmd.Parameters.Add(new SqlParameter("@Codigo", posicao.Id));
                        cmd.Parameters.Add(new SqlParameter("@Nome", posicao.Nome));
                        cmd.Parameters.Add(new SqlParameter("@Bloqueio", posicao.Bloqueio));
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("PedidoPosicao", posicao.Id, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PedidoPosicaoDAL - Falha na alteração de Pedido Posicao. \n" + ex.Message);
                    }
                    // ret is "" at this point, because a non-empty Consistir result has already
                    // thrown.
                    return ret;
                }
            }
        }

        // ====================================================================================================
        public static string Alterar(string antiga, string nova, bool excluir)
        {
            // Only the target status is checked to exist. If no order has antiga, both updates
            // touch zero rows and the transaction still commits.
            if (!PedidoPosicaoDAL.Existe(nova))
            {
                throw new Exception("PedidoPosicaoDAL - Não existe a posicao.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    cmd.Connection = cn;
                    // Both updates and the optional delete share this transaction, so orders and
                    // PedidosApontamentos move together or not at all. If anything throws, Commit
                    // is skipped, and disposing the connection rolls back the open transaction.
                    SqlTransaction trans = cn.BeginTransaction();
                    cmd.Transaction = trans;
                    try
                    {
                        cmd.CommandText = "update Pedidos set Posicao = @Nova where Posicao = @Antiga ";
                        cmd.Parameters.Clear();
                        // nova is stored uppercased and trimmed, while antiga is only trimmed, so
                        // it matches by the column's collation.
                        cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "update PedidosApontamentos set Posicao = @Nova where Posicao = @Antiga ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cmd.ExecuteNonQuery();

                        // The delete runs after both updates, so no order is left pointing at a
                        // removed status.
                        if (excluir)
                        {
                            cmd.CommandText = "delete from PedidosPosicoes where Codigo = @Antiga ";
                            cmd.Parameters.Clear();
                            // The SQL here uses only @Antiga, and the @Nova parameter has no
                            // effect on it.
                            cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            cmd.ExecuteNonQuery();
                        }
                        // Reached only when every statement succeeded. Unlike the single-row
                        // methods, this method makes no LoggDAL entry.
                        trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PedidoPosicaoDAL - Falha na alteração global de posição. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        // ====================================================================================================
        public static string Excluir(PedidoPosicao posicao)
        {
            string ret = "";
            // Checks existence first, so deleting an absent status throws instead of silently
            // affecting zero rows.
            if (!PedidoPosicaoDAL.Existe(posicao.Id))
            {
                throw new Exception("PedidoPosicaoDAL - Não existe a posicao.");
            }

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cn.Open();
                    try
                    {
                        cmd.CommandText = " delete from PedidosPosicoes where Codigo = @Codigo ";
                        cmd.Parameters.Add(new SqlParameter("@Codigo", posicao.Id));
                        cmd.ExecuteNonQuery();
                        LoggDAL.Incluir("PedidoPosicao", posicao.Id, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        // The message includes the trimmed code, so in Editar's bulk deletes it
                        // shows which status failed.
                        throw new Exception("PedidoPosicaoDAL - Falha na exclusão de Pedido Posicao com código " + posicao.Id.Trim() + "\n" + ex.Message);
                    }
                    // Always "" here; failures leave through the exceptions above.
                    return ret;
                }
            }
        }

        //=================================================================
        public static string Consistir(PedidoPosicao posicao)
        {
            // Joins all three checks, so several problems can be reported at once. Each message
            // ends with a newline, and "" means valid. Example: code "abcde" with a valid name and
            // flag gives only "Código inválido. abcde" plus a newline.
            string s = "";
            s += ConsistirCodigo(posicao.Id);
            s += ConsistirNome(posicao.Nome);
            s += ConsistirBloqueio(posicao.Bloqueio);
            return s;
        }

        //=================================================================
        public static string ConsistirCodigo(string codigo)
        {
            string mens = "";

            // The code is accepted only when it is 1 to 4 uppercase letters or digits after Trim.
            // A null code throws.
            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,4}$)"))
            {
                // The message quotes the code as given, before Trim.
                mens = "Código inválido. " + codigo + Environment.NewLine;
            }
            return mens;
        }

        //=================================================================
        public static string ConsistirNome(string x)
        {
            string mens = "";
            // Any non-empty result from Util.ConsistirAlfa with the limit 40 becomes this one
            // fixed message. The detail Util returned is dropped.
            if (!Util.ConsistirAlfa(x, 40).Equals("")) mens = "Nome invalido. " + x + Environment.NewLine;
            return mens;
        }

        //=================================================================
        public static string ConsistirBloqueio(string x)
        {
            string mens = "";
            // The flag must pass Util.ConsistirFaixa against PedidoPosicao.Bloqueios.
            // GetBloqueadas below lists the rows whose stored flag is 'S'.
            if (Util.ConsistirFaixa(x, PedidoPosicao.Bloqueios) != "") mens = "Indicador de bloqueio invalido. " + x + Environment.NewLine;
            return mens;
        }

        // ====================================================================================================
        public static IList<PedidoPosicao> GetTable()
        {
            // Returns every status ordered by Codigo. An empty table gives an empty list, not
            // null.
            IList<PedidoPosicao> lista = new List<PedidoPosicao>();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                cmd.Connection = cn;
                try
                {
                    // Same three columns as Ler, so each object is filled the same way Ler fills
                    // one.
                    string sqlSelect = "select  \r\n"
     + "     Codigo,  \r\n"
     + "     Nome, \r\n"
     + "     Bloqueio\r\n"
     + "from PedidosPosicoes\r\n"
     + "order by Codigo ";

                    cmd.CommandText = sqlSelect;
                    using (SqlDataReader qr = cmd.ExecuteReader())
                    {
                        while (qr.Read())
                        {
                            PedidoPosicao municipio = new PedidoPosicao();
                            municipio.Id = qr["Codigo"].ToString();
                            municipio.Nome = qr["Nome"].ToString();
                            municipio.Bloqueio = qr["Bloqueio"].ToString();
                            lista.Add(municipio);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PedidoPosicaoDAL - Falha na coleta de posições de pedido. \n" + ex.Message);
                }
                return lista;
            }
        }

        //=================================================================
        public static DataSet GetCombo()
        {
            // The columns come back as Nome then Codigo under the same alias names. The DataSet is
            // created here and filled by PesquisaDAL.Pesquisar.
            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar("select \r\n"
 + "     Nome as Nome, \r\n"
 + "     Codigo as Codigo \r\n"
 + "from PedidosPosicoes \r\n"
 + "order by Codigo "
 , ds
 , null);
            return ds;
        }

        //=================================================================
        public static DataSet GetBloqueadas()
        {
            // Same shape and order as GetCombo, limited to rows whose Bloqueio is exactly 'S'.
            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar("select \r\n"
 + "      Nome as Nome, \r\n"
 + "      Codigo as Codigo \r\n"
 + " from PedidosPosicoes \r\n"
 + "where Bloqueio = 'S'\r\n"
 + "order by Codigo "
 , ds
 , null);
            return ds;
        }

    }
}
