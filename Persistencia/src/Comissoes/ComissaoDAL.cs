/*
 * Persists commission rows of the Comissoes table through ADO.NET: it reads one row by Id, checks
 * existence, inserts, updates, deletes, and replaces the rows of a whole computed period.
 * Single-record writes run Consistir first, then Existe, then open their own connection, bind
 * values with Parametrizar and record the action through LoggDAL. A failure at any step is
 * rethrown as a new Exception whose message is a prefix followed by the inner message. Insercao
 * differs: it works on a command supplied by the caller and writes no log. Zero link ids are
 * written as NULL by Parametrizar and read back as zero by Ler's coalesce.
 */
using System;
using Modelo.Comissoes;
using Modelo.Configuracao;
using Modelo._Util;
using Microsoft.Data.SqlClient;
using Persistencia.Cadastro;

namespace Persistencia.Comissoes
{
    public class ComissaoDAL
    {                
        /// <summary>
        /// Fills the given Comissao in place from the row whose Id equals comissao.Id and returns
        /// an empty string when the row is found. When no row matches, it returns a "does not
        /// exist" message and leaves the object's other fields untouched, so callers must test the
        /// returned string rather than the object.
        /// </summary>
        public static string Ler(Comissao comissao)
        {
            string retorno = "";
            string comando = "";

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                
                try
                {
                    comando += " select top 1 ";
                    comando += " Id, ";
                    comando += " Vendedor,  ";
                    comando += " Data, ";
                    // The coalesce calls turn NULL links into 0, mirroring Parametrizar, which
                    // writes 0 as NULL. Without them, a NULL would come through ToString as an
                    // empty string and make int.Parse throw.
                    comando += " coalesce(IdMVItem, 0) as IdMVItem, ";
                    comando += " coalesce(IdConta, 0) as IdConta, ";
                    comando += " coalesce(IdPedido, 0) as IdPedido, ";
                    comando += " VrBase, ";
                    comando += " Percentual, ";
                    comando += " VrComissao, ";
                    comando += " Regra ";
                    comando += " from Comissoes ";
                    comando += " where Id = @Id ";
                    command.CommandText = comando;

                    command.Parameters.Add(new SqlParameter("@Id", comissao.Id));

                    bool existe = false;
                    using (SqlDataReader rs = command.ExecuteReader())
                    {
                        // Because of top 1 the query returns at most one row, so this body runs
                        // once or not at all, and existe records which.
                        while (rs.Read())
                        {
                            existe = true;
                            comissao.Id = int.Parse(rs["Id"].ToString());
                            comissao.CodVendedor = rs["Vendedor"].ToString().Trim();
                            comissao.Data = DateTime.Parse(rs["Data"].ToString());
                            comissao.IdMVItem = int.Parse(rs["IdMVItem"].ToString());
                            comissao.IdConta = int.Parse(rs["IdConta"].ToString());
                            comissao.IdPedido = int.Parse(rs["IdPedido"].ToString());
                            comissao.VrBase = decimal.Parse(rs["VrBase"].ToString());
                            comissao.Percentual = decimal.Parse(rs["Percentual"].ToString());
                            comissao.VrComissao = decimal.Parse(rs["VrComissao"].ToString());
                            // Trim strips surrounding blanks from the stored codes before they
                            // reach the model.
                            comissao.CodRegra = rs["Regra"].ToString().Trim();
                        }
                    }

                    if (!existe)
                    {
                        retorno = "Não existe a comissão " + comissao.Id.ToString();
                    }
                }
                catch(Exception erro)
                {
                    // Any error, including a parse failure on an unexpected column value, surfaces
                    // as a plain Exception with this prefix and the inner message.
                    throw new Exception("ComissaoDAL - Falha na leitura de comissão. " + erro.Message);
                }

                return retorno;
            }
        }
        
        /// <summary>
        /// Returns true when at least one Comissoes row has Id x, using its own connection.
        /// Incluir, Alterar and Excluir use it as their precondition check.
        /// </summary>
        public static bool Existe(long x)
        {
            bool retorno = true;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    command.CommandText = "select count(*) from Comissoes where Id = @Id ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", x));

                    // count(*) comes back as an int, which makes this direct cast valid; a zero
                    // count turns the default true into false.
                    int numReg = (int)command.ExecuteScalar();
                    if (numReg == 0)
                    {
                        retorno = false;
                    }
                }
                catch(Exception erro)
                {
                    throw new Exception("ComissaoDAL - Falha em ver se existe de comissão. \n" + erro.Message);
                }

                return retorno;
            }
        }
        
        /// <summary>
        /// Validates the record, requires that no row with comissao.Id exists, then inserts and
        /// logs. Validation messages are thrown rather than returned, so on success the method
        /// returns the empty string left by Consistir.
        /// </summary>
        public static string Incluir(Comissao comissao)
        {
            string retorno = Consistir(comissao);
            if (!retorno.Equals(""))
            {
                throw new Exception("ComissaoDAL - Erros detectados \n" + retorno);
            }

            // This check runs after Consistir, so a record that has both bad fields and an
            // existing Id reports the field errors.
            if (Existe(comissao.Id))
            {
                throw new Exception("ComissaoDAL - Já existe a comissão.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {                    
                    connection.Open();
                    try
                    {
                        string comando = "";
                        // Id is not in the column list, so comissao.Id is not written by this
                        // statement; the @Id parameter that Parametrizar adds goes unused here.
                        comando += " insert into Comissoes ( ";
                        comando += " Vendedor, ";
                        comando += " Data,  ";
                        comando += " IdMVItem, ";
                        comando += " IdConta,  ";
                        comando += " IdPedido,  ";
                        comando += " VrBase,  ";
                        comando += " Percentual,  ";
                        comando += " VrComissao, ";
                        comando += " Regra ";
                        comando += " ) values ( ";
                        comando += " @Vendedor, ";
                        comando += " @Data,  ";
                        comando += " @IdMVItem, ";
                        comando += " @IdConta,  ";
                        comando += " @IdPedido,  ";
                        comando += " @VrBase,  ";
                        comando += " @Percentual,  ";
                        comando += " @VrComissao, ";
                        comando += " @Regra ";
                        comando += " ) ";
                        command.CommandText = comando;

                        Parametrizar(command, comissao);

                        command.ExecuteNonQuery();
                        // The log entry is written only after ExecuteNonQuery returned, keyed by
                        // comissao.Id as held in memory.
                        LoggDAL.Incluir("Comissao", comissao.Id.ToString(), "INCL", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ComissaoDAL - Falha na inclusão de comissão. " + erro.Message);
                    }

                    return retorno;
                }
            }
        }

        /// <summary>
        /// Replaces the stored results of one commission calculation: it deletes every non-manual
        /// row dated in apuracao's period, then inserts apuracao.Comissoes. It runs on the caller's
        /// SqlCommand, whose connection must already be open, and it does no validation, existence
        /// check or logging. Any transaction must be set on the command by the caller.
        /// </summary>
        public static string Insercao(ComissaoApuracao apuracao, SqlCommand command)
        {
            string retorno = "";
            string comando = "";

            try
            {
                // apagar comissões anteriores que não são de regras manuais
                comando = "";
                // The range runs from midnight of the first day up to, but not including, midnight
                // after the final day, so rows at any time on the final day are covered.
                comando += " delete from Comissoes ";
                comando += "  where Data >= @DataInicial and Data < @DataFinal ";
                // upper makes the test case-insensitive, so rows whose Regra is "manual" or
                // "Manual" survive the recalculation just as "MANUAL" rows do.
                comando += "    and upper(Regra) <> 'MANUAL' ";
                command.CommandText = comando;
                command.Parameters.Clear();
                // Example: a DataInicial of day D at 15:30 becomes midnight of D, and a DataFinal
                // on day E becomes midnight of E+1, so the time parts of both inputs are ignored.
                command.Parameters.Add(new SqlParameter("@DataInicial", apuracao.DataInicial.Date));
                command.Parameters.Add(new SqlParameter("@DataFinal", apuracao.DataFinal.Date.AddDays(1)));
                command.ExecuteNonQuery();

                // inserir apuração
                foreach (Comissao comissao in apuracao.Comissoes)
                {                    
                    // VrBase is rounded on the object itself before being bound, so the caller's
                    // list also holds the rounded value afterwards. With Math.Round's default
                    // to-even rule, 123.456 becomes 123.46 and 0.125 becomes 0.12.
                    comissao.VrBase = Math.Round(comissao.VrBase, 2);
                    comando = "";
                    comando += " insert into Comissoes ( ";
                    comando += " Vendedor, ";
                    comando += " Data,  ";
                    comando += " IdMVItem, ";
                    comando += " IdConta,  ";
                    comando += " IdPedido,  ";
                    comando += " VrBase,  ";
                    comando += " Percentual,  ";
                    comando += " VrComissao, ";
                    comando += " Regra ";
                    comando += " ) values ( ";
                    comando += " @Vendedor, ";
                    comando += " @Data,  ";
                    comando += " @IdMVItem, ";
                    comando += " @IdConta,  ";
                    comando += " @IdPedido,  ";
                    comando += " @VrBase,  ";
                    comando += " @Percentual,  ";
                    comando += " @VrComissao, ";
                    comando += " @Regra ";
                    comando += " ) ";
                    command.CommandText = comando;

                    // Parametrizar clears the parameters first, so reusing one command on each
                    // pass does not pile up parameters from the previous row or from the delete.
                    Parametrizar(command, comissao);

                    command.ExecuteNonQuery();
                }
            }
            catch (Exception erro)
            {
                throw new Exception("ComissaoDAL - Falha na inserção de lista de comissão. " + erro.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Validates the record and requires the row to exist. It then overwrites every column
        /// except Id with the object's values, logs an "ALTE" entry and returns the empty string on
        /// success.
        /// </summary>
        public static string Alterar(Comissao comissao)
        {
            string retorno = Consistir(comissao);
            if (!retorno.Equals(""))
            {
                throw new Exception("ComissaoDAL - Erros detectados \n" + retorno);
            }

            if (!Existe(comissao.Id))
            {
                throw new Exception("ComissaoDAL - Não existe a comissão.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        string comando = "";
                        comando += " update Comissoes set ";
                        comando += " Vendedor = @Vendedor, ";
                        comando += " Data = @Data,  ";
                        comando += " IdMVItem = @IdMVItem, ";
                        comando += " IdConta = @IdConta,  ";
                        comando += " IdPedido = @IdPedido,  ";
                        comando += " VrBase = @VrBase,  ";
                        comando += " Percentual = @Percentual,  ";
                        comando += " VrComissao = @VrComissao, ";
                        comando += " Regra = @Regra ";
                        comando += " where Id = @Id ";
                        command.CommandText = comando;
                        command.Connection = connection;

                        Parametrizar(command, comissao);

                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("Comissao", comissao.Id.ToString(), "ALTE", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ComissaoDAL - Falha na alteração de comissão. " + erro.Message);
                    }

                    return retorno;
                }
            }
        }

        /// <summary>
        /// Deletes the row with comissao.Id after confirming that it exists. Only Id is read from
        /// the object and no field validation runs, so a record that would fail Consistir can still
        /// be removed.
        /// </summary>
        public static string Excluir(Comissao comissao)
        {
            string retorno = "";

            if (!Existe(comissao.Id))
            {
                throw new Exception("ComissaoDAL - Não existe a comissão.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        command.CommandText = " delete from Comissoes where Id = @Id ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Id", comissao.Id));
                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("Comissao", comissao.Id.ToString(), "EXCL", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ComissaoDAL - Falha na exclusão de comissão. " + erro.Message);
                    }

                    return retorno;
                }
            }
        }

        /// <summary>
        /// Runs each field check and concatenates the messages, each ending in a newline; an empty
        /// result means the record passed. Example: an unknown vendor code plus a Percentual of 150
        /// yields two lines, the vendor message first. CodRegra is not checked.
        /// </summary>
        public static string Consistir(Comissao comissao)
        {
            string retorno = "";

            try
            {
                retorno += ConsistirId(comissao.Id.ToString());
                retorno += ConsistirVendedor(comissao.CodVendedor);
                retorno += ConsistirData(comissao.Data.ToString());
                retorno += ConsistirIdMVItem(comissao.IdMVItem.ToString());
                retorno += ConsistirIdConta(comissao.IdConta.ToString());
                retorno += ConsistirIdPedido(comissao.IdPedido.ToString());
                retorno += ConsistirValorBase(comissao.VrBase.ToString());
                retorno += ConsistirPercentual(comissao.Percentual.ToString());
                retorno += ConsistirValorComissao(comissao.VrComissao.ToString());     
            }
            catch (Exception erro)
            {
                throw new Exception("RegraComissaoDAL - Falha na consistência de regra de comissão. " + erro.Message);
            }

            return retorno;
        }

        /// <summary>
        /// After trimming, accepts 1 to 16 characters drawn from digits and upper-case letters. For
        /// a numeric Id this means a non-negative value passes, including 0, while a negative one
        /// fails on its minus sign.
        /// </summary>
        public static string ConsistirId(string x)
        {
            string retorno = "";

            if (!System.Text.RegularExpressions.Regex.IsMatch(x.Trim(), @"(^[0-9A-Z]{1,16}$)"))
            {
                retorno = "Código inválido. " + x + Environment.NewLine;
            }

            return retorno;
        }

        /// <summary>
        /// Delegates to Util.ConsistirData and treats any non-empty reply as invalid; the value
        /// arrives as DateTime.ToString() of the model's Data.
        /// </summary>
        public static string ConsistirData(string x)
        {
            string retorno = "";

            if (Util.ConsistirData(x) != "")
            {
                return "Data inicial inválida. " + x + Environment.NewLine;
            }

            return retorno;
        }

        /// <summary>
        /// Checks the code through VendedorDAL.Existe, so each Consistir call makes a database
        /// round trip for the vendor.
        /// </summary>
        public static string ConsistirVendedor(string x)
        {
            string retorno = "";

            if (!VendedorDAL.Existe(x))
            {
                retorno = "Vendedor inválida. " + x + Environment.NewLine;
            }

            return retorno;
        }

        /// <summary>
        /// Zero lies inside the accepted 0 to 9999999 bounds. This matters because 0 is how a
        /// missing item link is held before Parametrizar turns it into NULL.
        /// </summary>
        public static string ConsistirIdMVItem(string x)
        {
            string retorno = "";

            if (Util.ConsistirNum(x, 0, 0, 9999999) != "")
                retorno = "Id do item da nota inválido.  " + x + Environment.NewLine;

            return retorno;
        }

        /// <summary>
        /// Same bounds and zero rule as ConsistirIdMVItem.
        /// </summary>
        public static string ConsistirIdConta(string x)
        {
            string retorno = "";

            if (Util.ConsistirNum(x, 0, 0, 9999999) != "")
                retorno = "Id da conta inválido.  " + x + Environment.NewLine;

            return retorno;
        }

        /// <summary>
        /// Same bounds and zero rule as ConsistirIdMVItem.
        /// </summary>
        public static string ConsistirIdPedido(string x)
        {
            string retorno = "";

            if (Util.ConsistirNum(x, 0, 0, 9999999) != "")
                retorno = "Id do pedido inválido.  " + x + Environment.NewLine;

            return retorno;
        }

        /// <summary>
        /// The bounds are symmetric around zero, so negative base values are accepted.
        /// </summary>
        public static string ConsistirValorBase(string x)
        {
            string retorno = "";

            if (Util.ConsistirNum(x, 2, -999999999, 999999999) != "")
                retorno = "Valor base inválido.  " + x + Environment.NewLine;

            return retorno;
        }

        public static string ConsistirPercentual(string x)
        {
            string retorno = "";

            // The bounds admit negative percentages down to -100.
            if (Util.ConsistirNum(x, 8, -100, 100) != "")
                retorno = "Percentual de comissão inválido.  " + x + Environment.NewLine;

            return retorno;
        }

        public static string ConsistirValorComissao(string x)
        {
            string retorno = "";

            if (Util.ConsistirNum(x, 2, -999999999, 999999999) != "")
                retorno = "Valor da comissão inválido.  " + x + Environment.NewLine;

            return retorno;
        }
        
        public static void Parametrizar(SqlCommand command, Comissao comissao)
        {
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Id", comissao.Id));
            command.Parameters.Add(new SqlParameter("@Vendedor", comissao.CodVendedor));
            command.Parameters.Add(new SqlParameter("@Data", comissao.Data));

            command.Parameters.Add(new SqlParameter("@Vrbase", comissao.VrBase));
            command.Parameters.Add(new SqlParameter("@Percentual", comissao.Percentual));
            command.Parameters.Add(new SqlParameter("@VrComissao", comissao.VrComissao));
            command.Parameters.Add(new SqlParameter("@Regra", comissao.CodRegra));

            // NULLs
            if (comissao.IdMVItem == 0)
            {
                command.Parameters.Add(new SqlParameter("@IdMVItem", DBNull.Value));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@IdMVItem", comissao.IdMVItem));
            }

            if (comissao.IdConta == 0)
            {
                command.Parameters.Add(new SqlParameter("@IdConta", DBNull.Value));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@IdConta", comissao.IdConta));
            }

            if (comissao.IdPedido == 0)
            {
                command.Parameters.Add(new SqlParameter("@IdPedido", DBNull.Value));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@IdPedido", comissao.IdPedido));
            }
        }
    }
}
