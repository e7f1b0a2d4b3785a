/*
 * Reads, validates, inserts, updates and deletes CRM negotiations in SQL Server, together with
 * their follow-up rows in CRMFollowUps, and builds the rows shown in the negotiation panel.
 * Incluir and Alterar first run Consistir and then Existe, and Excluir runs Existe only; Existe
 * calls Ler, so each of these writes reads the same negotiation again before changing it. Each
 * write opens its own connection and transaction and either writes the negotiation plus one
 * follow-up or deletes both. After commit it records an audit entry through LoggDAL. The
 * validation helpers return an empty string for valid input and a newline-terminated message
 * otherwise, and callers concatenate those messages.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

using Modelo.Cadastro;
using Modelo.Chat;

namespace Persistencia.Chat
{
    /// <summary>
    /// Every member is static and the class has no fields, so no state is kept between calls; each
    /// call builds its own connection from Modelo.Configuracao.RegraNegocio.Conexao.
    /// </summary>
    public class CRMNegociacaoDAL
    {
        /// <summary>
        /// Fills the given negotiation in place from its Id. It returns an empty string when the
        /// row is found and a not-found message when it is not, and callers tell the cases apart by
        /// comparing with the empty string, as Existe does. Prospect and Consultor must already be
        /// non-null, because their Id and Codigo are assigned directly before their other fields
        /// are loaded.
        /// </summary>
        public static string Ler(CRMNegociacao negociacao)
        {
            string x = "";
            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand command = sqlConnection.CreateCommand();
                command.Connection = sqlConnection;
                try
                {
                    string sql = " select top 1    \r\n" +
                                 "      CRMNegociacoes.Id,    \r\n" +
                                 "      CRMNegociacoes.Prospect,\r\n" +
                                 "      CRMNegociacoes.Data,\r\n" +
                                 "      CRMNegociacoes.Consultor,    \r\n" +
                                 "      CRMNegociacoes.Situacao,    \r\n" +
                                 "      CRMNegociacoes.Status,\r\n" +
                                 "      CRMNegociacoes.Detalhamento\r\n" +
                                 " from CRMNegociacoes    \r\n" +
                                 "where CRMNegociacoes.Id = @Id ";

                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", negociacao.Id));
                    // existe decides both the returned message and whether follow-ups are read;
                    // with top 1 and an Id filter the loop body runs at most once.
                    Boolean existe = false;
                    using (SqlDataReader registro = command.ExecuteReader())
                    {
                        while (registro.Read())
                        {
                            existe = true;
                            // Each column goes through ToString and is then parsed, so a null Data
                            // turns into an empty string that DateTime.Parse rejects, and that
                            // error reaches the catch below.
                            negociacao.Id = int.Parse(registro["Id"].ToString());
                            negociacao.Prospect.Id = int.Parse(registro["Prospect"].ToString());
                            negociacao.Data = DateTime.Parse(registro["Data"].ToString());

                            negociacao.Situacao = registro["Situacao"].ToString().Trim();
                            negociacao.Status = registro["Status"].ToString().Trim();
                            negociacao.Consultor.Codigo = registro["Consultor"].ToString().Trim();
                            negociacao.Detalhamento = registro["Detalhamento"].ToString().Trim();

                            // The consultant and prospect are completed through their own DAL
                            // calls, using the keys just copied from the row.
                            Cadastro.UsuarioDAL.Ler(negociacao.Consultor);
                            CRMProspectDAL.Ler(negociacao.Prospect);
                        }
                    }

                    if (!existe)
                    {
                        x = "Não existe a negociação. ";
                    }

                    if (existe)
                    {
                        // Follow-ups are read only for an existing negotiation, highest Id first,
                        // and appended to whatever Dinamica already holds.
                        sql = "select \r\n" +
                              "    CRMFollowUps.Id, \r\n" +
                              "    CRMFollowUps.Data, \r\n" +
                              "    CRMFollowUps.Consultor,\r\n" +
                              "    CRMFollowUps.Detalhamento \r\n" +
                              " from CRMFollowUps \r\n" +
                              "where CRMFollowUps.Negociacao = @Id\r\n" +
                              "order by CRMFollowUps.Id desc ";
                        command.CommandText = sql;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Id", negociacao.Id));
                        using (SqlDataReader registro = command.ExecuteReader())
                        {
                            while (registro.Read())
                            {
                                CRMFollowUp dinamica = new CRMFollowUp();
                                dinamica.Id = int.Parse(registro["Id"].ToString());
                                dinamica.Data = DateTime.Parse(registro["Data"].ToString());
                                dinamica.Consultor.Codigo = registro["Consultor"].ToString();
                                dinamica.Detalhamento = registro["Detalhamento"].ToString();
                                negociacao.Dinamica.Add(dinamica);
                            }
                        }

                        // The follow-up consultants are filled in a second pass, after the
                        // follow-up reader has been closed.
                        for (int i = 0; i < negociacao.Dinamica.Count; i++)
                        {
                            Cadastro.UsuarioDAL.Ler(negociacao.Dinamica[i].Consultor);

                        }

                    }
                }
                catch (Exception exce)
                {
                    // Any failure, including a parse error, surfaces as a plain Exception whose
                    // message is this prefix followed by the inner message.
                    throw new Exception("CRMNegociacaoDAL - Falha na leitura de negociação. \n" + exce.Message);
                }
            }
            return x;
        }


        /// <summary>
        /// Builds a throwaway negotiation with only the Id set and runs the full Ler on it, so a
        /// check also loads the prospect, the consultant and all follow-ups. Example: Existe(42) is
        /// true only when Ler finds a CRMNegociacoes row with Id 42. An exception inside Ler
        /// propagates instead of turning into false.
        /// </summary>
        public static Boolean Existe(int x)
        {
            string mensagem = "";
            CRMNegociacao negociacao = new CRMNegociacao();
            negociacao.Id = x;
            mensagem = Ler(negociacao);
            if (mensagem.Equals(""))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Validates the data and refuses an Id that already exists. It then inserts the
        /// negotiation and a first follow-up with the same Data, Consultor and Detalhamento in one
        /// transaction and overwrites negociacao.Id with the generated key. Validation errors and
        /// duplicates throw; on success it returns an empty string.
        /// </summary>
        public static string Incluir(CRMNegociacao negociacao)
        {
            string mensagem = "";
            mensagem += Consistir(negociacao);
            if (!mensagem.Equals(""))
            {
                throw new Exception("CRMNegociacaoDAL - Erros detectados.\n" + mensagem);
            }

            // Existe tests the Id currently on the object, which Consistir has already accepted as
            // a number; the insert below does not use that Id, because the new key is read back
            // afterwards.
            if (Existe(negociacao.Id))
            {
                throw new Exception("CRMNegociacaoDAL - Já existe a negociacao.");
            }

            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                using (SqlCommand command = sqlConnection.CreateCommand())
                {
                    // If any command throws before Commit, the transaction is disposed uncommitted
                    // when this using block exits, which rolls back both inserts.
                    using (SqlTransaction trans = sqlConnection.BeginTransaction())
                    {
                        command.Transaction = trans;
                        try
                        {

                            string sql = "insert into CRMNegociacoes ( \r\n" +
                                         "     Prospect,\r\n" +
                                         "     Data,\r\n" +
                                         "     Consultor,\r\n" +
                                         "     Situacao,\r\n" +
                                         "     Status,\r\n" +
                                         "     Detalhamento\r\n" +
                                         ") values ( \r\n" +
                                         "     @Prospect,\r\n" +
                                         "     @Data, \r\n" +
                                         "     @Consultor, \r\n" +
                                         "     @Situacao, \r\n" +
                                         "     @Status, \r\n" +
                                         "     @Detalhamento \r\n" +
                                         ") ";

                            command.CommandText = sql;
                            // Parametrizar also binds @Id, which this insert statement does not
                            // reference.
                            Parametrizar(command, negociacao);
                            command.ExecuteNonQuery();

                            // @@IDENTITY returns the last identity value generated on this
                            // connection, and that value becomes the key of the follow-up row inserted
                            // next, so it must be read before the follow-up insert.
                            command.CommandText = "select @@IDENTITY; ";
                            negociacao.Id = Convert.ToInt32(command.ExecuteScalar());

                            sql = " insert into CRMFollowUps ( \r\n" +
                                    "      Data, \r\n" +
                                    "      Negociacao, \r\n" +
                                    "      Consultor,\r\n" +
                                    "      Detalhamento \r\n" +
                                    ") values (\r\n" +
                                    "      @Data, \r\n" +
                                    "      @Negociacao,\r\n" +
                                    "      @Consultor,\r\n" +
                                    "      @Detalhamento \r\n" +
                                    ")";
                            command.CommandText = sql;
                            command.Connection = sqlConnection;
                            // The parameters are cleared because the follow-up insert uses a
                            // different set of names, with @Negociacao bound to the key just read
                            // back.
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Negociacao", negociacao.Id));
                            command.Parameters.Add(new SqlParameter("@Data", negociacao.Data));
                            command.Parameters.Add(new SqlParameter("@Consultor", negociacao.Consultor.Codigo));
                            command.Parameters.Add(new SqlParameter("@Detalhamento", negociacao.Detalhamento.Trim()));
                            command.ExecuteNonQuery();

                            trans.Commit();
                            // The audit entry is written after Commit. If LoggDAL.Incluir throws,
                            // the caller sees an inclusion failure although both rows are already
                            // saved.
                            Cadastro.LoggDAL.Incluir("CRMNegociacao", negociacao.Id.ToString(), "INCL", "");
                        }
                        catch (Exception exce)
                        {
                            // Validation and duplicate errors are thrown before this try, so only
                            // database and logging failures get this prefix.
                            throw new Exception("CRMNegociaçãoDAL - Falha na inclusão de negociação. \n" + exce.Message);
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Validates the data and requires the Id to exist. It then updates Prospect, Data,
        /// Consultor, Situacao and Status and appends a new follow-up. Detalhamento is not a column
        /// of this update, so the text supplied here is stored only in that follow-up row. On
        /// success it returns the empty validation message.
        /// </summary>
        public static string Alterar(CRMNegociacao negociacao)
        {
            string mensagem = "";
            mensagem += Consistir(negociacao);
            if (!mensagem.Equals(""))
            {
                throw new Exception("CRMNegociacaoDAL - Erros detectados.\n" + mensagem);
            }

            if (!Existe(negociacao.Id))
            {
                throw new Exception("CRMNegociacaoDAL - Não existe a negociacao.");
            }

            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                using (SqlTransaction trans = sqlConnection.BeginTransaction())
                {
                    using (SqlCommand command = sqlConnection.CreateCommand())
                    {
                        command.Transaction = trans;
                        try
                        {
                            string sql = " update CRMNegociacoes set \r\n" +
                                         "      Prospect = @Prospect,\r\n" +
                                         "      Data = @Data, \r\n" +
                                         "      Consultor = @Consultor, \r\n" +
                                         "      Situacao = @Situacao, \r\n" +
                                         "      Status = @Status\r\n" +
                                         " where Id = @Id";
                            command.CommandText = sql;
                            command.Connection = sqlConnection;
                            Parametrizar(command, negociacao);
                            command.ExecuteNonQuery();

                            // Every successful Alterar adds exactly one follow-up row carrying the
                            // negotiation's Data, Consultor and trimmed Detalhamento.
                            sql = " insert into CRMFollowUps ( \r\n" +
                                  "      Data, \r\n" +
                                  "      Negociacao,\r\n" +
                                  "      Consultor,\r\n" +
                                  "      Detalhamento \r\n" +
                                  ") values (\r\n" +
                                  "      @Data, \r\n" +
                                  "      @Negociacao,\r\n" +
                                  "      @Consultor,\r\n" +
                                  "      @Detalhamento \r\n" +
                                  ")";
                            command.CommandText = sql;
                            command.Connection = sqlConnection;
                            // The update parameters are cleared before binding, so the follow-up
                            // insert sees only its four parameters.
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Negociacao", negociacao.Id));
                            command.Parameters.Add(new SqlParameter("@Data", negociacao.Data));
                            command.Parameters.Add(new SqlParameter("@Consultor", negociacao.Consultor.Codigo));
                            command.Parameters.Add(new SqlParameter("@Detalhamento", negociacao.Detalhamento.Trim()));
                            command.ExecuteNonQuery();

                            trans.Commit();
                            // As in Incluir, the audit entry is written after Commit, so a logging
                            // failure is reported as an alteration failure while the changes stay
                            // saved.
                            Cadastro.LoggDAL.Incluir("CRMNegociacao", negociacao.Id.ToString(), "ALTE", "");
                        }
                        catch (Exception exce)
                        {
                            throw new Exception("CRMNegociacaoDAL - Falha na alteração de negociacao. \n" + exce.Message);
                        }
                    }
                }
            }
            return mensagem;
        }

        /// <summary>
        /// Deletes without running Consistir and needs only an existing Id. The follow-ups are
        /// removed first and the negotiation row second, inside one transaction, so a failure in
        /// either statement leaves both tables unchanged.
        /// </summary>
        public static string Excluir(CRMNegociacao negociacao)
        {
            string mensagem = "";
            if (!Existe(negociacao.Id))
            {
                throw new Exception("CRMNegociacaoDAL - Não existe a negociação.");
            }

            using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                using (SqlTransaction trans = sqlConnection.BeginTransaction())
                {
                    using (SqlCommand command = sqlConnection.CreateCommand())
                    {
                        command.Transaction = trans;
                        try
                        {
                            // Deleting the children before the parent means no follow-up is left
                            // pointing at a negotiation that no longer exists.
                            string sql = " delete from CRMFollowUps where Negociacao = @Id ";
                            command.CommandText = sql;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Id", negociacao.Id));
                            command.ExecuteNonQuery();

                            sql = " delete from CRMNegociacoes where Id = @Id ";
                            command.CommandText = sql;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Id", negociacao.Id));
                            command.ExecuteNonQuery();

                            trans.Commit();
                            // The audit entry records the Id with the EXCL action after the
                            // commit.
                            Cadastro.LoggDAL.Incluir("CRMNegociacao", negociacao.Id.ToString(), "EXCL", "");
                        }
                        catch (Exception exce)
                        {
                            throw new Exception("CRMNegociacaoDAL - Falha na exclusão de negociacao. \n" + exce.Message);
                        }
                    }
                }
            }
            return mensagem;
        }

        /// <summary>
        /// Runs every field check and concatenates their messages, so all problems are reported
        /// together instead of stopping at the first. An empty result means the negotiation is
        /// valid. Example: a bad Status and an unknown consultant give two lines, the consultant
        /// message first, because the checks run in the order below.
        /// </summary>
        public static string Consistir(CRMNegociacao negociacao)
        {
            string mensagem = "";
            try
            {
                // Prospect, Consultor, Situacao, Status and Detalhamento are dereferenced here. A
                // null among them raises an exception that is rethrown with the consistency prefix
                // rather than reported as a message. ConsistirProspect and ConsistirConsultor also
                // query the database.
                mensagem += ConsistirId(negociacao.Id.ToString());
                mensagem += ConsistirProspect(negociacao.Prospect.Id.ToString());
                mensagem += ConsistirData(negociacao.Data.ToString());
                mensagem += ConsistirConsultor(negociacao.Consultor.Codigo);
                mensagem += ConsistirSituacao(negociacao.Situacao);
                mensagem += ConsistirStatus(negociacao.Status);
                mensagem += ConsistirDetalhamento(negociacao.Detalhamento);


                return mensagem;
            }
            catch (Exception exce)
            {
                throw new Exception("CRMNegociacaoDAL - Falha na consistência de negociação. \n" + exce.Message);
            }
        }

        /// <summary>
        /// Passes the text and the limits shown to Util.ConsistirNum and treats any non-empty
        /// answer as invalid, echoing the offending text in the message.
        /// </summary>
        public static string ConsistirId(string id)
        {
            string msg = "";
            if (! Modelo._Util.Util.ConsistirNum(id, 0, 0, 999999).Equals(""))
            {
                msg = "Id inválido. " + id + System.Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// First checks the text with Util.ConsistirNum and returns early on failure, so int.Parse
        /// below only sees text that passed that check. It then requires the prospect to exist
        /// through CRMProspectDAL.Existe.
        /// </summary>
        public static string ConsistirProspect(string x)
        {
            string msg = "";
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999999) != "")
            {
                return "Id de prospect inválido.  " + x + System.Environment.NewLine;
            }
            if (!CRMProspectDAL.Existe(int.Parse(x))) msg = "Prospect inválido.  " + x + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// The caller passes the date already formatted by DateTime.ToString, so the text checked
        /// here follows the current culture's format.
        /// </summary>
        public static string ConsistirData(string x)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirData(x).Equals("")) msg = "Data inválida.  " + x + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Validity is decided entirely by Util.ConsistirAlfaBranco with 4000 as its limit
        /// argument; the full rejected text is echoed back in the message.
        /// </summary>
        public static string ConsistirDetalhamento(string x)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirAlfaBranco(x, 4000).Equals("")) msg = "Detalhamento inválido.  " + x + System.Environment.NewLine;
            return msg;
        }


        /// <summary>
        /// Accepts only what Util.ConsistirFaixa allows against CRMNegociacao.SituacoesValidas.
        /// GetPainel filters on the literal values Fechado and Perdido of this field.
        /// </summary>
        public static string ConsistirSituacao(string x)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, CRMNegociacao.SituacoesValidas).Equals("")) msg = "Situacao inválido.  " + x + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Checked the same way against CRMNegociacao.StatussValidos. GetPainel leaves out every
        /// negotiation whose Status is 'X'.
        /// </summary>
        public static string ConsistirStatus(string x)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirFaixa(x, CRMNegociacao.StatussValidos).Equals("")) msg = "Status inválido.  " + x + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Looks the code up through UsuarioDAL.Existe; unlike the other checks, no format test
        /// runs first.
        /// </summary>
        public static string ConsistirConsultor(string x)
        {
            string msg = "";
            if (! Cadastro.UsuarioDAL.Existe(x)) msg = "Consultor inválido.  " + x + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Clears the collection and binds all seven columns with their strings trimmed, so the
        /// same call serves both the insert and the update. Trim throws if Detalhamento, Status,
        /// Situacao or Consultor.Codigo is null.
        /// </summary>
        public static void Parametrizar(SqlCommand command, CRMNegociacao negociacao)
        {
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Id", negociacao.Id));
            command.Parameters.Add(new SqlParameter("@Prospect", negociacao.Prospect.Id));
            command.Parameters.Add(new SqlParameter("@Data", negociacao.Data));
            command.Parameters.Add(new SqlParameter("@Detalhamento", negociacao.Detalhamento.Trim()));
            command.Parameters.Add(new SqlParameter("@Status", negociacao.Status.Trim()));
            command.Parameters.Add(new SqlParameter("@Situacao", negociacao.Situacao.Trim()));
            command.Parameters.Add(new SqlParameter("@Consultor", negociacao.Consultor.Codigo.Trim()));
        }

        /// <summary>
        /// Returns one row per negotiation whose Status is not 'X', ordered by Id. Each row shows
        /// the consultant as name plus bracketed code, the prospect as name plus Id, the newest
        /// follow-up text and the prospect's origin. Only the value 'S' in perdidos or fechados
        /// keeps negotiations whose Situacao is Perdido or Fechado; any other value drops them.
        /// </summary>
        public static List<CRMNegociacaoPainel> GetPainel(string perdidos, string fechados)
        {
            List<CRMNegociacaoPainel> lista = new List<CRMNegociacaoPainel>();
            try
            {
                using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        // The left joins keep negotiations whose prospect or origin row is
                        // missing. The missing values come back as nulls, which ToString turns
                        // into empty strings when the rows are read below.
                        string sql = "select \r\n" +
                                     "   CRMNegociacoes.Id as 'Id', \r\n" +
                                     "   CRMNegociacoes.Data,\r\n" +
                                     "   CRMNegociacoes.Situacao,\r\n" +
                                     "   (select (RTRIM(Usuarios.Nome) + ' [' + RTRIM(Usuarios.Codigo) + ']') from Usuarios where Usuarios.Codigo = CRMNegociacoes.Consultor) as 'Consultor', \r\n" +
                                     "   coalesce(rtrim(CRMProspects.Nome) + ' ' +  rtrim(CRMProspects.Id), '') as Prospect,\r\n" +
                                     "   (select top 1 CRMFollowUps.Detalhamento\r\n" +
                                     "      from CRMFollowUps\r\n" +
                                     "     where CRMFollowUps.Negociacao = CRMNegociacoes.Id\r\n" +
                                     "     order by Data desc, Id desc) as 'Detalhamento',\r\n" +
                                     "   Origens.Nome as Origem\r\n" +
                                     " from CRMNegociacoes\r\n" +
                                     "      left join CRMProspects\r\n" +
                                     "        on CRMProspects.Id = CRMNegociacoes.Prospect\r\n" +
                                     "      left join Origens\r\n" +
                                     "        on Origens.Codigo = CRMProspects.Origem\r\n" +
                                     "where CRMNegociacoes.Status <> 'X'";

                        // Unless Comum.UsuarioLiberacao is "T", rows are limited to negotiations
                        // where the current user is the consultant or appears in the prospect's
                        // comma-separated ConsultoresLista, or where that list is '*'.
                        // string_split returns the entries as written, so each entry has to equal
                        // the user code exactly.
                        if (Comum.UsuarioLiberacao != "T")
                        {
                            sql += " and (CRMNegociacoes.Consultor = @Consultor or ";
                            sql += "  (@Consultor in (select value from string_split(CRMProspects.ConsultoresLista, ','))" +
                                   "    or" +
                                   "(RTRIM(CRMProspects.ConsultoresLista) = '*'))) ";
                        }

                        sql += " order by CRMNegociacoes.Id ";
                        
                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        // @Consultor is bound even when the filter above was not appended; the
                        // query then just leaves it unused.
                        cmd.Parameters.Add(new SqlParameter("@Consultor", Comum.CodUsuario));
                        cnn.Open();
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader != null)
                                while (reader.Read())
                                {
                                    CRMNegociacaoPainel item = new CRMNegociacaoPainel();
                                    item.Id = int.Parse(reader["Id"].ToString());
                                    item.Data = DateTime.Parse(reader["Data"].ToString());
                                    item.Situacao = reader["Situacao"].ToString().Trim();
                                    item.Consultor = reader["Consultor"].ToString().Trim();
                                    item.Prospect = reader["Prospect"].ToString().Trim();
                                    item.Origem = reader["Origem"].ToString().Trim();
                                    item.Detalhamento = reader["Detalhamento"].ToString().Trim();
                                    // Example: with fechados "N" and perdidos "S", a Fechado row
                                    // falls into the empty branch and is skipped. A Perdido row
                                    // passes the continue test and is added, and any other
                                    // Situacao is always added.
                                    if (item.Situacao == "Fechado" && fechados != "S")
                                    {
                                    }
                                    else
                                    {
                                        if (item.Situacao == "Perdido" && perdidos != "S") continue;
                                        lista.Add(item);
                                    }

                                }
                        }
                    }
                }
            }
            catch (Exception exce)
            {
                throw new Exception("CRMNegociacaoDAL - Falha na leitura de painel de negociação." + Environment.NewLine + exce.Message);
            }

            return lista;
        }

        /// <summary>
        /// Lists the follow-ups of one negotiation, newest Data first with Id breaking ties. It
        /// reuses CRMNegociacaoPainel, so Id holds the negotiation's key rather than the
        /// follow-up's, and Situacao, Prospect and Origem stay unset.
        /// </summary>
        public static List<CRMNegociacaoPainel> GetPainelFollowUps(int negociacao)
        {
            List<CRMNegociacaoPainel> lista = new List<CRMNegociacaoPainel>();
            try
            {
                using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = cnn.CreateCommand())
                    {
                        // The left join keeps follow-ups whose consultant code has no Usuarios
                        // row. Their Consultor comes back null and is read as an empty string.
                        string sql = "select \r\n" +
                                     "   Negociacao as 'Id', \r\n" +
                                     "   Data,\r\n" +
                                     "   Usuarios.Nome as Consultor,\r\n" +
                                     "   Detalhamento\r\n" +
                                     " from CRMFollowUps\r\n" +
                                     "      left join Usuarios\r\n" +
                                     "        on Usuarios.Codigo = CRMFollowUps.Consultor";
                        sql = sql + " where Negociacao = @Negociacao ";
                        sql += " order by CRMFollowUps.Data Desc, CRMFollowUps.Id desc ";
                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        // An unknown negotiation Id simply yields an empty list; nothing here
                        // checks that the negotiation exists.
                        cmd.Parameters.Add(new SqlParameter("@Negociacao", negociacao));
                        cnn.Open();
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader != null)
                                while (reader.Read())
                                {
                                    CRMNegociacaoPainel item = new CRMNegociacaoPainel();
                                    item.Id = int.Parse(reader["Id"].ToString());
                                    item.Data = DateTime.Parse(reader["Data"].ToString());
                                    item.Consultor = reader["Consultor"].ToString().Trim();
                                    item.Detalhamento = reader["Detalhamento"].ToString().Trim();

                                    lista.Add(item);

                                }
                        }
                    }
                }
            }
            catch (Exception exce)
            {
                throw new Exception("CRMNegociacaoDAL - Falha na leitura de painel de negociação." + Environment.NewLine + exce.Message);
            }

            return lista;
        }
    }

}
