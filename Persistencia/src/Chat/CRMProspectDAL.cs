/*
 * Reads, checks, inserts, updates and deletes rows of the CRMProspects table for a CRMProspect
 * object, using a new SqlConnection per call built from RegraNegocio.Conexao. Ler fills the given
 * object in place and then asks the Clifor, Territorio, CRMAtividade, Usuario and Origem data
 * classes to fill its related objects. Existe is built on Ler, and Incluir, Alterar and Excluir
 * call Existe before touching the table. Incluir and Alterar also run Consistir, which joins one
 * message per invalid field, and each write is followed by a LoggDAL.Incluir audit entry once the
 * transaction commits.
 */
using Modelo.Chat;
using System;
using Modelo._Util;
using Microsoft.Data.SqlClient;
using Persistencia.Cadastro;
using Modelo.Configuracao;
using Persistencia.Configuracao;

namespace Persistencia.Chat
{
    /// <summary>
    /// Has only static members and keeps no state, so every call opens and disposes its own
    /// connection.
    /// </summary>
    public class CRMProspectDAL
    {
        /// <summary>
        /// Looks the prospect up by prospect.Id and copies the columns into the same object.
        /// Returns an empty string when the row was found, or a "not found" message, which Existe
        /// relies on; database or parse failures are thrown instead.
        /// </summary>
        public static string Ler(CRMProspect prospect)
        {
            string resultado = "";

            //SQLCommand
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection is opened before the try, so an open failure reaches the caller
                // without the "Falha na leitura" prefix.
                connection.Open();
                var command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    string sql =
                        @" select top 1 
       CRMProspects.Nome,
       CRMProspects.Contato,
       CRMProspects.telefone,
       CRMProspects.EMail,
       CRMProspects.Ficha,
       CRMProspects.Clifor, 
       CRMProspects.Qualificacao, 
       CRMProspects.Potencial,
       CRMProspects.Atividade,
       CRMProspects.Status,
       case 
         when CRMProspects.Status = 'A' then 'Ativo' 
         when CRMProspects.Status = 'I' then 'Inativo' 
         when CRMProspects.Status = 'B' then 'Bloqueado' 
       else 'Ativo' 
       end as StatusNome, 
       CRMProspects.Territorio, 
       CRMProspects.Consultor, 
       CRMProspects.ConsultoresLista,
       CRMProspects.Origem
  from CRMProspects 
 where CRMProspects.Id = @Id";


                    command.CommandText = sql;
                    command.Parameters.Clear();
                    // Only @Id is bound; Clear keeps the parameter list to this single entry.
                    command.Parameters.Add(new SqlParameter("@Id", prospect.Id));

                    // Stays false when no row matches, which is how the empty result that means
                    // "found" is told apart from the message.
                    bool achei = false;
                    using (SqlDataReader rd = command.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            achei = true;

                            // Clifor, Atividade, Territorio, Consultor and Origem are nested
                            // objects that must already exist on the prospect, since only their
                            // key fields are set here.
                            prospect.Clifor.Codigo = rd["Clifor"].ToString().Trim();
                            prospect.Nome = rd["Nome"].ToString().Trim();
                            prospect.Contato = rd["Contato"].ToString().Trim();
                            prospect.Telefone = rd["Telefone"].ToString().Trim();
                            prospect.EMail = rd["EMail"].ToString().Trim();
                            prospect.Ficha = rd["Ficha"].ToString().Trim();
                            prospect.Qualificacao = rd["Qualificacao"].ToString().Trim();
                            // Potencial is parsed from the column text, so a null column gives an
                            // empty string, makes int.Parse throw, and surfaces as a read failure.
                            prospect.Potencial = int.Parse(rd["Potencial"].ToString());
                            prospect.Atividade.Id = rd["Atividade"].ToString().Trim();
                            prospect.Status = rd["Status"].ToString().Trim();
                            prospect.StatusNome = rd["StatusNome"].ToString().Trim();
                            prospect.Territorio.Codigo = rd["Territorio"].ToString().Trim();
                            prospect.Consultor.Codigo = rd["Consultor"].ToString().Trim();
                            prospect.ConsultoresLista = rd["ConsultoresLista"].ToString().Trim();
                            prospect.Origem.Codigo = rd["Origem"].ToString().Trim();

                            // Once the key fields are set, each related object is filled by its
                            // own data class, which opens further connections while this reader is
                            // still open.
                            Persistencia.Cadastro.CliforDAL.Ler(prospect.Clifor);
                            Persistencia.Cadastro.TerritorioDAL.Ler(prospect.Territorio);
                            Persistencia.Chat.CRMAtividadeDAL.Ler(prospect.Atividade);
                            Persistencia.Cadastro.UsuarioDAL.Ler(prospect.Consultor);
                            Persistencia.Chat.CRMAtividadeDAL.Ler(prospect.Atividade);
                            Persistencia.Configuracao.OrigemDAL.Ler(prospect.Origem);
                        }
                    }

                    // Any value other than an empty string in resultado makes Existe report the
                    // prospect as missing.
                    if (!achei)
                    {
                        resultado = "Não existe o prospect. ";
                    }
                }

                catch (Exception ex)
                {
                    // Only the inner message text is kept in the new exception, after the class
                    // prefix and a line break.
                    throw new Exception("CRMProspectDAL - Falha na leitura de prospect. \n" + ex.Message);
                }

                return resultado;
            }
        }

        /// <summary>
        /// Returns true only when Ler finds a row for the id. A throwaway prospect is filled for
        /// the check, so the related lookups in Ler also run, and any exception from Ler reaches
        /// the caller.
        /// </summary>
        public static bool Existe(int id)
        {
            string resultado = "";

            var prospect = new CRMProspect();
            prospect.Id = id;
            resultado = CRMProspectDAL.Ler(prospect);

            // Any text from Ler, not only the "not found" message, means false here.
            if (resultado.Equals(""))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Validates, refuses a prospect whose Id already exists, inserts the row in a transaction
        /// and then writes an INCL audit entry. It either throws or returns an empty string.
        /// </summary>
        public static string Incluir(CRMProspect prospect)
        {

            // Consistir returns the joined field messages; any text at all stops the insert before
            // a connection is opened.
            string resultado = Consistir(prospect);

            if (resultado != "")
            {
                throw new Exception("CRMProspectDAL - Erros detectados.\n" + resultado);
            }

            // A prospect whose Id has no row (for example 0 on a new object) passes this check.
            if (Existe(prospect.Id))
            {
                throw new Exception("CRMProspectDAL - Já existe o prospect.");
            }

            //SQLCommand
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                // If anything throws before Commit, disposing the transaction rolls the insert
                // back.
                using (SqlTransaction trans = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = trans;
                        try
                        {


                            // Id is left out of the column list, and the trailing select returns
                            // the identity value the insert produced in this scope as an int.
                            string sql =
                                @" insert into CRMProspects ( 
     Nome,
     Contato,
     Telefone,
     EMail,
     Ficha,
     Clifor, 
     Qualificacao, 
     Potencial, 
     Atividade, 
     Status, 
     Territorio, 
     Consultor, 
     ConsultoresLista,
     Origem
 ) values ( 
     @Nome,
     @Contato,
     @Telefone,
     @EMail,
     @Ficha,
     @Clifor, 
     @Qualificacao, 
     @Potencial, 
     @Atividade, 
     @Status, 
     @Territorio, 
     @Consultor, 
     @ConsultoresLista,
     @Origem
); select cast(SCOPE_IDENTITY() as int) ";

                            command.CommandText = sql;
                            // Parametrizar also binds @Id, which this insert text does not use;
                            // prospect.Id is not updated with the new value.
                            Parametrizar(command, prospect);
                            // ExecuteScalar returns the first column of the first result, which is
                            // the casted SCOPE_IDENTITY from the second statement.
                            object novoId = command.ExecuteScalar();
                            // The audit call runs after Commit, so if it throws, the row stays
                            // inserted while the caller gets the "Falha na inclusão" exception.
                            trans.Commit();
                            // The Id passed to the audit entry is the value the database assigns,
                            // read back after the insert, since the column list has no Id.
                            Persistencia.Cadastro.LoggDAL.Incluir("CRMProspect", Convert.ToString(novoId), "INCL", "");
                        }

                        catch (Exception ex)
                        {
                            // Exceptions from Parametrizar, the insert, Commit and the audit call
                            // all end up here with only their message kept.
                            throw new Exception("CRMProspectDAL - Falha na inclusão de prospect. \n" + ex.Message);
                        }

                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Validates, requires an existing row for prospect.Id, updates every column but Id in a
        /// transaction and writes an ALTE audit entry. It returns the Consistir result, which is
        /// empty by the time it gets that far.
        /// </summary>
        public static string Alterar(CRMProspect prospect)
        {

            string resultado = Consistir(prospect);

            if (resultado != "")
            {
                throw new Exception("CRMProspectDAL - Erros detectados.\n" + resultado);
            }

            // The existence check runs on its own connection before the update's transaction
            // begins.
            if (!Existe(prospect.Id))
            {
                throw new Exception("CRMProspectDAL - Não existe o prospect.");
            }

            //SQLCommand
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                using (SqlTransaction trans = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = trans;
                        try
                        {

                            // All fourteen data columns are overwritten from the object, so fields
                            // left blank on it are written as blank.
                            string sql =
                                @"update CRMProspects set 
       Nome = @Nome,
       Contato = @Contato,
       EMail = @EMail,
       Telefone = @Telefone,
       Ficha = @Ficha,
       Qualificacao = @Qualificacao, 
       Potencial = @Potencial, 
       Atividade = @Atividade, 
       Status = @Status, 
       Territorio = @Territorio, 
       Consultor = @Consultor, 
       ConsultoresLista = @ConsultoresLista,
       Origem = @Origem,
       Clifor = @Clifor
 where Id = @Id";


                            command.CommandText = sql;
                            command.Connection = connection;
                            // Parametrizar clears and rebinds every parameter, @Id included, which
                            // the where clause needs.
                            Parametrizar(command, prospect);
                            command.ExecuteNonQuery();
                        }

                        catch (Exception ex)
                        {
                            // Only failures of parameter binding and the update itself get this
                            // prefix; Commit and the audit call sit outside the try.
                            throw new Exception("CRMProspectDAL - Falha na alteração de prospect. \n" + ex.Message);
                        }
                        // An update that matches no row still commits without error, since the
                        // affected row count is not checked.
                        trans.Commit();
                        // The audit key is the prospect's own Id, since an update does not change
                        // it.
                        Persistencia.Cadastro.LoggDAL.Incluir("CRMProspect", prospect.Id.ToString(), "ALTE", "");

                        return resultado;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the row for prospect.Id after checking that it exists, then writes an EXCL audit
        /// entry. It always returns an empty string or throws.
        /// </summary>
        public static string Excluir(CRMProspect prospect)
        {
            string resultado = "";

            if (!Existe(prospect.Id))
            {
                throw new Exception("CRMProspectDAL - Não existe o prospect.");
            }

            //SQLCommand
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                using (SqlTransaction trans = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = trans;
                        try
                        {

                            // Only the Id is used; no other field of the prospect is read or
                            // validated.
                            command.CommandText = " delete from CRMProspects where Id = @Id ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Id", prospect.Id));

                            command.ExecuteNonQuery();
                            // As in Incluir, the audit entry follows Commit, so an audit failure
                            // is reported as a deletion failure after the row is already gone.
                            trans.Commit();
                            Persistencia.Cadastro.LoggDAL.Incluir("CRMProspect", prospect.Id.ToString(), "EXCL", "");
                        }

                        catch (Exception ex)
                        {
                            // The transaction has not committed if the delete itself threw, so
                            // disposing it rolls the change back.
                            throw new Exception("CRMProspectDAL - Falha na exclusão de prospect. \n" + ex.Message);
                        }

                        return resultado;
                    }
                }
            }
        }

        /// <summary>
        /// Runs every field check and joins their messages, each ending with a new line; an empty
        /// result means the prospect is valid. Clifor, Atividade, Territorio, Consultor and Origem
        /// are checked by database lookups.
        /// </summary>
        public static string Consistir(CRMProspect prospect)
        {
            string resultado = "";

            try
            {
                // Numeric fields are passed as text so the same string checks apply; a null string
                // field or nested object throws here and is wrapped below.
                resultado += CRMProspectDAL.ConsistirId(prospect.Id.ToString());
                resultado += CRMProspectDAL.ConsistirClifor(prospect.Clifor.Codigo);
                resultado += CRMProspectDAL.ConsistirNome(prospect.Nome);
                resultado += CRMProspectDAL.ConsistirContato(prospect.Contato);
                resultado += CRMProspectDAL.ConsistirEMail(prospect.EMail);
                resultado += CRMProspectDAL.ConsistirFicha(prospect.Ficha);
                resultado += CRMProspectDAL.ConsistirTelefone(prospect.Telefone);
                resultado += CRMProspectDAL.ConsistirQualificacao(prospect.Qualificacao);
                resultado += CRMProspectDAL.ConsistirPotencial(prospect.Potencial.ToString());
                resultado += CRMProspectDAL.ConsistirAtividade(prospect.Atividade.Id);
                resultado += CRMProspectDAL.ConsistirStatus(prospect.Status);
                resultado += CRMProspectDAL.ConsistirTerritorio(prospect.Territorio.Codigo);
                resultado += CRMProspectDAL.ConsistirConsultor(prospect.Consultor.Codigo);
                resultado += CRMProspectDAL.ConsistirConsultoresLista(prospect.ConsultoresLista);
                resultado += CRMProspectDAL.ConsistirOrigem(prospect.Origem.Codigo);

                return resultado;
            }

            catch (Exception ex)
            {
                // A lookup failure inside any check is also reported here as a validation failure.
                throw new Exception("CRMProspectDAL - Falha na consistência de prospect. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Any non-empty return from Util.ConsistirNum makes the Id invalid; the bounds passed are
        /// 0 to 999999999.
        /// </summary>
        public static string ConsistirId(string x)
        {
            string resultado = "";

            if (Util.ConsistirNum(x, 0, 0, 999999999) != "")
            {
                resultado = "Id inválido.  " + x + Environment.NewLine;
            }
            return resultado;

        }
        /// <summary>
        /// Blank or whitespace-only codes are accepted without a lookup; otherwise CliforDAL.Existe
        /// must find the code. Territorio and Consultor follow the same rule.
        /// </summary>
        public static string ConsistirClifor(string x)
        {
            string resultado = "";

            if (!x.Trim().Equals(""))
            {
                if (!Persistencia.Cadastro.CliforDAL.Existe(x))
                    resultado = "Clifor inválido.  " + x + Environment.NewLine;
            }

            return resultado;
        }
        /// <summary>
        /// Nome and Telefone use Util.ConsistirAlfa with a 60 limit, whereas Contato, EMail, Ficha
        /// and ConsultoresLista use Util.ConsistirAlfaBranco with their own limits.
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string resultado = "";

            if (Util.ConsistirAlfa(x, 60) != "")
            {
                resultado = "Nome inválido.  " + x + Environment.NewLine;
            }
            return resultado;

        }
        public static string ConsistirContato(string x)
        {
            string resultado = "";

            if (Util.ConsistirAlfaBranco(x, 180) != "")
            {
                resultado = "Contato inválido.  " + x + Environment.NewLine;
            }
            return resultado;

        }
        public static string ConsistirEMail(string x)
        {
            string resultado = "";

            if (Util.ConsistirAlfaBranco(x, 512) != "")
            {
                resultado = "EMail inválido.  " + x + Environment.NewLine;
            }
            return resultado;

        }
        public static string ConsistirFicha(string x)
        {
            string resultado = "";

            if (Util.ConsistirAlfaBranco(x, 8000) != "")
            {
                resultado = "Ficha inválida.  " + x + Environment.NewLine;
            }
            return resultado;

        }
        public static string ConsistirTelefone(string x)
        {
            string resultado = "";

            if (Util.ConsistirAlfa(x, 60) != "")
            {
                resultado = "Telefone inválido.  " + x + Environment.NewLine;
            }
            return resultado;

        }
        /// <summary>
        /// The value must pass Util.ConsistirFaixa against CRMProspect.QualificacoesValidas.
        /// </summary>
        public static string ConsistirQualificacao(string x)
        {
            string resultado = "";

            if (!Util.ConsistirFaixa(x, Modelo.Chat.CRMProspect.QualificacoesValidas).Equals(""))
                resultado = "Qualificação inválida.  " + x + Environment.NewLine;

            return resultado;
        }
        /// <summary>
        /// Two checks run one after the other, and the second message replaces the first when both
        /// fail.
        /// </summary>
        public static string ConsistirPotencial(string x)
        {
            string resultado = "";

            if (!Util.ConsistirNum(x, 0, 0, 99999).Equals(""))
                resultado = "Potencial inválido.  Não numérico, menor que zero ou maior que 99999. " + x + Environment.NewLine;

            // A value such as "12.5" fails int.TryParse, so the "Deve ser um inteiro" message is
            // the one returned.
            int y;
            if (!int.TryParse(x, out y))
                resultado = "Potencial inválido.  Deve ser um inteiro. " + x + Environment.NewLine;

            return resultado;
        }
        /// <summary>
        /// Unlike Clifor, Territorio and Consultor, a blank Atividade still goes through
        /// CRMAtividadeDAL.Existe.
        /// </summary>
        public static string ConsistirAtividade(string x)
        {
            string resultado = "";

            if (!Persistencia.Chat.CRMAtividadeDAL.Existe(x))
                resultado = "Atividade inválida.  " + x + Environment.NewLine;

            return resultado;
        }
        public static string ConsistirStatus(string x)
        {
            string resultado = "";

            if (!Util.ConsistirFaixa(x, Modelo.Chat.CRMProspect.StatussValidos).Equals(""))
                resultado = "Status inválido.  " + x + Environment.NewLine;

            return resultado;
        }
        /// <summary>
        /// Blank territory codes are allowed; only non-blank ones must be found by
        /// TerritorioDAL.Existe.
        /// </summary>
        public static string ConsistirTerritorio(string x)
        {
            string resultado = "";

            if (!x.Trim().Equals(""))
            {
                if (!Persistencia.Cadastro.TerritorioDAL.Existe(x))
                    resultado = "Território inválido.  " + x + Environment.NewLine;
            }

            return resultado;
        }
        /// <summary>
        /// The consultant code is looked up with UsuarioDAL.Existe, and only when it is not blank.
        /// </summary>
        public static string ConsistirConsultor(string x)
        {
            string resultado = "";

            if (!x.Trim().Equals(""))
            {
                if (!Persistencia.Cadastro.UsuarioDAL.Existe(x))
                    resultado = "Consultor inválido.  " + x + Environment.NewLine;
            }

            return resultado;
        }
        public static string ConsistirConsultoresLista(string x)
        {
            string resultado = "";

            if (!Util.ConsistirAlfaBranco(x, 512).Equals(""))
                resultado = "Lista de consultores com acesso inválida.  " + x + Environment.NewLine;

            return resultado;
        }
        /// <summary>
        /// Origem is always looked up, so a blank code is valid only if OrigemDAL.Existe accepts
        /// it.
        /// </summary>
        public static string ConsistirOrigem(string x)
        {
            string resultado = "";

            if (!Persistencia.Configuracao.OrigemDAL.Existe(x))
                resultado = "Origem inválida.  " + x + Environment.NewLine;

            return resultado;
        }


        public static void Parametrizar(SqlCommand command, CRMProspect prospect)
        {
            // Clearing first lets the same command be filled again without duplicate parameter
            // names.
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Id", prospect.Id));
            // Codes, Qualificacao, Status and ConsultoresLista are trimmed before binding, while
            // Nome, Contato, Telefone, EMail and Ficha are sent as they are; a null value in any
            // trimmed field throws.
            command.Parameters.Add(new SqlParameter("@Clifor", prospect.Clifor.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@Nome", prospect.Nome));
            command.Parameters.Add(new SqlParameter("@Contato", prospect.Contato));
            command.Parameters.Add(new SqlParameter("@Telefone", prospect.Telefone));
            command.Parameters.Add(new SqlParameter("@EMail", prospect.EMail));
            command.Parameters.Add(new SqlParameter("@Ficha", prospect.Ficha));
            command.Parameters.Add(new SqlParameter("@Qualificacao", prospect.Qualificacao.Trim()));
            command.Parameters.Add(new SqlParameter("@Potencial", prospect.Potencial));
            command.Parameters.Add(new SqlParameter("@Atividade", prospect.Atividade.Id.Trim()));
            command.Parameters.Add(new SqlParameter("@Status", prospect.Status.Trim()));
            command.Parameters.Add(new SqlParameter("@Territorio", prospect.Territorio.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@Consultor", prospect.Consultor.Codigo.Trim()));
            command.Parameters.Add(new SqlParameter("@ConsultoresLista", prospect.ConsultoresLista.Trim()));
            command.Parameters.Add(new SqlParameter("@Origem", prospect.Origem.Codigo.Trim()));

        }
    }
}
