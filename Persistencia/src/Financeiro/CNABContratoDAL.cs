/*
 * Reads, validates and writes CNAB billing contracts in SQL Server, and hands out each contract's
 * external and remessa numbers. Every database method opens and disposes its own connection from
 * RegraNegocio.Conexao, so nothing is kept between calls; the contract object passed in carries
 * data in and out. LerV8 loads a contract from CNABContratos, while LerV6 builds one from the
 * slip-model table and fills the remaining fields with fixed values. Incluir and Alterar run
 * Consistir and then Existe before opening their transaction, and database failures are rethrown
 * as a plain Exception with a prefixed message. The two counter methods lock the contract row,
 * read it and write the advanced value in one transaction.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using Modelo;
using Modelo.Financeiro;
using Persistencia.Cadastro;
using Modelo.Cadastro;
using Modelo._Util;
using System.Text.RegularExpressions;

namespace Persistencia.Financeiro
{
    /// <summary>
    /// Classe Relacionada ao Contrato de Boletos para a Persistencia e Validacao dos dados
    /// </summary>
    public class CNABContratoDAL
    {
        #region Métodos Estáticos

        #region Leitura

        /// <summary>
        /// Fills the contract from the slip-model table instead of CNABContratos. Fields that table
        /// does not hold are set to fixed defaults: layout 400, transmission code "01", zero multa,
        /// mora and protest days, and empty instructions. Returns false when no row matches.
        /// </summary>
        public static Boolean LerV6(CNABContrato contrato)
        {
            // The result starts as true and becomes false only when the reader returns no row. A
            // failing query does not return false; it throws.
            Boolean retorno = true;
            // Each call gets its own connection. Leaving the using block disposes it, and this
            // also happens when an exception is thrown inside.
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // Open runs before the try, so a connection failure reaches the caller as the raw
                // exception, without the CNABContratoDAL read-failure message.
                conn.Open();
                SqlCommand Command = conn.CreateCommand();
                Command.Connection = conn;

                try
                {
                    // Only fixed text is concatenated into the query. Contract values reach SQL
                    // Server only through the parameters added below.
                    string cmdText = "";
                    cmdText += " select ";
                    // The aliases give the columns the names the reader looks up below. Changing
                    // an alias means changing the matching dr lookup as well.
                    cmdText += " MODELOSBOLETOSLASER.Modelo as Codigo,";
                    cmdText += " MODELOSBOLETOSLASER.Banco as Banco,";
                    cmdText += " MODELOSBOLETOSLASER.AGENCIACEDENTE as Agencia,";
                    cmdText += " MODELOSBOLETOSLASER.DIGITOAGENCIA as AgenciaDV,";
                    cmdText += " MODELOSBOLETOSLASER.CONTACOBRANCA as Conta,";
                    cmdText += " MODELOSBOLETOSLASER.DIGITOCONTA as ContaDV,";
                    cmdText += " MODELOSBOLETOSLASER.CODIGOCEDENTE as CodCliente,";
                    cmdText += " MODELOSBOLETOSLASER.DIGITOCODIGO as CodClienteDV,";
                    cmdText += " MODELOSBOLETOSLASER.CARTEIRA6 as CarteiraPadrao,";
                    cmdText += " MODELOSBOLETOSLASER.CIP as VariacaoCarteiraPadrao";
                    // When Codigo is empty, the model comes from a subquery on Carteiras. If the
                    // carteira is unknown or has no default model, the subquery yields no value,
                    // no row matches and the method returns false.
                    cmdText += " from MODELOSBOLETOSLASER ";
                    // A non-empty Codigo selects by model. Otherwise the carteira parameter is
                    // used, through the carteira's default model.
                    if (contrato.Codigo != "")
                    { cmdText += "where MODELOSBOLETOSLASER.Modelo = @Codigo "; }
                    else { cmdText += "where MODELOSBOLETOSLASER.Modelo = (select Carteiras.ModeloDefault from Carteiras where Carteiras.Codigo = @Carteira) "; }

                    Command.CommandText = cmdText;
                    Command.Parameters.Clear();
                    // Both parameters are always added, even though the query text refers to only
                    // one of them.
                    Command.Parameters.Add(new SqlParameter("@Codigo", contrato.Codigo.Trim()));
                    // A null Codigo passes the != "" test above and then fails in Trim. A null
                    // CodCarteira fails here. Either NullReferenceException is caught and rethrown
                    // with the read-failure message.
                    Command.Parameters.Add(new SqlParameter("@Carteira", contrato.CodCarteira.Trim()));

                    // Set once a row is read. An empty result leaves the contract exactly as it
                    // was passed in.
                    bool achou = false;
                    using (SqlDataReader dr = Command.ExecuteReader())
                    {
                        // If several rows match, the contract ends up holding the values from the
                        // last row read.
                        while (dr.Read())
                        {
                            achou = true;
                            // DBNull.ToString() yields an empty string, so null columns end up as
                            // "" on the contract rather than null.
                            contrato.Codigo = dr["Codigo"].ToString();
                            // Filial must already be non-null on the contract, because only its
                            // Codigo is cleared. The query selects no branch column.
                            contrato.Filial.Codigo = "";
                            contrato.Nome = "";
                            // The query has no layout column, so the layout is fixed at 400. The
                            // same value is set again further down.
                            contrato.Layoute = "400";
                            contrato.CodBanco = dr["Banco"].ToString();
                            // The carteira is not read from this table; the value passed in is
                            // kept, only trimmed.
                            contrato.CodCarteira = contrato.CodCarteira.Trim();
                            contrato.Observacoes = "";
                           
                            // For bank 756 the carteira and variation are fixed values instead of
                            // the columns read from the table.
                            switch (contrato.CodBanco)
                            {
                                // The comparison is exact. A bank code read with padding spaces,
                                // or without its leading zero, falls to the default branch.
                                case "756":
                                    {
                                        contrato.CarteiraPadrao = "1";
                                        contrato.VariacaoCarteiraPadrao = "01";                                        
                                        break;
                                    }
                                default:
                                    {
                                        // For every other bank, the carteira and variation come
                                        // from the CARTEIRA6 and CIP columns through their
                                        // aliases. A null column becomes an empty string.
                                        contrato.CarteiraPadrao = dr["CarteiraPadrao"].ToString();
                                        contrato.VariacaoCarteiraPadrao = dr["VariacaoCarteiraPadrao"].ToString();                                        
                                        break;
                                    }                
                            }

                            // A variation of "000" in the slip-model table is stored on the
                            // contract as an empty string.
                            if (contrato.VariacaoCarteiraPadrao == "000")
                            {
                                // Only the exact text "000" is cleared. For example, "0" or "00"
                                // is kept as read.
                                contrato.VariacaoCarteiraPadrao = string.Empty;
                            }                                                        

                            // ContratoBanco is filled from the same Banco column as CodBanco, so
                            // after this read both hold the same text.
                            contrato.ContratoBanco = dr["Banco"].ToString();
                            contrato.Agencia = dr["Agencia"].ToString();
                            contrato.AgenciaDV = dr["AgenciaDV"].ToString();
                            contrato.Conta = dr["Conta"].ToString();
                            contrato.ContaDV = dr["ContaDV"].ToString();
                            // The three type codes are fixed at 1, 1 and 2, because the query
                            // selects no columns for them.
                            contrato.TipoCarteiraPadrao = 1;
                            contrato.TipoFormaCadastramento = 1;
                            contrato.TipoImpressao = 2;

                            contrato.CodCliente = dr["CodCliente"].ToString();
                            contrato.CodClienteDV = dr["CodClienteDV"].ToString();
                            // The transmission code is not read from the table and is always "01"
                            // for a contract loaded this way.
                            contrato.CodTransmissao = "01"; 

                            // Multa and mora are set to zero, so a contract read this way carries
                            // no fine or interest, whatever the object held before.
                            contrato.PercentualMulta = 0;
                            contrato.PercentualMora = 0;
                            contrato.Layoute = "400";

                            contrato.Instrucao01 = "";
                            contrato.Instrucao02 = "";
                            contrato.Instrucao03 = "";
                            // NumeroExterno, NumeroRemessa and DiasParaBaixar are never set by
                            // this method. They keep whatever the caller's object held.
                            contrato.DiasProtesto = 0;                            
                        }
                    }
                    if (!achou)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    // The original exception is wrapped and only its message is kept. Its type and
                    // stack trace are lost.
                    throw new Exception("CNABContratoDAL - Falha na leitura de contrato CNAB. \n" + ex.Message);
                }
                // Reached only when no exception was thrown. False here means no slip-model row
                // matched the code or the carteira's default model.
                return retorno;
            }
        }

        /// <summary>
        /// Fills the contract from CNABContratos, by code when Codigo is set and by carteira
        /// otherwise. Returns false when nothing matches, and the contract is then left as it was
        /// passed in.
        /// </summary>
        public static Boolean LerV8(CNABContrato contrato)
        {
            Boolean retorno = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // As in LerV6, the connection is opened outside the try, so connection errors are
                // not wrapped.
                conn.Open();
                SqlCommand Command = conn.CreateCommand();
                Command.Connection = conn;

                try
                {
                    string cmdText = "";
                    // With "top 1", lookup by carteira returns a single row even when several
                    // contracts share the same carteira.
                    cmdText += " select top 1 ";
                    cmdText += " CNABContratos.Codigo, ";
                    cmdText += " CNABContratos.Filial, ";
                    cmdText += " CNABContratos.Nome, ";
                    cmdText += " CNABContratos.Layout, ";
                    cmdText += " CNABContratos.Banco, ";
                    cmdText += " CNABContratos.Carteira, ";
                    cmdText += " CNABContratos.Observacao, ";
                    cmdText += " CNABContratos.Agencia, ";
                    cmdText += " CNABContratos.AgenciaDV, ";
                    cmdText += " CNABContratos.Conta, ";
                    cmdText += " CNABContratos.ContaDV, ";
                    
                    cmdText += " CNABContratos.CarteiraPadrao, ";
                    cmdText += " CNABContratos.VariacaoCarteiraPadrao, ";
                    cmdText += " CNABContratos.TipoCarteiraPadrao, ";
                    cmdText += " CNABContratos.FormaCadastramento, ";
                    cmdText += " CNABContratos.TipoImpressao, ";

                    cmdText += " CNABContratos.CodCliente, ";
                    cmdText += " CNABContratos.CodClienteDV, ";
                    cmdText += " CNABContratos.CodTransmissao, ";

                    cmdText += " CNABContratos.PercMulta, ";
                    cmdText += " CNABContratos.PercMora, ";

                    cmdText += " CNABContratos.Instrucao01, ";
                    cmdText += " CNABContratos.Instrucao02, ";
                    cmdText += " CNABContratos.Instrucao03, ";
                    cmdText += " CNABContratos.DiasProtesto, ";
                    cmdText += " CNABContratos.NumeroExterno, ";
                    cmdText += " CNABContratos.NumeroRemessa, ";
                    // The last selected column has no trailing comma, because "from" follows
                    // directly.
                    cmdText += " CNABContratos.DiasParaBaixar ";

                    cmdText += "from CNABContratos ";
                    // A non-empty Codigo takes priority and CodCarteira is then ignored. An empty
                    // code matches CNABContratos.Carteira directly, whereas LerV6 goes through the
                    // carteira's default model.
                    if (contrato.Codigo != "")
                    { cmdText += "where CNABContratos.Codigo = @Codigo "; }
                    else { cmdText += "where CNABContratos.Carteira = @Carteira "; }

                    Command.CommandText = cmdText;
                    Command.Parameters.Clear();
                    // Both codes are trimmed before binding, so leading or trailing spaces in the
                    // object do not prevent a match.
                    Command.Parameters.Add(new SqlParameter("@Codigo", contrato.Codigo.Trim()));
                    Command.Parameters.Add(new SqlParameter("@Carteira", contrato.CodCarteira.Trim()));

                    bool achou = false;
                    using (SqlDataReader dr = Command.ExecuteReader())
                    {
                        // Because of "top 1", this loop body runs at most once.
                        while (dr.Read())
                        {
                            achou = true;
                            // Values are converted through the Util helpers instead of ToString as
                            // in LerV6. How null columns come out depends on those helpers.
                            contrato.Codigo = Util.ConverteParaString(dr["Codigo"]);
                            // The branch code is read first, then the full branch record is loaded
                            // and replaces contrato.Filial.
                            contrato.Filial.Codigo = Util.ConverteParaString(dr["Filial"]);
                            Modelo.Cadastro.Filial filialL = new Modelo.Cadastro.Filial();
                            filialL.Codigo = contrato.Filial.Codigo;
                            // The branch is loaded into a new Filial object, which then replaces
                            // the one on the contract. Any other branch data the caller had put on
                            // contrato.Filial is dropped.
                            Persistencia.Cadastro.FilialDAL.Ler(filialL);
                            contrato.Filial = filialL;
                            contrato.Nome = Util.ConverteParaString(dr["Nome"]);
                            contrato.Layoute = Util.ConverteParaString(dr["Layout"]);
                            contrato.CodBanco = Util.ConverteParaString(dr["Banco"]);
                            // Unlike LerV6, the carteira is taken from the row. A lookup by code
                            // therefore overwrites the CodCarteira that was passed in.
                            contrato.CodCarteira = Util.ConverteParaString(dr["Carteira"]);
                            contrato.Observacoes = Util.ConverteParaString(dr["Observacao"]);
                            contrato.Agencia = Util.ConverteParaString(dr["Agencia"]);
                            contrato.AgenciaDV = Util.ConverteParaString(dr["AgenciaDV"]);
                            contrato.Conta = Util.ConverteParaString(dr["Conta"]);
                            contrato.ContaDV = Util.ConverteParaString(dr["ContaDV"]);

                            contrato.CarteiraPadrao = Util.ConverteParaString(dr["CarteiraPadrao"]);
                            contrato.VariacaoCarteiraPadrao = Util.ConverteParaString(dr["VariacaoCarteiraPadrao"]);
                            // The type codes, percentages and protest days go through the decimal
                            // converter. The three counters below go through the integer
                            // converter.
                            contrato.TipoCarteiraPadrao = Util.ConverteParaDecimal(dr["TipoCarteiraPadrao"]);
                            contrato.TipoFormaCadastramento = Util.ConverteParaDecimal(dr["FormaCadastramento"]);
                            contrato.TipoImpressao = Util.ConverteParaDecimal(dr["TipoImpressao"]);

                            contrato.CodCliente = Util.ConverteParaString(dr["CodCliente"]);
                            contrato.CodClienteDV = Util.ConverteParaString(dr["CodClienteDV"]);
                            contrato.CodTransmissao = Util.ConverteParaString(dr["CodTransmissao"]);
                            
                            contrato.PercentualMulta = Util.ConverteParaDecimal(dr["PercMulta"]);
                            contrato.PercentualMora = Util.ConverteParaDecimal(dr["PercMora"]); 

                            contrato.Instrucao01 = Util.ConverteParaString(dr["Instrucao01"]);
                            contrato.Instrucao02 = Util.ConverteParaString(dr["Instrucao02"]);
                            contrato.Instrucao03 = Util.ConverteParaString(dr["Instrucao03"]);
                            contrato.DiasProtesto = Util.ConverteParaDecimal(dr["DiasProtesto"]);
                            contrato.NumeroExterno = Util.ConverteParaInteiro(dr["NumeroExterno"]);
                            contrato.NumeroRemessa = Util.ConverteParaInteiro(dr["NumeroRemessa"]);
                            contrato.DiasParaBaixar = Util.ConverteParaInteiro(dr["DiasParaBaixar"]);
                        }
                    }
                    if (!achou)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    // The wrapping is the same as in LerV6: callers receive a plain Exception
                    // whose message ends with the inner message.
                    throw new Exception("CNABContratoDAL - Falha na leitura de contrato CNAB. \n" + ex.Message);

                }
                return retorno;
            }
        }

        #endregion

        #region Existencia

        /// <summary>
        /// Returns true when at least one CNABContratos row has the given code. The code is
        /// compared as passed, without trimming.
        /// </summary>
        public static Boolean Existe(string codigo)
        {
            // Starts as true and becomes false only when the count is zero.
            Boolean retorno = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand Command = conn.CreateCommand();
                Command.Connection = conn;

                try
                {
                    // count(*) counts every matching row, so duplicate codes in the table still
                    // give true.
                    Command.CommandText = "select count(*) from CNABContratos where Codigo = @Codigo ";
                    Command.Parameters.Clear();
                    Command.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    // count(*) comes back as an int, so this cast holds for the result of this
                    // query.
                    int cont = (int)Command.ExecuteScalar();

                    if (cont == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    // Any database or cast error is rethrown with this message. An error is never
                    // turned into a false result.
                    throw new Exception("CNABContratoDAL - Falha em ver se existe de contrato de CNAB. \n" + ex.Message);
                }
                finally
                {
                    // The using block would close the connection anyway; this closes it before the
                    // result is returned.
                    if (conn != null)
                        conn.Close();
                }
                return retorno;
            }
        }

        #endregion

        #region Persistencia Relacionados a Contrato

        /// <summary>
        /// Validates first and refuses a duplicate code before opening the connection. Any
        /// validation messages are joined into a single exception.
        /// </summary>
        public static Boolean Incluir(CNABContrato contrato)
        {

            // Validation runs first and can itself reach the database, through the branch and
            // carteira existence checks inside Consistir.
            string msgErro = CNABContratoDAL.Consistir(contrato);
            if (!msgErro.Equals(""))
            {
                // All collected messages go into one exception. Most of them end with a newline,
                // so each shows on its own line.
                throw new Exception("CNABContratoDAL - Erros detectados na inclusão de contrato CNAB. \n" + msgErro);
            }
            // The existence check runs on its own connection, outside the insert transaction.
            if (CNABContratoDAL.Existe(contrato.Codigo))
            {
                throw new Exception("CNABContratoDAL - Já existe o contrato a ser incluído.");
            }

            // A new connection is opened for the insert after the checks above have already
            // finished.
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                // The transaction covers only the insert. Leaving the using block without reaching
                // Commit rolls it back.
                using (SqlTransaction SqlTrans = conn.BeginTransaction())
                {
                    using (SqlCommand Command = conn.CreateCommand())
                    {
                        // SqlClient refuses to run a command on a connection with a pending local
                        // transaction unless the command is enlisted in it, so this assignment is
                        // required.
                        Command.Transaction = SqlTrans;

                        try
                        {
                            string cmdText = "";
                            cmdText += "  insert into CNABContratos ( ";
                            cmdText += "  Codigo, ";
                            cmdText += "  Filial, ";
                            cmdText += "  Nome, ";
                            cmdText += "  Layout, ";
                            cmdText += "  Banco, ";
                            cmdText += "  Carteira, ";
                            cmdText += "  Observacao, ";
                            cmdText += "  Agencia, ";
                            cmdText += "  AgenciaDV, ";
                            cmdText += "  Conta, ";
                            cmdText += "  ContaDV, ";
                            cmdText += "  CarteiraPadrao, ";
                            cmdText += "  VariacaoCarteiraPadrao, ";
                            cmdText += "  TipoCarteiraPadrao, ";
                            cmdText += "  FormaCadastramento, ";
                            cmdText += "  TipoImpressao, ";
                            cmdText += "  CodCliente, ";
                            cmdText += "  CodClienteDV, ";
                            cmdText += "  CodTransmissao, ";
                            cmdText += "  PercMulta, ";
                            cmdText += "  PercMora, ";
                            cmdText += "  Instrucao01, ";
                            cmdText += "  Instrucao02, ";
                            cmdText += "  Instrucao03, ";
                            cmdText += "  DiasProtesto, ";
                            cmdText += "  NumeroExterno, ";
                            cmdText += "  NumeroRemessa, ";
                            cmdText += "  DiasParaBaixar ";
                            
                            cmdText += "  ) Values ( ";
                            // The values list must stay in the same order as the column list
                            // above. @CodFilial feeds the Filial column.
                            cmdText += " @Codigo, ";
                            cmdText += " @CodFilial, ";
                            cmdText += " @Nome, ";
                            cmdText += " @Layout, ";
                            cmdText += " @Banco, ";
                            cmdText += " @Carteira, ";
                            cmdText += " @Observacao, ";
                            cmdText += " @Agencia, ";
                            cmdText += " @AgenciaDV, ";
                            cmdText += " @Conta, ";
                            cmdText += " @ContaDV, ";
                            cmdText += " @CarteiraPadrao, ";
                            cmdText += " @VariacaoCarteiraPadrao, ";
                            cmdText += " @TipoCarteiraPadrao, ";
                            cmdText += " @FormaCadastramento, ";
                            cmdText += " @TipoImpressao, ";
                            cmdText += " @CodCliente, ";
                            cmdText += " @CodClienteDV, ";
                            cmdText += " @CodTransmissao, ";
                            cmdText += " @PercMulta, ";
                            cmdText += " @PercMora, ";
                            cmdText += " @Instrucao01, ";
                            cmdText += " @Instrucao02, ";
                            cmdText += " @Instrucao03, ";
                            cmdText += " @DiasProtesto, ";
                            cmdText += " @NumeroExterno, ";
                            cmdText += " @NumeroRemessa, ";
                            cmdText += " @DiasParaBaixar ) ";
                           
                            Command.CommandText = cmdText;
                            Command.Parameters.Clear();
                            // Every string field is trimmed, so a null field on the contract
                            // throws before anything reaches the database.
                            Command.Parameters.Add(new SqlParameter("@CodFilial", contrato.Filial.Codigo.Trim()));
                            // Parameters are matched to the command text by name, so the order in
                            // which they are added does not matter.
                            Command.Parameters.Add(new SqlParameter("@Codigo", contrato.Codigo.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Nome", contrato.Nome.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Layout", contrato.Layoute.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Banco", contrato.CodBanco.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Carteira", contrato.CodCarteira.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Observacao", contrato.Observacoes.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Agencia", contrato.Agencia.Trim()));
                            Command.Parameters.Add(new SqlParameter("@AgenciaDV", contrato.AgenciaDV.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Conta", contrato.Conta.Trim()));
                            Command.Parameters.Add(new SqlParameter("@ContaDV", contrato.ContaDV.Trim()));
                            Command.Parameters.Add(new SqlParameter("@CarteiraPadrao", contrato.CarteiraPadrao.Trim()));
                            Command.Parameters.Add(new SqlParameter("@VariacaoCarteiraPadrao", contrato.VariacaoCarteiraPadrao.Trim()));
                            // Numeric fields are bound as they are. SqlParameter infers the SQL
                            // type from their .NET type.
                            Command.Parameters.Add(new SqlParameter("@TipoCarteiraPadrao", contrato.TipoCarteiraPadrao));
                            Command.Parameters.Add(new SqlParameter("@FormaCadastramento", contrato.TipoFormaCadastramento));
                            Command.Parameters.Add(new SqlParameter("@TipoImpressao", contrato.TipoImpressao));

                            Command.Parameters.Add(new SqlParameter("@CodCliente", contrato.CodCliente.Trim()));
                            Command.Parameters.Add(new SqlParameter("@CodClienteDV", contrato.CodClienteDV.Trim()));
                            Command.Parameters.Add(new SqlParameter("@CodTransmissao", contrato.CodTransmissao.Trim()));
                            
                            Command.Parameters.Add(new SqlParameter("@PercMulta", contrato.PercentualMulta));
                            Command.Parameters.Add(new SqlParameter("@PercMora", contrato.PercentualMora));

                            Command.Parameters.Add(new SqlParameter("@Instrucao01", contrato.Instrucao01.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Instrucao02", contrato.Instrucao02.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Instrucao03", contrato.Instrucao03.Trim()));
                            Command.Parameters.Add(new SqlParameter("@DiasProtesto", contrato.DiasProtesto));
                            Command.Parameters.Add(new SqlParameter("@NumeroExterno", contrato.NumeroExterno));
                            Command.Parameters.Add(new SqlParameter("@NumeroRemessa", contrato.NumeroRemessa));
                            Command.Parameters.Add(new SqlParameter("@DiasParaBaixar", contrato.DiasParaBaixar));

                            // Any exception raised here, such as a constraint violation, goes to
                            // the catch below and the uncommitted insert is rolled back.
                            Command.ExecuteNonQuery();
                            // The log entry is written only after the commit. If the insert fails,
                            // nothing is logged.
                            SqlTrans.Commit();
                            // The log receives the table name, the untrimmed contract code and the
                            // operation tag INCL.
                            LoggDAL.Incluir("CNABContrato", contrato.Codigo, "INCL","");
                        }
                        catch (Exception ex)
                        {
                            // The original exception is wrapped and only its message is kept. The
                            // transaction is rolled back when it is disposed without a commit.
                            throw new Exception("CNABContratoDAL - Falha na inclusão de contrato CNAB. \n" + ex.Message);
                        }
                        // Success always returns true. Every failure leaves through an exception,
                        // so this method never returns false.
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// The contract must pass validation and must already exist. Every column except Codigo is
        /// overwritten, the two counters included, so they are saved as the in-memory contract
        /// holds them.
        /// </summary>
        public static Boolean Alterar(CNABContrato contrato)
        {

            // Same validation as Incluir. An invalid contract throws before any connection is
            // opened.
            string msgErro = CNABContratoDAL.Consistir(contrato);
            if (!msgErro.Equals(""))
            {
                throw new Exception("CNABContratoDAL - Erros detectados na alteração de contrato CNAB. \n" + msgErro);
            }

            // The existence check uses the code as stored on the object, while the update below
            // matches on the trimmed code.
            if (!CNABContratoDAL.Existe(contrato.Codigo))
            {
                throw new Exception("CNABContratoDAL - Não existe o contrato a ser alterado.");
            }
            
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                // The transaction covers only the update. Without a Commit, it is rolled back on
                // dispose.
                using (SqlTransaction SqlTrans = conn.BeginTransaction())
                {
                    using (SqlCommand Command = conn.CreateCommand())
                    {
                        Command.Transaction = SqlTrans;

                        try
                        {
                            string cmdText = "";
                            // Codigo is the key and is the only column missing from the SET list,
                            // so this method cannot change a contract's code.
                            cmdText += " update CNABContratos set ";
                            cmdText += "  Filial = @CodFilial, ";
                            cmdText += "  Nome = @Nome, ";
                            cmdText += "  Layout = @Layout, ";
                            cmdText += "  Banco = @Banco, ";
                            cmdText += "  Carteira = @Carteira, ";
                            cmdText += "  Observacao = @Observacao, ";
                            cmdText += "  Agencia = @Agencia, ";
                            cmdText += "  AgenciaDV = @AgenciaDV, ";
                            cmdText += "  Conta = @Conta, ";
                            cmdText += "  ContaDv = @ContaDv, ";
                            
                            cmdText += "  CarteiraPadrao = @CarteiraPadrao, ";
                            cmdText += "  VariacaoCarteiraPadrao = @VariacaoCarteiraPadrao, ";
                            cmdText += "  TipoCarteiraPadrao = @TipoCarteiraPadrao, ";
                            cmdText += "  FormaCadastramento = @FormaCadastramento ,";
                            cmdText += "  TipoImpressao = @TipoImpressao, ";

                            cmdText += "  CodCliente = @CodCliente, ";
                            cmdText += "  CodClienteDV = @CodClienteDV, ";
                            cmdText += "  CodTransmissao = @CodTransmissao, ";

                            cmdText += "  PercMulta = @PercMulta, ";
                            cmdText += "  PercMora = @PercMora, ";

                            cmdText += "  Instrucao01 = @Instrucao01, ";
                            cmdText += "  Instrucao02 = @Instrucao02, ";
                            cmdText += "  Instrucao03 = @Instrucao03, ";
                            cmdText += "  DiasProtesto = @DiasProtesto, ";
                            // Saving with old NumeroExterno or NumeroRemessa values overwrites any
                            // numbers handed out since the contract was read.
                            cmdText += "  NumeroExterno = @NumeroExterno, ";
                            cmdText += "  NumeroRemessa = @NumeroRemessa, ";
                            cmdText += "  DiasParaBaixar = @DiasParaBaixar ";
                            
                            cmdText += " where Codigo = @Codigo ";
                            
                            Command.CommandText = cmdText;
                            Command.Connection = conn;
                            Command.Parameters.Clear();
                            // The key is trimmed before matching, the same way Incluir trims it
                            // before storing.
                            Command.Parameters.Add(new SqlParameter("@Codigo", contrato.Codigo.Trim()));
                            Command.Parameters.Add(new SqlParameter("@CodFilial", contrato.Filial.Codigo.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Nome", contrato.Nome.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Layout", contrato.Layoute.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Banco", contrato.CodBanco.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Carteira", contrato.CodCarteira.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Observacao", contrato.Observacoes.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Agencia", contrato.Agencia.Trim()));
                            Command.Parameters.Add(new SqlParameter("@AgenciaDV", contrato.AgenciaDV.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Conta", contrato.Conta.Trim()));
                            Command.Parameters.Add(new SqlParameter("@ContaDV", contrato.ContaDV.Trim()));
                            Command.Parameters.Add(new SqlParameter("@CarteiraPadrao", contrato.CarteiraPadrao.Trim()));
                            Command.Parameters.Add(new SqlParameter("@VariacaoCarteiraPadrao", contrato.VariacaoCarteiraPadrao.Trim()));
                            Command.Parameters.Add(new SqlParameter("@TipoCarteiraPadrao", contrato.TipoCarteiraPadrao));
                            Command.Parameters.Add(new SqlParameter("@FormaCadastramento", contrato.TipoFormaCadastramento));
                            Command.Parameters.Add(new SqlParameter("@TipoImpressao", contrato.TipoImpressao));

                            Command.Parameters.Add(new SqlParameter("@CodCliente", contrato.CodCliente.Trim()));
                            Command.Parameters.Add(new SqlParameter("@CodClienteDV", contrato.CodClienteDV.Trim()));
                            Command.Parameters.Add(new SqlParameter("@CodTransmissao", contrato.CodTransmissao.Trim()));

                            Command.Parameters.Add(new SqlParameter("@PercMulta", contrato.PercentualMulta));
                            Command.Parameters.Add(new SqlParameter("@PercMora", contrato.PercentualMora));

                            Command.Parameters.Add(new SqlParameter("@Instrucao01", contrato.Instrucao01.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Instrucao02", contrato.Instrucao02.Trim()));
                            Command.Parameters.Add(new SqlParameter("@Instrucao03", contrato.Instrucao03.Trim()));
                            Command.Parameters.Add(new SqlParameter("@DiasProtesto", contrato.DiasProtesto));
                            Command.Parameters.Add(new SqlParameter("@NumeroExterno", contrato.NumeroExterno));
                            Command.Parameters.Add(new SqlParameter("@NumeroRemessa", contrato.NumeroRemessa));
                            Command.Parameters.Add(new SqlParameter("@DiasParaBaixar", contrato.DiasParaBaixar));

                            // The affected-row count is not read. A missing row was ruled out only
                            // by the Existe call made before this connection was opened.
                            Command.ExecuteNonQuery();
                            SqlTrans.Commit();
                            // The log uses the tag ALTE and is written after the commit, like the
                            // inclusion log.
                            LoggDAL.Incluir("CNABContrato", contrato.Codigo, "ALTE","");
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("CNABContratoDAL - Falha na alteração de contrato CNAB. \n" + ex.Message);

                        }
                        // As in Incluir, true is the only value returned; failures throw.
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Checks that the contract exists, then deletes it by the untrimmed code. No log entry is
        /// written for a delete.
        /// </summary>
        public static Boolean Excluir(CNABContrato contrato)
        {
            // No Consistir call runs before a delete. Existence is the only precondition.
            if (!CNABContratoDAL.Existe(contrato.Codigo))
            {
                throw new Exception("CNABContratoDAL - Não existe o contrato a ser excluído.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction SqlTrans = conn.BeginTransaction())
                {
                    using (SqlCommand Command = conn.CreateCommand())
                    {
                        Command.Transaction = SqlTrans;
                        try
                        {
                            // Only the CNABContratos row with this code is deleted. This command
                            // touches no other table.
                            Command.CommandText = " delete from CNABContratos where Codigo = @Codigo ";
                            Command.Parameters.Clear();
                            // The code is bound untrimmed, exactly as Existe received it, unlike
                            // the trimmed key used by Incluir and Alterar.
                            Command.Parameters.Add(new SqlParameter("@Codigo", contrato.Codigo));
                            Command.ExecuteNonQuery();
                            SqlTrans.Commit();
                        }
                        catch (Exception ex)
                        {
                            // A failed delete is rolled back when the transaction is disposed, and
                            // the caller receives the wrapped error.
                            throw new Exception("CNABContratoDAL - Falha na exclusão de contrato CNAB. \n" + ex.Message);
                        }
                        return true;
                    }
                }
            }
        }

        #endregion

        #region Consistencia

        /// <summary>
        /// Runs every check and joins the messages into one string. An empty result means the
        /// contract is valid. Only branch, code, name, bank, carteira, layout, the bank/layout pair
        /// and the notes are checked here.
        /// </summary>
        public static String Consistir(CNABContrato contrato)
        {
            // Messages accumulate in call order, and no check stops the ones after it, so one call
            // can report several problems.
            String erro = "";

            // Filial and each value passed on must be non-null. ConsistirCodigo trims its value
            // and ConsistirDisponibilidade calls Equals on the bank code, so a null there throws
            // instead of producing a message.
            erro += ConsistirFilial(contrato.Filial.Codigo);
            erro += ConsistirCodigo(contrato.Codigo);
            erro += ConsistirNome(contrato.Nome);
            erro += ConsistirBanco(contrato.CodBanco);
            erro += ConsistirCarteira(contrato.CodCarteira);
            erro += ConsistirLayout(contrato.Layoute);
            // This check adds no newline. Its message runs straight into the next one, for example
            // "Santander só tem o layout 240. Observação inválida. ...".
            erro += ConsistirDisponibilidade(contrato.CodBanco, contrato.Layoute);
            erro += ConsistirObservacao(contrato.Observacoes);
            return erro;
        }

        public static String ConsistirCodigo(String codigo)
        {
            // For example, " AB12 " trims to "AB12" and passes, while "AB-12" fails on the hyphen.
            // The message quotes the code as received, spaces included.
            String erro = "";
            // The code must be 1 to 25 ASCII letters or digits after trimming. Spaces and accents
            // are rejected.
            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9a-zA-Z]{1,25}$)"))
                erro = "Código inválido. " + codigo + Environment.NewLine;
            return erro;
        }

        public static String ConsistirFilial(String x)
        {
            String erro = "";
            // The branch is valid exactly when FilialDAL.Existe finds the code. No other field
            // affects the result.
            if (!FilialDAL.Existe(x))
            {
                erro = "Filial inválida. " + x + Environment.NewLine;
            }
            return erro;
        }

        public static String ConsistirNome(String x)
        {
            String erro = "";
            // Util.ConsistirAlfa signals a problem by returning a non-empty string. That text is
            // dropped and replaced with a fixed message that quotes the name.
            if (!Util.ConsistirAlfa(x, 40).Equals(""))
                erro = "Nome inválido. " + x + Environment.NewLine;
            return erro;
        }

        public static String ConsistirLayout(String x)
        {
            String erro = "";
            // Util.ConsistirFaixa compares the value with CNABContrato.LayoutesValidos. A
            // non-empty result means the layout is not in that list.
            if (!Util.ConsistirFaixa(x, CNABContrato.LayoutesValidos).Equals(""))
            {
                erro = "Layout inválida. " + x + Environment.NewLine;
            }
            return erro;
        }

        public static String ConsistirBanco(String x)
        {
            String erro = "";
            // The bank code is checked against CNABContrato.BancosValidos. On failure, the message
            // uses the same text as the form-of-registration checks below, followed by the bank
            // code.
            if (!Util.ConsistirFaixa(x, CNABContrato.BancosValidos).Equals(""))
            {
                erro = "Forma de cadastramento inválida. " + x + Environment.NewLine;
            }
            return erro;
        }

        public static String ConsistirCarteira(String x)
        {
            String erro = "";
            // The carteira is valid exactly when CarteiraDAL.Existe finds its code.
            if (!CarteiraDAL.Existe(x))
            {
                erro = "Carteira inválida. " + x + Environment.NewLine;
            }
            return erro;
        }

        /// <summary>
        /// Only the last failing rule sets the message. Each rule pairs one bank code with the only
        /// layout it accepts. Any other bank accepts any layout that passes ConsistirLayout.
        /// </summary>
        public static String ConsistirDisponibilidade(String banco, String layout)
        {
            String erro = "";
            // Example: banco "033" with layout "400" fails the third rule and returns the
            // Santander message. Banco "422" with layout "400" passes all three rules and returns
            // "". Comparisons are exact, with no trimming.
            if (banco.Equals("422") && !layout.Equals("400"))
            {
                erro = "Safra só tem o layout 400. ";
            }
            if (banco.Equals("041") && !layout.Equals("400"))
            {
                erro = "Banrisul só tem o layout 400. ";
            }
            if (banco.Equals("033") && !layout.Equals("240"))
            {
                erro = "Santander só tem o layout 240. ";
            }
            return erro;
        }

        public static String ConsistirObservacao(String x)
        {
            // Util's message is replaced with a single fixed message that includes the text passed
            // in.
            String erro = Util.ConsistirAlfaBranco(x, 400);
            if (!erro.Equals(""))
                erro = "Observação inválida. " + x + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Always returns an empty string, so any value is accepted.
        /// </summary>
        public static String ConsistirCampo(String x)
        {
            // Consistir does not call this check either.
            String erro = "";
            return erro;
        }

        public static String ConsistirTipoCarteira(String x)
        {
            String erro = "";
            // Consistir does not call this check, so Incluir and Alterar store TipoCarteiraPadrao
            // without it.
            if (!Util.ConsistirFaixa(x, CNABContrato.TiposCarteirasPadraoValidos).Equals(""))
            {
                erro = "Forma de cadastramento inválida. " + x + Environment.NewLine;
            }
            return erro;
        }

        public static String ConsistirTipoFormaCadastramento(String x)
        {
            String erro = "";
            // Consistir does not call this check, so the stored form of registration is not
            // validated by Incluir or Alterar.
            if (!Util.ConsistirFaixa(x, CNABContrato.TiposFormasCadastramentoValidos).Equals(""))
            {
                erro = "Forma de cadastramento inválida. " + x + Environment.NewLine;
            }
            return erro;
        }

        public static String ConsistirTipoImpressao(String x)
        {
            String erro = "";
            // Consistir does not call this check either. The value is compared with
            // CNABContrato.TiposImpressaoValidos through Util.ConsistirFaixa.
            if (!Util.ConsistirFaixa(x, CNABContrato.TiposImpressaoValidos).Equals(""))
            {
                erro = "Tipo de impressão inválido. " + x + Environment.NewLine;
            }
            return erro;
        }

        /// <summary>
        /// This check is the same as ConsistirLayout apart from the wording of the message.
        /// </summary>
        public static String ConsistirLayoute(String x)
        {
            String erro = "";
            // Both checks use the same list. Only the wording differs: "Layout inválido" here,
            // "Layout inválida" from ConsistirLayout.
            if (!Util.ConsistirFaixa(x, CNABContrato.LayoutesValidos).Equals(""))
            {
                erro = "Layout inválido. " + x + Environment.NewLine;
            }
            return erro;
        }

        public static String ConsistirMora(String mora)
        {
            // Both the mora and multa checks use the same 0 to 999999 range.
            string erro = Util.ConsistirNum(mora, 0, 0, 999999);

            if (!erro.Equals(""))
                erro = "% de Juros de Mora informado em formato inválido." + Environment.NewLine;

            return erro;
        }

        public static String ConsistirMulta(String multa)
        {
            // Same pattern as ConsistirMora: Util's message is discarded in favour of a fixed one.
            // Consistir does not call this check.
            string erro = Util.ConsistirNum(multa, 0, 0, 999999);

            if (!erro.Equals(""))
                erro = "% de Multa informado em formato inválido." + Environment.NewLine;

            return erro;
        }

        public static String ConsistirDiasProtesto(String dias)
        {
            // Protest days and days to write off share the same 0 to 9999 range.
            string erro = Util.ConsistirNum(dias, 0, 0, 9999);

            // Whatever Util reports, this message about points and commas is the one returned,
            // even if the number failed for another reason.
            if (!erro.Equals(""))
                erro = "O número de Dias para Protesto deve ser informado sem pontos ou virgula." + Environment.NewLine;

            return erro;
        }

        public static String ConsistirDiasBaixa(String dias)
        {
            // Consistir does not call ConsistirDiasProtesto or ConsistirDiasBaixa.
            string erro = Util.ConsistirNum(dias, 0, 0, 9999);

            if (!erro.Equals(""))
                erro = "O número para baixa deve ser informado sem pontos ou virgula." + Environment.NewLine;

            return erro;
        }

        #endregion

        #region Relatorios

        /// <summary>
        /// Returns name and code of every contract, ordered by code, to fill a selection list.
        /// </summary>
        public static DataSet GetCombo()
        {
            string cmdText = "";
            // Read-only. No transaction is opened, and the query takes no parameters.
            DataSet comboDs = new DataSet();
            cmdText += " select ";
            cmdText += "   Nome as Nome, ";
            cmdText += "   Codigo as Codigo ";
            cmdText += " from CNABContratos ";
            // The code is ordered as text, so a code "10" sorts before a code "9".
            cmdText += " order by Codigo ";
            // PesquisaDAL.Pesquisar runs the query text and fills comboDs, which is returned as it
            // was filled.
            PesquisaDAL.Pesquisar(cmdText, comboDs);
            return comboDs;
        }

        #endregion

        /// <summary>
        /// Reads and advances the external number of one contract. The read and the update run in
        /// the same transaction.
        /// </summary>
        public static string GetNumeroExterno(CNABContrato contrato)
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                // The transaction keeps the row lock taken by the select until Commit. That makes
                // the read and the advance atomic across callers.
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    using (SqlCommand Command = conn.CreateCommand())
                    {
                        Command.Transaction = trans;
                        try
                        {
                            //Atualiza o Arquivo Master
                            string cmdText = "";
                            cmdText += " select  ";
                            cmdText += " NumeroExterno ";
                            // updlock takes an update lock on the matched row. A second caller
                            // running the same locked select waits until this transaction ends,
                            // then reads the advanced value.
                            cmdText += " from CNABCONTRATOS with (updlock, rowlock) ";
                            cmdText += " where Codigo = @Codigo ";

                            Command.CommandText = cmdText;
                            Command.Connection = conn;
                            Command.Parameters.Clear();
                            // The code is bound untrimmed here, unlike in LerV8.
                            Command.Parameters.Add(new SqlParameter("@Codigo", contrato.Codigo));

                            // aux holds the value to write back. If no row matches, the loop never
                            // runs, the command text is still the select, the call below only
                            // re-runs it, and the NumeroExterno the caller passed in is returned
                            // unchanged.
                            int aux = 0;
                            using (SqlDataReader dr = Command.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    // int.Parse throws if the column is null, and the exception is
                                    // then wrapped by the catch below.
                                    contrato.NumeroExterno = int.Parse(dr["NumeroExterno"].ToString());
                                    // The returned number is the one read before the update, and
                                    // the value stored becomes the next one to hand out. A stored
                                    // 0 is treated as never used: the caller gets 0 and 2 is
                                    // written back. A stored 41 hands out 41 and writes 42.
                                    aux = (contrato.NumeroExterno == 0 ? 2 : contrato.NumeroExterno + 1);

                                    // The update text replaces the select on the same command. Its
                                    // parameters are added again because Clear drops the select's
                                    // @Codigo.
                                    cmdText = "";
                                    cmdText += " update CNABCONTRATOS set ";
                                    cmdText += " NumeroExterno = @NumeroExterno ";
                                    cmdText += " where Codigo = @Codigo ";

                                    Command.CommandText = cmdText;
                                    Command.Connection = conn;
                                    Command.Parameters.Clear();
                                    Command.Parameters.Add(new SqlParameter("@NumeroExterno", aux));
                                    Command.Parameters.Add(new SqlParameter("@Codigo", contrato.Codigo));
                                }
                            }
                            // This runs whichever command text was set last. When the contract row
                            // is found, that is the update prepared inside the loop. It runs after
                            // the reader is disposed, because a connection cannot run a second
                            // command while a reader is still open on it.
                            int i = Command.ExecuteNonQuery();
                            // The read and the update share one transaction, so either both take
                            // effect or neither does.
                            trans.Commit();
                        }
                        catch (Exception ex)
                        {
                            // If anything before the commit fails, the transaction is disposed
                            // without committing and the stored number stays as it was.
                            throw new Exception("CNABContratoDAL - Falha na apropriação de numero externo.\n" + ex.Message);
                        }

                        // This is the value read from the table before the increment, not the one
                        // that was written back.
                        return contrato.NumeroExterno.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the last remessa number of a contract, stores that number plus one and returns it.
        /// </summary>
        public static int GetNumeroRemessa(CNABContrato contrato)
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    using (SqlCommand Command = conn.CreateCommand())
                    {
                        Command.Transaction = trans;
                        try
                        {

                            // Stays 0 unless a row is read. That makes 0 the result for an unknown
                            // code.
                            int aux = 0;

                            //Atualiza o Arquivo Master
                            string cmdText = "";
                            cmdText += " select  ";
                            cmdText += " NumeroRemessa ";
                            // Same row lock as in GetNumeroExterno, so two callers cannot both
                            // read the same remessa number.
                            cmdText += " from CNABCONTRATOS with (updlock, rowlock) ";
                            cmdText += " where Codigo = @Codigo ";

                            Command.CommandText = cmdText;
                            Command.Connection = conn;
                            Command.Parameters.Clear();
                            // The code is bound untrimmed, as in GetNumeroExterno.
                            Command.Parameters.Add(new SqlParameter("@Codigo", contrato.Codigo));

                            using (SqlDataReader dr = Command.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    // Unlike the external number, a null here converts through
                                    // Util instead of throwing.
                                    contrato.NumeroRemessa = Util.ConverteParaInteiro(dr["NumeroRemessa"]);
                                    // Unlike the external number, the remessa number is
                                    // incremented first and the new value is both stored and
                                    // returned. A stored 7 returns 8 and writes 8.
                                    aux = contrato.NumeroRemessa + 1;

                                    // The select is replaced with the update text on the same
                                    // command, which runs once the reader is closed.
                                    cmdText = "";
                                    cmdText += " update CNABCONTRATOS set ";
                                    cmdText += " NumeroRemessa = @NumeroRemessa ";
                                    cmdText += " where Codigo = @Codigo ";

                                    Command.CommandText = cmdText;
                                    Command.Connection = conn;
                                    Command.Parameters.Clear();
                                    // After the call, the contract holds the value that was read,
                                    // not the one returned. A stored 7 leaves
                                    // contrato.NumeroRemessa at 7, while 8 is written and
                                    // returned.
                                    Command.Parameters.Add(new SqlParameter("@NumeroRemessa", aux));
                                    Command.Parameters.Add(new SqlParameter("@Codigo", contrato.Codigo));
                                }
                            }
                            // The update text and its parameters were built inside the read loop.
                            // It is executed only after the reader has been disposed.
                            int i = Command.ExecuteNonQuery();
                            // Committing releases the row lock. Only after this can another caller
                            // read the new value.
                            trans.Commit();
                            // If no row matches the code, aux stays 0 and 0 is returned.
                            return aux;
                        }
                        catch (Exception ex)
                        {
                            // A failure before the commit leaves the transaction uncommitted. It
                            // is rolled back on dispose, and the stored remessa number is
                            // unchanged.
                            throw new Exception("CNABContratoDAL - Falha na apropriação de numero remessa.\n" + ex.Message);
                        }
                    }
                }
            }
        }


        #endregion
    }
}
