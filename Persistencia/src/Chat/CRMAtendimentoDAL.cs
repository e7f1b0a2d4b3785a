/*
 * Reads, lists, validates, inserts, updates, rates, deletes and totals rows of the CRMAtendimentos
 * table through ADO.NET SqlClient. Each data-access method opens its own SqlConnection from
 * RegraNegocio.Conexao, and the class keeps no fields, so no state is shared between calls. The
 * write methods follow one flow: check fields with Consistir or ConsistirAvaliacao, confirm the
 * row is present or absent with Existe (which runs Ler), run the statement with values bound by
 * Parametrizar, and record the change through LoggDAL.Incluir. Validation results are plain text,
 * where an empty string means success. Database failures are rethrown as a plain Exception
 * carrying a class prefix and the inner message.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Chat;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

namespace Persistencia.Chat
{
    /// <summary>
    /// Has only static members, so callers need no instance. The only values that carry back to the
    /// caller are those written into the CRMAtendimento passed in: Ler fills the whole object, and
    /// Incluir sets its Id.
    /// </summary>
    public class CRMAtendimentoDAL
    {
        /// <summary>
        /// Loads the row whose Id matches atendimento.Id into that same object. It returns an empty
        /// string when the row is found and a not-found message when it is not, without throwing
        /// for a missing row. After copying the columns it calls the related DALs to load the
        /// consultant, the client, the secondary contact, the subject and, when its Id is above
        /// zero, the agenda. For this, the object's nested members must already exist.
        /// </summary>
        public static string Ler(CRMAtendimento atendimento)
        {
            string retorno = "";

            // Open runs before the try, so a failure to open the connection propagates without the
            // read-failure prefix added below.
            using (SqlConnection conMaster = new SqlConnection(RegraNegocio.Conexao))
            {
                conMaster.Open();

                SqlCommand cmd = conMaster.CreateCommand();
                cmd.Connection = conMaster;

                try
                {
                    // Secundario and Agenda are coalesced, so a NULL arrives as '' and 0. A NULL
                    // Agenda would otherwise reach int.Parse as the empty text that
                    // DBNull.ToString gives, and the parse would throw. Duracao, Avaliacao and
                    // Data are read without such guards, so a NULL in any of them fails its parse.
                    cmd.CommandText = " select top 1 " +
                                      "    Id, " +
                                      "    Data, " +
                                      "    Clifor, " +
                                      "    coalesce(Secundario, '') as Secundario, " +
                                      "    Contatados, " +
                                      "    Consultor, " +
                                      "    Duracao, " +
                                      "    Assunto, " +
                                      "    coalesce(Agenda, 0) as Agenda, " +
                                      "    Motivo," +
                                      "    Acao," +
                                      "    Categoria," +
                                      "    Avaliacao " +
                                      " from CRMAtendimentos " +
                                      "where CRMAtendimentos.Id = @Id ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Id", atendimento.Id));

                    // Set to true as soon as a row is read. The not-found message is returned only
                    // if it stays false.
                    Boolean naoExiste = false;

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            naoExiste = true;

                            // Values are parsed from their string form, so Data goes through
                            // DateTime.ToString and DateTime.Parse in the current culture. Clifor,
                            // Consultor and Assunto get only their key here, and the related reads
                            // below fill in the rest.
                            atendimento.Id = int.Parse(reader["Id"].ToString());
                            atendimento.Data = DateTime.Parse(reader["Data"].ToString());
                            atendimento.Clifor.Codigo = reader["Clifor"].ToString();
                            atendimento.Secundario.Id = reader["Secundario"].ToString();
                            atendimento.Contatados = reader["Contatados"].ToString();
                            atendimento.Consultor.Codigo = reader["Consultor"].ToString();
                            atendimento.Duracao = int.Parse(reader["Duracao"].ToString());
                            atendimento.Assunto.Id = reader["Assunto"].ToString();
                            atendimento.Agenda.Id = int.Parse(reader["Agenda"].ToString());
                            atendimento.Motivo = reader["Motivo"].ToString();
                            atendimento.Acao = reader["Acao"].ToString();
                            atendimento.CodCategoria = reader["Categoria"].ToString();
                            atendimento.Avaliacao = int.Parse(reader["Avaliacao"].ToString());

                            // These nested loads run while this reader is still open.
                            // LerSecundario takes the client code assigned just above together
                            // with the Secundario object, so it must come after Clifor.Codigo is
                            // set.
                            Persistencia.Cadastro.UsuarioDAL.Ler(atendimento.Consultor);
                            Persistencia.Cadastro.CliforDAL.Ler(atendimento.Clifor);
                            Persistencia.Cadastro.CliforDAL.LerSecundario(atendimento.Clifor.Codigo, atendimento.Secundario);
                            Persistencia.Chat.CRMAssuntoDAL.Ler(atendimento.Assunto);
                            // An Agenda of 0 means no agenda, and that includes a NULL column
                            // coalesced to 0, so no lookup is made. ConsistirAgenda applies the
                            // same zero rule.
                            if (atendimento.Agenda.Id > 0)
                            {
                                Persistencia.Chat.CRMAgendaDAL.Ler(atendimento.Agenda);
                            }
                        }
                    }

                    if (naoExiste == false)
                    {
                        retorno = "Não existe o atendimento. ";
                    }
                }
                catch (Exception e)
                {
                    // Wraps every failure from building the query through the nested loads,
                    // including parse errors. Only the inner Message is carried over, for example
                    // "CRMAtendimentoDAL - Falha na leitura de atendimento. \n" followed by the
                    // original message text.
                    throw new Exception("CRMAtendimentoDAL - Falha na leitura de atendimento. \n" + e.Message);
                }

                return retorno;
            }
        }
        /// <summary>
        /// Answers whether a row with Id x exists by running the full Ler on a throwaway object.
        /// When the row is found, this costs the query plus all the related loads, and the caller's
        /// objects are left untouched. It returns true exactly when Ler returns an empty string. A
        /// failure inside Ler propagates as an exception instead of becoming false.
        /// </summary>
        public static Boolean Existe(int x)
        {
            string retorno = "";
            CRMAtendimento atendimento = new CRMAtendimento();

            atendimento.Id = x;
            retorno = Ler(atendimento);

            if (retorno == "")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns every matching attendance with no row limit, ordered newest Data first and,
        /// within one date, highest Id first. The joins are comma joins with equality conditions,
        /// so a row whose Clifor or Consultor code has no match in Clifor or Usuarios is left out.
        /// Only names are filled for the consultant and the client; their codes are not.
        /// </summary>
        public static List<CRMAtendimento> Listar(string consultoresLista, string cliforLista)
        {
            var atendimentos = new List<CRMAtendimento>();

            using (SqlConnection conMaster = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conMaster.Open();

                    SqlCommand cmd = conMaster.CreateCommand();
                    cmd.Connection = conMaster;

                    cmd.CommandText = "select " +
                                      "   CRMAtendimentos.Id as Id, " +
                                      "   CRMAtendimentos.Data as Data, " +
                                      "   Usuarios.Nome as Consultor, " +
                                      "   Clifor.Nome as Clifor, " +
                                      "   CRMAtendimentos.Contatados as Contato, " +
                                      "   CRMAtendimentos.Motivo as Motivo, " +
                                      "   CRMAtendimentos.Acao as Acao, " +
                                      "   CRMAtendimentos.Categoria as Categoria, " +
                                      "   CRMAtendimentos.Duracao as Duracao," +
                                      "   CRMAtendimentos.Avaliacao as Avaliacao" +
                                      "   from CRMAtendimentos, Clifor, Usuarios " +
                                      "where Clifor.Codigo = CRMAtendimentos.Clifor " +
                                      "  and Usuarios.Codigo    = CRMAtendimentos.Consultor ";

                    // A blank list or "*" means no filter. Anything else is handed to
                    // Util.GetWhere, and its output is appended straight after the existing where
                    // conditions. Example: a consultoresLista of "  " trims to "", becomes "*",
                    // and adds no consultant filter.
                    string listaAux = consultoresLista.Trim();
                    if (listaAux == "")
                    {
                        listaAux = "*";
                    }
                    if (listaAux != "*")
                    {
                        cmd.CommandText = cmd.CommandText + Modelo._Util.Util.GetWhere("CRMAtendimentos.Consultor", listaAux);
                    }

                    // The client list follows the same rule independently, so a consultant filter
                    // and a client filter can both apply.
                    listaAux = cliforLista.Trim();
                    if (listaAux == "")
                    {
                        listaAux = "*";
                    }
                    if (listaAux != "*")
                    {
                        cmd.CommandText = cmd.CommandText + Modelo._Util.Util.GetWhere("CRMAtendimentos.Clifor", listaAux);
                    }

                    // The order by has to be appended after both optional filters, because the
                    // GetWhere output is plain text added to the where clause.
                    cmd.CommandText = cmd.CommandText + "  order by CRMAtendimentos.Data Desc, CRMAtendimentos.Id desc  ";

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CRMAtendimento atendimento = new CRMAtendimento();

                            // The reader returns a SQL NULL as DBNull, whose ToString is an empty
                            // string, so the ?? fallbacks do not come into play for NULLs.
                            // ConverteParaInteiro and ConverteParaData receive the empty or
                            // trimmed text and decide the resulting value.
                            atendimento.Id = Util.ConverteParaInteiro(reader["Id"]?.ToString().Trim() ?? "");
                            atendimento.Data = Util.ConverteParaData(reader["Data"]?.ToString().Trim() ?? "");
                            atendimento.Consultor.Nome = reader["Consultor"]?.ToString().Trim() ?? "";
                            atendimento.Clifor.Nome = reader["Clifor"]?.ToString().Trim() ?? "";
                            atendimento.Contatados = reader["Contato"]?.ToString().Trim() ?? "";
                            atendimento.Motivo = reader["Motivo"]?.ToString().Trim() ?? "";
                            atendimento.Acao = reader["Acao"]?.ToString().Trim() ?? "";
                            atendimento.CodCategoria = reader["Categoria"]?.ToString().Trim() ?? "";
                            atendimento.Duracao = Modelo._Util.Util.ConverteParaInteiro(reader["Duracao"]?.ToString().Trim() ?? "0");
                            atendimento.Avaliacao = Modelo._Util.Util.ConverteParaInteiro(reader["Avaliacao"]?.ToString().Trim() ?? "0");

                            atendimentos.Add(atendimento);
                        }
                    }

                    return atendimentos;
                }
                catch (Exception e)
                {
                    // Any failure, including one from GetWhere text that SQL Server rejects,
                    // surfaces under this single collection message.
                    throw new Exception("CRMAtendimentoDAL - Falha na coleta de atendimentos. \n" + e.Message);
                }
            }
        }
        /// <summary>
        /// Checks the whole object, then refuses it if a row with its current Id already exists.
        /// Otherwise it inserts the row, writes the generated key back into atendimento.Id, and
        /// logs "INCL". The existence check uses whatever Id the caller set, so a new object should
        /// carry an Id with no row. Validation and duplicate errors are thrown before the insert
        /// connection opens. It returns an empty string on success.
        /// </summary>
        public static string Incluir(CRMAtendimento atendimento)
        {
            string retorno = Consistir(atendimento);
            if (retorno != "")
            {
                throw new Exception("CRMAtendimentoDAL - Erros detectados.\n" + retorno);
            }

            if (Existe(atendimento.Id))
            {
                throw new Exception("CRMAtendimentoDAL - Já existe o atendimento.");
            }

            using (SqlConnection conExportar = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand command = conExportar.CreateCommand())
            {
                conExportar.Open();

                try
                {
                    // Id is not in the column list, so the table assigns it. The same batch then
                    // selects SCOPE_IDENTITY() cast to int as NovoNumero, which returns the
                    // identity created by this insert in this scope.
                    command.CommandText = "insert into CRMAtendimentos ( " +
                                          "    Data, " +
                                          "    Clifor, " +
                                          "    Secundario, " +
                                          "    Contatados, " +
                                          "    Consultor, " +
                                          "    Duracao, " +
                                          "    Assunto, " +
                                          "    Agenda, " +
                                          "    Motivo," +
                                          "    Acao," +
                                          "    Categoria," +
                                          "    Avaliacao" +
                                          ") Values ( " +
                                          "    @Data, " +
                                          "    @Clifor," +
                                          "    @Secundario," +
                                          "    @Contatados, " +
                                          "    @Consultor, " +
                                          "    @Duracao, " +
                                          "    @Assunto, " +
                                          "    @Agenda, " +
                                          "    @Motivo," +
                                          "    @Acao," +
                                          "    @Categoria," +
                                          "    @Avaliacao" +
                                          "); select cast(SCOPE_IDENTITY() as int) as NovoNumero ";

                    // Parametrizar also binds @Id, which this insert text does not use; SQL Server
                    // ignores the parameters that the statement never mentions.
                    Parametrizar(command, atendimento);

                    // ExecuteReader runs both statements, and the reader sees the result of the
                    // select. The loop copies NovoNumero into the object, so after a successful
                    // call the caller holds the new Id.
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            atendimento.Id = int.Parse(reader["NovoNumero"].ToString());
                        }
                    }

                    // The log entry is written inside the same try, after the insert has
                    // completed. A logging failure therefore surfaces with the insertion-failure
                    // message even though the row is already stored.
                    Persistencia.Cadastro.LoggDAL.Incluir("CRMAtendimento", atendimento.Id.ToString(), "INCL", "");
                }
                catch (Exception e)
                {
                    throw new Exception("CRMAtendimentoDAL - Falha na inclusão de atendimento. \n" + e.Message);
                }
            }
            return "";
        }
        /// <summary>
        /// Uses the same guards as Incluir, with the existence test inverted: the object must pass
        /// Consistir, and a row with its Id must already exist. Every column except Id is
        /// overwritten from the object, so any field the caller left empty or at its default is
        /// written that way. It then logs "ALTE" and returns the empty validation result.
        /// </summary>
        public static string Alterar(CRMAtendimento atendimento)
        {
            string retorno = Consistir(atendimento);
            if (retorno != "")
            {
                throw new Exception("CRMAtendimentoDAL - Erros detectados.\n" + retorno);
            }

            if (!Existe(atendimento.Id))
            {
                throw new Exception("CRMAtendimentoDAL - Não existe o atendimento.");
            }

            using (SqlConnection conExportar = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand command = conExportar.CreateCommand())
            {
                conExportar.Open();

                try
                {
                    // The where on @Id limits the update to that single row. Parametrizar supplies
                    // @Id together with all the column values.
                    command.CommandText = "update CRMAtendimentos set " +
                                          "    Data = @Data, " +
                                          "    Clifor = @Clifor, " +
                                          "    Secundario = @Secundario," +
                                          "    Contatados = @Contatados, " +
                                          "    Consultor = @Consultor, " +
                                          "    Duracao = @Duracao, " +
                                          "    Assunto = @Assunto, " +
                                          "    Agenda = @Agenda, " +
                                          "    Motivo = @Motivo," +
                                          "    Acao = @Acao," +
                                          "    Categoria = @Categoria," +
                                          "    Avaliacao = @Avaliacao " +
                                          "where Id = @Id";

                    command.Connection = conExportar;

                    Parametrizar(command, atendimento);

                    // The affected-row count is not read, so success here means only that the
                    // statement ran.
                    command.ExecuteNonQuery();

                    Persistencia.Cadastro.LoggDAL.Incluir("CRMAtendimento", atendimento.Id.ToString(), "ALTE", "");
                }
                catch (Exception e)
                {
                    throw new Exception("CRMAtendimentoDAL - Falha na alteração de atendimento. \n" + e.Message);
                }
            }

            return retorno;
        }
        public static string Avaliar(CRMAtendimento atendimento)
        {
            string retorno = ConsistirAvaliacao(atendimento.Avaliacao.ToString());
            if (retorno != "")
            {
                throw new Exception("CRMAtendimentoDAL - Erros detectados.\n" + retorno);
            }

            if (!Existe(atendimento.Id))
            {
                throw new Exception("CRMAtendimentoDAL - Não existe o atendimento.");
            }

            using (SqlConnection conExportar = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand command = conExportar.CreateCommand())
            {
                conExportar.Open();

                try
                {
                    command.CommandText = "update CRMAtendimentos set " +
                                          "    Avaliacao = @Avaliacao " +
                                          "where Id = @Id";

                    command.Connection = conExportar;

                    Parametrizar(command, atendimento);

                    command.ExecuteNonQuery();

                    Persistencia.Cadastro.LoggDAL.Incluir("CRMAtendimento", atendimento.Id.ToString(), "ALTE", "");
                }
                catch (Exception e)
                {
                    throw new Exception("CRMAtendimentoDAL - Falha na alteração da avaliação de atendimento. \n" + e.Message);
                }
            }

            return retorno;
        }
        /// <summary>
        /// Deletes by Id after confirming the row exists, with no field validation, and logs
        /// "EXCL". It reads only atendimento.Id. It returns an empty string on success and throws
        /// when the row is missing or the delete fails.
        /// </summary>
        public static string Excluir(CRMAtendimento atendimento)
        {
            string retorno = "";

            if (!Existe(atendimento.Id))
            {
                throw new Exception("CRMAtendimentoDAL - Não existe o atendimento.");
            }

            using (SqlConnection conExportar = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand command = conExportar.CreateCommand())
            {
                conExportar.Open();

                try
                {
                    command.CommandText = " delete from CRMAtendimentos where Id = @Id ";
                    // Only @Id is bound here, directly, instead of through Parametrizar.
                    command.Parameters.Add(new SqlParameter("@Id", atendimento.Id));
                    command.ExecuteNonQuery();

                    Persistencia.Cadastro.LoggDAL.Incluir("CRMAtendimento", atendimento.Id.ToString(), "EXCL", "");
                }
                catch (Exception e)
                {
                    throw new Exception("CRMAtendimentoDAL - Falha na exclusão de atendimento. \n" + e.Message);
                }
            }

            return retorno;
        }
        /// <summary>
        /// Runs every field check and concatenates their messages, so the result lists all problems
        /// at once. Each non-empty message ends with Environment.NewLine, and an empty string means
        /// the object passed. Several checks query the database through other DALs: client,
        /// secondary contact, consultant, subject, agenda and category. Any exception those calls
        /// raise is rewrapped with the consistency-failure prefix.
        /// </summary>
        public static string Consistir(CRMAtendimento atendimento)
        {
            string retorno = "";
            try
            {
                // Id, Data, Duracao, Agenda and Avaliacao are converted with ToString, so the
                // numeric and date helpers see the current-culture text of each value.
                retorno += ConsistirId(atendimento.Id.ToString());
                retorno += ConsistirData(atendimento.Data.ToString());
                retorno += ConsistirClifor(atendimento.Clifor.Codigo);
                // The client code is passed along with the secondary Id. A blank secondary Id is
                // accepted without a lookup.
                retorno += ConsistirSecundario(atendimento.Clifor.Codigo, atendimento.Secundario.Id);
                retorno += ConsistirContatados(atendimento.Contatados);
                retorno += ConsistirConsultor(atendimento.Consultor.Codigo);
                retorno += ConsistirDuracao(atendimento.Duracao.ToString());
                retorno += ConsistirAssunto(atendimento.Assunto.Id);
                retorno += ConsistirAgenda(atendimento.Agenda.Id.ToString());
                retorno += ConsistirMotivo(atendimento.Motivo);
                retorno += ConsistirAcao(atendimento.Acao);
                retorno += ConsistirCategoria(atendimento.CodCategoria);
                retorno += ConsistirAvaliacao(atendimento.Avaliacao.ToString());

                return retorno;
            }
            catch (Exception ex)
            {
                throw new Exception("CRMAtendimentoDAL - Falha na consistência de atendimento. \n" + ex.Message);
            }
        }
        /// <summary>
        /// The Id is invalid when Util.ConsistirNum, given the arguments 0, 0 and 99999, returns
        /// non-empty text. The message echoes the offending text. Incluir also runs this check, on
        /// whatever Id the caller set before the database assigns one.
        /// </summary>
        public static string ConsistirId(string x)
        {
            string retorno = "";

            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 99999) != "") retorno = "Id inválido.  " + x + Environment.NewLine;

            return retorno;
        }
        /// <summary>
        /// Delegates to Util.ConsistirData with the arguments 7200 and 720. Unlike the other
        /// checks, its message does not include the value.
        /// </summary>
        public static string ConsistirData(string x)
        {
            string retorno = "";

            if (Modelo._Util.Util.ConsistirData(x, 7200, 720) != "") retorno = " Data inválida. " + Environment.NewLine;

            return retorno;
        }
        /// <summary>
        /// Valid only when CliforDAL.Existe reports the code. The code is passed here untrimmed,
        /// while Parametrizar trims it before writing.
        /// </summary>
        public static string ConsistirClifor(string x)
        {
            string retorno = "";

            if (!Persistencia.Cadastro.CliforDAL.Existe(x)) retorno = "Clifor inválido.  " + x + Environment.NewLine;

            return retorno;
        }
        /// <summary>
        /// A blank or whitespace-only secondary code counts as absent and returns "" with no
        /// lookup. Otherwise CliforDAL.ExisteSecundario must confirm the pair. Example: a
        /// codSecundario of "   " trims to "" and passes. A null codSecundario would throw on Trim.
        /// </summary>
        public static string ConsistirSecundario(string codClifor, string codSecundario)
        {
            string retorno = "";

            if (codSecundario.Trim() != "")
            {
                if (!Persistencia.Cadastro.CliforDAL.ExisteSecundario(codClifor, codSecundario)) retorno = "Secundário inválido.  " + codSecundario + Environment.NewLine;
            }

            return retorno;
        }
        /// <summary>
        /// The contact text goes through Util.ConsistirAlfa with 180 as its second argument. Any
        /// non-empty answer marks it invalid, and the message echoes the text.
        /// </summary>
        public static string ConsistirContatados(string x)
        {
            string retorno = "";

            if (Modelo._Util.Util.ConsistirAlfa(x, 180) != "") retorno = "Contatado inválido.  " + x + Environment.NewLine;

            return retorno;
        }
        /// <summary>
        /// UsuarioDAL.Existe must report the consultant code. Listar and GetListagem join on this
        /// code to Usuarios, so a row with an unmatched code would not appear in them.
        /// </summary>
        public static string ConsistirConsultor(string x)
        {
            string retorno = "";

            if (!Persistencia.Cadastro.UsuarioDAL.Existe(x)) retorno = "Consultor inválido.  " + x + Environment.NewLine;

            return retorno;
        }
        /// <summary>
        /// Checked with Util.ConsistirNum and the arguments 0, 1 and 999. GetTotais later sums this
        /// column for C2.
        /// </summary>
        public static string ConsistirDuracao(string x)
        {
            string retorno = "";

            if (Modelo._Util.Util.ConsistirNum(x, 0, 1, 999) != "") retorno = "Duração inválida.  " + x + Environment.NewLine;

            return retorno;
        }
        /// <summary>
        /// CRMAssuntoDAL.Existe must report the subject Id. Ler loads the subject with
        /// CRMAssuntoDAL.Ler using the same Id.
        /// </summary>
        public static string ConsistirAssunto(string x)
        {
            string retorno = "";

            if (!Persistencia.Chat.CRMAssuntoDAL.Existe(x)) retorno = "Assunto inválido.  " + x + Environment.NewLine;

            return retorno;
        }
        /// <summary>
        /// Works in two stages. First the text must pass Util.ConsistirNum with the arguments 0, 0
        /// and 999999, and the early return keeps int.Parse from running on text the helper
        /// rejected. Then a number of 0 means no agenda and is accepted without a lookup, matching
        /// Ler, which loads the agenda only above zero. Example: "0" returns "", while a non-zero
        /// number the helper accepts still needs CRMAgendaDAL.Existe to confirm it.
        /// </summary>
        public static string ConsistirAgenda(string x)
        {
            string retorno = "";

            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999) != "")
            {
                retorno = "Número da agenda inválido.  " + x + Environment.NewLine;
                return retorno;
            }

            int numero = int.Parse(x);
            if (numero != 0)
            {
                if (!Persistencia.Chat.CRMAgendaDAL.Existe(numero)) retorno = "Agenda inválida.  " + x + Environment.NewLine;
            }

            return retorno;
        }
        /// <summary>
        /// Motive and action both go through Util.ConsistirAlfa with 8192. The message echoes the
        /// whole text, which can be long.
        /// </summary>
        public static string ConsistirMotivo(string x)
        {
            string retorno = "";

            if (Modelo._Util.Util.ConsistirAlfa(x, 8192) != "") retorno = "Motivo inválido.  " + x + Environment.NewLine;

            return retorno;
        }
        public static string ConsistirAcao(string x)
        {
            string retorno = "";

            if (Modelo._Util.Util.ConsistirAlfa(x, 8192) != "") retorno = "Ação inválida.  " + x + Environment.NewLine;

            return retorno;
        }
        /// <summary>
        /// CRMCategoriaDAL.Existe must report the category code. Parametrizar stores the code
        /// trimmed in the Categoria column.
        /// </summary>
        public static string ConsistirCategoria(string x)
        {
            string retorno = "";

            if (!CRMCategoriaDAL.Existe(x)) retorno = "Categoria inválida.  " + x + Environment.NewLine;

            return retorno;
        }
        /// <summary>
        /// Consistir calls this among its other checks, and Avaliar calls it alone before writing
        /// the rating. The arguments 0, -1 and 5 go to Util.ConsistirNum.
        /// </summary>
        public static string ConsistirAvaliacao(string x)
        {
            string retorno = "";

            if (Modelo._Util.Util.ConsistirNum(x, 0, -1, 5) != "") retorno = "Avaliação inválida.  " + x + Environment.NewLine;

            return retorno;
        }
        /// <summary>
        /// Works like Listar but returns only the first linhas rows and omits the Categoria column.
        /// After Data descending, ties are ordered by Id ascending, whereas Listar uses Id
        /// descending. It also fills MotivoAcao from the trimmed motive and action.
        /// </summary>
        public static List<CRMAtendimento> GetListagem(string consultoresLista, string cliforLista, int linhas)
        {
            var atendimentos = new List<CRMAtendimento>();

            using (SqlConnection conMaster = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conMaster.Open();

                    SqlCommand cmd = conMaster.CreateCommand();
                    cmd.Connection = conMaster;

                    // linhas is written into the SQL as a number. A value of 0 yields an empty
                    // list, and a negative value is rejected by SQL Server, which then reaches the
                    // caller as the wrapped collection error.
                    cmd.CommandText = "select top " + linhas.ToString() + " ";
                    cmd.CommandText = cmd.CommandText +
                                      "      CRMAtendimentos.Id as Id, " +
                                      "      CRMAtendimentos.Data as Data, " +
                                      "      Usuarios.Nome as Consultor, " +
                                      "      Clifor.Nome as Clifor, " +
                                      "      CRMAtendimentos.Contatados as Contato, " +
                                      "      CRMAtendimentos.Motivo as Motivo," +
                                      "      CRMAtendimentos.Acao as Acao," +
                                      "      CRMAtendimentos.Duracao as Duracao," +
                                      "      CRMAtendimentos.Avaliacao as Avaliacao" +
                                      " from CRMAtendimentos, Clifor, Usuarios " +
                                      "where Clifor.Codigo = CRMAtendimentos.Clifor " +
                                      "  and Usuarios.Codigo = CRMAtendimentos.Consultor ";

                    string listaAux = consultoresLista.Trim();
                    if (listaAux == "")
                    {
                        listaAux = "*";
                    }
                    if (listaAux != "*")
                    {
                        cmd.CommandText = cmd.CommandText + Modelo._Util.Util.GetWhere("CRMAtendimentos.Consultor", listaAux);
                    }

                    listaAux = cliforLista.Trim();
                    if (listaAux == "")
                    {
                        listaAux = "*";
                    }
                    if (listaAux != "*")
                    {
                        cmd.CommandText = cmd.CommandText + Modelo._Util.Util.GetWhere("CRMAtendimentos.Clifor", listaAux);
                    }

                    // The order by is appended only after both optional GetWhere filters, for the
                    // same reason as in Listar.
                    cmd.CommandText = cmd.CommandText + " order by CRMAtendimentos.Data Desc, CRMAtendimentos.Id ";

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CRMAtendimento atendimento = new CRMAtendimento();

                            // The "0" and "2001-01-01" fallbacks apply only to a null reference. A
                            // SQL NULL arrives as DBNull with empty ToString text, so int.Parse or
                            // DateTime.Parse would throw on it and the whole listing would fail
                            // with the wrapped error.
                            atendimento.Id = int.Parse(reader["Id"]?.ToString().Trim() ?? "0");
                            atendimento.Data = DateTime.Parse(reader["Data"]?.ToString() ?? "2001-01-01");
                            atendimento.Consultor.Nome = reader["Consultor"]?.ToString().Trim() ?? "";
                            atendimento.Clifor.Nome = reader["Clifor"]?.ToString().Trim() ?? "";
                            atendimento.Contatados = reader["Contato"]?.ToString().Trim() ?? "";
                            atendimento.Motivo = reader["Motivo"]?.ToString().Trim() ?? "";
                            atendimento.Acao = reader["Acao"]?.ToString().Trim() ?? "";
                            // Example: a Motivo of "Sem acesso" and an Acao of "Senha redefinida"
                            // give a MotivoAcao of "Sem acesso ==> Senha redefinida". When both
                            // are NULL, each side is empty and the result is " ==> ".
                            atendimento.MotivoAcao = reader["Motivo"]?.ToString().Trim() + " ==> " + reader["Acao"]?.ToString().Trim();
                            atendimento.Duracao = Util.ConverteParaInteiro(reader["Duracao"]?.ToString().Trim() ?? "");
                            atendimento.Avaliacao = Util.ConverteParaInteiro(reader["Avaliacao"]?.ToString().Trim() ?? "");

                            atendimentos.Add(atendimento);
                        }
                    }

                    return atendimentos;
                }
                catch (Exception e)
                {
                    throw new Exception("CRMAtendimentoDAL - Falha na coleta de atendimentos. \n" + e.Message);
                }
            }
        }
        /// <summary>
        /// Works like GetListagem but left-joins Usuarios, so an attendance whose consultant code
        /// matches no user still appears, with an empty consultant name. Clifor stays an inner
        /// match. The client column combines the short name with the code, and the Motivo column
        /// already combines motive and action in SQL.
        /// </summary>
        public static IList<CRMAtendimento> GetTable(string consultorLista, string cliforLista, int linhas)
        {
            var listaDados = new List<CRMAtendimento>();

            using (SqlConnection conMaster = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conMaster.Open();

                    SqlCommand cmd = conMaster.CreateCommand();
                    cmd.Connection = conMaster;

                    cmd.CommandText = "select top " + linhas.ToString() + " ";
                    // With SQL Server's default null handling, + returns NULL when any operand is
                    // NULL. A NULL NomeReduzido or Acao therefore makes the whole composite column
                    // NULL, which reaches C# as an empty string. Example: a NomeReduzido of "Loja
                    // Centro  " and a Codigo of "001" give "Loja Centro 001".
                    cmd.CommandText = cmd.CommandText +
                                      "    CRMAtendimentos.Id as Id, " +
                                      "    CRMAtendimentos.Data as Data, " +
                                      "    coalesce (Usuarios.Nome, '') as Consultor, " +
                                      "    (rtrim(Clifor.NomeReduzido) + ' ' + rtrim(Clifor.Codigo)) as Clifor, " +
                                      "    CRMAtendimentos.Contatados as Contato, " +
                                      "    (rtrim(CRMAtendimentos.Motivo) + ' --> ' + rtrim(CRMAtendimentos.Acao)) as Motivo," +
                                      "    (rtrim(CRMAtendimentos.Acao)) as Acao," +
                                      "    CRMAtendimentos.Duracao as Duracao," +
                                      "    CRMAtendimentos.Avaliacao as Avaliacao" +
                                      " from Clifor, CRMAtendimentos " +
                                      "        left join Usuarios  " +
                                      "          on Usuarios.Codigo    = CRMAtendimentos.Consultor " +
                                      "where Clifor.Codigo = CRMAtendimentos.Clifor";

                    string listaAux = consultorLista.Trim();
                    if (listaAux == "")
                    {
                        listaAux = "*";
                    }
                    if (listaAux != "*")
                    {
                        cmd.CommandText = cmd.CommandText + Modelo._Util.Util.GetWhere("CRMAtendimentos.Consultor", listaAux);
                    }

                    listaAux = cliforLista.Trim();
                    if (listaAux == "")
                    {
                        listaAux = "*";
                    }
                    if (listaAux != "*")
                    {
                        cmd.CommandText = cmd.CommandText + Modelo._Util.Util.GetWhere("CRMAtendimentos.Clifor", listaAux);
                    }

                    cmd.CommandText = cmd.CommandText + "  order by CRMAtendimentos.Data Desc, CRMAtendimentos.Id ";

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CRMAtendimento atendimento = new CRMAtendimento();

                            // Id, Data, Duracao and Avaliacao are parsed without guards. A NULL in
                            // any of them throws and aborts the whole list.
                            atendimento.Id = int.Parse(reader["Id"].ToString());
                            atendimento.Data = DateTime.Parse(reader["Data"].ToString());
                            atendimento.Consultor.Nome = reader["Consultor"].ToString();
                            atendimento.Clifor.Nome = reader["Clifor"].ToString();
                            atendimento.Contatados = reader["Contato"].ToString();
                            atendimento.Motivo = reader["Motivo"].ToString();
                            atendimento.Acao = reader["Acao"].ToString();
                            // The Motivo column here already holds "motive --> action", so the
                            // action appears twice. Example: a Motivo of "Erro" and an Acao of
                            // "Reiniciar" give Motivo "Erro --> Reiniciar" and MotivoAcao "Erro
                            // --> Reiniciar ==> Reiniciar".
                            atendimento.MotivoAcao = reader["Motivo"]?.ToString().Trim() + " ==> " + reader["Acao"]?.ToString().Trim();
                            atendimento.Duracao = int.Parse(reader["Duracao"].ToString());
                            atendimento.Avaliacao = int.Parse(reader["Avaliacao"].ToString());

                            listaDados.Add(atendimento);
                        }
                    }

                    return listaDados;
                }
                catch (Exception e)
                {
                    throw new Exception("CRMAtendimentoDAL - Falha na coleta de atendimentos. \n" + e.Message);
                }
            }
        }
        /// <summary>
        /// Returns up to 500 attendances whose Motivo contains the keyword, newest Data first, with
        /// no Id tie-break, so rows sharing a date come back in no fixed order. Rows whose Clifor
        /// or Consultor has no match are excluded by the comma joins.
        /// </summary>
        public static IList<CRMAtendimento> GetTable(string palavraChave)
        {
            var listaDados = new List<CRMAtendimento>();

            using (SqlConnection conMaster = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conMaster.Open();

                    SqlCommand cmd = conMaster.CreateCommand();
                    cmd.Connection = conMaster;

                    cmd.CommandText = "select top 500" +
                                      "      CRMAtendimentos.Id as Id, " +
                                      "      CRMAtendimentos.Data as Data, " +
                                      "      Usuarios.Nome as Consultor, " +
                                      "      Clifor.Nome as Clifor, " +
                                      "      CRMAtendimentos.Contatados as Contato, " +
                                      "      CRMAtendimentos.Motivo as Motivo, " +
                                      "      CRMAtendimentos.Acao as Acao," +
                                      "      CRMAtendimentos.Duracao as Duracao," +
                                      "      CRMAtendimentos.Avaliacao as Avaliacao" +
                                      " from CRMAtendimentos, Clifor, Usuarios " +
                                      "where CRMAtendimentos.Clifor = Clifor.codigo " +
                                      "  and CRMAtendimentos.Consultor = Usuarios.Codigo ";

                    // The keyword only ever reaches the SQL as the @PalavraChave value, and it is
                    // compared with Motivo alone, not with Acao or Contatados.
                    cmd.CommandText = cmd.CommandText + " and CRMAtendimentos.Motivo like @PalavraChave ";

                    cmd.CommandText = cmd.CommandText + " order by CRMAtendimentos.Data Desc ";

                    // The timeout is 1200 seconds, far above the SqlCommand default of 30 seconds.
                    cmd.CommandTimeout = 1200;

                    // The keyword is trimmed and wrapped in %, so an empty keyword becomes "%%"
                    // and matches every row whose Motivo is not NULL. Any % or _ typed in the
                    // keyword keeps its LIKE wildcard meaning.
                    cmd.Parameters.AddWithValue("@PalavraChave", "%" + palavraChave.Trim() + "%");

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CRMAtendimento atendimento = new CRMAtendimento();

                            atendimento.Id = int.Parse(reader["Id"].ToString());
                            atendimento.Data = DateTime.Parse(reader["Data"].ToString());
                            atendimento.Consultor.Nome = reader["Consultor"].ToString();
                            atendimento.Clifor.Nome = reader["Clifor"].ToString();
                            atendimento.Contatados = reader["Contato"].ToString();
                            atendimento.Motivo = reader["Motivo"].ToString();
                            atendimento.Acao = reader["Acao"].ToString();
                            atendimento.Duracao = int.Parse(reader["Duracao"].ToString());
                            atendimento.Avaliacao = int.Parse(reader["Avaliacao"].ToString());

                            listaDados.Add(atendimento);
                        }
                    }

                    return listaDados;
                }
                catch (Exception e)
                {
                    throw new Exception("CRMAtendimentoDAL - Falha na coleta de atendimentos por palavra chave. \n" + e.Message);
                }
            }
        }
        /// <summary>
        /// Computes three totals over attendances whose Data lies between dataInf and dataSup,
        /// inclusive, and returns them as strings in a Tupla. C1 is the summed Qualidade of the
        /// distinct clients attended in the range, C2 is the summed Duracao, and C3 is the count.
        /// The three queries run one after another on a single command whose text is replaced each
        /// time.
        /// </summary>
        public static Tupla GetTotais(DateTime dataInf, DateTime dataSup)
        {
            var totais = new Tupla();

            using (SqlConnection conMaster = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conMaster.Open();

                    using (SqlCommand cmd = conMaster.CreateCommand())
                    {
                        cmd.Connection = conMaster;

                        Int32 valor = 0;

                        // c1
                        try
                        {
                            // The distinct subquery combined with IN means a client attended
                            // several times in the range counts its Qualidade only once. Example:
                            // client A with Qualidade 3 attended twice and client B with Qualidade
                            // 2 attended once give C1 = 5.
                            cmd.CommandText = "select " +
                                              "      coalesce(sum(Clifor.Qualidade), 0)" +
                                              " from Clifor " +
                                              "where Clifor.Codigo in (" +
                                              "      select distinct Clifor" +
                                              "	    from CRMAtendimentos";
                            // The bounds enter the SQL as yyyyMMdd literals, so only the date part
                            // of dataInf and dataSup is used. Every query in this method builds
                            // the same range text.
                            cmd.CommandText = cmd.CommandText + " where CRMAtendimentos.Data between '" + dataInf.ToString("yyyyMMdd") + "' and  '" + dataSup.ToString("yyyyMMdd") + "') ";

                            // ExecuteScalar returns an object that the (Int32) cast unboxes, so
                            // the result must come back as an int. The coalesce turns an empty
                            // range into 0 instead of NULL, which this cast could not unbox.
                            valor = (Int32)cmd.ExecuteScalar();

                            totais.C1 = valor.ToString();
                        }
                        catch (Exception e)
                        {
                            // The outer catch wraps each step's error again. Example of the final
                            // message: "CRMAtendimentoDAL - Falha na coleta de totais
                            // estatísticos. \n" then "CRMOSDAL - Falha em somar qualidades. \n"
                            // then the original message.
                            throw new Exception("CRMOSDAL - Falha em somar qualidades. \n" + e.Message);
                        }

                        // c2
                        try
                        {
                            cmd.CommandText = "select " +
                                              "      coalesce(sum(CRMAtendimentos.Duracao), 0)" +
                                              " from CRMAtendimentos";
                            cmd.CommandText = cmd.CommandText + " where CRMAtendimentos.Data between '" + dataInf.ToString("yyyyMMdd") + "' and  '" + dataSup.ToString("yyyyMMdd") + "' ";

                            valor = (Int32)cmd.ExecuteScalar();

                            totais.C2 = valor.ToString();
                        }
                        catch (Exception e)
                        {
                            throw new Exception("CRMOSDAL - Falha em somar durações. \n" + e.Message);
                        }

                        // c3
                        try
                        {
                            // count(*) already returns 0 when no rows match, so the coalesce
                            // leaves it unchanged.
                            cmd.CommandText = "select " +
                                              "      coalesce(count(*), 0)" +
                                              " from CRMAtendimentos";
                            cmd.CommandText = cmd.CommandText + " where CRMAtendimentos.Data between '" + dataInf.ToString("yyyyMMdd") + "' and  '" + dataSup.ToString("yyyyMMdd") + "' ";

                            valor = (Int32)cmd.ExecuteScalar();

                            totais.C3 = valor.ToString();
                        }
                        catch (Exception e)
                        {
                            throw new Exception("CRMOSDAL - Falha em contar os atendimentos. \n" + e.Message);
                        }                        
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("CRMAtendimentoDAL - Falha na coleta de totais estatísticos. \n" + e.Message);
                }

                // Reached only after all three steps succeed. Any failure throws, so a partly
                // filled Tupla is never returned.
                return totais;
            }
        }

        // Auxiliares
        public static void Parametrizar(SqlCommand command, CRMAtendimento atendimento)
        {
            // Binds every named value the insert and the updates use from one CRMAtendimento. It
            // clears the collection first, so a command that already carries parameters does not
            // end up with duplicate names. Each statement simply ignores the parameters its text
            // does not mention. Text keys and free text are trimmed, so each of those strings must
            // be non-null.
            command.Parameters.Clear();

            command.Parameters.Add(new SqlParameter("@Id", atendimento.Id));
            // Data is bound as a DateTime value, not as text, unlike the date literals GetTotais
            // builds.
            command.Parameters.Add(new SqlParameter("@Data", atendimento.Data));
            command.Parameters.Add(new SqlParameter("@Clifor", atendimento.Clifor.Codigo.Trim()));
            // Secundario and Agenda go through Util.GetDBNull before binding, unlike the other
            // values, which are bound as they are after trimming.
            command.Parameters.Add(new SqlParameter("@Secundario", Modelo._Util.Util.GetDBNull<string>(atendimento.Secundario.Id.Trim())));
            command.Parameters.Add(new SqlParameter("@Agenda", Modelo._Util.Util.GetDBNull<int>(atendimento.Agenda.Id)));
            command.Parameters.Add(new SqlParameter("@Contatados", atendimento.Contatados.Trim()));
            command.Parameters.Add(new SqlParameter("@Consultor", atendimento.Consultor.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@Duracao", atendimento.Duracao));
            command.Parameters.Add(new SqlParameter("@Assunto", atendimento.Assunto.Id.Trim()));
            command.Parameters.Add(new SqlParameter("@Motivo", atendimento.Motivo.Trim()));
            command.Parameters.Add(new SqlParameter("@Acao", atendimento.Acao.Trim()));
            command.Parameters.Add(new SqlParameter("@Categoria", atendimento.CodCategoria.Trim()));
            command.Parameters.Add(new SqlParameter("@Avaliacao", atendimento.Avaliacao));
        }
    }
}
