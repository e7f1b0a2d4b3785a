/*
 * Reads, validates, inserts, updates and deletes rows of the CRMAgendas table through SqlClient,
 * and each method opens its own connection from RegraNegocio.Conexao. Incluir and Alterar first
 * run Consistir, which joins the messages of the per-field Consistir* checks, and throw if any
 * text comes back. They then call Existe before writing, and they log INCL, ALTE or EXCL through
 * LoggDAL only after the SQL has run. Database errors are rethrown as a new Exception that carries
 * a "CRMAgendaDAL" prefix and only the original message. Ler and GetTable fill CRMAgenda objects,
 * including their nested Clifor, Prospect and Consultor objects.
 */
using Microsoft.Data.SqlClient;
using Modelo.Chat;
using Modelo.Configuracao;
using Modelo._Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Persistencia.Chat
{
    /// <summary>
    /// Holds only static methods and no fields, so calls share no state apart from the database.
    /// </summary>
    public class CRMAgendaDAL
    {
        //classe para manutenção de dados da tabela CRMAgendas

        public static string Ler(CRMAgenda agenda)
        {
            // Empty when the agenda was found and loaded into the caller's object; otherwise a
            // not-found message. A missing row is reported this way and does not throw.
            string t = "";

            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                dbConnection.Open();
                SqlCommand command = dbConnection.CreateCommand();
                command.Connection = dbConnection;

                try
                {
                    // "top 1" lets the read loop run at most once. Prospect is coalesced to '0' so
                    // that int.Parse below gets a number when the column is NULL, and 0 then
                    // stands for no prospect.
                    command.CommandText =

@"select top 1 
   Id, 
   Data, 
   DuracaoPrevista, 
   Clifor,
   coalesce(Prospect, '0') as Prospect,
   Consultor, 
   Detalhamento, 
   Status, 
   case 
     when Status = 'A' then 'Aberta' 
     when Status = 'I' then 'Fechada' 
   else Status 
   end as StatusNome, 
   Motivo, 
   Origem,
   ConvidadosLista
from CRMAgendas 
where CRMAgendas.Id = @Id ";

                    command.Parameters.Clear();

                    command.Parameters.Add(new SqlParameter("@Id", agenda.Id));

                    // Stays false when the reader returns no row, and that is the only way the
                    // not-found message is set.
                    bool achou = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            achou = true;
                            // The agenda passed in is overwritten in place, so its Clifor,
                            // Prospect and Consultor objects must already exist or these
                            // assignments throw.
                            agenda.Id = int.Parse(reader["Id"].ToString());
                            agenda.Data = DateTime.Parse(reader["Data"].ToString());
                            agenda.DuracaoPrevista = int.Parse(reader["DuracaoPrevista"].ToString());
                            agenda.Clifor.Codigo = reader["Clifor"].ToString();
                            agenda.Prospect.Id = int.Parse(reader["Prospect"].ToString());

                            agenda.Consultor.Codigo = reader["Consultor"].ToString();
                            agenda.Detalhamento = reader["Detalhamento"].ToString();
                            agenda.Status = reader["Status"].ToString();
                            agenda.Motivo = reader["Motivo"].ToString();
                            agenda.Origem = reader["Origem"].ToString();
                            agenda.ConvidadosLista = reader["ConvidadosLista"].ToString();

                            // Loads the related user, clifor and prospect with the codes just
                            // read, filling the nested objects further; the strings these calls
                            // return are not checked here.
                            Persistencia.Cadastro.UsuarioDAL.Ler(agenda.Consultor);
                            Persistencia.Cadastro.CliforDAL.Ler(agenda.Clifor);
                            CRMProspectDAL.Ler(agenda.Prospect);
                        }
                    }
                    
                    if (!achou) { t = "Não existe a agenda. "; }

                }
                catch (Exception ex)
                {
                    // Any exception from the connection, the parsing or the related loads ends up
                    // here, and only its message survives in the new exception.
                    throw new Exception("CRMAgendaDAL - Falha na leitura de agenda. \n" + ex.Message);
                }
                return t;
            }
        }

        
        /// <summary>
        /// True when at least one row has the given Id. SQL Server returns count(*) as int, so the
        /// unboxing cast below matches.
        /// </summary>
        public static bool Existe(int x)
        {
            bool t = true;
            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                dbConnection.Open();
                SqlCommand command = dbConnection.CreateCommand();
                command.Connection = dbConnection;

                try
                {
                    command.CommandText =
                     @"select count(*) from CRMAgendas where Id = @Id ";

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", x));

                    // A zero count is the only case that turns the default true into false.
                    int qtde = (int) command.ExecuteScalar();
                    if (qtde == 0) { t = false; }

                }
                catch (Exception ex)
                {
                    throw new Exception("CRMAgendaDAL - Falha em ver se existe de agenda. \n" + ex.Message);
                }
                return t;
            }
        }

        /// <summary>
        /// Validation runs before the existence check, so invalid data is reported even when the Id
        /// is already taken. The new row gets its Id from the database. The value returned by
        /// scope_identity is used only for the log entry and is not written back to agenda. On
        /// success the method returns "".
        /// </summary>
        public static string Incluir(CRMAgenda agenda)
        {
            string msg = Consistir(agenda);
            if (!msg.Equals(""))
            {
                throw new Exception("CRMAgendaDAL - Erros detectados.\n" + msg);
            }

            if (Existe(agenda.Id))
            {
                throw new Exception("CRMAgendaDAL - Já existe a agenda.");
            }

            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = dbConnection.CreateCommand())
                {
                    dbConnection.Open();
                    try
                    {
                        // The trailing select returns the identity generated by this insert as an
                        // int, and ExecuteScalar picks it up as the single result.
                        command.CommandText = @"insert into CRMAgendas ( 
    Data, 
    DuracaoPrevista, 
    Clifor,
    Prospect,
    Consultor, 
    Detalhamento, 
    Status, 
    Motivo, 
    Origem,
    ConvidadosLista
) Values ( 
    @Data, 
    @DuracaoPrevista, 
    @Clifor,
    @Prospect,
    @Consultor,  
    @Detalhamento, 
    @Status, 
    @Motivo, 
    @Origem,
    @ConvidadosLista
); select cast(scope_identity() as int) ";

                        Parametrizar(command, agenda);
                        object novoId = command.ExecuteScalar();
                        // The log entry is written only after ExecuteScalar returns without
                        // throwing. A failed insert therefore leaves no "INCL" record.
                        Cadastro.LoggDAL.Incluir("CRMAgenda", Convert.ToString(novoId), "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        // A failure inside LoggDAL.Incluir is also caught here and is reported as
                        // an insert failure, even though the row may already be stored.
                        throw new Exception("CRMAgendaDAL - Falha na inclusão de agenda. \n" + ex.Message);
                    }
                    return "";
                }
            }

        }

        /// <summary>
        /// Alterar has the same order of steps as Incluir but requires the row to exist. Since any
        /// validation text throws, the msg returned is always "".
        /// </summary>
        public static string Alterar(CRMAgenda agenda)
        {

            string msg = Consistir(agenda);
            if (!msg.Equals(""))
            {
                throw new Exception("CRMAgendaDAL - Erros detectados.\n" + msg);
            }

            if (!Existe(agenda.Id))
            {
                throw new Exception("CRMAgendaDAL - Não existe a agenda.");
            }

            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = dbConnection.CreateCommand())
                {
                    dbConnection.Open();
                    
                    try
                    {
                        // Every column except Id is rewritten from the object, so fields left
                        // unset on agenda overwrite the stored values.
                        command.CommandText = 
                            
@" update CRMAgendas set 
    Data = @Data, 
    DuracaoPrevista = @DuracaoPrevista, 
    Clifor = @Clifor,
    Prospect = @Prospect,
    Consultor = @Consultor, 
    Detalhamento = @Detalhamento, 
    Status = @Status, 
    Motivo = @Motivo, 
    Origem = @Origem,
    ConvidadosLista = @ConvidadosLista
where Id = @Id ";

                        command.Connection = dbConnection;
                        Parametrizar(command, agenda);
                        command.ExecuteNonQuery();
                        // The log entry is written only after ExecuteNonQuery succeeds. A failure
                        // in the log call is still reported as a failed update.
                        Cadastro.LoggDAL.Incluir("CRMAgenda", agenda.Id.ToString(), "ALTE", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CRMAgendaDAL - Falha na alteração de agenda. \n" + ex.Message);
                    }
                    return msg;
                }
            }

        }

        /// <summary>
        /// Only the existence check runs before the delete, and no field validation is done. The
        /// return value is always "".
        /// </summary>
        public static string Excluir(CRMAgenda agenda)
        {
            string t = "";
            if (!Existe(agenda.Id))
            {
                throw new Exception("CRMAgendaDAL - Não existe a agenda.");
            }

            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = dbConnection.CreateCommand())
                {
                    dbConnection.Open();
                    try
                    {
                        // This command is built by hand with @Id alone and does not go through
                        // Parametrizar.
                        command.CommandText = " delete from CRMAgendas where Id = @Id ";

                        command.Parameters.Add(new SqlParameter("@Id", agenda.Id));

                        command.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("CRMAgenda", agenda.Id.ToString(), "EXCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("CRMAgendaDAL - Falha na exclusão de agenda. \n" + ex.Message);
                    }
                    return t;
                }
            }
        }

        /// <summary>
        /// Each validator returns either "" or one line ending in a newline, so an empty total
        /// means the agenda passed every check. The Clifor, Prospect and Consultor checks query the
        /// database. An exception from any step, such as a null nested object or a null string, is
        /// rewrapped with this method's prefix.
        /// </summary>
        public static string Consistir(CRMAgenda agenda)
        {
            string msg = "";
            try
            {
                msg += ConsistirId(agenda.Id.ToString());
                msg += ConsistirData(agenda.Data.ToString());
                msg += ConsistirDuracaoPrevista(agenda.DuracaoPrevista.ToString());
                msg += ConsistirClifor(agenda.Clifor.Codigo);
                msg += ConsistirProspect(agenda.Prospect.Id.ToString());
                
                msg += ConsistirConsultor(agenda.Consultor.Codigo);
                msg += ConsistirDetalhamento(agenda.Detalhamento);
                msg += ConsistirStatus(agenda.Status);
                msg += ConsistirMotivo(agenda.Motivo);
                msg += ConsistirOrigem(agenda.Origem);
                msg += ConsistirConvidadosLista(agenda.ConvidadosLista);

                return msg;
            }
            catch (Exception ex)
            {
                throw new Exception("CRMAgendaDAL - Erro na consistência de agenda. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Fails when Util.ConsistirNum, called with 0, 0 and 99999, returns any text. The message
        /// echoes the value.
        /// </summary>
        public static string ConsistirId(string x)
        {
            string t = "";
            if (!Util.ConsistirNum(x, 0, 0, 99999).Equals("")) t = "Id inválido.  " + x + Environment.NewLine;
            return t;
        }

        public static string ConsistirData(string x)
        {
            string t = "";
            // The offending value is echoed in the message, which starts with a space unlike the
            // other messages.
            if (!Util.ConsistirData(x, 7200, 720).Equals("")) t = " Data inválida. " + x + Environment.NewLine;
            return t;
        }

        public static string ConsistirDuracaoPrevista(string x)
        {
            string t = "";
            if (!Util.ConsistirNum(x, 0, 1, 9999).Equals("")) t = "Duração prevista inválido.  " + x + Environment.NewLine;
            return t;
        }

        /// <summary>
        /// Not among the checks that Consistir runs.
        /// </summary>
        public static string ConsistirHora(string x)
        {
            string t = "";
            if (!Util.ConsistirNum(x, 0, 0, 23).Equals("")) t = "Hora inválida.  " + x + Environment.NewLine;
            return t;
        }

        /// <summary>
        /// Also not called by Consistir in this class.
        /// </summary>
        public static string ConsistirMaximoAgendado(string x)
        {
            string t = "";
            if (!Util.ConsistirNum(x, 0, 1, 9999).Equals("")) t = "Número máximo de agendas inválido.  " + x + Environment.NewLine;
            return t;
        }

        public static string ConsistirClifor(string x)
        {
            string t = "";
            // Valid only when CliforDAL.Existe finds the code, so this check costs a database
            // round trip.
            if (!Cadastro.CliforDAL.Existe(x)) t = "Clifor inválido.  " + x + Environment.NewLine;
            return t;
        }

        /// <summary>
        /// The numeric check runs first, so int.Parse is reached only for text that passed it. For
        /// example, "0" passes with no lookup because it means no prospect, "12" passes only if
        /// CRMProspectDAL.Existe(12) is true, and "abc" returns the format message at once.
        /// </summary>
        public static string ConsistirProspect(string x)
        {
            string t = "";
            if (Util.ConsistirNum(x, 0, 0, 999999999) != "")
            {
                return "Id de prospect inválido.  " + x + Environment.NewLine;
            } else
            {
                if (int.Parse(x) != 0)
                {
                    if (!CRMProspectDAL.Existe(int.Parse(x))) return "Prospect não existe.  " + x + Environment.NewLine;
                }
            }
            return t;
        }

        public static string ConsistirConsultor(string x)
        {
            string t = "";
            // Valid only when UsuarioDAL.Existe finds the consultant code.
            if (!Cadastro.UsuarioDAL.Existe(x)) t = "Consultor inválido.  " + x + Environment.NewLine;
            return t;
        }

        public static string ConsistirDetalhamento(string x)
        {
            string t = "";
            // 4000 is the length passed to Util.ConsistirAlfa, which is called here with its full
            // namespace.
            if (!Modelo._Util.Util.ConsistirAlfa(x, 4000).Equals("")) t = "Detalhamento inválido.  " + x + Environment.NewLine;
            return t;
        }

        /// <summary>
        /// Both checks run, so a bad value can produce two lines. The regex trims first and is
        /// case-sensitive: " A " passes the regex, while "a" or "AF" fail it. A null status throws
        /// at Trim, and Consistir wraps that exception.
        /// </summary>
        public static string ConsistirStatus(string x)
        {
            string t = "";
            if (!Util.ConsistirFaixa(x, "A|F").Equals("")) t = "Status inválido.  " + x + Environment.NewLine;
            if (!Regex.IsMatch(x.Trim(), "(^[AF]{1,1}$)"))
            {
                t = t + "Status regex inválido. " + x + Environment.NewLine;
            }
            return t;
        }

        public static string ConsistirMotivo(string x)
        {
            string t = "";
            // 60 is the length limit passed to Util.ConsistirAlfaBranco.
            if (!Util.ConsistirAlfaBranco(x, 60).Equals("")) t = "Notivo inválido.  " + x + Environment.NewLine;
            return t;
        }

        public static string ConsistirOrigem(string x)
        {
            string t = "";
            // Uses the same helper and the same limit of 60 as Motivo.
            if (!Util.ConsistirAlfaBranco(x, 60).Equals("")) t = "Origem inválido.  " + x + Environment.NewLine;
            return t;
        }

        public static string ConsistirConvidadosLista(string x)
        {
            string t = "";
            // Uses a limit of 512 for the list of guests.
            if (!Util.ConsistirAlfaBranco(x, 512).Equals("")) t = "Lista de convidados  inválida.  " + x + Environment.NewLine;
            return t;
        }

        /// <summary>
        /// Returns open agendas (Status 'A') ordered by date, for consultant codes between
        /// consultorInf and consultorSup inclusive, since SQL BETWEEN includes both bounds. The
        /// inner joins drop agendas whose clifor or consultant row is missing. The left join keeps
        /// agendas with no prospect, and the coalesce calls turn those into Id 0 and empty strings.
        /// </summary>
        public static IList<CRMAgenda> GetTable(string consultorInf, string consultorSup, string chaterInf, string chaterSup)
        {
            IList<CRMAgenda> l = new List<CRMAgenda>();

            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                dbConnection.Open();
                SqlCommand command = dbConnection.CreateCommand();
                command.Connection = dbConnection;

                try
                {
                    string cmd =
 @"select  
   CRMAgendas.Id as Agenda, 
   CRMAgendas.Data as Data, 
   Clifor.Codigo as Clifor, 
   Clifor.Nome as CliforNome, 
   Clifor.Telefone as TelefoneClifor,
   Usuarios.Nome as Consultor, 
   CRMAgendas.Detalhamento as Detalhes,
   coalesce(CRMProspects.Id, 0) as Prospect,
   coalesce(CRMProspects.Nome, '') as ProspectNome,
   coalesce(CRMProspects.Telefone, '') as Telefone
from CRMAgendas
     inner join Clifor 
        on Clifor.Codigo = CRMAgendas.Clifor
     inner join Usuarios
        on Usuarios.Codigo  = CRMAgendas.Consultor
       and Usuarios.Codigo between @ConsultorInf and @ConsultorSup
      left join CRMProspects
        on CRMProspects.Id = CRMAgendas.Prospect
where CRMAgendas.Status     = 'A' 
order by CRMAgendas.Data ";

                    command.CommandText = cmd;
                    command.Parameters.Clear();

                    // Only the consultant bounds are bound as parameters. Passing the same code
                    // twice limits the list to that one consultant.
                    command.Parameters.Add(new SqlParameter("@ConsultorInf", consultorInf));
                    command.Parameters.Add(new SqlParameter("@ConsultorSup", consultorSup));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each row gets a new CRMAgenda, whose nested Clifor, Prospect and
                            // Consultor objects are assigned below and so must already exist after
                            // construction.
                            CRMAgenda i = new CRMAgenda();
                            i.Id = int.Parse(reader["Agenda"].ToString());
                            i.Data = DateTime.Parse(reader["Data"].ToString());
                            i.Clifor.Codigo = reader["Clifor"].ToString();
                            i.Clifor.Nome = reader["CliforNome"].ToString();
                            // The one clifor phone column is copied into both
                            // Secundario.TelefonePrincipal and Endereco.Telefone.
                            i.Clifor.Secundario.TelefonePrincipal = reader["TelefoneClifor"].ToString();
                            i.Clifor.Endereco.Telefone = reader["TelefoneClifor"].ToString();
                            i.Prospect.Id = int.Parse(reader["Prospect"].ToString());
                            i.Prospect.Nome = reader["ProspectNome"].ToString();
                            i.Prospect.Telefone = reader["Telefone"].ToString();
                            // Consultor receives the user's name, not the code, because the query
                            // selects Usuarios.Nome under the alias Consultor.
                            i.Consultor.Nome = reader["Consultor"].ToString();
                            i.Detalhamento = reader["Detalhes"].ToString();

                            l.Add(i);
                        }
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("CRMAgendaDAL - Falha na coleta de agendas. \n" + ex.Message);
                }
                return l;
            }
        }
    
        /// <summary>
        /// Counts one consultant's open agendas whose date is at or before getdate(), which is the
        /// database server's current time and not the application's. A null consultor throws at
        /// Trim inside the try and is rewrapped.
        /// </summary>
        public static int GetVencidas(string consultor)
        {
            int q = 0;
            using (SqlConnection dbConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                dbConnection.Open();
                SqlCommand command = dbConnection.CreateCommand();
                command.Connection = dbConnection;

                try
                {
                    string cmd =
 @" select count(*)  
   from CRMAgendas 
  where CRMAgendas.Status     = 'A' 
    and CRMAgendas.Data <=  getdate() ";

                    // The consultant filter is appended to the base text, so the final SQL has
                    // both date and consultant conditions.
                    cmd = cmd + "  and CRMAgendas.Consultor  = @Consultor ";

                    command.CommandText = cmd;
                    command.Parameters.Add(new SqlParameter("@Consultor", consultor.Trim()));

                    q = (int)command.ExecuteScalar();

                }
                catch (Exception ex)
                {
                    throw new Exception("CRMAgendaDAL - Falha na contagem de agendas abertas. \n" + ex.Message);
                }
                return q;
            }

        }

        /// <summary>
        /// Adds all eleven parameters that the insert and update texts use. It never clears the
        /// collection, so it expects a fresh command, which Incluir and Alterar create. String
        /// fields are trimmed and must not be null. The Prospect Id goes through Util.GetDBNull
        /// instead of being bound directly.
        /// </summary>
        public static void Parametrizar(SqlCommand command, CRMAgenda agenda)
        {
            command.Parameters.Add(new SqlParameter("@Id", agenda.Id));
            command.Parameters.Add(new SqlParameter("@Data", agenda.Data));
            command.Parameters.Add(new SqlParameter("@DuracaoPrevista", agenda.DuracaoPrevista));
            command.Parameters.Add(new SqlParameter("@Clifor", agenda.Clifor.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@Prospect", Util.GetDBNull(agenda.Prospect.Id)));
            command.Parameters.Add(new SqlParameter("@Consultor", agenda.Consultor.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@Detalhamento", agenda.Detalhamento.Trim()));
            command.Parameters.Add(new SqlParameter("@Status", agenda.Status.Trim()));
            command.Parameters.Add(new SqlParameter("@Motivo", agenda.Motivo.Trim()));
            command.Parameters.Add(new SqlParameter("@Origem", agenda.Origem.Trim()));
            command.Parameters.Add(new SqlParameter("@ConvidadosLista", agenda.ConvidadosLista.Trim()));
        }


    }
}
