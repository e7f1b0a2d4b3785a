/*
 * Reads, validates, inserts, updates and deletes bank cheque records in the Cheques table, and
 * manages their links to cash entries in ChequesOcorrencias, all through ADO.NET against the
 * connection string in RegraNegocio.Conexao. Write methods that open their own connection check
 * their input first, through Consistir, an existence check, or CaixaLancamentoDAL.Ler when a cash
 * entry is involved. They then pass the SQL work to overloads that take a caller-supplied
 * SqlCommand, so several writes can share one transaction. Those overloads reset the command's
 * parameters before each statement, which is what lets one command run many statements in
 * sequence. Compensar chains them: it marks a batch as compensated, records one deposit for their
 * total and links each cheque to it in a single transaction. Audit entries go to LoggDAL only
 * after the database work succeeds, and are never written on this class's command or transaction.
 */
using System;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;

using Modelo;
using Modelo._Util;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Persistencia.Cadastro;

namespace Persistencia.Financeiro
{
    /// <summary>
    /// All members are static and the class has no fields, so calls share nothing but the database;
    /// every method that opens a SqlConnection does so in a using block, so the connection is
    /// disposed before the method returns.
    /// </summary>
    public class ChequeDAL
    {
        /// <summary>
        /// Fills the given cheque in place from the row whose Numero equals cheque.Id, then appends
        /// its links to cash entries. It returns an empty string when the cheque is found and a
        /// "Não existe" message when it is not, so a missing cheque is reported rather than thrown.
        /// Database errors are wrapped twice, by the inner and the outer catch, so their message
        /// carries both ChequeDAL prefixes.
        /// </summary>
        public static string Ler(Cheque cheque)
        {
            try
            {
                var msg = "";
                using (var connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    connection.Open();
                    var command = connection.CreateCommand();
                    command.Connection = connection;
                    try
                    {
                        // The where clause joins Cheques to Bancos, so a cheque whose bank code
                        // has no Bancos row reads as missing. The CASE turns the one-letter status
                        // into a label, e.g. 'C' becomes 'Compensado', and passes any other code
                        // through unchanged. Coalesce turns null Caixa, NumFinanceiro and SeqNota
                        // into '' and 0, so the int.Parse calls below don't fail on them.
                        var query =
                            " select top 1 \r\n"
                            + "   Cheques.Numero,  \r\n"
                            + "   Cheques.Banco,  \r\n"
                            + "   Bancos.Nome as BancoNome, \r\n"
                            + "   Cheques.Agencia,  \r\n"
                            + "   Cheques.NumConta,  \r\n"
                            + "   Cheques.Numeracao,  \r\n"
                            + "   Cheques.Valor, \r\n"
                            + "   Cheques.Emitente,  \r\n"
                            + "   Cheques.CNPJ, \r\n"
                            + "   Cheques.Documento, \r\n"
                            + "   Cheques.Telefone, \r\n"
                            + "   Cheques.BomPara, \r\n"
                            + "   Cheques.Status, \r\n"
                            + "   case \r\n"
                            + "     when Cheques.Status = 'A' then 'Só Cadastrado' \r\n"
                            + "     when Cheques.Status = 'X' then 'Cancelado' \r\n"
                            + "     when Cheques.Status = 'L' then 'Usado' \r\n"
                            + "     when Cheques.Status = 'C' then 'Compensado' \r\n"
                            + "   else Cheques.Status \r\n"
                            + "   end as StatusNome, \r\n"
                            + "   Cheques.Propriedade, \r\n"
                            + "   coalesce(Cheques.Caixa, '') as Caixa, \r\n"
                            + "   Cheques.Observacao,  \r\n"
                            + "   coalesce(Cheques.NumFinanceiro,  0) as NumFinanceiro, \r\n"
                            + "   coalesce(Cheques.SeqNota, 0) as SeqNota \r\n"
                            + "    from Cheques, Bancos \r\n"
                            + "   where Cheques.Numero  = @Numero \r\n"
                            + "     and Bancos.Codigo = Cheques.Banco ";
                        command.CommandText = query;
                        command.Parameters.Clear();
                        // Only Id has to be set by the caller; every other field is overwritten
                        // from the row.
                        command.Parameters.Add(new SqlParameter("@Numero", cheque.Id));
                        var exists = false;
                        using (var reader = command.ExecuteReader())
                        {
                            // With top 1 this loop runs at most once, and exists records whether
                            // it ran.
                            while (reader.Read())
                            {
                                exists = true;
                                cheque.Id = int.Parse(reader["Numero"].ToString());
                                cheque.CodBanco = reader["Banco"].ToString();
                                cheque.BancoNome = reader["BancoNome"].ToString();
                                cheque.Agencia = reader["Agencia"].ToString();
                                cheque.Conta = reader["NumConta"].ToString();
                                cheque.Numeracao = reader["Numeracao"].ToString();
                                cheque.Valor = decimal.Parse(reader["Valor"].ToString());
                                cheque.Emitente = reader["Emitente"].ToString();
                                cheque.CNPJ = reader["CNPJ"].ToString();
                                cheque.Documento = reader["Documento"].ToString();
                                cheque.Telefone = reader["Telefone"].ToString();
                                cheque.BomPara = DateTime.Parse(reader["BomPara"].ToString());
                                cheque.Status = reader["Status"].ToString();
                                cheque.StatusNome = reader["StatusNome"].ToString();
                                cheque.Propriedade = reader["Propriedade"].ToString();
                                cheque.CodCaixa = reader["Caixa"].ToString();
                                cheque.Observacao = reader["Observacao"].ToString();
                                // The crossing is deliberate to the mapping: the NumConta column
                                // (bank account) goes to cheque.Conta, while NumFinanceiro goes to
                                // cheque.NumConta.
                                cheque.NumConta = int.Parse(reader["NumFinanceiro"].ToString());
                                cheque.SeqNota = int.Parse(reader["SeqNota"].ToString());

                                // The link query is only built here, once the cheque is known, and
                                // runs after this reader closes, because a connection can't run a
                                // second command while a reader is open unless MARS is enabled.
                                // The left joins keep a link even when its cash entry or cash
                                // account row is gone, and the CASE maps SAQ to Saque and DEP to
                                // Depósito.
                                query =
                                    " select \r\n   ChequesOcorrencias.Numero, \r\n   ChequesOcorrencias.NumCaixaLancamento as NumCaixaLancamento, \r\n   CaixaLancamentos.Data as Data,  \r\n   case \r\n     when CaixaLancamentos.Fato = 'SAQ' then 'Saque' \r\n     when CaixaLancamentos.Fato = 'DEP' then 'Depósito' \r\n   else CaixaLancamentos.Fato \r\n   end as Fato, \r\n   (RTRIM(CaixaContas.Codigo) +  '' + RTRIM(CaixaContas.Nome)) as Caixa,  \r\n   coalesce(CaixaLancamentos.Numero, 0) as NumConta, \r\n   coalesce(CaixaLancamentos.Historico, '') as Historico  \r\nfrom ChequesOcorrencias \r\n     left join CaixaLancamentos \r\n            on CaixaLancamentos.Numero = ChequesOcorrencias.NumCaixaLancamento \r\n     left join CaixaContas \r\n            on CaixaContas.Codigo = CaixaLancamentos.Caixa \r\n     left join Contas \r\n            on Contas.Numero = CaixaLancamentos.Numero "
                                    ;
                                query += "   where ChequesOcorrencias.NumCheque  = " + cheque.Id + " ";
                            }
                        }

                        // Runs only when the cheque was found; otherwise query still holds the
                        // first select.
                        if (exists)
                        {
                            // Reuses the same command; the @Numero parameter from the first query
                            // stays attached, but the new text doesn't refer to it.
                            command.CommandText = query;
                            using (var dr = command.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var ocorrencia = new ChequeOcorrencia();
                                    ocorrencia.Numero = int.Parse(dr["Numero"].ToString());
                                    ocorrencia.NumCheque = cheque.Id;
                                    // With the left joins, a link whose cash entry row is missing
                                    // gets empty text for Data, Fato and Caixa, since a null
                                    // column's ToString is empty.
                                    ocorrencia.NumCaixaLancamento = int.Parse(dr["NumCaixaLancamento"].ToString());
                                    ocorrencia.Data = dr["Data"].ToString();
                                    ocorrencia.Fato = dr["Fato"].ToString();
                                    ocorrencia.Caixa = dr["Caixa"].ToString();
                                    ocorrencia.Historico = dr["Historico"].ToString();

                                    // Ocorrencias is appended to and not cleared here, so calling
                                    // Ler twice on the same object lists each link twice.
                                    cheque.Ocorrencias.Add(ocorrencia);
                                }
                            }
                        }


                        if (!exists)
                        {
                            msg = "Não existe o cheque " + cheque.Id;
                        }

                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ChequeDAL - Falha na leitura de cheque. \n" + erro.Message);
                    }
                    return msg;
                }
            }
            catch (Exception erro)
            {
                throw new Exception("ChequeDAL - Falha na leitura total de cheque. \n" + erro.Message);
            }
        }

        /// <summary>
        /// Returns true when at least one row matches all four of bank, branch, account and serial
        /// number. Incluir uses it as the duplicate check and Excluir as the existence check. A
        /// null argument throws on Trim and surfaces wrapped in the "ver se existe" message.
        /// </summary>
        public static bool Existe(String banco, String agencia, String conta, String numeracao)
        {
            var msg = true;
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    // Matching on trimmed values works because Parametrizar trims these four
                    // fields when they are stored, so padded input still finds the row.
                    command.CommandText = "select count(*) ";
                    command.CommandText += "from Cheques  ";
                    command.CommandText += "where Banco = @Banco and Agencia = @Agencia and NumConta = @Conta and Numeracao = @Numeracao ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Banco", banco.Trim()));
                    command.Parameters.Add(new SqlParameter("@Agencia", agencia.Trim()));
                    command.Parameters.Add(new SqlParameter("@Conta", conta.Trim()));
                    command.Parameters.Add(new SqlParameter("@Numeracao", numeracao.Trim()));
                    // count(*) comes back as an int, so the cast holds; e.g. 0 rows gives false,
                    // and 1 or more leaves the initial true.
                    var retorno = (int)command.ExecuteScalar();
                    if (retorno == 0)
                    {
                        msg = false;
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("ChequeDAL - Falha em ver se existe de cheque. \n" + erro.Message);
                }

                return msg;

            }
        }
        /// <summary>
        /// Same check keyed on the identity column Numero; Alterar uses it before updating.
        /// </summary>
        public static bool Existe(int numero)
        {
            var msg = true;
            using (var connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    command.CommandText = "select count(*) from Cheques where Numero = @Numero ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", numero));
                    var retorno = (int)command.ExecuteScalar();
                    if (retorno == 0)
                    {
                        msg = false;
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("ChequeDAL - Falha em ver se existe via seq de cheque. \n" + erro.Message);
                }
                finally
                {
                    connection?.Close();
                }

                return msg;

            }
        }

        /// <summary>
        /// Inserts one cheque without a transaction, since the insert is a single statement.
        /// Validation errors and duplicates throw before any connection is opened. On success
        /// cheque.Id holds the new number, and that number is what gets logged.
        /// </summary>
        public static string Incluir(Cheque cheque)
        {
            // Consistir collects every field error, and any error stops the insert before the
            // duplicate check runs.
            var msgretorno = Consistir(cheque);
            if (msgretorno != "")
            {
                throw new Exception("ChequeDAL - Erros detectados.\n" + msgretorno);
            }

            // Ver se existe
            if (Existe(cheque.CodBanco, cheque.Agencia, cheque.Conta, cheque.Numeracao))
            {
                throw new Exception("ChequeDAL - Já existe o cheque com este Banco, Agência, Conta e Numeração.");
            }
            // Fim da consistência.

            using (var conTrans = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = conTrans.CreateCommand())
                {
                    conTrans.Open();
                    try
                    {
                        // The command has no transaction set, so the insert takes effect as soon
                        // as it executes.
                        Incluir(cheque, command);
                        LoggDAL.Incluir("Cheque", cheque.Id.ToString(), "INCL", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ChequeDAL - Falha na inclusão externa de cheque. " + erro.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Inserts a cheque and links it to an existing cash entry in one transaction, so either
        /// both rows are written or neither is. Only ocorrencia.NumCaixaLancamento is used. A
        /// non-empty result from CaixaLancamentoDAL.Ler is treated as a missing entry.
        /// </summary>
        public static string Incluir(Cheque cheque, ChequeOcorrencia ocorrencia)
        {
            var msgretorno = Consistir(cheque);
            if (msgretorno != "")
            {
                throw new Exception("ChequeDAL - Erros detectados.\n" + msgretorno);
            }

            // Ver se existe
            if (Existe(cheque.CodBanco, cheque.Agencia, cheque.Conta, cheque.Numeracao))
            {
                throw new Exception("ChequeDAL - Já existe o cheque com este Banco, Agência, Conta e Numeração.");
            }


            // Only the Id is needed for Ler to look the cash entry up.
            var caixaLancamento = new CaixaLancamento
            {
                Id = ocorrencia.NumCaixaLancamento
            };

            msgretorno = CaixaLancamentoDAL.Ler(caixaLancamento);
            if (msgretorno != "")
            {
                throw new Exception("ChequeDAL - Não existe o lançamento de caixa.");
            }
            // Fim da consistência.

            using (var conTrans = new SqlConnection(RegraNegocio.Conexao))
            {
                conTrans.Open();
                using (var oTrans = conTrans.BeginTransaction())
                {
                    using (var command = conTrans.CreateCommand())
                    {
                        // While a local transaction is open, SqlClient rejects commands on this
                        // connection that don't carry it, so both statements below must run on
                        // this command.
                        command.Transaction = oTrans;
                        try
                        {
                            Incluir(cheque, command);

                            // Must follow the insert, because the link needs the cheque.Id the
                            // insert just filled in.
                            IncluirOcorrencia(ocorrencia.NumCaixaLancamento, cheque.Id, command);

                            // If anything above throws, Commit is skipped, and disposing the
                            // uncommitted transaction rolls both rows back.
                            oTrans.Commit();
                            // Logging comes after the commit and inside the try, so a failing log
                            // write raises the wrapped inclusion error even though the cheque is
                            // already saved.
                            LoggDAL.Incluir("Cheque", cheque.Id.ToString(), "INCL", "");
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("ChequeDAL - Falha na inclusão externa de cheque. " + erro.Message);
                        }
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Shared insert step; the caller owns the connection and any transaction. On return,
        /// cheque.Id holds the identity of this insert, read back with Scope_Identity.
        /// </summary>
        public static string Incluir(Cheque cheque, SqlCommand command)
        {
            try
            {
                // Drops the time of day by formatting and reparsing the date in the current
                // culture; e.g. a BomPara at 14:30 becomes the same day at 00:00, so only the day
                // is stored.
                cheque.BomPara = DateTime.Parse(cheque.BomPara.ToShortDateString());

                // Numero is not listed because it is the identity column. Running the insert and
                // the select in one batch keeps Scope_Identity in the same scope, so it returns
                // this insert's value and not one produced by a trigger or another session.
                var query = " insert into Cheques ( \r\n"
                            + "   Banco,  \r\n"
                            + "   Agencia,  \r\n"
                            + "   NumConta,  \r\n"
                            + "   Numeracao,  \r\n"
                            + "   Valor,  \r\n"
                            + "   Emitente,  \r\n"
                            + "   CNPJ,  \r\n"
                            + "   Documento,  \r\n"
                            + "   Telefone,  \r\n"
                            + "   BomPara, \r\n"
                            + "   Status,  \r\n"
                            + "   Propriedade,  \r\n"
                            + "   Caixa,  \r\n"
                            + "   Observacao,  \r\n"
                            + "   NumFinanceiro, \r\n"
                            + "   SeqNota  \r\n"
                            + " ) Values ( \r\n"
                            + "   @Banco,  \r\n"
                            + "   @Agencia,  \r\n"
                            + "   @NumConta,  \r\n"
                            + "   @Numeracao,  \r\n"
                            + "   @Valor,  \r\n"
                            + "   @Emitente,  \r\n"
                            + "   @CNPJ,  \r\n"
                            + "   @Documento,  \r\n"
                            + "   @Telefone,  \r\n"
                            + "   @BomPara, \r\n"
                            + "   @Status,  \r\n"
                            + "   @Propriedade,  \r\n"
                            + "   @Caixa,  \r\n"
                            + "   @Observacao,  \r\n"
                            + "   @NumFinanceiro, \r\n"
                            + "   @SeqNota  \r\n"
                            + " ); select Scope_Identity(); ";

                command.CommandText = query;
                // Parametrizar also adds @Numero, which this insert text doesn't reference.
                Parametrizar(command, cheque);

                // Reads the identity of this insert on the same command, so that callers can
                // link and log the new row.
                cheque.Id = Convert.ToInt32(command.ExecuteScalar());
            }
            catch (Exception erro)
            {
                throw new Exception("ChequeDAL - Falha na inclusão interna de cheque. " + erro.Message);
            }

            return "";
        }

        /// <summary>
        /// Updates a cheque by Id without a transaction, after validation passes and Existe
        /// confirms the Id. The returned msgretorno is always empty, because a non-empty one would
        /// have thrown.
        /// </summary>
        public static string Alterar(Cheque cheque)
        {
            var msgretorno = Consistir(cheque);
            if (msgretorno != "")
            {
                throw new Exception("ChequeDAL - Erros detectados.\n" + msgretorno);
            }

            // Ver se existe
            if (!Existe(cheque.Id))
            {
                throw new Exception("ChequeDAL - Não existe cheque com este número.");
            }
            // Fim da consistência.

            using (var conTrans = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var command = conTrans.CreateCommand())
                {
                    conTrans.Open();
                    try
                    {
                        // A single update statement, so it takes effect when it executes, with no
                        // transaction around it.
                        Alterar(cheque, command);
                        LoggDAL.Incluir("Cheque", cheque.Id.ToString(), "ALTE", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ChequeDAL - Falha na alteração externa de Cheque. \n" + erro.Message);
                    }
                    return msgretorno;
                }
            }
        }

        /// <summary>
        /// Updates the cheque and adds one more link to the given cash entry, all in one
        /// transaction. Existing links are kept; this method only inserts a new one.
        /// </summary>
        public static string Alterar(Cheque cheque, ChequeOcorrencia ocorrencia)
        {
            var msgretorno = Consistir(cheque);
            if (msgretorno != "")
            {
                throw new Exception("ChequeDAL - Erros detectados.\n" + msgretorno);
            }

            // Ver se existe
            if (!Existe(cheque.Id))
            {
                throw new Exception("ChequeDAL - Não existe cheque com este número.");
            }


            var caixaLancamento = new CaixaLancamento
            {
                Id = ocorrencia.NumCaixaLancamento
            };

            // A non-empty result means the cash entry wasn't found, so msgretorno is empty
            // whenever execution gets past this check.
            msgretorno = CaixaLancamentoDAL.Ler(caixaLancamento);
            if (msgretorno != "")
            {
                throw new Exception("ChequeDAL - Não existe o lançamento de caixa.");
            }
            // Fim da consistência.

            using (var conTrans = new SqlConnection(RegraNegocio.Conexao))
            {
                conTrans.Open();
                using (var oTrans = conTrans.BeginTransaction())
                {
                    using (var command = conTrans.CreateCommand())
                    {
                        command.Transaction = oTrans;

                        try
                        {
                            // Update before link; both use cheque.Id, which the update doesn't
                            // change.
                            Alterar(cheque, command);

                            IncluirOcorrencia(ocorrencia.NumCaixaLancamento, cheque.Id, command);

                            oTrans.Commit();
                            LoggDAL.Incluir("Cheque", cheque.Id.ToString(), "ALTE", "");
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("ChequeDAL - Falha na alteração externa de Cheque. \n" + erro.Message);
                        }
                        return msgretorno;
                    }
                }
            }
        }

        /// <summary>
        /// Update step for a command and transaction owned by the caller. Every column is
        /// overwritten from the object, so any field left unset on the Cheque is written as it
        /// stands. It matches on Numero, so cheque.Id must be set; an Id with no row updates
        /// nothing and raises no error, since the row count isn't checked.
        /// </summary>
        public static string Alterar(Cheque cheque, SqlCommand command)
        {
            try
            {
                // Same day-only normalisation as the insert, so updated dates are stored the same
                // way.
                cheque.BomPara = DateTime.Parse(cheque.BomPara.ToShortDateString());

                var query =
                    " update Cheques set \r\n"
                    + "   Banco = @Banco,  \r\n"
                    + "   Agencia = @Agencia,  \r\n"
                    + "   NumConta = @NumConta,  \r\n"
                    + "   Numeracao = @Numeracao,  \r\n"
                    + "   Valor = @Valor,  \r\n"
                    + "   Emitente = @Emitente,  \r\n"
                    + "   CNPJ = @CNPJ,  \r\n"
                    + "   Documento = @Documento,  \r\n"
                    + "   Telefone = @Telefone,  \r\n"
                    + "   BomPara = @BomPara, \r\n"
                    + "   Status = @Status,  \r\n"
                    + "   Propriedade = @Propriedade,  \r\n"
                    + "   Caixa = @Caixa,  \r\n"
                    + "   Observacao = @Observacao,  \r\n"
                    + "   NumFinanceiro = @NumFinanceiro, \r\n"
                    + "   SeqNota = @SeqNota  \r\n"
                    + " where Numero = @Numero " ;

                command.CommandText = query;
                Parametrizar(command, cheque);
                command.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception("ChequeDAL - Falha na alteração interna de cheque. \n" + erro.Message);
            }

            return "";
        }

        /// <summary>
        /// Deletes a cheque and its links in one transaction. The existence check uses bank,
        /// branch, account and serial number, but the delete uses cheque.Id, so the object must
        /// carry both, and both must point at the same row. The log entry is keyed by Numeracao
        /// rather than Id.
        /// </summary>
        public static string Excluir(Cheque cheque)
        {
            var msg = "";
            // Ver se existe
            if (!Existe(cheque.CodBanco, cheque.Agencia, cheque.Conta, cheque.Numeracao))
            {
                throw new Exception("ChequeDAL - Não existe o cheque.");
            }
            // Fim da consistência.

            using (var conTrans = new SqlConnection(RegraNegocio.Conexao))
            {
                conTrans.Open();
                using (var oTrans = conTrans.BeginTransaction())
                {
                    using (var command = conTrans.CreateCommand())
                    {
                        command.Transaction = oTrans;
                        try
                        {
                            // Both deletes run on the transactional command, and the Commit below
                            // makes them take effect together.
                            Excluir(cheque, command);
                            oTrans.Commit();
                            LoggDAL.Incluir("Cheque", cheque.Numeracao.ToString(), "EXCL", "");
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("ChequeDAL - Falha na exclusão externa de cheque. \n" + erro.Message);
                        }
                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Links are deleted before the cheque, so no ChequesOcorrencias row is left pointing at a
        /// removed Numero. A cheque with no links simply deletes zero rows in the first statement.
        /// </summary>
        public static string Excluir(Cheque cheque, SqlCommand command)
        {
            try
            {
                var sql = " delete from ChequesOcorrencias where NumCheque = @Cheque ";
                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Cheque", cheque.Id));
                command.ExecuteNonQuery();

                sql = " delete from Cheques where Numero = @Numero ";
                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Numero", cheque.Id));
                command.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception("ChequeDAL - Falha na exclusão interna de cheque. \n" + erro.Message);
            }

            return "";
        }

        /// <summary>
        /// Replaces the whole set of cheques linked to a cash entry. It removes every existing link
        /// for that entry, then inserts one link per cheque, all in one transaction. An empty list
        /// leaves the entry with no links. A cheque listed twice is inserted twice, as nothing here
        /// filters duplicates, and cheques are identified only by Id without being checked.
        /// </summary>
        public static string IncluirOcorrencia(int lancamento, IList<Cheque> cheques)
        {
            var msgretorno = "";

            // Para ler o caixa.
            var caixaLancamento = new CaixaLancamento
            {
                Id = lancamento
            };

            msgretorno = CaixaLancamentoDAL.Ler(caixaLancamento);
            if (msgretorno != "")
            {
                throw new Exception("ChequeDAL - Não existe o lançamento de caixa.");
            }
            // Fim da consistência.

            using (var conTrans = new SqlConnection(RegraNegocio.Conexao))
            {
                conTrans.Open();
                using (var oTrans = conTrans.BeginTransaction())
                {
                    using (var command = conTrans.CreateCommand())
                    {
                        command.Transaction = oTrans;
                        try
                        {
                            // Because the delete runs first, repeating the call with the same list
                            // leaves the same links instead of doubling them.
                            var query = " delete from ChequesOcorrencias where NumCaixaLancamento = @NumCaixaLancamento; ";
                            command.CommandText = query;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@NumCaixaLancamento", lancamento));
                            command.ExecuteNonQuery();

                            // Each insert reuses the command, which clears its parameters before
                            // adding its own.
                            foreach (var cheque in cheques)
                            {
                                // Incluir.
                                IncluirOcorrencia(caixaLancamento.Id, cheque.Id, command);
                            }

                            oTrans.Commit();
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("ChequeDAL - Falha na inclusão vinculada de ocorrência de cheque. \n" + erro.Message);
                        }
                        return msgretorno;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts one link row on the caller's command, so it joins whatever transaction the
        /// caller set. It clears the parameters first because the command has usually just run
        /// another statement with parameters of its own.
        /// </summary>
        public static string IncluirOcorrencia(int lancamento, int cheque, SqlCommand command)
        {
            try
            {
                var msgretorno = "";
                msgretorno += " insert into ChequesOcorrencias ( ";
                msgretorno += " NumCaixaLancamento, ";
                msgretorno += " NumCheque ";
                msgretorno += " ) values ( ";
                msgretorno += " @NumCaixaLancamento, ";
                msgretorno += " @NumCheque ";
                msgretorno += " ) ";

                command.CommandText = msgretorno;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@NumCaixaLancamento", lancamento));
                command.Parameters.Add(new SqlParameter("@NumCheque", cheque));
                command.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception("ChequeDAL - Falha na inclusão interna de ocorrência de cheque. \n" + erro.Message);
            }
            return "";
        }

        /// <summary>
        /// Runs every field check and concatenates their messages, each ending in a newline, so
        /// callers get all errors at once; an empty result means valid. E.g. an unknown bank code
        /// with every other field valid returns "Banco inválido. ", the code and a newline.
        /// ConsistirBanco and ConsistirCaixa query the database, so validation opens connections of
        /// its own.
        /// </summary>
        public static string Consistir(Cheque cheque)
        {
            var msgretorno = "";
            try
            {
                msgretorno += ConsistirBanco(cheque.CodBanco);
                msgretorno += ConsistirAgencia(cheque.Agencia);
                msgretorno += ConsistirConta(cheque.Conta);
                msgretorno += ConsistirNumeracao(cheque.Numeracao);
                // Valor and BomPara are checked through their ToString forms, so the current
                // culture shapes the text Util receives.
                msgretorno += ConsistirValor(cheque.Valor.ToString());
                msgretorno += ConsistirEmitente(cheque.Emitente);
                msgretorno += ConsistirCNPJ(cheque.CNPJ);
                msgretorno += ConsistirDocumento(cheque.Documento);
                msgretorno += ConsistirTelefone(cheque.Telefone);
                msgretorno += ConsistirBomPara(cheque.BomPara.ToString());
                msgretorno += ConsistirStatus(cheque.Status);
                msgretorno += ConsistirPropriedade(cheque.Propriedade);
                msgretorno += ConsistirObservacao(cheque.Observacao);
                msgretorno += ConsistirCaixa(cheque.CodCaixa);
            }
            catch (Exception erro)
            {
                throw new Exception("ChequeDAL - Falha na consistência de cheque. \n" + erro.Message);
            }
            return msgretorno;
        }

        public static string ConsistirNumero(string x)
        {
            var msgretorno = "";
            // Like every check below, a non-empty result from Util counts as invalid, and the
            // message repeats the input so the caller can see which value failed.
            if (!Util.ConsistirNum(x, 0).Equals("")) msgretorno = "Número do cheque inválido. " + x + Environment.NewLine;
            return msgretorno;
        }

        public static string ConsistirBanco(string x)
        {
            var msgretorno = "";
            // Unlike the format checks, this one goes to the database through BancoDAL.
            if (!BancoDAL.Existe(x, null))
            {
                msgretorno = "Banco inválido. " + x + Environment.NewLine;
            }
            return msgretorno;
        }

        public static string ConsistirAgencia(string x)
        {
            var msgretorno = "";
            if (!Util.ConsistirAlfa(x, 6).Equals("")) msgretorno = "Agência inválida. " + x + Environment.NewLine;
            return msgretorno;
        }

        public static string ConsistirConta(string x)
        {
            var msgretorno = "";
            if (!Util.ConsistirAlfa(x, 18).Equals("")) msgretorno = "Conta inválida. " + x + Environment.NewLine;
            return msgretorno;
        }

        public static string ConsistirNumeracao(string x)
        {
            var msgretorno = "";
            if (!Util.ConsistirAlfa(x, 18).Equals("")) msgretorno = "Numeração do cheque inválido. " + x + Environment.NewLine;
            return msgretorno;
        }

        public static string ConsistirBomPara(string x)
        {
            var msgretorno = "";
            if (!Util.ConsistirData(x, 7200, 7200).Equals("")) msgretorno = "Data bom para inválida. " + x + Environment.NewLine;
            return msgretorno;
        }

        public static string ConsistirValor(string x)
        {
            var msgretorno = "";
            if (!Util.ConsistirNum(x, 2, 0.01m, 999999999m).Equals("")) msgretorno = "Valor inválido. " + x + Environment.NewLine;
            return msgretorno;
        }

        public static string ConsistirStatus(string x)
        {
            var msgretorno = "";
            // Checks against the codes in Cheque.Statuss; Ler's label CASE knows A, X, L and C,
            // and Compensar writes C.
            if (!Util.ConsistirFaixa(x, Cheque.Statuss).Equals("")) msgretorno = "Status inválido.  " + x + Environment.NewLine;
            return msgretorno;
        }

        public static string ConsistirPropriedade(string x)
        {
            var msgretorno = "";
            if (!Util.ConsistirFaixa(x, Cheque.Propriedades).Equals("")) msgretorno = "Propriedade inválido.  " + x + Environment.NewLine;
            return msgretorno;
        }

        public static string ConsistirEmitente(string x)
        {
            var msgretorno = "";
            if (!Util.ConsistirAlfa(x, 40).Equals("")) msgretorno = "Emitente inválido. " + x + Environment.NewLine;
            return msgretorno;
        }

        public static string ConsistirDocumento(string x)
        {
            var msgretorno = "";
            // Documento, Telefone, CNPJ and Observacao go through ConsistirAlfaBranco, while
            // Agencia, Conta, Numeracao and Emitente go through ConsistirAlfa.
            if (!Util.ConsistirAlfaBranco(x, 18).Equals("")) msgretorno = "Documento inválido. " + x + Environment.NewLine;
            return msgretorno;
        }

        public static string ConsistirTelefone(string x)
        {
            var msgretorno = "";
            if (!Util.ConsistirAlfaBranco(x, 12).Equals("")) msgretorno = "Telefone inválido. " + x + Environment.NewLine;
            return msgretorno;
        }

        public static string ConsistirCNPJ(string x)
        {
            var msgretorno = "";
            if (!Util.ConsistirAlfaBranco(x, 14).Equals("")) msgretorno = "Tic interno inválido. " + x + Environment.NewLine;
            return msgretorno;
        }

        public static string ConsistirObservacao(string x)
        {
            var msgretorno = "";
            if (!Util.ConsistirAlfaBranco(x, 250).Equals("")) msgretorno = "Observação inválida. " + x + Environment.NewLine;
            return msgretorno;
        }

        public static string ConsistirCaixa(string x)
        {
            var msgretorno = "";
            // Looks the code up through CaixaDAL, so this check also touches the database.
            if (!CaixaDAL.Existe(x))
            {
                msgretorno = "Caixa inválida. " + x + Environment.NewLine;
            }
            return msgretorno;
        }


        /// <summary>
        /// Builds the full parameter set shared by the insert and the update, after clearing any
        /// parameters left on the command by an earlier statement. Text fields are trimmed, except
        /// Observacao, which is passed as is, so a null in any trimmed field throws here.
        /// </summary>
        private static void Parametrizar(SqlCommand command, Cheque cheque)
        {

            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Numero", cheque.Id));
            command.Parameters.Add(new SqlParameter("@Banco", cheque.CodBanco.Trim()));
            command.Parameters.Add(new SqlParameter("@Agencia", cheque.Agencia.Trim()));
            command.Parameters.Add(new SqlParameter("@NumConta", cheque.Conta.Trim()));
            command.Parameters.Add(new SqlParameter("@Numeracao", cheque.Numeracao.Trim()));
            command.Parameters.Add(new SqlParameter("@Valor", cheque.Valor));
            command.Parameters.Add(new SqlParameter("@Emitente", cheque.Emitente.Trim()));
            command.Parameters.Add(new SqlParameter("@CNPJ", cheque.CNPJ.Trim()));
            command.Parameters.Add(new SqlParameter("@Documento", cheque.Documento.Trim()));
            command.Parameters.Add(new SqlParameter("@Telefone", cheque.Telefone.Trim()));
            command.Parameters.Add(new SqlParameter("@BomPara", cheque.BomPara));
            command.Parameters.Add(new SqlParameter("@Status", cheque.Status.Trim()));  // Só cadastrado, Cancelado, Usado, Compensado
            command.Parameters.Add(new SqlParameter("@Propriedade", cheque.Propriedade.Trim()));
            command.Parameters.Add(new SqlParameter("@Observacao", cheque.Observacao));
            // Caixa, NumFinanceiro and SeqNota go through Util.GetDBNull, which decides whether a
            // database null is stored; Ler turns nulls in these columns back into '' and 0.
            command.Parameters.Add(new SqlParameter("@Caixa", Util.GetDBNull(cheque.CodCaixa.Trim())));
            // cheque.NumConta is stored in the NumFinanceiro column, the reverse of the mapping
            // Ler uses when reading it back.
            command.Parameters.Add(new SqlParameter("@NumFinanceiro", Util.GetDBNull(cheque.NumConta)));  // Relacionamento com conta
            command.Parameters.Add(new SqlParameter("@SeqNota", Util.GetDBNull(cheque.SeqNota)));
        }


        /// <summary>
        /// Returns the full cheques linked to one cash entry. A first query collects their Ids,
        /// then Ler fills each one. Ler's return message isn't checked, so a linked Id with no
        /// readable cheque row comes back with only Id set. No links give an empty list.
        /// </summary>
        public static IList<Cheque> GetVinculados(int idLancamento)
        {
            IList<Cheque> vinculados = new List<Cheque>();

            try
            {
                using (var connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    connection.Open();
                    var command = connection.CreateCommand();
                    command.Connection = connection;
                    try
                    {
                        var query =
                            " select NumCheque\r\n"
                            + "    from ChequesOcorrencias \r\n"
                            + "   where NumCaixaLancamento  = @NumLan "
                            ;
                        command.CommandText = query;
                        command.Parameters.Clear();
                        // NumLan is the cash entry's number, the same key IncluirOcorrencia writes
                        // into NumCaixaLancamento.
                        command.Parameters.Add(new SqlParameter("@NumLan", idLancamento));
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var cheque = new Cheque
                                {
                                    Id = int.Parse(reader["NumCheque"].ToString())
                                };
                                vinculados.Add(cheque);
                            }
                        }
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ChequeDAL - Falha na leitura de cheque vinculado a lançamento. \n" + erro.Message);
                    }

                    // Runs after the reader is closed; each Ler opens a separate connection while
                    // this one stays open.
                    for (var i = 0; i < vinculados.Count; i++)
                    {
                        Ler(vinculados[i]);
                    }

                    return vinculados;
                }
            }
            catch (Exception erro)
            {
                throw new Exception("ChequeDAL - Falha na leitura total de cheque vinculado. \n" + erro.Message);
            }
        }

        /// <summary>
        /// Returns the cheques whose status equals the given code, e.g. 'C', with only Id set, so a
        /// caller that needs the other fields must Ler each one. No match gives an empty list.
        /// </summary>
        public static List<Cheque> GetColecao(string status)
        {
            var cheques = new List<Cheque>();

            try
            {
                using (var connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    connection.Open();
                    var command = connection.CreateCommand();
                    command.Connection = connection;

                    var query = "";
                    query += " select Cheques.Numero ";
                    query += "   from Cheques ";
                    query += "  where Status  = @Status ";

                    command.CommandText = query;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Status", status));

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var cheque = new Cheque
                            {
                                Id = int.Parse(reader["Numero"].ToString())
                            };
                            cheques.Add(cheque);
                        }
                    }

                    return cheques;
                }
            }
            catch (Exception erro)
            {
                throw new Exception("ChequeDAL - Falha na leitura total de cheque. \n" + erro.Message);
            }
        }

        /// <summary>
        /// Marks a batch of cheques as compensated into one cash account and records a single
        /// deposit of their total on the given date. Every cheque is validated and the cash account
        /// is read before anything is written. The status updates, the deposit and one link per
        /// cheque then go through one transaction, so a failure anywhere before the commit leaves
        /// nothing changed.
        /// </summary>
        public static string Compensar(string caixaCodigo, DateTime data, List<Cheque> cheques)
        {
            var msgretorno = "";
            foreach (var cheque in cheques)
            {
                // Stops at the first invalid cheque, and the exception carries its messages.
                msgretorno = Consistir(cheque);
                if (msgretorno != "")
                {
                    throw new Exception("ChequeDAL - Erro nos cheque enviados para compensação. " + msgretorno);
                }
            }

            var caixa = new Caixa
            {
                Codigo = caixaCodigo
            };

            // Fills caixa, including the Nome used in the log entry; a non-empty result is treated
            // as an unknown code.
            msgretorno = CaixaDAL.Ler(caixa);
            if (msgretorno != "")
            {
                throw new Exception("ChequeDAL - Conta caixa inválida." + msgretorno);
            }

            var valorTotal = 0m;

            try
            {
                using (var conTrans = new SqlConnection(RegraNegocio.Conexao))
                {
                    conTrans.Open();
                    using (var oTrans = conTrans.BeginTransaction())
                    {
                        using (var command = conTrans.CreateCommand())
                        {
                            command.Transaction = oTrans;
                            var caixaLanc = new CaixaLancamento();
                            // Each cheque is fully rewritten from its object with Status set to
                            // 'C', so its other fields must hold current values; e.g. cheques of
                            // 100.00 and 50.50 give a deposit of 150.50.
                            foreach (var cheque in cheques)
                            {
                                cheque.Status = "C";
                                Alterar(cheque, command);
                                valorTotal += cheque.Valor;
                            }

                            // With an empty list the total stays 0, so no deposit is recorded, no
                            // link is inserted, and the commit writes nothing.
                            if (valorTotal > 0)
                            {
                                caixaLanc.Fato = "DEP";  // Sempre deposita.
                                caixaLanc.Data = data;
                                caixaLanc.Valor = valorTotal;
                                caixaLanc.Caixa = caixa;
                                caixaLanc.CodEspecie = "01";
                                caixaLanc.Especie.Codigo = "01";
                                caixaLanc.Historico = "Depósito referente a compensação de cheques.";
                                caixaLanc.DataCompensacao = data;

                                // The deposit is checked as CaixaLancamentoDAL.Incluir checks
                                // it, and written on this command and transaction, so it rolls
                                // back with the cheques. The links below use the Id it assigns
                                // to caixaLanc.
                                msgretorno = CaixaLancamentoDAL.Consistir(caixaLanc);
                                if (msgretorno != "")
                                {
                                    throw new Exception("CaixaLancamentoDAL - Erros detectados.\n" + msgretorno);
                                }
                                CaixaLancamentoDAL.Incluir(caixaLanc, command);
                            }

                            // Incluir as ocorrências.
                            foreach (var cheque in cheques)
                            {
                                IncluirOcorrencia(caixaLanc.Id, cheque.Id, command);
                            }

                            // Committing makes the status changes, the deposit and the links
                            // permanent together. The log entries, one for the deposit and one
                            // for the whole batch, are written only after the commit.
                            oTrans.Commit();
                            if (caixaLanc.Id != 0) LoggDAL.Incluir("CaixaLancamento", caixaLanc.Id.ToString(), "INCL", caixaLanc.Fato + " " + caixaLanc.Valor.ToString("N2") + " Caixa " + caixaLanc.Caixa.Nome);
                            LoggDAL.Incluir("Cheques", "Lista de cheques compensados", "ALTE", "");
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                throw new Exception("ChequeDAL - Falha na compensação de coleção de cheques. \n" + erro.Message);
            }
            return "";
        }
    }
}
