/*
 * Reads and maintains the FormasEntregas table, whose rows pair an Id and Nome with a CifFob
 * freight code. Reads either open their own connection or reuse a caller's SqlCommand, and the
 * display queries turn the code into a label with a SQL case expression. Incluir and the
 * single-record Alterar run Consistir and then Existe, each Existe call on its own connection,
 * before writing. Incluir, that Alterar and Excluir then record INCL, ALTE or EXCL through
 * LoggDAL. Validation and existence failures in the write methods, and database errors, are thrown
 * with a message starting with FormaEntregaDAL.
 */
using System;
using Microsoft.Data.SqlClient;

namespace Persistencia.Configuracao
{

    public class FormaEntregaDAL
    {
        /// <summary>
        /// Fills forma in place from the row whose Id equals forma.Id, including the CifFobNome
        /// label. An empty return means the row was found. If no row matches, the object is left
        /// unchanged and a message naming the Id is returned instead of an exception.
        /// </summary>
        public static string Ler(Modelo.Configuracao.FormaEntrega forma)
        {
            string retorno = "";
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    // Known codes map to fixed labels, so '1' becomes 'Por conta do destinatário -
                    // FOB - 1'. Any other value, such as '7', falls through the else branch and is
                    // used as its own label.
                    string sql = @"select top 1 
      Id, 
      Nome,
      CifFob,
      case
          when CifFob = '0' then 'Por conta do remetente - CIF - 0'
          when CifFob = '1' then 'Por conta do destinatário - FOB - 1'
          when CifFob = '2' then 'Por conta de terceiros - 2'
          when CifFob = '3' then 'Transp próprio de remetente - 3'
          when CifFob = '4' then 'Transp próprio do destinatário - 4'
          when CifFob = '9' then 'Sem ocorrência de transporte - 9'
          else CifFob
      end as CifFobNome
 from FormasEntregas 
where Id = @Id ";
                    command.CommandText = sql;
                    command.Parameters.Add(new SqlParameter("@Id", forma.Id));
                    bool lido = false;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Because of top 1, the loop makes at most one pass; lido records whether
                        // that pass happened, so the not-found case can be told apart afterwards.
                        while (reader.Read())
                        {
                            lido = true;
                            forma.Id = reader["Id"].ToString();
                            forma.Nome = reader["Nome"].ToString();
                            forma.CifFob = reader["CifFob"].ToString();
                            forma.CifFobNome = reader["CifFobNome"].ToString();
                        }
                    }
                    if (!lido)
                    {
                        retorno = "Não existe forma. " + forma.Id;
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("FormaEntregaDAL - Falha na leitura de Forma de Entrega. \n" + ex.Message);
                }
                return retorno;
            }
        }

        public static string Ler(Modelo.Configuracao.FormaEntrega forma, SqlCommand command)
        {
            string retorno = "";
            try
            {
                string sql = @"select top 1 
      Id, 
      Nome,
      CifFob
 from FormasEntregas
where Id= @Id ";
                command.CommandText = sql;
                command.Parameters.Add(new SqlParameter("@Id", forma.Id));
                bool lido = false;

                // The reader is disposed before the method returns, which frees the caller's
                // connection for its next command.
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        lido = true;
                        forma.Id = reader["Id"].ToString();
                        forma.Nome = reader["Nome"].ToString();
                        forma.CifFob = reader["CifFob"].ToString();
                    }
                }
                if (!lido)
                {
                    retorno = "Não existe forma. " + forma.Id;
                }

            }
            catch (Exception ex)
            {
                throw new Exception("FormaEntregaDAL - Falha na leitura de Forma de Entrega com transação. \n" + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Counts rows with the trimmed Id; count(*) comes back from ExecuteScalar as an int, so
        /// the cast holds. The result starts at true and turns false only on a zero count. A null
        /// id throws at Trim inside the try and is wrapped like a database error.
        /// </summary>
        public static bool Existe(string id)
        {
            bool retorno = true;
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    command.CommandText = "select count(*) from FormasEntregas where Id = @Id ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", id.Trim()));
                    int qtde = (int)command.ExecuteScalar();
                    if (qtde == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception er)
                {
                    throw new Exception("FormaEntregaDAL - Falha na ver se existe de forma. \n" + er.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Rejects the record when Consistir reports anything or when the Id already exists.
        /// Otherwise it inserts Id, Nome and CifFob and logs INCL.
        /// </summary>
        public static String Incluir(Modelo.Configuracao.FormaEntrega forma)
        {
            string retorno = Consistir(forma);
            if (retorno != "")
            {
                throw new Exception("FormaEntregaDAL - Erros detectados. \n" + retorno);
            }
            if (Existe(forma.Id))
            {
                throw new Exception("FormaEntregaDAL - Já existe a forma.");
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        string sql = @"insert into FormasEntregas (
  Id, 
  Nome,
  CifFob
) values ( 
  @Id, 
  @Nome,
  @CifFob
)";
                        command.CommandText = sql;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Id", forma.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", forma.Nome));
                        command.Parameters.Add(new SqlParameter("@CifFob", forma.CifFob));
                        command.ExecuteNonQuery();
                        // A failure in LoggDAL.Incluir is wrapped with the inclusion message,
                        // while the insert, run without a transaction, stays in place.
                        Cadastro.LoggDAL.Incluir("FormaEntrega", forma.Id, "INCL", "");
                    }
                    catch (Exception er)
                    {
                        throw new Exception("FormaEntregaDAL - Falha na inclusão de forma. \n" + er.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Validates like Incluir but requires the Id to already exist. It then rewrites Nome and
        /// CifFob for that Id and logs ALTE; the Id serves only as the key and is never changed
        /// here.
        /// </summary>
        public static String Alterar(Modelo.Configuracao.FormaEntrega forma)
        {
            string retorno = Consistir(forma);
            if (!retorno.Equals(""))
            {
                throw new Exception("FormaEntregaDAL - Erros detectados. \n" + retorno);
            }
            if (!Existe(forma.Id))
            {
                throw new Exception("FormaEntregaDAL - Não existe a forma.");
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        string sql = @"update FormasEntregas set 
      Nome = @Nome,
      CifFob = @CifFob
where Id = @Id";
                        command.CommandText = sql;
                        command.Connection = connection;
                        command.Parameters.Add(new SqlParameter("@Id", forma.Id));
                        command.Parameters.Add(new SqlParameter("@Nome", forma.Nome));
                        command.Parameters.Add(new SqlParameter("@CifFob", forma.CifFob));
                        command.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("FormaEntrega", forma.Id, "ALTE", "");
                    }
                    catch (Exception er)
                    {
                        throw new Exception("FormaEntregaDAL - Falha na alteração de forma. \n" + er.Message);
                    }
                    // retorno still holds the empty result of Consistir at this point, since any
                    // message would have thrown above.
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Moves every PedidosItens row from the old Id to the new one and, if requested, deletes
        /// the old form; the new Id is stored upper-cased and trimmed while the old one is only
        /// trimmed. The two statements run in one transaction, so the update is rolled back if the
        /// delete fails.
        /// </summary>
        public static String Alterar(string antiga, string nova, bool excluir)
        {
            // Only the target Id is checked. The old Id is not looked up, so an unknown antiga
            // simply updates no rows.
            if (!Existe(nova))
            {
                throw new Exception("FormaEntregaDAL - Não existe a posicao.");
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    command.Connection = connection;
                    SqlTransaction trans = connection.BeginTransaction();
                    command.Transaction = trans;
                    try
                    {
                        command.CommandText = "update PedidosItens set FormaEntrega = @Nova where FormaEntrega = @Antiga ";
                        command.Parameters.Clear();
                        // For example, nova ' ab ' is sent as 'AB' while antiga ' ab ' is sent as
                        // 'ab', so only items whose FormaEntrega equals the trimmed old text are
                        // moved.
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();
                        // The old row is deleted only after its items have been moved, so no
                        // PedidosItens row matching @Antiga still points at it when the delete
                        // runs.
                        if (excluir)
                        {
                            command.CommandText = "delete from FormasEntregas where Id = @Antiga ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            command.ExecuteNonQuery();
                        }
                        trans.Commit();
                    }
                    catch (Exception er)
                    {
                        throw new Exception("FormaEntregaDAL - Falha na alteração global de forma. \n" + er.Message);
                    }
                    return "";
                }
            }
        }


        /// <summary>
        /// Requires the Id to exist, then deletes that single row and logs EXCL. On success the
        /// returned retorno is always empty; failures throw with the trimmed Id in the message.
        /// </summary>
        public static String Excluir(Modelo.Configuracao.FormaEntrega forma)
        {
            string retorno = "";
            if (!Existe(forma.Id))
            {
                throw new Exception("FormaEntregaDAL - Não existe a forma.");
            }
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        command.CommandText = " delete from FormasEntregas where Id = @Id ";
                        command.Parameters.Add(new SqlParameter("@Id", forma.Id));
                        command.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("FormaEntrega", forma.Id, "EXCL", "");
                    }
                    catch (Exception er)
                    {
                        throw new Exception("FormaEntregaDAL - Falha na exclusão de forma." + forma.Id.Trim() + "\n" + er.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Joins the messages from ConsistirId and ConsistirNome, each ending in a newline. An
        /// empty result means both checks passed, and two failures come back as two lines. CifFob
        /// is not checked here.
        /// </summary>
        public static string Consistir(Modelo.Configuracao.FormaEntrega local)
        {
            string retorno = "";
            retorno += ConsistirId(local.Id);
            retorno += ConsistirNome(local.Nome);
            return retorno;
        }

        /// <summary>
        /// The Id is invalid whenever ConsistirAlfa, given 16 as its second argument, returns
        /// anything. The message quotes the Id and ends with a newline so it can be joined with
        /// others.
        /// </summary>
        public static string ConsistirId(string id)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirAlfa(id, 16) != "")
            {
                retorno = "Id inválido. " + id + Environment.NewLine;
            }
            return retorno;
        }

        /// <summary>
        /// Same rule as ConsistirId, with 40 as the second argument to ConsistirAlfa.
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirAlfa(x, 40) != "") retorno = "Nome invalido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Checks the code with ConsistirFaixa against Modelo.Cadastro.MV.CifFobs and returns a
        /// newline-terminated message on any non-empty answer.
        /// </summary>
        public static string ConsistirCifFob(string x)
        {
            string retorno = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.MV.CifFobs) != "") retorno = "Cif / Fob invalido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Returns every row ordered by Id, each with CifFobNome built by the same case expression
        /// as the first Ler. An empty table gives an empty list rather than null.
        /// </summary>
        public static System.Collections.Generic.IList<Modelo.Configuracao.FormaEntrega> GetTable()
        {
            System.Collections.Generic.IList<Modelo.Configuracao.FormaEntrega> tabela = new System.Collections.Generic.List<Modelo.Configuracao.FormaEntrega>();
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    string sql = "";
                    sql += " select  ";
                    sql += " Id,  ";
                    sql += " Nome,  ";
                    sql += " CifFob, ";
                    sql += " case ";
                    sql += "      when CifFob = '0' then 'Por conta do remetente - CIF - 0' ";
                    sql += "      when CifFob = '1' then 'Por conta do destinatário - FOB - 1' ";
                    sql += "      when CifFob = '2' then 'Por conta de terceiros - 2' ";
                    sql += "      when CifFob = '3' then 'Transp próprio de remetente - 3' ";
                    sql += "      when CifFob = '4' then 'Transp próprio do destinatário - 4' ";
                    sql += "      when CifFob = '9' then 'Sem ocorrência de transporte - 9' ";
                    sql += "      else CifFob ";
                    sql += "  end as CifFobNome ";
                    sql += " from FormasEntregas ";
                    sql += " order by Id ";
                    command.CommandText = sql;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Modelo.Configuracao.FormaEntrega forma = new Modelo.Configuracao.FormaEntrega();
                            forma.Id = reader["Id"].ToString();
                            forma.Nome = reader["Nome"].ToString();
                            forma.CifFob = reader["CifFob"].ToString();
                            forma.CifFobNome = reader["CifFobNome"].ToString();
                            tabela.Add(forma);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("FormaEntregaDAL - Falha na coleta de formas. \n" + ex.Message);
                }
                return tabela;
            }
        }

        /// <summary>
        /// Exposes Nome under the column name Nome and Id under the column name Codigo, ordered by
        /// Id, in the DataSet that PesquisaDAL.Pesquisar fills.
        /// </summary>
        public static System.Data.DataSet GetCombo()
        {
            System.Data.DataSet dataSet = new System.Data.DataSet();
            string sql = " select    Nome as Nome,    Id as Codigo  from FormasEntregas  order by Id ";
            Cadastro.PesquisaDAL.Pesquisar(sql, dataSet);
            return dataSet;
        }



    }
}
