/*
 * Reads, validates, inserts, updates and deletes rows of the P1Contribuintes table, copying them
 * to and from a P1Contribuinte object, and builds name-and-code lists for selection controls.
 * Incluir and Alterar first run Consistir, which joins the messages of the per-field Consistir*
 * checks, then call VerSeExiste on a connection of its own. Only after that do they open a new
 * connection with a transaction, set the SQL text, bind values through Parametrizar, execute,
 * commit and log through Cadastro.LoggDAL.Incluir. Excluir follows the same path without
 * Consistir. Consistir returns its problems as text, which Incluir and Alterar raise as an
 * exception, and database or parsing failures are rethrown as a plain Exception whose message
 * starts with the class name.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Calnelio;
using Modelo._Util;
using System;
using System.Data;
using System.Text.RegularExpressions;

/// <summary>
/// Arquivo...: P1ContribuinteDAL.cs
/// Gerado em.: 23/10/2023 14:20:16
/// Classe de acesso a dados da tabela P1Contribuintes
/// </summary>
namespace Persistencia.Calnelio
{
    /// <summary>
    /// Holds no fields and every member is static, so calls share nothing between them except the
    /// connection string in RegraNegocio.Conexao; the one-argument Ler, VerSeExiste, Incluir,
    /// Alterar and Excluir each open their connection inside a using block and dispose it before
    /// returning.
    /// </summary>
    public class P1ContribuinteDAL
    {
        /// <summary>
        /// Verifica se existe uma determinada entidade
        /// </summary>
        /// <param name="contribuinte">the <see cref="P1Contribuinte"/></param>
        /// <returns>possíveis erros</returns>
        public static string Ler(P1Contribuinte contribuinte)
        {
            // acerta variáveis locais
            string retorno = "";

            // abre o banco de dados
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection lives only inside this using block, so the command created from
                // it is usable only for the nested Ler call and must not be kept after this method
                // returns.
                conn.Open();

                // cria um objeto de comando a partir da conexão aberta
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                // The overload that takes a command does the real work; this one only supplies a
                // freshly opened connection. The result is "" when a row was found and copied into
                // the object, or a "not exists" message otherwise, and exceptions from the inner
                // call pass through unchanged.
                retorno = Ler(contribuinte, command);
                return retorno;
            }
        }

        /// <summary>
        /// Verifica se existe uma determinada entidade com base no código
        /// e preenche a entidade com os dados encontrados
        /// </summary>
        /// <param name="contribuinte">the <see cref="P1Contribuinte"/></param>
        /// <param name="command">the <see cref="SqlCommand"/></param>
        /// <returns>possíveis erros</returns>
        public static string Ler(P1Contribuinte contribuinte, SqlCommand command)
        {
            // acerta variáveis locais
            string retorno = "";
            // The query is built by appending fragments that each start and end with a space, so
            // adjacent tokens never run together; " select top 1 " followed by " Codigo, " gives "
            // select top 1  Codigo, ", which the server reads normally.
            string strCmd = "";
            // Starts as null and is set only once ExecuteReader succeeds.
            SqlDataReader dr = null;

            // cria o comando de consulta
            strCmd += " select top 1 ";
            strCmd += " Codigo, ";
            strCmd += " Nome, ";
            strCmd += " RazaoFiscal, ";
            strCmd += " CNPJ, ";
            strCmd += " InscEstadual, ";
            strCmd += " Endereco, ";
            strCmd += " EnderecoNumero, ";
            strCmd += " EnderecoComplemento, ";
            strCmd += " Bairro, ";
            strCmd += " Cidade, ";
            strCmd += " CEP, ";
            strCmd += " Estado, ";
            strCmd += " Pais, ";
            strCmd += " Contato, ";
            strCmd += " Telefone, ";
            strCmd += " Fax, ";
            strCmd += " EMail, ";
            strCmd += " Status, ";
            strCmd += " PlanoOficial, ";
            strCmd += " RazaoFiscal, ";
            strCmd += " CNAE, ";
            strCmd += " InscMunicipal, ";
            strCmd += " CodigoMunicipio, ";
            strCmd += " NomeResponsavel, ";
            strCmd += " CodigoResponsavel, ";
            strCmd += " CPFResponsavel, ";
            strCmd += " NIRE, ";
            strCmd += " XCustoVenda, ";
            strCmd += " XComissao, ";
            strCmd += " PercSimples, ";
            strCmd += " DataValidadePercSimples, ";
            strCmd += " DataConstituicao, ";
            strCmd += " RegimeTributario, ";
            strCmd += " ContribuinteIPI, ";
            strCmd += " ContribuinteST, ";
            strCmd += " CPFContador, ";
            strCmd += " NomeContador, ";
            // The last column in the list carries no trailing comma, so any column added after it
            // needs a comma on this fragment as well.
            strCmd += " EMailFiscal ";
            strCmd += "   from P1Contribuintes ";
            // The key is passed as a parameter rather than pasted into the text, so the code value
            // never becomes part of the SQL itself.
            strCmd += "  where Codigo = @Codigo ";
            // prepara o comando
            try
            {
                // This overwrites whatever text the caller's command held, so a caller that reuses
                // the command for its own statement must set its text again afterwards.
                command.CommandText = strCmd;
                // The command can come from a caller that used it before; clearing keeps
                // parameters left from that use from being sent along with @Codigo.
                command.Parameters.Clear();
                // The object serves as both input and output: only its Codigo is read here, and
                // the other properties are filled from the row below.
                command.Parameters.Add(new SqlParameter("@Codigo", contribuinte.Codigo));
                dr = command.ExecuteReader();

                // pega o resultado
                bool achou = false;
                // Because of "top 1" this loop runs at most once; achou records that a row was
                // read so that the not-found message can be chosen after the reader is closed.
                while (dr.Read())
                {
                    achou = true;
                    // Codigo is overwritten with the value as stored, so after a successful read
                    // the object holds the database spelling of its own key.
                    contribuinte.Codigo = dr["Codigo"].ToString();
                    contribuinte.Nome = dr["Nome"].ToString();
                    contribuinte.RazaoFiscal = dr["RazaoFiscal"].ToString();
	                contribuinte.CNPJ = dr["CNPJ"].ToString();
	                contribuinte.InscricaoEstadual = dr["InscEstadual"].ToString();
	                contribuinte.Logradouro = dr["Endereco"].ToString();
	                // Each column goes through ToString before parsing, so a NULL column becomes
	                // an empty string, int.Parse throws a FormatException, and the catch below
	                // reports it as a read failure even though the row exists.
	                contribuinte.Numero = int.Parse(dr["EnderecoNumero"].ToString());
	                contribuinte.Complemento = dr["EnderecoComplemento"].ToString();
	                contribuinte.Bairro = dr["Bairro"].ToString();
	                contribuinte.Cidade = dr["Cidade"].ToString();
	                contribuinte.CEP = dr["CEP"].ToString();
                    contribuinte.Estado = dr["Estado"].ToString();
                    contribuinte.Estado = dr["Estado"].ToString();
	                contribuinte.Pais = dr["Pais"].ToString();
	                contribuinte.Contato = dr["Contato"].ToString();
	                contribuinte.Telefone = dr["Telefone"].ToString();
	                contribuinte.Fax = dr["Fax"].ToString();
	                contribuinte.EMail = dr["EMail"].ToString();
	                contribuinte.CodigoMunicipio = dr["CodigoMunicipio"].ToString();
	                contribuinte.Status = dr["Status"].ToString();
                    contribuinte.CodPlanoOficial = dr["PlanoOficial"].ToString();
	                contribuinte.RazaoFiscal = dr["RazaoFiscal"].ToString();
	                contribuinte.CNAE = dr["CNAE"].ToString();
	                contribuinte.InscMunicipal = dr["InscMunicipal"].ToString();
	                contribuinte.CodigoMunicipio = dr["CodigoMunicipio"].ToString();
	                contribuinte.NomeResponsavel = dr["NomeResponsavel"].ToString();
	                contribuinte.CodigoResponsavel = dr["CodigoResponsavel"].ToString();
	                contribuinte.CPFResponsavel = dr["CPFResponsavel"].ToString();
	                contribuinte.NIRE = dr["NIRE"].ToString();
	                // The decimal text comes from ToString on the current culture and
	                // decimal.Parse reads it back on the same culture, so the value round-trips
	                // within one process; a NULL here fails the same way as EnderecoNumero.
	                contribuinte.XCustoVenda = decimal.Parse(dr["XCustoVenda"].ToString());
	                contribuinte.XComissao = decimal.Parse(dr["XComissao"].ToString());
	                contribuinte.PercSimples = decimal.Parse(dr["PercSimples"].ToString());
	                // DateTime.Parse also uses the current culture, matching the text the reader's
	                // DateTime value produced through ToString.
	                contribuinte.DataValidadePercSimples = DateTime.Parse(dr["DataValidadePercSimples"].ToString());
	                contribuinte.DataConstituicao = DateTime.Parse(dr["DataConstituicao"].ToString());
                    contribuinte.RegimeTributario = dr["RegimeTributario"].ToString();
	                contribuinte.ContribuinteIPI = dr["ContribuinteIPI"].ToString();
	                contribuinte.ContribuinteST = dr["ContribuinteST"].ToString();
	                contribuinte.CPFContador = dr["CPFContador"].ToString();
	                contribuinte.NomeContador = dr["NomeContador"].ToString();
	                contribuinte.EMailFiscal = dr["EMailFiscal"].ToString();
                }
                // The reader is closed before the method returns, because a SqlConnection without
                // multiple active result sets cannot run another command on it while a reader is
                // open, and callers of the command overload may go on using that command.
                dr.Close();
                // A missing row is not an exception: the method returns a message naming the
                // searched code and leaves every other property of the object as it was before the
                // call.
                if (!achou)
                {
                    retorno = "Não existe o contribuinte " + contribuinte.Codigo;
                }
            }
            catch (Exception erro)
            {
                // Every failure, from the SQL call or from any of the Parse calls, is rethrown as
                // a plain Exception carrying only the original message text, so callers cannot
                // catch SqlException or FormatException by type.
                throw new Exception(
                    "P1ContribuinteDAL - Falha na leitura de contribuinte. \n" + erro.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Verifica se existe a entidade passada como parâmetro
        /// </summary>
        /// <param name="codigo">the <see cref="string"/></param>
        /// <returns>the <see cref="bool"/></returns>
        public static bool VerSeExiste(string codigo)
        {
            // Starts as true and turns false only when the count is exactly zero, so a count of 1
            // or, with duplicate codes, 2 both give true.
            bool retorno = true;

            // abre o banco de dados
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // This check opens a connection of its own, so it takes no part in any transaction
                // the caller may hold on another connection.
                conn.Open();

                // cria um objeto de comando a partir da conexão aberta
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    // conta os registros com o código
                    command.CommandText = "select count(*) from P1Contribuintes where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // ExecuteScalar returns the count as a boxed object; SQL Server types count(*)
                    // as int, which is why the direct cast to int works. A code not in the table
                    // gives 0 and so false.
                    int resultado = (int)command.ExecuteScalar();
                    if (resultado == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception erro)
                {
                    // Connection or query failures are wrapped with this method's own prefix, and
                    // the original exception type is dropped.
                    throw new Exception(
                        "P1ContribuinteDAL - Falha em ver se existe de contribuinte. \n" + erro.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// the <see cref="Incluir(P1Contribuinte)"/>
        /// </summary>
        /// <param name="contribuinte">the <see cref="P1Contribuinte"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string Incluir(P1Contribuinte contribuinte)
        {
            // consiste
            string erro = Consistir(contribuinte);
            // Consistir returns "" only when every field check passes; otherwise the joined
            // messages are thrown and no connection is opened, so a call with invalid data touches
            // the table only through the validators.
            if (!erro.Equals(""))
            {
                throw new Exception(
                    "P1ContribuinteDAL - Erros detectados. \n" + erro);
            }

            // A code already in the table is rejected before the insert's connection is opened;
            // this check runs on its own connection and is outside the transaction below.
            if (VerSeExiste(contribuinte.Codigo))
            {
                throw new Exception(
                    "P1ContribuinteDAL - Já existe o contribuinte.");
            }

            // abre o banco de dados
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // This try covers opening the connection, the transaction, the commit and the log
                // call, so a failure inside the insert block reaches the caller wrapped twice, as
                // "Falha na inclusão de contribuinte." followed by "Falha na inclusão de cabeçalho
                // de contribuinte." and the original message.
                try
                {
                    conn.Open();

                    // cria uma transação
                    using (SqlTransaction tn = conn.BeginTransaction())
                    {
                        // SqlClient refuses to run a command on a connection with a pending
                        // transaction unless the command's Transaction is set to it, which is why
                        // the transaction is assigned to the command before any SQL runs.
                        using (SqlCommand command = conn.CreateCommand())
                        {
                            // grava cabecalho
                            command.Transaction = tn;
                            string strCmd = "";
                            try
                            {
                                // grava cabecalho
                                strCmd += " insert into P1Contribuintes ( ";
                                strCmd += " Codigo, ";
                                strCmd += " Nome, ";
                                strCmd += " RazaoFiscal, ";
                                strCmd += " CNPJ, ";
                                strCmd += " InscEstadual, ";
                                strCmd += " InscMunicipal, ";
                                strCmd += " CNAE, ";
                                strCmd += " Endereco, ";
                                strCmd += " EnderecoNumero, ";
                                strCmd += " EnderecoComplemento, ";
                                strCmd += " Bairro, ";
                                strCmd += " Cidade, ";
                                strCmd += " CodigoMunicipio, ";
                                strCmd += " CEP, ";
                                strCmd += " Estado, ";
                                strCmd += " Pais, ";
                                strCmd += " Contato, ";
                                strCmd += " Telefone, ";
                                strCmd += " Fax, ";
                                strCmd += " EMail, ";
                                strCmd += " XCustoVenda, ";
                                strCmd += " XComissao, ";
                                strCmd += " Status, ";
                                strCmd += " PlanoOficial, ";
                                strCmd += " NomeResponsavel, ";
                                strCmd += " CodigoResponsavel, ";
                                strCmd += " CPFResponsavel, ";
                                strCmd += " NIRE, ";
                                strCmd += " DataConstituicao, ";
                                strCmd += " RegimeTributario, ";
                                strCmd += " PercSimples, ";
                                strCmd += " DataValidadePercSimples, ";
                                strCmd += " ContribuinteIPI, ";
                                strCmd += " ContribuinteST, ";
                                strCmd += " CPFContador,";
                                strCmd += " NomeContador, ";
                                strCmd += " EMailFiscal ";
                                strCmd += " ) Values ( ";
                                // The placeholders follow the column list position by position, so
                                // a column added above needs its placeholder at the same position
                                // here and a parameter of the same name in Parametrizar, which
                                // binds by name and not by order.
                                strCmd += " @Codigo, ";
                                strCmd += " @Nome, ";
                                strCmd += " @RazaoFiscal, ";
                                strCmd += " @CNPJ, ";
                                strCmd += " @InscEstadual, ";
                                strCmd += " @InscMunicipal, ";
                                strCmd += " @CNAE, ";
                                strCmd += " @Endereco, ";
                                strCmd += " @EnderecoNumero, ";
                                strCmd += " @EnderecoComplemento, ";
                                strCmd += " @Bairro, ";
                                strCmd += " @Cidade, ";
                                strCmd += " @CodigoMunicipio, ";
                                strCmd += " @CEP, ";
                                strCmd += " @Estado, ";
                                strCmd += " @Pais, ";
                                strCmd += " @Contato, ";
                                strCmd += " @Telefone, ";
                                strCmd += " @Fax, ";
                                strCmd += " @EMail, ";
                                strCmd += " @XCustoVenda, ";
                                strCmd += " @XComissao, ";
                                strCmd += " @Status, ";
                                strCmd += " @PlanoOficial, ";
                                strCmd += " @NomeResponsavel, ";
                                strCmd += " @CodigoResponsavel, ";
                                strCmd += " @CPFResponsavel, ";
                                strCmd += " @NIRE, ";
                                strCmd += " @DataConstituicao, ";
                                strCmd += " @RegimeTributario, ";
                                strCmd += " @PercSimples, ";
                                strCmd += " @DataValidadePercSimples, ";
                                strCmd += " @ContribuinteIPI, ";
                                strCmd += " @ContribuinteST, ";
                                strCmd += " @CPFContador,";
                                strCmd += " @NomeContador, ";
                                strCmd += " @EMailFiscal ";
                                strCmd += " )";
                                command.CommandText = strCmd;
                                // The command was just created, so it has no parameters yet, and
                                // Parametrizar can add its full set without clearing; the same set
                                // covers every placeholder of this insert.
                                Parametrizar(command, contribuinte);
                                command.ExecuteNonQuery();
                                strCmd = "";
                            }
                            catch (Exception error)
                            {
                                // Only failures while setting up or executing the insert get this
                                // inner message; the outer catch then adds its own prefix in front
                                // of it.
                                throw new Exception(
                                    "P1ContribuinteDAL - Falha na inclusão de cabeçalho de contribuinte. \n" +
                                    error.Message);
                            }

                        }

                        // faz o commit da transação
                        tn.Commit();


                        // Gravar Logg
                        Cadastro.LoggDAL.Incluir("P1Contribuinte", contribuinte.Codigo, "INCL", "");
                    }
                }
                catch (Exception error)
                {
                    // This is also reached when the log write fails after the commit, in which
                    // case the caller gets an exception although the new row is already saved.
                    throw new Exception(
                        "P1ContribuinteDAL - Falha na inclusão de contribuinte. \n" + error.Message);
                }

                // A successful call always returns an empty string, so success and failure are
                // told apart only by whether an exception was thrown.
                return "";
            }
        }

        /// <summary>
        /// the <see cref="Alterar(P1Contribuinte)"/>
        /// </summary>
        /// <param name="contribuinte">the <see cref="P1Contribuinte"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string Alterar(P1Contribuinte contribuinte)
        {
            // consiste
            string erro = Consistir(contribuinte);
            // Same validation gate as in Incluir: any message from Consistir stops the update
            // before the database is opened.
            if (!erro.Equals(""))
            {
                throw new Exception(
                    "P1ContribuinteDAL - Erros detectados. \n" + erro);
            }

            // Updating a code that is not in the table is rejected here, again on a separate
            // connection and outside the transaction below.
            if (!VerSeExiste(contribuinte.Codigo))
            {
                throw new Exception(
                    "P1ContribuinteDAL - Não existe a contribuinte.");
            }

            // abre o banco de dados
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection is opened outside any try, so a failure to connect reaches the
                // caller as the original SqlException and not wrapped, unlike in Incluir and
                // Excluir.
                conn.Open();

                // cria uma transação
                using (SqlTransaction tn = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        // Required for the same reason as in Incluir: without it ExecuteNonQuery
                        // would throw because the connection has a pending transaction.
                        command.Transaction = tn;

                        // grava na tabela
                        try
                        {
                            string strCmd = "";
                            // grava na tabela
                            strCmd += " update P1Contribuintes set ";
                            // Codigo is set from the same @Codigo parameter that the where clause
                            // matches on, so the assignment writes back the existing key and this
                            // update can never change a row's code.
                            strCmd += " Codigo = @Codigo, ";
                            strCmd += " Nome = @Nome, ";
                            strCmd += " RazaoFiscal = @RazaoFiscal, ";
                            strCmd += " CNPJ = @CNPJ, ";
                            strCmd += " InscEstadual = @InscEstadual, ";
                            strCmd += " InscMunicipal = @InscMunicipal, ";
                            strCmd += " CNAE = @CNAE, ";
                            strCmd += " Endereco = @Endereco, ";
                            strCmd += " Bairro = @Bairro, ";
                            strCmd += " Cidade = @Cidade, ";
                            strCmd += " CodigoMunicipio = @CodigoMunicipio, ";
                            strCmd += " CEP = @CEP, ";
                            strCmd += " Estado = @Estado, ";
                            strCmd += " Pais = @Pais, ";
                            strCmd += " Contato = @Contato, ";
                            strCmd += " Telefone = @Telefone, ";
                            strCmd += " Fax = @Fax, ";
                            strCmd += " EMail = @EMail, ";
                            strCmd += " xCustoVenda = @XCustoVenda, ";
                            strCmd += " xComissao = @XComissao, ";
                            strCmd += " Status = @Status, ";
                            strCmd += " PlanoOficial = @PlanoOficial, ";
                            // Order inside the set list does not matter because each assignment
                            // names its column; this list binds the same parameter names as the
                            // insert, all supplied by Parametrizar.
                            strCmd += " EnderecoNumero = @EnderecoNumero, ";
                            strCmd += " EnderecoComplemento = @EnderecoComplemento, ";
                            strCmd += " NomeResponsavel = @NomeResponsavel, ";
                            strCmd += " CodigoResponsavel = @CodigoResponsavel, ";
                            strCmd += " CPFResponsavel = @CPFResponsavel, ";
                            strCmd += " NIRE = @NIRE, ";
                            strCmd += " DataConstituicao = @DataConstituicao, ";
                            strCmd += " RegimeTributario = @RegimeTributario, ";
                            strCmd += " PercSimples = @PercSimples, ";
                            strCmd += " DataValidadePercSimples = @DataValidadePercSimples, ";
                            strCmd += " ContribuinteIPI = @ContribuinteIPI, ";
                            strCmd += " ContribuinteST = @ContribuinteST, ";
                            strCmd += " CPFContador = @CPFContador, ";
                            strCmd += " NomeContador = @NomeContador, ";
                            strCmd += " EMailFiscal = @EMailFiscal ";
                            strCmd += " where Codigo = @Codigo ";
                            command.CommandText = strCmd;
                            // @Codigo appears twice in the text, once in the set list and once in
                            // the where clause, but a single parameter of that name serves both
                            // uses.
                            Parametrizar(command, contribuinte);
                            command.ExecuteNonQuery();
                            strCmd = "";
                            // faz o commit da transação
                            tn.Commit();

                            // Gravar Logg
                            Cadastro.LoggDAL.Incluir("P1Contribuinte", contribuinte.Codigo, "ALTE", "");
                        }
                        catch (Exception error)
                        {
                            // Covers execute, commit and the log call alike, so a log failure
                            // after the commit still raises this message even though the change is
                            // already saved.
                            throw new Exception(
                                "P1ContribuinteDAL - Falha na alteração de contribuinte. \n" + error.Message);
                        }

                        // At this point erro is always "", because a non-empty validation result
                        // was thrown at the start, so a successful update returns an empty string
                        // like Incluir.
                        return erro;
                    }
                }
            }
        }

        /// <summary>
        /// the <see cref="Excluir(P1Contribuinte)"/>
        /// </summary>
        /// <param name="contribuinte">the <see cref="P1Contribuinte"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string Excluir(P1Contribuinte contribuinte)
        {
            // Stays "" throughout; the method signals failure only through exceptions.
            string retorno = "";
            // Deletion runs no Consistir; the only precondition is that the code exists, checked
            // on a separate connection before the transaction starts.
            if (!VerSeExiste(contribuinte.Codigo))
            {
                throw new Exception(
                    "P1ContribuinteDAL - Não existe a contribuinte.");
            }

            // abre o banco de dados
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    // Opening happens inside the try, so connection failures get the exclusion
                    // message, unlike in Alterar.
                    conn.Open();

                    // cria uma transação
                    using (SqlTransaction tn = conn.BeginTransaction())
                    {
                        using (SqlCommand command = conn.CreateCommand())
                        {
                            // Assigned before execution for the same SqlClient rule as in the
                            // other write methods.
                            command.Transaction = tn;
                            // exclui o registro
                            command.CommandText =
                                " delete from P1Contribuintes where Codigo = @Codigo ";
                            // A freshly created command has no parameters, so adding @Codigo alone
                            // here needs no Clear, and only Codigo of the passed object is read.
                            command.Parameters.Add(new SqlParameter("@Codigo", contribuinte.Codigo));
                            // The row count affected is not checked; the existence test done
                            // earlier stands in for it.
                            command.ExecuteNonQuery();

                            // faz o commit da transação
                            tn.Commit();

                            // Gravar Logg
                            Cadastro.LoggDAL.Incluir("P1Contribuinte", contribuinte.Codigo, "EXCL", "");
                        }
                    }
                }
                catch (Exception error)
                {
                    // Wraps failures from the delete, the commit and the log call; as in the other
                    // write methods, a log failure after the commit leaves the row deleted.
                    throw new Exception(
                        "P1ContribuinteDAL - Falha na exclusão de contribuinte. \n" + error.Message);
                }
            }

            return retorno;
        }

        /// <summary>
        /// the <see cref="Consistir(P1Contribuinte)"/>
        /// </summary>
        /// <param name="contribuinte">the <see cref="P1Contribuinte"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string Consistir(P1Contribuinte contribuinte)
        {
            // The checks run in a fixed order and each returns "" or a message ending in
            // Environment.NewLine, so the result lists one failure per line in that order; an
            // invalid code and an invalid CEP give "Código inválido. ..." on the first line and
            // "CEP inválido. ..." on the second.
            string retorno = "";
            // A check that throws, for example ConsistirCodigo calling Trim on a null code, aborts
            // the whole validation and is rethrown with the consistency prefix instead of adding a
            // line to the result.
            try
            {
                retorno += ConsistirCodigo(contribuinte.Codigo);
                retorno += ConsistirNome(contribuinte.Nome);
                retorno += ConsistirCNPJ(contribuinte.CNPJ);
                retorno += ConsistirInscricao(contribuinte.InscricaoEstadual, contribuinte.Estado);
                retorno += ConsistirEndereco(contribuinte.Logradouro);
                // Numero is an int, so the text handed to ConsistirNumero holds only digits and
                // possibly a leading minus sign.
                retorno += ConsistirNumero(contribuinte.Numero.ToString());
                retorno += ConsistirEnderecoComplemento(contribuinte.Complemento);
                retorno += ConsistirBairro(contribuinte.Bairro);
                retorno += ConsistirCidade(contribuinte.Cidade);
                retorno += ConsistirCEP(contribuinte.CEP);
                retorno += ConsistirEstado(contribuinte.Estado);
                retorno += ConsistirContato(contribuinte.Contato);
                retorno += ConsistirTelefone(contribuinte.Telefone);
                retorno += ConsistirFax(contribuinte.Fax);
                retorno += ConsistirEMail(contribuinte.EMail);
                retorno += ConsistirStatus(contribuinte.Status);
                retorno += ConsistirPlanoOficial(contribuinte.CodPlanoOficial);
                retorno += ConsistirRazaoFiscal(contribuinte.RazaoFiscal);
                retorno += ConsistirCNAE(contribuinte.CNAE);
                retorno += ConsistirInscMunicipal(contribuinte.InscMunicipal);
                // The code of the municipality is checked with the text rule in
                // ConsistirCodigoMunicipio and not with the table lookup in ConsistirMunicipio.
                retorno += ConsistirCodigoMunicipio(contribuinte.CodigoMunicipio);
                retorno += ConsistirNomeResponsavel(contribuinte.NomeResponsavel);
                retorno += ConsistirCodigoResponsavel(contribuinte.CodigoResponsavel);
                retorno += ConsistirCPFResponsavel(contribuinte.CPFResponsavel);
                retorno += ConsistirNIRE(contribuinte.NIRE);
                // Decimal and date values are turned into text with the current culture before
                // their checks, so those checks see culture-formatted strings.
                retorno += ConsistirXCustoVenda(contribuinte.XCustoVenda.ToString());
                retorno += ConsistirXComissao(contribuinte.XComissao.ToString());
                retorno += ConsistirPercSimples(contribuinte.PercSimples.ToString());
                retorno += ConsistirDataValidadePercSimples(contribuinte.DataValidadePercSimples.ToString());
                retorno += ConsistirDataConstituicao(contribuinte.DataConstituicao.ToString());
                retorno += ConsistirRegimeTributario(contribuinte.RegimeTributario);
                retorno += ConsistirContribuinteIPI(contribuinte.ContribuinteIPI);
                // Pais, CPFContador, NomeContador and EMailFiscal have no check in this list and
                // reach the database exactly as they are in the object.
                retorno += ConsistirContribuinteST(contribuinte.ContribuinteST);

            }
            catch (Exception erro)
            {
                throw new Exception(
                    "P1ContribuinteDAL - Falha na consistência de contribuinte. \n" + erro.Message);
            }
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirCodigo(string)"/>
        /// </summary>
        /// <param name="codigo">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirCodigo(string codigo)
        {
            // Returns "" when the code is valid and a one-line message otherwise, the same
            // contract every Consistir* check below keeps.
            string retorno = "";
            // After Trim the code must be 1 to 16 characters, each a digit or an uppercase ASCII
            // letter: "AB12" passes, while "ab12", "A-1" and "" fail. This check works on Trim
            // rather than Util.LimparCaracteres, and a null code throws.
            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,16}$)"))
            {
                // The message quotes the code as received, before trimming.
                retorno = "Código inválido. " + codigo + Environment.NewLine;
            }

            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirNome(string)"/>
        /// </summary>
        /// <param name="nome">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirNome(string nome)
        {
            string retorno = "";
            // Reassigning the parameter changes only this local copy; the property on the
            // P1Contribuinte object keeps its original text, and only the cleaned text is checked
            // and quoted in the message.
            nome = Util.LimparCaracteres(nome);
            // Any non-empty result from Util.ConsistirAlfa counts as failure, and its own text is
            // replaced by this method's message; the second argument changes per field, 15 here
            // against 40 for the address.
            if (!Util.ConsistirAlfa(nome, 15).Equals("")) retorno = "Nome inválido. " + nome + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirCNPJ(string)"/>
        /// </summary>
        /// <param name="cnpj">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirCNPJ(string cnpj)
        {
            string retorno = "";
            cnpj = Util.LimparCaracteres(cnpj);
            // The decision rests entirely on Util.IsCnpj, applied to the cleaned text.
            if (!Util.IsCnpj(cnpj))
            {
                retorno = "CNPJ inválido." + cnpj + Environment.NewLine;
            }
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirInscricao(string, string)"/>
        /// </summary>
        /// <param name="inscricao">the <see cref="string"/></param>
        /// <param name="estado">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirInscricao(string inscricao, string estado)
        {
            string retorno = "";
            // Only the registration number is cleaned; the state code is passed to
            // Util.IsInscricao as received, so the result depends on both fields together.
            inscricao = Util.LimparCaracteres(inscricao);
            if (!Util.IsInscricao(inscricao, estado))
            {
                retorno = "Inscrição inválida. " + inscricao + Environment.NewLine;
            }
            return retorno;
        }


        /// <summary>
        /// the <see cref="ConsistirEndereco(string)"/>
        /// </summary>
        /// <param name="logradouro">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirEndereco(string logradouro)
        {
            string retorno = "";
            logradouro = Util.LimparCaracteres(logradouro);
            // Same pattern as ConsistirNome with a second argument of 40, and the cleaned address
            // is quoted in the message.
            if (!Util.ConsistirAlfa(logradouro, 40).Equals("")) retorno = "Endereço inválido. " + logradouro + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirNumero(string)"/>
        /// </summary>
        /// <param name="numero">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirNumero(string numero)
        {
            string retorno = "";
            numero = Util.LimparCaracteres(numero);
            // Checked through Util.ConsistirNum with the arguments 0, 0 and 99999; only an empty
            // result from that call lets the number pass.
            if (!Util.ConsistirNum(numero, 0, 0, 99999).Equals("")) retorno = "Número do endereço inválido. " + numero + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirEnderecoComplemento(string)"/>
        /// </summary>
        /// <param name="enderecoComplemento">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirEnderecoComplemento(string enderecoComplemento)
        {
            string retorno = "";
            enderecoComplemento = Util.LimparCaracteres(enderecoComplemento);
            // Uses the ConsistirAlfaBranco variant rather than ConsistirAlfa, with 22 as its
            // second argument.
            if (!Util.ConsistirAlfaBranco(enderecoComplemento, 22).Equals("")) retorno = "Complemento do endereço inválido. " + enderecoComplemento + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirMunicipio(string)"/>
        /// </summary>
        /// <param name="codigoMunicipio">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirMunicipio(string codigoMunicipio)
        {
            string retorno = "";
            // Unlike the text rules, this asks Persistencia.Cadastro.MunicipioDAL.Existe, so it
            // needs the database and passes the code on without cleaning it first.
            if (!Persistencia.Cadastro.MunicipioDAL.Existe(codigoMunicipio)) retorno = "Código de município inválido. " + codigoMunicipio + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirBairro(string)"/>
        /// </summary>
        /// <param name="bairro">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirBairro(string bairro)
        {
            string retorno = "";
            bairro = Util.LimparCaracteres(bairro);
            // Same ConsistirAlfaBranco pattern as the address complement, with 35 as the second
            // argument.
            if (!Util.ConsistirAlfaBranco(bairro, 35).Equals("")) retorno = "Bairro inválido. " + bairro + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirCidade(string)"/>
        /// </summary>
        /// <param name="cidade">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirCidade(string cidade)
        {
            string retorno = "";
            cidade = Util.LimparCaracteres(cidade);
            // Uses ConsistirAlfa, not the Branco variant, with the same 35 passed for the
            // neighbourhood.
            if (!Util.ConsistirAlfa(cidade, 35).Equals("")) retorno = "Cidade inválida. " + cidade + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirCEP(string)"/>
        /// </summary>
        /// <param name="cep">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirCEP(string cep)
        {
            string retorno = "";
            cep = Util.LimparCaracteres(cep);
            // The CEP is checked with the generic ConsistirAlfa rule and 10, not with a
            // digits-only rule.
            if (!Util.ConsistirAlfa(cep, 10).Equals("")) retorno = "CEP inválido. " + cep + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirEstado(string)"/>
        /// </summary>
        /// <param name="estado">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirEstado(string estado)
        {
            estado = Util.LimparCaracteres(estado);
            // Trim runs after cleaning, so surrounding blanks never make a state code fail; this
            // method returns straight from each branch instead of through a retorno variable.
            if (Util.IsEstado(estado.Trim()))
                return "";
            else
                return "Sigla do estado inválida. " + estado + Environment.NewLine;
        }

        /// <summary>
        /// the <see cref="ConsistirContato(string)"/>
        /// </summary>
        /// <param name="contato">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirContato(string contato)
        {
            string retorno = "";
            contato = Util.LimparCaracteres(contato);
            // Contact, telephone and fax all use ConsistirAlfaBranco with 48 as the second
            // argument.
            if (!Util.ConsistirAlfaBranco(contato, 48).Equals("")) retorno = "Contato inválido. " + contato + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirTelefone(string)"/>
        /// </summary>
        /// <param name="telefone">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirTelefone(string telefone)
        {
            string retorno = "";
            telefone = Util.LimparCaracteres(telefone);
            // Same rule as the contact, so the telephone is checked as free text and not as a
            // number.
            if (!Util.ConsistirAlfaBranco(telefone, 48).Equals("")) retorno = "Telefone inválido. " + telefone + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirFax(string)"/>
        /// </summary>
        /// <param name="fax">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirFax(string fax)
        {
            string retorno = "";
            fax = Util.LimparCaracteres(fax);
            // Same rule and argument as the contact and telephone.
            if (!Util.ConsistirAlfaBranco(fax, 48).Equals("")) retorno = "Fax inválido. " + fax + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirEMail(string)"/>
        /// </summary>
        /// <param name="email">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirEMail(string email)
        {
            string retorno = "";
            email = Util.LimparCaracteres(email);
            // The e-mail goes through the same text rule with 100 as the second argument; no
            // address format is tested here.
            if (!Util.ConsistirAlfaBranco(email, 100).Equals("")) retorno = "EMail inválido. " + email + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirStatus(string)"/>
        /// </summary>
        /// <param name="status">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirStatus(string status)
        {
            string retorno = "";
            status = Util.LimparCaracteres(status);
            // The allowed values come from P1Contribuinte.StatussValidos, so widening the accepted
            // statuses means changing that list in the model class, not this method.
            if (!Util.ConsistirFaixa(status, P1Contribuinte.StatussValidos).Equals(""))
                retorno = "Status inválido. " + status + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirPlanoOficial(string)"/>
        /// </summary>
        /// <param name="planoOficial">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirPlanoOficial(string planoOficial)
        {
            string retorno = "";
            planoOficial = Util.LimparCaracteres(planoOficial);
            // The model property is CodPlanoOficial while the column is PlanoOficial; this method
            // receives the property's value from Consistir.
            if (!Util.ConsistirAlfaBranco(planoOficial, 6).Equals("")) retorno = "Plano oficial inválido. " + planoOficial + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirRazaoFiscal(string)"/>
        /// </summary>
        /// <param name="razaoFiscal">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirRazaoFiscal(string razaoFiscal)
        {
            string retorno = "";
            razaoFiscal = Util.LimparCaracteres(razaoFiscal);
            // Checked with ConsistirAlfa and 80.
            if (!Util.ConsistirAlfa(razaoFiscal, 80).Equals("")) retorno = "Razão fiscal inválida. " + razaoFiscal + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirCNAE(string)"/>
        /// </summary>
        /// <param name="cnae">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirCNAE(string cnae)
        {
            string retorno = "";
            cnae = Util.LimparCaracteres(cnae);
            // Checked as text with ConsistirAlfaBranco and 9.
            if (!Util.ConsistirAlfaBranco(cnae, 9).Equals("")) retorno = "CNAE inválido. " + cnae + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirInscMunicipal(string)"/>
        /// </summary>
        /// <param name="inscMunicipal">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirInscMunicipal(string inscMunicipal)
        {
            string retorno = "";
            inscMunicipal = Util.LimparCaracteres(inscMunicipal);
            // Checked as text with ConsistirAlfaBranco and 14.
            if (!Util.ConsistirAlfaBranco(inscMunicipal, 14).Equals("")) retorno = "Inscrição municipal inválido. " + inscMunicipal + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirCodigoMunicipio(string)"/>
        /// </summary>
        /// <param name="codigoMunicipio">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirCodigoMunicipio(string codigoMunicipio)
        {
            string retorno = "";
            codigoMunicipio = Util.LimparCaracteres(codigoMunicipio);
            // Only a text rule with 7; the existence of the municipality in its table is not
            // looked up on this path.
            if (!Util.ConsistirAlfa(codigoMunicipio, 7).Equals("")) retorno = "Código do município inválido. " + codigoMunicipio + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirNomeResponsavel(string)"/>
        /// </summary>
        /// <param name="nomeResponsavel">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirNomeResponsavel(string nomeResponsavel)
        {
            string retorno = "";
            nomeResponsavel = Util.LimparCaracteres(nomeResponsavel);
            // Name and code of the person in charge both use ConsistirAlfaBranco with 40.
            if (!Util.ConsistirAlfaBranco(nomeResponsavel, 40).Equals("")) retorno = "Nome do responsável inválido. " + nomeResponsavel + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirCodigoResponsavel(string)"/>
        /// </summary>
        /// <param name="codigoResponsavel">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirCodigoResponsavel(string codigoResponsavel)
        {
            string retorno = "";
            codigoResponsavel = Util.LimparCaracteres(codigoResponsavel);
            // Same rule and argument as the name of the person in charge.
            if (!Util.ConsistirAlfaBranco(codigoResponsavel, 40).Equals("")) retorno = "Código do responsável inválido. " + codigoResponsavel + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirCPFResponsavel(string)"/>
        /// </summary>
        /// <param name="cpfResponsavel">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirCPFResponsavel(string cpfResponsavel)
        {
            string retorno = "";
            cpfResponsavel = Util.LimparCaracteres(cpfResponsavel);
            // The CPF of the person in charge goes through the text rule with 11; no check-digit
            // routine is called, unlike the CNPJ, which goes to Util.IsCnpj.
            if (!Util.ConsistirAlfaBranco(cpfResponsavel, 11).Equals("")) retorno = "CPF do responsável inválido. " + cpfResponsavel + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirNIRE(string)"/>
        /// </summary>
        /// <param name="nire">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirNIRE(string nire)
        {
            string retorno = "";
            nire = Util.LimparCaracteres(nire);
            // Checked as text with ConsistirAlfaBranco and 11, the same argument as the CPF.
            if (!Util.ConsistirAlfaBranco(nire, 11).Equals("")) retorno = "NIRE inválido. " + nire + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirXCustoVenda(string)"/>
        /// </summary>
        /// <param name="xCustoVenda">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirXCustoVenda(string xCustoVenda)
        {
            string retorno = "";
            xCustoVenda = Util.LimparCaracteres(xCustoVenda);
            // Checked through Util.ConsistirNum with 8, 0 and 100 on the cleaned,
            // culture-formatted text of the decimal.
            if (!Util.ConsistirNum(xCustoVenda, 8, 0, 100).Equals("")) retorno = "Multiplicador Custo Venda inválido. " + xCustoVenda + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirXComissao(string)"/>
        /// </summary>
        /// <param name="xComissao">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirXComissao(string xComissao)
        {
            string retorno = "";
            xComissao = Util.LimparCaracteres(xComissao);
            // Same ConsistirNum arguments as XCustoVenda.
            if (!Util.ConsistirNum(xComissao, 8, 0, 100).Equals("")) retorno = "Multiplicador de comissão inválido. " + xComissao + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirPercSimples(string)"/>
        /// </summary>
        /// <param name="percSimples">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirPercSimples(string percSimples)
        {
            string retorno = "";
            percSimples = Util.LimparCaracteres(percSimples);
            // Uses ConsistirNum with 4, 0 and 100, a different first argument from the two
            // multipliers above.
            if (!Util.ConsistirNum(percSimples, 4, 0, 100).Equals("")) retorno = "Percentual do simples inválido. " + percSimples + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirDataValidadePercSimples(string)"/>
        /// </summary>
        /// <param name="dataValidadePercSimples">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirDataValidadePercSimples(string dataValidadePercSimples)
        {
            string retorno = "";
            // The text is handed to the one-argument Util.ConsistirData without passing through
            // LimparCaracteres first, unlike the date of constitution below.
            if (!Util.ConsistirData(dataValidadePercSimples).Equals("")) retorno = "Data de validade do percentual do simples inválida. " + dataValidadePercSimples + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirDataConstituicao(string)"/>
        /// </summary>
        /// <param name="dataConstituicao">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirDataConstituicao(string dataConstituicao)
        {
            string retorno = "";
            dataConstituicao = Util.LimparCaracteres(dataConstituicao);
            // Cleaned first and checked with the three-argument ConsistirData overload, passing
            // 10000 and 100.
            if (!Util.ConsistirData(dataConstituicao, 10000, 100).Equals("")) retorno = "Data de constituição inválida. " + dataConstituicao + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirRegimeTributario(string)"/>
        /// </summary>
        /// <param name="regimeTributario">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirRegimeTributario(string regimeTributario)
        {
            string retorno = "";
            regimeTributario = Util.LimparCaracteres(regimeTributario);
            // The accepted set comes from P1Contribuinte.RegimesTributarioValidos, checked through
            // the same ConsistirFaixa call as the status.
            if (!Util.ConsistirFaixa(regimeTributario, P1Contribuinte.RegimesTributarioValidos).Equals(""))
                retorno = "Regime tributário inválido. " + regimeTributario + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirContribuinteIPI(string)"/>
        /// </summary>
        /// <param name="contribuinteIPI">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirContribuinteIPI(string contribuinteIPI)
        {
            string retorno = "";
            contribuinteIPI = Util.LimparCaracteres(contribuinteIPI);
            // Checked against P1Contribuinte.ContribuintesIPIValidos with ConsistirFaixa.
            if (!Util.ConsistirFaixa(contribuinteIPI, P1Contribuinte.ContribuintesIPIValidos).Equals(""))
                retorno = " P1Contribuinte IPI inválido. " + contribuinteIPI + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="ConsistirContribuinteST(string)"/>
        /// </summary>
        /// <param name="contribuinteST">the <see cref="string"/></param>
        /// <returns>the <see cref="string"/></returns>
        public static string ConsistirContribuinteST(string contribuinteST)
        {
            string retorno = "";
            contribuinteST = Util.LimparCaracteres(contribuinteST);
            // Checked against P1Contribuinte.ContribuintesSTValidos with ConsistirFaixa, the last
            // check Consistir runs.
            if (!Util.ConsistirFaixa(contribuinteST, P1Contribuinte.ContribuintesSTValidos).Equals(""))
                retorno = " P1Contribuinte ST inválido. " + contribuinteST + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// the <see cref="GetQuery()"/>
        /// </summary>
        /// <returns>the <see cref="string"/></returns>
        public static string GetQuery()
        {
            // This only builds and returns select text. Nothing runs it here, and it reads from
            // P1Contribuintes.
            return
                " select " +
                " Codigo, " +
                " Nome, " +
                " CNPJ, " +
                " InscEstadual, " +
                " Endereco, " +
                " EnderecoNumero, " +
                " EnderecoComplemento, " +
                " Bairro, " +
                " Cidade, " +
                " CEP, " +
                " Estado, " +
                " Pais, " +
                " Contato, " +
                " Telefone, " +
                " Fax, " +
                " EMail, " +
                " Status, " +
                " PlanoOficial, " +
                " RazaoFiscal, " +
                " CNAE, " +
                " InscMunicipal, " +
                " CodigoMunicipio, " +
                " NomeResponsavel, " +
                " CodigoResponsavel, " +
                " CPFResponsavel, " +
                " NIRE, " +
                " XCustoVenda, " +
                " XComissao, " +
                " PercSimples, " +
                " DataValidadePercSimples, " +
                " DataConstituicao, " +
                " RegimeTributario " +
                "   from P1Contribuintes ";
        }
        /// <summary>
        /// the <see cref="GetCombo()"/>
        /// </summary>
        /// <returns>the <see cref="DataSet"/></returns>
        public static DataSet GetCombo()
        {
            // The DataSet is handed to PesquisaDAL.Pesquisar and returned as it stands, so its
            // tables and rows are whatever that call puts into it.
            DataSet dados = new DataSet();
            // Each row gives a display text and a key: a Nome of "Central" with a Codigo of "A1  "
            // becomes "Central [A1]" and "A1", because rtrim drops trailing blanks from both
            // parts; rows come sorted by code.
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(
                " select " +
                " (rtrim(Nome) + ' [' + rtrim(Codigo) + ']') as Nome,  " +
                " rtrim(Codigo) as Codigo " +
                " from P1Contribuintes " +
                " order by Codigo ",
                dados);
            return dados;
        }
        /// <summary>
        /// Método para pegar o ComboTodas
        /// </summary>
        /// <returns>the <see cref="DataSet"/></returns>
        public static DataSet GetComboTodas()
        {
            // Same mechanism as GetCombo, with one extra row for selecting every contribuinte.
            DataSet dados = new DataSet();
            // The union adds a row with Nome 'Todas' and an empty Codigo; "order by 2" sorts on
            // the code column, and an empty string sorts before any non-empty code, so that row
            // comes first. Union also drops rows that are exact duplicates.
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(
                " select " +
                " (rtrim(Nome) + ' [' + rtrim(Codigo) + ']') as Nome,  " +
                " rtrim(Codigo) as Codigo " +
                " from P1Contribuintes " +
                " union " +
                " select " +
                " 'Todas' as Nome, " +
                " '' as Codigo " +
                " order by 2 ",
                dados);
            // Callers get the same DataSet they would get from GetCombo, plus the 'Todas' row
            // whose empty code stands for no filter on the key.
            return dados;
        }


        /// <summary>
        /// the <see cref="Parametrizar(SqlCommand, P1Contribuinte)"/>
        /// </summary>
        /// <param name="command">the <see cref="SqlCommand"/></param>
        /// <param name="contribuinte">the <see cref="P1Contribuinte"/></param>
        private static void Parametrizar(SqlCommand command, P1Contribuinte contribuinte)
        {
            // Adds without clearing, so it expects a command with no parameters yet, as both
            // callers create theirs just before. A property holding null gives a parameter with no
            // value, which SQL Server reports as not supplied, so every string field must be
            // non-null before Incluir or Alterar.
            command.Parameters.Add(new SqlParameter("@Codigo", contribuinte.Codigo));
            command.Parameters.Add(new SqlParameter("@Nome", contribuinte.Nome));
            command.Parameters.Add(new SqlParameter("@CNPJ", contribuinte.CNPJ));
            command.Parameters.Add(new SqlParameter("@InscEstadual", contribuinte.InscricaoEstadual));
            command.Parameters.Add(new SqlParameter("@Endereco", contribuinte.Logradouro));
            // Each SqlParameter infers its SQL type from the .NET value, so Numero is sent as an
            // int while the string fields go as text.
            command.Parameters.Add(new SqlParameter("@EnderecoNumero", contribuinte.Numero));
            command.Parameters.Add(new SqlParameter("@EnderecoComplemento", contribuinte.Complemento));
            command.Parameters.Add(new SqlParameter("@Bairro", contribuinte.Bairro));
            command.Parameters.Add(new SqlParameter("@Cidade", contribuinte.Cidade));
            command.Parameters.Add(new SqlParameter("@CEP", contribuinte.CEP));
            command.Parameters.Add(new SqlParameter("@Estado", contribuinte.Estado));
            command.Parameters.Add(new SqlParameter("@Pais", contribuinte.Pais));
            command.Parameters.Add(new SqlParameter("@Contato", contribuinte.Contato));
            command.Parameters.Add(new SqlParameter("@Telefone", contribuinte.Telefone));
            command.Parameters.Add(new SqlParameter("@Fax", contribuinte.Fax));
            command.Parameters.Add(new SqlParameter("@EMail", contribuinte.EMail));
            command.Parameters.Add(new SqlParameter("@Status", contribuinte.Status));
            command.Parameters.Add(new SqlParameter("@PlanoOficial", contribuinte.CodPlanoOficial));
            command.Parameters.Add(new SqlParameter("@RazaoFiscal", contribuinte.RazaoFiscal));
            command.Parameters.Add(new SqlParameter("@CNAE", contribuinte.CNAE));
            command.Parameters.Add(new SqlParameter("@InscMunicipal", contribuinte.InscMunicipal));
            command.Parameters.Add(new SqlParameter("@CodigoMunicipio", contribuinte.CodigoMunicipio));
            command.Parameters.Add(new SqlParameter("@NomeResponsavel", contribuinte.NomeResponsavel));
            command.Parameters.Add(new SqlParameter("@CodigoResponsavel", contribuinte.CodigoResponsavel));
            command.Parameters.Add(new SqlParameter("@CPFResponsavel", contribuinte.CPFResponsavel));
            command.Parameters.Add(new SqlParameter("@NIRE", contribuinte.NIRE));
            // The two multipliers and the percentage are sent as decimals, typed from the property
            // values rather than from the culture-formatted text that Consistir checked.
            command.Parameters.Add(new SqlParameter("@XCustoVenda", contribuinte.XCustoVenda));
            command.Parameters.Add(new SqlParameter("@XComissao", contribuinte.XComissao));
            command.Parameters.Add(new SqlParameter("@PercSimples", contribuinte.PercSimples));
            // Both dates are sent as DateTime values, so their format never depends on the culture
            // used during validation.
            command.Parameters.Add(new SqlParameter("@DataValidadePercSimples", contribuinte.DataValidadePercSimples));
            command.Parameters.Add(new SqlParameter("@DataConstituicao", contribuinte.DataConstituicao));
            command.Parameters.Add(new SqlParameter("@RegimeTributario", contribuinte.RegimeTributario));
            command.Parameters.Add(new SqlParameter("@ContribuinteIPI", contribuinte.ContribuinteIPI));
	        command.Parameters.Add(new SqlParameter("@ContribuinteST", contribuinte.ContribuinteST));
	        command.Parameters.Add(new SqlParameter("@CPFContador", contribuinte.CPFContador));
	        command.Parameters.Add(new SqlParameter("@NomeContador", contribuinte.NomeContador));
	        // The last of the 37 parameters; this set matches exactly the placeholders named by
	        // both the insert and the update, so a new column needs a line here as well as in both
	        // statements.
	        command.Parameters.Add(new SqlParameter("@EMailFiscal", contribuinte.EMailFiscal));
        }
    }
}
