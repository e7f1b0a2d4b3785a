/*
 * Stores, checks and reads warehouse locations in the WMSEnderecos table, and moves product and
 * lot balances between locations. The standalone methods each open their own connection from
 * RegraNegocio.Conexao, run a parameterized command, and wrap any failure in a new Exception whose
 * message starts with the class name. Incluir and Alterar first run Consistir, which joins one
 * message line per invalid field (an empty string means valid), then check existence with
 * VerSeExiste, write the row and record it through LoggDAL. Deslocamento inserts a movement header
 * in WMSMV, then adjusts balances through DeslocamentoProduto and DeslocamentoLote on one shared
 * command, so every step runs in the caller's transaction. Location codes are dot-separated, and a
 * location's parent is its code up to the last dot.
 */
using Microsoft.Data.SqlClient;

using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.WMS;
using System;
using System.Collections.Generic;
using System.Data;

using Persistencia.Cadastro;

#pragma warning disable CA2100 // Review SQL queries for security vulnerabilities

using System.Text.RegularExpressions;


namespace Persistencia.WMS
{
    /// <summary>
    /// Stateless static data-access class: every method gets what it needs through its parameters
    /// and RegraNegocio.Conexao, and the only state shared between calls is the database itself
    /// and, for the movement methods, the SqlCommand the caller passes in.
    /// </summary>
    public class WMSEnderecoDAL
    {
        // foi passado via parâmetro o código que será procurado no banco de dados
        // se for encontrado os valores de dentro do banco de dados são jogados nos campos do objeto endereco
        public static string Ler(Modelo.WMS.WMSEndereco endereco)
        {
            // Stays empty when the location is found; callers such as GetSuperior treat any
            // non-empty result as "not found".
            string msg = "";
            string comando = "";
            // Declared outside the try so the finally block can close it whether the query
            // succeeds or throws.
            SqlDataReader reader = null;

            // The using block disposes the connection after the return value is produced,
            // including when an exception is thrown.
            using (SqlConnection tr = new SqlConnection(RegraNegocio.Conexao))
            {
                tr.Open();
                SqlCommand command = tr.CreateCommand();
                command.Connection = tr;

                try
                {
                    // The comma join with CCustos acts as an inner join, so a location whose
                    // CCusto has no matching cost-center row is reported as not found. 'S' and 'N'
                    // are turned into Sim and Não, and any other stored value passes through
                    // unchanged. A NULL parent becomes '' so Incluir's NULL round-trips to an
                    // empty string. The name subqueries return NULL when no match exists, and
                    // ToString on that database null gives an empty string.
                    comando += " select top 1 \r\n" +
                               "       WMSEnderecos.Codigo,  \r\n" +
                               "       WMSEnderecos.Nome, \r\n" +
                               "       WMSEnderecos.Armazenador, \r\n" +
                               "       case\r\n" +
                               "          when WMSEnderecos.Armazenador = 'S' then 'Sim'\r\n" +
                               "          when WMSEnderecos.Armazenador = 'N' then 'Não'\r\n" +
                               "          else WMSEnderecos.Armazenador\r\n" +
                               "       end as ArmazenadorNome,\r\n" +
                               "       WMSEnderecos.Status, \r\n" +
                               "       WMSEnderecos.CCusto, \r\n" +
                               "       CCustos.Nome as NomeCCusto, \r\n" +
                               "       coalesce(WMSEnderecos.EnderecoSuperior, '') as EnderecoSuperior, \r\n" +
                               "       WMSEnderecos.Altura, \r\n" +
                               "       WMSEnderecos.Largura, \r\n" +
                               "       WMSEnderecos.Comprimento, \r\n" +
                               "       WMSEnderecos.PesoMaximo, \r\n" +
                               "       WMSEnderecos.Caracteristica, \r\n" +
                               "       (select top 1 car.Nome from WMSCaracteristicas car where car.Codigo = WMSEnderecos.Caracteristica) as CaracteristicaNome,\r\n" +
                               "       WMSEnderecos.TipoEstrutura,\r\n" +
                               "       (select top 1 tipo.Nome from WMSTiposEstruturas tipo where tipo.Codigo = WMSEnderecos.TipoEstrutura) as EstruturaNome\r\n" +
                               "  from WMSEnderecos, CCustos \r\n" +
                               " where WMSEnderecos.Codigo = @Codigo \r\n" +
                               "   and CCustos.Codigo = WMSEnderecos.CCusto ";   

                    command.CommandText = comando;
                    // The code is trimmed before the lookup. A null Codigo throws here, inside the
                    // try, and is reported as a read failure.
                    command.Parameters.Add(new SqlParameter("@Codigo", endereco.Codigo.Trim()));
                    reader = command.ExecuteReader();
                    bool enc = false;

                    // The query uses top 1, so this loop runs at most once; it is a loop only to
                    // detect whether a row came back.
                    while (reader.Read())
                    {
                        enc = true;
                        // Overwrites the caller's code with the stored, trimmed value, so the
                        // object ends up holding the database form of the code.
                        endereco.Codigo = reader["Codigo"].ToString().Trim();
                        endereco.Nome = reader["Nome"].ToString().Trim();
                        endereco.Armazenador = reader["Armazenador"].ToString().Trim();
                        endereco.NomeArmazenador = reader["ArmazenadorNome"].ToString().Trim();
                        endereco.Status = reader["Status"].ToString().Trim();
                        endereco.CodCCusto = reader["CCusto"].ToString().Trim();
                        endereco.NomeCCusto = reader["NomeCCusto"].ToString().Trim();
                        // Unlike the other text fields, this one is not trimmed; it is empty when
                        // the location has no parent.
                        endereco.CodEnderecoSuperior = reader["EnderecoSuperior"].ToString();
                        // Parses the column's text with the current culture. A NULL column gives
                        // an empty string, which makes Parse throw; that surfaces as the wrapped
                        // read failure below.
                        endereco.Altura = decimal.Parse(reader["Altura"].ToString().Trim());
                        endereco.Largura = decimal.Parse(reader["Largura"].ToString().Trim());
                        endereco.Comprimento = decimal.Parse(reader["Comprimento"].ToString().Trim());
                        endereco.PesoMaximo = decimal.Parse(reader["PesoMaximo"].ToString().Trim());
                        endereco.CodCaracteristica = reader["Caracteristica"].ToString().Trim();
                        endereco.NomeCaracteristica = reader["CaracteristicaNome"].ToString().Trim();
                        endereco.CodTipoEstrutura = reader["TipoEstrutura"].ToString().Trim();
                        endereco.NomeTipoEstrutura = reader["EstruturaNome"].ToString().Trim();
                    }

                    // When no row matches, the fields of endereco are left exactly as the caller
                    // set them, and only the returned message signals the miss.
                    if (!enc)
                    {
                        msg = "Não existe o endereço. ";
                    }
                   
                }
                catch (Exception ex)
                {
                    // Only the inner message is kept, so callers see a plain Exception with this
                    // prefix followed by the original text.
                    throw new Exception("WMSEnderecoDAL - Falha na leitura de endereço. \n" + ex.Message);
                }            
                finally
                {
                    // Closes the reader before the using block disposes the connection; it is null
                    // only if the command never ran.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }

                return msg;
            }
        }

        /// <summary>
        /// Reads the current balance of one product at one location into endereco.Saldo. It needs
        /// non-null endereco.Produto, Produto.Codigo and CodEndereco, and returns a not-found
        /// message when the pair has no row.
        /// </summary>
        public static string Ler(Modelo.WMS.WMSEnderecoProduto endereco)
        {
            string msg = "";
            string comando = "";
            SqlDataReader reader = null;

            using (SqlConnection tr = new SqlConnection(RegraNegocio.Conexao))
            {
                tr.Open();
                SqlCommand command = tr.CreateCommand();
                command.Connection = tr;

                try
                {
                    // At most one row is read. Only Saldo is selected because the product and
                    // location keys are already on the object.
                    comando += " select top 1 ";
                    comando += " Saldo  ";
                    comando += " from WMSEnderecosProdutos ";
                    comando += "  where Produto = @Produto ";
                    comando += "    and Endereco = @Endereco ";

                    command.CommandText = comando;
                    command.Parameters.Add(new SqlParameter("@Produto", endereco.Produto.Codigo.Trim()));
                    command.Parameters.Add(new SqlParameter("@Endereco", endereco.CodEndereco.Trim()));
                    reader = command.ExecuteReader();
                    bool enc = false;

                    while (reader.Read())
                    {
                        enc = true;
                        // Saldo is parsed untrimmed with the current culture; a NULL balance makes
                        // Parse throw and ends in the catch below.
                        endereco.Saldo = decimal.Parse(reader["Saldo"].ToString());
                    }

                    // A missing pair leaves endereco.Saldo as it was, so callers must check the
                    // returned message rather than the balance.
                    if (!enc)
                    {
                        msg = "Não existe o produto no endereço. ";
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("WMSEnderecoDAL - Falha na leitura de produto no endereço. \n" + ex.Message);
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }

                return msg;
            }
        }

        // testa se existe um endereco 
        // foi passado via parâmetro o código que será procurado no banco de dados
        // se for encontrado retorna true se não retorna false
        public static bool VerSeExiste(string codigo)
        {
            // Starts true and is cleared only when the count is zero, so any number of matching
            // rows counts as existing.
            bool existe = true;

            using (SqlConnection tr = new SqlConnection(RegraNegocio.Conexao))
            {
                tr.Open();
                SqlCommand command = tr.CreateCommand();
                command.Connection = tr;
                try
                {
                    // count(*) always returns exactly one row, so ExecuteScalar never yields null
                    // here.
                    command.CommandText = "select count(*) from WMSEnderecos where Codigo = @Codigo ";

                    command.Parameters.Clear();
                    // The code is passed as given, without the Trim that Ler applies.
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) is an SQL int, so the unboxing cast to int matches the returned
                    // type.
                    int total = (int)command.ExecuteScalar();
                    if (total == 0)
                    {
                        existe = false;
                    }
                  
                }
                catch (Exception ex)
                {
                    throw new Exception("WMSEnderecosDAL - Falha em ver se existe de endereço de WMS. \n" + ex.Message);
                }

                return existe;
            }
        }

        // faz a inclusão dos dados do endereço no banco de dados
        public static string Incluir(WMSEndereco endereco)
        {
            // Validation runs first. Every invalid field adds one line to msg, and they are all
            // thrown together in a single exception.
            string msg = Consistir(endereco);
            if (!msg.Equals(""))
            {
                throw new Exception("WMSEnderecoDAL - Erros detectados.\n" + msg);
            }

            // The duplicate check runs on its own connection before this method opens one, so it
            // rejects a code that already exists before any insert is attempted.
            if (VerSeExiste(endereco.Codigo))
            {
                throw new Exception("WMSEnderecoDAL - Já existe o endereço.");
            }


            using (SqlConnection tr = new SqlConnection(RegraNegocio.Conexao))
            {
                tr.Open();
                // The command shares the connection, but no transaction is opened, so the insert
                // and the log entry below are committed independently.
                using (SqlCommand command = tr.CreateCommand())
                {
                    try
                    {
                        string comando = "";
                        comando += " insert into WMSEnderecos ( ";
                        comando += "  Codigo, ";
                        comando += "  Nome, ";
                        comando += "  Armazenador, ";
                        comando += "  Status, ";
                        comando += "  CCusto,  ";
                        comando += "  EnderecoSuperior,  ";
                        comando += "  Altura, ";
                        comando += "  Largura, ";
                        comando += "  Comprimento, ";
                        comando += "  PesoMaximo, ";
                        comando += "  Caracteristica, ";
                        comando += "  TipoEstrutura ";
                        comando += "  ) values ( ";
                        comando += "  @Codigo, ";
                        comando += "  @Nome, ";
                        comando += "  @Armazenador, ";
                        comando += "  @Status, ";
                        comando += "  @CCusto,  ";
                        comando += "  @EnderecoSuperior,  ";
                        comando += "  @Altura, ";
                        comando += "  @Largura, ";
                        comando += "  @Comprimento, ";
                        comando += "  @PesoMaximo, ";
                        comando += "  @Caracteristica, ";
                        comando += "  @TipoEstrutura ";
                        comando += ") ";

                        command.CommandText = comando;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", endereco.Codigo));
                        command.Parameters.Add(new SqlParameter("@Nome", endereco.Nome));
                        command.Parameters.Add(new SqlParameter("@Armazenador", endereco.Armazenador));
                        command.Parameters.Add(new SqlParameter("@Status", endereco.Status));
                        command.Parameters.Add(new SqlParameter("@CCusto", endereco.CodCCusto));
                        // An empty parent code is stored as NULL rather than ''. Ler and GetTable
                        // turn it back into '' with coalesce.
                        if (endereco.CodEnderecoSuperior.Equals(""))
                            command.Parameters.Add(new SqlParameter("@EnderecoSuperior", System.DBNull.Value));
                        else command.Parameters.Add(new SqlParameter("@EnderecoSuperior", endereco.CodEnderecoSuperior));
                        // Dimensions and weight are passed as decimals, so SqlClient infers the
                        // parameter type from the .NET value.
                        command.Parameters.Add(new SqlParameter("@Altura", endereco.Altura));
                        command.Parameters.Add(new SqlParameter("@Largura", endereco.Largura));
                        command.Parameters.Add(new SqlParameter("@Comprimento", endereco.Comprimento));
                        command.Parameters.Add(new SqlParameter("@PesoMaximo", endereco.PesoMaximo));
                        command.Parameters.Add(new SqlParameter("@Caracteristica", endereco.CodCaracteristica));
                        command.Parameters.Add(new SqlParameter("@TipoEstrutura", endereco.CodTipoEstrutura));

                        command.ExecuteNonQuery();

                        // Runs only after the insert succeeded. If logging throws, the catch
                        // reports an inclusion failure even though the row is already written.
                        LoggDAL.Incluir("WMSEndereco", endereco.Codigo, "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("WMSEnderecoDAL - Falha na inclusão de endereço. \n" + ex.Message);
                    }

                    // Success always returns an empty string; every failure path throws instead.
                    return "";
                }
            }
        }

        // altera os dados do endereço com o código passado no parâmetro endereco
        public static string Alterar(WMSEndereco endereco)
        {
            // Same validation as Incluir, so an update must pass every field check that an insert
            // does.
            string msg = Consistir(endereco);
            if (!msg.Equals(""))
            {
                throw new Exception("WMSEnderecoDAL - Erros detectados.\n" + msg);
            }

            // The location must already exist. Updating a missing code is rejected before any
            // connection is opened here.
            if (!VerSeExiste(endereco.Codigo))
            {
                throw new Exception("WMSEnderecoDAL - Não existe o endereço.");
            }


            using (SqlConnection tr = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = tr.CreateCommand())
                {
                    // The connection is opened after the command is created; the command is bound
                    // to it explicitly below before it runs.
                    tr.Open();
                    try
                    {
                        string comando = "";
                        // Codigo is the key in the where clause and is never updated, so a
                        // location cannot be renamed through this method.
                        comando += " update WMSEnderecos set ";
                        comando += " Nome =  @Nome, ";
                        comando += " Armazenador =  @Armazenador, ";
                        comando += " Status = @Status, ";
                        comando += " CCusto = @CCusto,  ";
                        comando += " EnderecoSuperior = @EnderecoSuperior,  ";
                        comando += " Altura = @Altura, ";
                        comando += " Largura = @Largura, ";
                        comando += " Comprimento = @Comprimento, ";
                        comando += " Caracteristica = @Caracteristica, ";
                        comando += " PesoMaximo = @PesoMaximo, ";
                        comando += " TipoEstrutura = @TipoEstrutura ";
                        comando += " where Codigo = @Codigo ";

                        command.CommandText = comando;
                        command.Connection = tr;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", endereco.Codigo));
                        command.Parameters.Add(new SqlParameter("@Nome", endereco.Nome));
                        command.Parameters.Add(new SqlParameter("@Armazenador", endereco.Armazenador));
                        command.Parameters.Add(new SqlParameter("@Status", endereco.Status));
                        command.Parameters.Add(new SqlParameter("@CCusto", endereco.CodCCusto));
                        // The same empty-to-NULL rule as in Incluir, so a location can have its
                        // parent removed by clearing the code.
                        if (endereco.CodEnderecoSuperior.Equals(""))
                            command.Parameters.Add(new SqlParameter("@EnderecoSuperior", System.DBNull.Value));
                        else command.Parameters.Add(new SqlParameter("@EnderecoSuperior", endereco.CodEnderecoSuperior));
                        command.Parameters.Add(new SqlParameter("@Altura", endereco.Altura));
                        command.Parameters.Add(new SqlParameter("@Largura", endereco.Largura));
                        command.Parameters.Add(new SqlParameter("@Comprimento", endereco.Comprimento));
                        command.Parameters.Add(new SqlParameter("@PesoMaximo", endereco.PesoMaximo));
                        command.Parameters.Add(new SqlParameter("@Caracteristica", endereco.CodCaracteristica));
                        command.Parameters.Add(new SqlParameter("@TipoEstrutura", endereco.CodTipoEstrutura));

                        command.ExecuteNonQuery();
                        command.ExecuteNonQuery();


                        // Logged with the ALTE action after the update. As with Incluir, no
                        // transaction ties the log to the update.
                        LoggDAL.Incluir("WMSEndereco", endereco.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("WMSEnderecoDAL - Falha na alteração de conta. \n" + ex.Message);
                    }

                    // msg is always empty at this point, because a non-empty validation result
                    // already threw above.
                    return msg;
                }
            }
        }

        // exclui o endereço com o código passado no parâmetro endereco
        public static string Excluir(WMSEndereco endereco)
        {
            // Excluir runs no field validation; the only precondition is that the code exists.
            string msg = "";

            // Existence is checked on a separate connection before the delete, and a missing code
            // throws instead of deleting nothing.
            if (!VerSeExiste(endereco.Codigo))
            {
                throw new Exception("WMSEnderecoDAL - Não existe o endereço.");
            }

            using (SqlConnection tr = new SqlConnection(RegraNegocio.Conexao))
            {
                tr.Open();
                using (SqlCommand command = tr.CreateCommand())
                {
                    try
                    {
                        // The parameter name differs from the other methods, but it is bound to
                        // endereco.Codigo just below.
                        command.CommandText = " delete from WMSEnderecos where Codigo = @CodConta ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@CodConta", endereco.Codigo));
                        // Removes only the WMSEnderecos row. This method leaves balances in
                        // WMSEnderecosProdutos and WMSEnderecosLotes as they are.
                        command.ExecuteNonQuery();

                        // Logged with the EXCL action after the delete has run.
                        LoggDAL.Incluir("WMSEndereco", endereco.Codigo, "EXCL", "");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("WMSEnderecoDAL - Falha na exclusão de endereço. \n" + ex.Message);
                    }

                    return msg;
                }
            }
        }

        /// <summary>
        /// Adds a signed quantity to a product's balance at one location. If the pair has no row
        /// yet, it inserts one with balance 0 first. It neither opens nor commits anything: it uses
        /// the caller's command and whatever transaction that command carries. Parameters are
        /// cleared before each step because the command is reused.
        /// </summary>
        public static void DeslocamentoProduto(WMSEndereco endereco, Produto produto, decimal quantidade, SqlCommand command)
        {
            SqlDataReader reader = null;
            string comando = "";

            try
            {
                comando += " select top 1 ";
                comando += " WMSEnderecosProdutos.Saldo  ";
                comando += " from WMSEnderecosProdutos ";
                comando += "  where Produto = @Produto ";
                comando += "    and Endereco = @Endereco ";

                command.CommandText = comando;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", produto.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo.Trim()));
                // The reader is used only to learn whether a row exists. It must be closed before
                // the insert or update runs, because a connection with an open reader cannot run
                // another command unless multiple active result sets are enabled.
                reader = command.ExecuteReader();
                bool enc = false;

                while (reader.Read())
                {
                    enc = true;
                }

                if (reader != null)
                {
                    reader.Close();
                }

                // Creating the row with a zero balance lets the single update below handle both
                // new and existing pairs the same way.
                if (!enc)
                {
                    comando = "";
                    comando += " insert into WMSEnderecosProdutos ( ";
                    comando += "  Produto, ";
                    comando += "  Endereco, ";
                    comando += "  Saldo ";
                    comando += "  ) values ( ";
                    comando += "  @Produto, ";
                    comando += "  @Endereco, ";
                    // The literal '0' is a string that SQL Server converts to the Saldo column
                    // type on insert.
                    comando += "  '0' ";
                    comando += ") ";

                    command.CommandText = comando;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Produto", produto.Codigo));
                    command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo));
                    command.ExecuteNonQuery();

                }

                comando = "";
                comando += " update WMSEnderecosProdutos set ";
                // Relative update. For example, with Saldo 10 and quantidade -3 the row becomes 7.
                // No lower bound is checked here, so an exit larger than the balance leaves a
                // negative value.
                comando += "  Saldo = Saldo + @Saldo ";
                comando += "  where Produto = @Produto ";
                comando += "    and Endereco = @Endereco ";

                command.CommandText = comando;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", produto.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Saldo", quantidade));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The wrapped message is itself wrapped again by Deslocamento, so callers see both
                // prefixes stacked.
                throw new Exception("WMSEnderecoDAL - Falha no deslocamento de produto. \n" + ex.Message);
            }
            finally
            {
                // Covers the case where an exception occurs before the reader was closed in the
                // try block.
                if (reader != null)
                {
                    reader.Close();
                }
            }


        }

        /// <summary>
        /// The lot counterpart of DeslocamentoProduto. It keys balances by product, lot and
        /// location in WMSEnderecosLotes, creates a missing row at 0, and then adds the signed
        /// quantity, all on the caller's command and transaction.
        /// </summary>
        public static void DeslocamentoLote(WMSEndereco endereco, ProdutoLote lote, decimal quantidade, SqlCommand command)
        {
            SqlDataReader reader = null;
            string comando = "";

            try
            {
                comando += " select top 1 ";
                comando += " WMSEnderecosLotes.Saldo  ";
                comando += " from WMSEnderecosLotes ";
                comando += "  where Produto = @Produto ";
                comando += "    and Lote = @Lote ";
                comando += "    and Endereco = @Endereco ";

                command.CommandText = comando;
                command.Parameters.Clear();
                // Product and lot codes come from the lot object itself, not from a separate
                // product argument.
                command.Parameters.Add(new SqlParameter("@Produto", lote.CodProduto.Trim()));
                command.Parameters.Add(new SqlParameter("@Lote", lote.CodLote.Trim()));
                command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo.Trim()));
                reader = command.ExecuteReader();
                bool enc = false;

                while (reader.Read())
                {
                    enc = true;
                }

                if (reader != null)
                {
                    reader.Close();
                }

                // No row for this product, lot and location yet, so one is seeded with balance 0
                // before the relative update.
                if (!enc)
                {
                    comando = "";
                    comando += " insert into WMSEnderecosLotes ( ";
                    comando += "  Produto, ";
                    comando += "  Lote, ";
                    comando += "  Endereco, ";
                    comando += "  Saldo ";
                    comando += "  ) values ( ";
                    comando += "  @Produto, ";
                    comando += "  @Lote, ";
                    comando += "  @Endereco, ";
                    comando += "  '0' ";
                    comando += ") ";

                    command.CommandText = comando;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Produto", lote.CodProduto.Trim()));
                    command.Parameters.Add(new SqlParameter("@Lote", lote.CodLote.Trim()));
                    command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo));
                    command.ExecuteNonQuery();

                }

                // The reader is already closed, so clearing the reference keeps the finally block
                // from closing it a second time.
                reader = null;

                comando = "";
                comando += " update WMSEnderecosLotes set ";
                // Adds quantidade, which is negative for the exit location, to the lot balance.
                // For example, 4 minus 1 leaves 3.
                comando += "  Saldo = Saldo + @Saldo ";
                comando += "  where Produto = @Produto ";
                comando += "    and Lote = @Lote ";
                comando += "    and Endereco = @Endereco ";

                command.CommandText = comando;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", lote.CodProduto.Trim()));
                command.Parameters.Add(new SqlParameter("@Lote", lote.CodLote.Trim()));
                command.Parameters.Add(new SqlParameter("@Endereco", endereco.Codigo.Trim()));
                command.Parameters.Add(new SqlParameter("@Saldo", quantidade));
                command.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                throw new Exception("WMSEnderecoDAL - Falha no deslocamento de lote.\n" + ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }


        }

        /// <summary>
        /// Entry point for a movement. It validates the movement, opens a connection and a
        /// transaction, runs the work through the command overload and commits. If any step throws,
        /// Commit is never reached, and disposing the uncommitted SqlTransaction rolls back the
        /// header, the lot rows and every balance change together.
        /// </summary>
        public static void Deslocamento(Modelo.WMS.WMSMV mv)
        {
            string msg = Consistir(mv);
            if (!msg.Equals(""))
            {
                // Validation happens before any connection is opened, so an invalid movement
                // touches nothing.
                throw new Exception("WMSEnderecoDAL - Erros detectados no deslocamento.\n" + msg);
            }

            using (SqlConnection tr = new SqlConnection(RegraNegocio.Conexao))
            {
                tr.Open();
                using (SqlTransaction trans = tr.BeginTransaction())
                {
                    using (SqlCommand command = tr.CreateCommand())
                    {
                        // A command on a connection with an open transaction must be enlisted in
                        // it explicitly, or SqlClient refuses to execute it.
                        command.Transaction = trans;
                        Deslocamento(mv, command);
                        trans.Commit();
                    }
                }
            }
        }
        /// <summary>
        /// Does the movement's writes on a caller-supplied command and does not validate; callers
        /// that skip Deslocamento(mv) must run Consistir(mv) themselves. In order, it inserts the
        /// WMSMV header, moves the product balance out of the exit location and into the entry
        /// location, then inserts one WMSMVLotes row per lot and moves each lot's balance the same
        /// way.
        /// </summary>
        public static string Deslocamento(Modelo.WMS.WMSMV mv, SqlCommand command)
        {
            try
            {
                string comando = "";
                comando += " insert into WMSMV ( ";
                comando += "  Data, ";
                comando += "  EnderecoSaida, ";
                comando += "  EnderecoEntrada, ";
                comando += "  Produto, ";
                comando += "  Quantidade ";
                comando += "  ) values ( ";
                comando += "  @Data, ";
                comando += "  @EnderecoSaida, ";
                comando += "  @EnderecoEntrada, ";
                comando += "  @Produto, ";
                comando += "  @Quantidade ";
                // The header insert and the identity query run as one batch on the same command.
                // Scope_Identity returns the identity created in this scope, which becomes the
                // movement number.
                comando += "); select Scope_Identity(); ";

                command.CommandText = comando;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Data", mv.Data));
                // An empty exit code is stored as NULL. A movement can have only an exit, only an
                // entry, or both, which makes it a transfer between two locations.
                if (mv.EnderecoSaida.Codigo.Equals(""))
                    command.Parameters.Add(new SqlParameter("@EnderecoSaida", System.DBNull.Value));
                else
                    command.Parameters.Add(new SqlParameter("@EnderecoSaida", mv.EnderecoSaida.Codigo));
                if (mv.EnderecoEntrada.Codigo.Equals(""))
                    command.Parameters.Add(new SqlParameter("@EnderecoEntrada", System.DBNull.Value));
                else
                    command.Parameters.Add(new SqlParameter("@EnderecoEntrada", mv.EnderecoEntrada.Codigo));
                command.Parameters.Add(new SqlParameter("@Produto", mv.Produto.Codigo));
                command.Parameters.Add(new SqlParameter("@Quantidade", mv.Quantidade));

                // Reads the identity of this WMSMV insert and stores it in
                // mv.Numero. Every WMSMVLotes row inserted below is linked to the header through
                // this number.
                mv.Numero = Convert.ToInt32(command.ExecuteScalar());

                decimal quantidade = 0;

                // Each side is applied only when its code is non-empty. For example, 5 units from
                // A to B give A -5 and B +5, while a movement with only an entry of 5 just adds 5
                // to that location.
                if (!mv.EnderecoSaida.Codigo.Equals(""))
                {
                    quantidade = -mv.Quantidade;
                    DeslocamentoProduto(mv.EnderecoSaida, mv.Produto, quantidade, command);
                }
                if (!mv.EnderecoEntrada.Codigo.Equals(""))
                {
                    quantidade = mv.Quantidade;
                    DeslocamentoProduto(mv.EnderecoEntrada, mv.Produto, quantidade, command);
                }

                // Runs zero times when there are no lots, in which case only the product-level
                // balances change.
                for (int i = 0; i < mv.Lotes.Count; i++)
                {
                    Modelo.WMS.WMSMVLote lote = mv.Lotes[i];

                    comando = "";
                    comando += " insert into WMSMVLotes ( ";
                    comando += "  Numero, ";
                    comando += "  Produto, ";
                    comando += "  Lote, ";
                    comando += "  Quantidade ";
                    comando += "  ) values ( ";
                    comando += "  @Numero, ";
                    comando += "  @Produto, ";
                    comando += "  @Lote, ";
                    comando += "  @Quantidade ";
                    comando += ") ";

                    command.CommandText = comando;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Numero", mv.Numero));
                    // The lot detail row stores the product's CodigoPrincipal, while the header
                    // used Produto.Codigo and the lot balances use lote.Lote.CodProduto.
                    command.Parameters.Add(new SqlParameter("@Produto", mv.Produto.CodigoPrincipal));
                    command.Parameters.Add(new SqlParameter("@Lote", lote.Lote.CodLote));
                    command.Parameters.Add(new SqlParameter("@Quantidade", lote.Quantidade));

                    command.ExecuteNonQuery();

                    // Same sign rule as for the product: the lot quantity is subtracted at the
                    // exit and added at the entry, independently of the product total.
                    if (!mv.EnderecoSaida.Codigo.Equals(""))
                    {
                        quantidade = -lote.Quantidade;
                        DeslocamentoLote(mv.EnderecoSaida, lote.Lote, quantidade, command);
                    }

                    if (!mv.EnderecoEntrada.Codigo.Equals(""))
                    {
                        quantidade = lote.Quantidade;
                        DeslocamentoLote(mv.EnderecoEntrada, lote.Lote, quantidade, command);
                    }

                }

            }
            catch (Exception ex)
            {
                // When called from Deslocamento(mv), this exception leaves before Commit, so the
                // transaction is rolled back.
                throw new Exception("WMSEnderecoDAL - Falha no deslocamento. \n" + ex.Message);
            }

            // Returns an empty string on success; mv.Numero now holds the new header number.
            return "";
        }


        // consiste os dados do endereço
        public static string Consistir(Modelo.WMS.WMSEndereco endereco)
        {
            // Each helper returns either "" or a message ending in a newline, so the joined result
            // lists every failing field. For example, a bad code plus a bad name gives two lines.
            // Some helpers query the database, so validation needs a working connection.
            string erro = "";

            try
            {
                erro += ConsistirCodigo(endereco.Codigo);
                erro += ConsistirNome(endereco.Nome);
                erro += ConsistirArmazenador(endereco.Armazenador);
                erro += ConsistirStatus(endereco.Status);
                erro += ConsistirCCusto(endereco.CodCCusto);
                // Receives the location's own code as well, because the expected parent is derived
                // from that code.
                erro += ConsistirEnderecoSuperior(endereco.Codigo, endereco.CodEnderecoSuperior);
                // Numbers are turned into text with the current culture before the text-based
                // range checks in Util run on them.
                erro += ConsistirAltura(endereco.Altura.ToString());
                erro += ConsistirLargura(endereco.Largura.ToString());
                erro += ConsistirComprimento(endereco.Comprimento.ToString());
                erro += ConsistirPesoMaximo(endereco.PesoMaximo.ToString());

                return erro;
            }
            catch (Exception ex)
            {
                throw new Exception("WMSEnderecoDAL - Falha na consistência de endereço. \n" + ex.Message);
            }
        }

        public static string Consistir(Modelo.WMS.WMSMV mv)
        {
            string erro = "";

            try
            {
                // Empty location codes are skipped, matching Deslocamento, where an empty side
                // means no exit or no entry. A non-empty code must exist.
                if (!mv.EnderecoSaida.Codigo.Equals("")) erro += ConsistirEnderecoSaida(mv.EnderecoSaida.Codigo);
                if (!mv.EnderecoEntrada.Codigo.Equals("")) erro += ConsistirEnderecoEntrada(mv.EnderecoEntrada.Codigo);
                erro += ConsistirProduto(mv.Produto.Codigo);
                erro += ConsistirQuantidade(mv.Quantidade.ToString());

                for (int i = 0; i < mv.Lotes.Count; i++)
                {
                    // ProdutoLoteDAL.Existe returns a message string that is appended as is, so it
                    // follows the same empty-means-valid convention.
                    erro += ProdutoLoteDAL.Existe(mv.Lotes[i].Lote.CodProduto, mv.Lotes[i].Lote.CodLote);
                    // Each lot's quantity goes through the same check as the movement total. The
                    // code does not compare the sum of the lots with the total.
                    erro += ConsistirQuantidade(mv.Lotes[i].Quantidade.ToString());
                }

                return erro;
            }
            catch (Exception ex)
            {
                throw new Exception("WMSEnderecoDAL - Falha na consistência de endereço. \n" + ex.Message);
            }
        }
        // consiste o campo código
        public static string ConsistirCodigo(string codigo)
        {
            string msg = "";
            // After trimming, accepts 1 to 23 characters made only of digits and dots. For
            // example, "01.02.03" passes, while "A1" or an empty code fails. A null code throws,
            // and the caller's catch wraps that as a validation failure.
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9.]{1,23}$)"))
            {
                msg = "Código inválido. " + codigo + Environment.NewLine;
            }

            return msg;
        }

        // consiste o campo nome
        public static string ConsistirNome(string x)
        {
            string msg = "";
            // Delegates to Util.ConsistirAlfa with a limit of 40. Any non-empty result from it
            // becomes this single message.
            if (!Modelo._Util.Util.ConsistirAlfa(x, 40).Equals("")) msg = "Nome inválido. " + x + Environment.NewLine;
            return msg;

        }

        // consiste o campo armazenador
        public static string ConsistirArmazenador(string x)
        {
            string msg = "";
            // The allowed values come from WMSEndereco.AmazenadoresValidos, and
            // Util.ConsistirFaixa reports a non-empty string when the value is outside them.
            if (!Modelo._Util.Util.ConsistirFaixa(x, WMSEndereco.AmazenadoresValidos).Equals("")) msg = "Armazenador (Sim ou Não) inválido.  " + x + Environment.NewLine;
            return msg;

        }

        // consiste o campo status
        public static string ConsistirStatus(string x)
        {
            string msg = "";
            // Allowed statuses come from WMSEndereco.StatussValidos and are checked the same way
            // as Armazenador.
            if (!Modelo._Util.Util.ConsistirFaixa(x, WMSEndereco.StatussValidos).Equals("")) msg = "Status inválido.  " + x + Environment.NewLine;
            return msg;

        }
        // consiste o campo Centro de custo
        public static string ConsistirCCusto(string x)
        {
            string msg = "";

            // Validated by a database lookup through CCustoDAL, so the check depends on the
            // current contents of the cost-center table.
            if (!CCustoDAL.Existe(x))
            {
                return "C de Custo inválido. " + x + Environment.NewLine;
            }

            return msg;

        }
        // consiste o campo Produto
        public static string ConsistirProduto(string x)
        {
            string msg = "";

            // Looks the code up through ProdutoDAL; a missing product produces one message line.
            if (!ProdutoDAL.Existe(x))
            {
                return "Produto inválido. " + x + Environment.NewLine;
            }

            return msg;

        }
        // consiste o campo EnderecoSuperior
        public static string ConsistirEnderecoSuperior(string endereco, string enderecoSuperior)
        {
            // Finds the last dot in the location code; the text before it is the only accepted
            // parent. With no dot, indice stays 0 and the parent must be empty. For example,
            // "01.02.03" has its last dot at index 5, giving "01.02", while "01" gives "".
            string msg = "";

            int tam = endereco.Length;
            int indice = 0;
            // The loop scans only the first tam characters, so these appended spaces never affect
            // the result.
            endereco += "    ";
            int i = 0;
            while (i < tam) 
            {
                if (endereco.Substring(i, 1).Equals("."))
                {
                    indice = i;
                }
                i = i + 1;
            }

            // The given parent is compared after trimming with the derived prefix, which is taken
            // from the code untrimmed.
            if (!enderecoSuperior.Trim().Equals(endereco.Substring(0, indice)))
            {
                msg = "Endereço superior deduzido inválido.  " + enderecoSuperior + " " + endereco.Substring(0, indice) + Environment.NewLine;
            }

            if (!enderecoSuperior.Trim().Equals(""))
            {
                // A non-empty parent must also exist. The assignment replaces any mismatch
                // message, so when both checks fail only this message is returned.
                if (!VerSeExiste(enderecoSuperior)) msg = "Endereço superior inválido.  " + enderecoSuperior + Environment.NewLine;
            }

            return msg;

        }
        // consiste o campo EnderecoEntrada
        public static string ConsistirEnderecoEntrada(string x)
        {
            string msg = "";
            // Existence check only. The caller skips it when the code is empty.
            if (!VerSeExiste(x)) msg = "Endereço de entrada inválido.  " + x + Environment.NewLine;
            return msg;

        }
        // consiste o campo EnderecoSaida
        public static string ConsistirEnderecoSaida(string x)
        {
            string msg = "";
            if (!VerSeExiste(x)) msg = "Endereço de saida inválido.  " + x + Environment.NewLine;
            return msg;

        }
        // consiste o campo Quantidade
        public static string ConsistirQuantidade(string x)
        {
            string msg = "";
            // Uses Util.ConsistirNum with arguments 8, 0.0001M and 99999999; any non-empty result
            // marks the quantity invalid.
            if (!Modelo._Util.Util.ConsistirNum(x, 8, 0.0001M, 99999999).Equals("")) msg = "Quantidade inválida.  " + x + Environment.NewLine;
            return msg;

        }
        // consiste o campo Altura
        public static string ConsistirAltura(string x)
        {
            string msg = "";
            // The same ConsistirNum call with arguments 4, 0 and 99999999 is shared by Altura,
            // Largura, Comprimento and PesoMaximo.
            if (!Modelo._Util.Util.ConsistirNum(x, 4, 0, 99999999).Equals("")) msg = "Altura inválida.  " + x + Environment.NewLine;
            return msg;

        }
        // consiste o campo LARGURA
        public static string ConsistirLargura(string x)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirNum(x, 4, 0, 99999999).Equals("")) msg = "Largura inválida.  " + x + Environment.NewLine;
            return msg;

        }
        // consiste o campo Comprimento
        public static string ConsistirComprimento(string x)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirNum(x, 4, 0, 99999999).Equals("")) msg = "Comprimento inválida.  " + x + Environment.NewLine;
            return msg;

        }
        // consiste o campo PesoMaximo
        public static string ConsistirPesoMaximo(string x)
        {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirNum(x, 4, 0, 99999999).Equals("")) msg = "Peso máximo inválido.  " + x + Environment.NewLine;
            return msg;

        }
        // consiste o campo Caracteristica
        public static string ConsistirCaracteristica(string x)
        {
            string msg = "";

            // Checks the code against the characteristics table through WMSCaracteristicaDAL.
            if (!WMSCaracteristicaDAL.VerSeExiste(x))
            {
                return "Característica inválida. " + x + Environment.NewLine;
            }

            return msg;

        }
        // consiste o campo TipoEstrutura
        public static string ConsistirTipoEstrutura(string x)
        {
            string msg = "";

            // Checks the code against the structure types table through WMSTipoEstruturaDAL.
            if (!WMSTipoEstruturaDAL.VerSeExiste(x))
            {
                return "Tipo de estrutura inválido. " + x + Environment.NewLine;
            }

            return msg;
        }

        // a partir do endereço deduz o código superior para ser gravado e o obtem do banco de dados
        public static string GetSuperior(Modelo.WMS.WMSEndereco endereco)
        {
            // Uses the same last-dot rule as ConsistirEnderecoSuperior. It writes the derived
            // parent into endereco.CodEnderecoSuperior, then confirms it with Ler. If the parent
            // is not found, CodEnderecoSuperior is cleared to "" and Ler's message is returned.
            // For example, "01.02" gives "01" when that location exists.
            string msg = "";

            int tam = endereco.Codigo.Length;
            int indice = 0;
            int i = 0;
            while (i < tam)
            {
                if (endereco.Codigo.Substring(i, 1).Equals("."))
                {
                    indice = i;
                }
                i = i + 1;
            }

            // With no dot in the code, indice is 0, so the parent is "" and the Ler below reports
            // it as not found.
            endereco.CodEnderecoSuperior = endereco.Codigo.Substring(0, indice) ;
            WMSEndereco end = new Modelo.WMS.WMSEndereco();
            end.Codigo = endereco.CodEnderecoSuperior;
            // Reads into a separate object so that only CodEnderecoSuperior on the caller's object
            // changes. Ler also normalizes the code to its stored, trimmed form.
            msg = Ler(end);
            if (!msg.Equals(""))
            {
                end.Codigo = "";
            }

            // Holds either the parent's stored code or "" when it was not found.
            endereco.CodEnderecoSuperior = end.Codigo;

            return msg;

        }

        /// <summary>
        /// Returns every location that has a matching cost center, in the order SQL Server
        /// produces, since there is no order by. An empty table gives an empty list rather than
        /// null.
        /// </summary>
        public static IList<Modelo.WMS.WMSEndereco> GetTable()
        {
            string comando = "";
            IList<Modelo.WMS.WMSEndereco> lista = new List<Modelo.WMS.WMSEndereco>();
            SqlDataReader reader = null;

            using (SqlConnection tr = new SqlConnection(RegraNegocio.Conexao))
            {
                tr.Open();
                SqlCommand command = tr.CreateCommand();
                command.Connection = tr;

                try
                {
                    // The same projection as Ler without top 1 or the code filter, so each row is
                    // mapped the way Ler maps a single location.
                    comando += " select\r\n" +
                               "       WMSEnderecos.Codigo,  \r\n" +
                               "       WMSEnderecos.Nome, \r\n" +
                               "       WMSEnderecos.Armazenador, \r\n" +
                               "       case\r\n" +
                               "          when WMSEnderecos.Armazenador = 'S' then 'Sim'\r\n" +
                               "          when WMSEnderecos.Armazenador = 'N' then 'Não'\r\n" +
                               "          else WMSEnderecos.Armazenador\r\n" +
                               "       end as ArmazenadorNome,\r\n" +
                               "       WMSEnderecos.Status, \r\n" +
                               "       WMSEnderecos.CCusto, \r\n" +
                               "       CCustos.Nome as NomeCCusto, \r\n" +
                               "       coalesce(WMSEnderecos.EnderecoSuperior, '') as EnderecoSuperior, \r\n" +
                               "       WMSEnderecos.Altura, \r\n" +
                               "       WMSEnderecos.Largura, \r\n" +
                               "       WMSEnderecos.Comprimento, \r\n" +
                               "       WMSEnderecos.PesoMaximo, \r\n" +
                               "       WMSEnderecos.Caracteristica, \r\n" +
                               "       (select top 1 car.Nome from WMSCaracteristicas car where car.Codigo = WMSEnderecos.Caracteristica) as CaracteristicaNome,\r\n" +
                               "       WMSEnderecos.TipoEstrutura,\r\n" +
                               "       (select top 1 tipo.Nome from WMSTiposEstruturas tipo where tipo.Codigo = WMSEnderecos.TipoEstrutura) as EstruturaNome\r\n" +
                               "  from WMSEnderecos, CCustos \r\n" +
                               " where CCustos.Codigo = WMSEnderecos.CCusto                      ";

                    command.CommandText = comando;
                    reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        Modelo.WMS.WMSEndereco endereco = new Modelo.WMS.WMSEndereco();
                        endereco.Codigo = reader["Codigo"].ToString().Trim();
                        endereco.Nome = reader["Nome"].ToString().Trim();
                        endereco.Armazenador = reader["Armazenador"].ToString().Trim();
                        endereco.NomeArmazenador = reader["ArmazenadorNome"].ToString().Trim();
                        endereco.Status = reader["Status"].ToString().Trim();
                        endereco.CodCCusto = reader["CCusto"].ToString().Trim();
                        endereco.NomeCCusto = reader["NomeCCusto"].ToString().Trim();
                        // Left untrimmed, as in Ler; it is empty for a location without a parent.
                        endereco.CodEnderecoSuperior = reader["EnderecoSuperior"].ToString();
                        // Culture-dependent parse, as in Ler. A NULL dimension in any row aborts
                        // the whole list with the wrapped exception.
                        endereco.Altura = decimal.Parse(reader["Altura"].ToString().Trim());
                        endereco.Largura = decimal.Parse(reader["Largura"].ToString().Trim());
                        endereco.Comprimento = decimal.Parse(reader["Comprimento"].ToString().Trim());
                        endereco.PesoMaximo = decimal.Parse(reader["PesoMaximo"].ToString().Trim());
                        endereco.CodCaracteristica = reader["Caracteristica"].ToString().Trim();
                        endereco.CodTipoEstrutura = reader["TipoEstrutura"].ToString().Trim();
                        endereco.NomeTipoEstrutura = reader["EstruturaNome"].ToString().Trim();
                        lista.Add(endereco);
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("WMSEnderecoDAL - Falha na leitura de coleção de endereços. \n" + ex.Message);
                }

                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }

                // Returned after the finally block has closed the reader; the connection is
                // disposed on leaving the using block.
                return lista;
            }
        }

        /// <summary>
        /// Sums the product's balance rows for one location. coalesce makes the result 0 when no
        /// row exists, so the scalar is never null. The direct cast needs the scalar to come back
        /// as a decimal.
        /// </summary>
        public static decimal GetSaldo(string endereco, string produto)
        {
            decimal quantidade = 0;

            using (SqlConnection tr = new SqlConnection(RegraNegocio.Conexao))
            {
                tr.Open();
                SqlCommand command = tr.CreateCommand();
                command.Connection = tr;

                try
                {
                    command.CommandText = "select coalesce(sum(Saldo), 0) from WMSEnderecosProdutos where Endereco = @Endereco and Produto = @Produto ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Endereco", endereco));
                    command.Parameters.Add(new SqlParameter("@Produto", produto));
                    quantidade = (decimal)command.ExecuteScalar();

                }
                catch (Exception ex)
                {
                    throw new Exception("WMSEnderecosDAL - Falha em apropriar o saldo do produto no endereço. \n" + ex.Message);
                }

                return quantidade;
            }
        }
        /// <summary>
        /// Lists every location row for the product with its balance, with no filter on the balance
        /// value, so zero or negative balances are included. Produto.Codigo is assigned directly,
        /// which requires each new WMSEnderecoProduto to already hold a non-null Produto.
        /// </summary>
        public static List<Modelo.WMS.WMSEnderecoProduto> GetProduto(string produto)
        {
            List<Modelo.WMS.WMSEnderecoProduto> lista = new List<Modelo.WMS.WMSEnderecoProduto>();
            SqlDataReader reader = null;

            using (SqlConnection tr = new SqlConnection(RegraNegocio.Conexao))
            {
                tr.Open();
                SqlCommand command = tr.CreateCommand();
                command.Connection = tr;

                try
                {
                    command.CommandText = "select Produto, Endereco, Saldo from WMSEnderecosProdutos where Produto = @Produto ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Produto", produto));
                    reader = command.ExecuteReader();
                    
                    while (reader.Read())
                    {
                        Modelo.WMS.WMSEnderecoProduto enderecoProduto = new Modelo.WMS.WMSEnderecoProduto();
                        enderecoProduto.Produto.Codigo = reader["Produto"].ToString().Trim();
                        enderecoProduto.CodEndereco = reader["Endereco"].ToString().Trim();
                        // Balances are parsed from their text with the current culture, as in Ler.
                        enderecoProduto.Saldo = decimal.Parse(reader["Saldo"].ToString());
                        lista.Add(enderecoProduto);
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("WMSEnderecoDAL - Falha na leitura de lista de endereço de um produto. \n" + ex.Message);
                }

                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }

                return lista;
            }
        }

        /// <summary>
        /// The lot version of GetSaldo. It sums WMSEnderecosLotes for one location, product and
        /// lot, and returns 0 when no row matches.
        /// </summary>
        public static decimal GetSaldo(string endereco, string produto, string lote)
        {
            decimal quantidade = 0;

            using (SqlConnection tr = new SqlConnection(RegraNegocio.Conexao))
            {
                tr.Open();
                SqlCommand command = tr.CreateCommand();
                command.Connection = tr;

                try
                {
                    command.CommandText = "select coalesce(sum(Saldo), 0) from WMSEnderecosLotes where Endereco = @Endereco and Produto = @Produto and Lote = @Lote";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Endereco", endereco));
                    command.Parameters.Add(new SqlParameter("@Produto", produto));
                    command.Parameters.Add(new SqlParameter("@Lote", lote));
                    quantidade = (decimal)command.ExecuteScalar();

                }
                catch (Exception ex)
                {
                    throw new Exception("WMSEnderecosDAL - Falha em apropriar o saldo do lote no endereço. \n" + ex.Message);
                }

                return quantidade;
            }
        }

        /// <summary>
        /// Builds the data for a selection list: each location is shown as "Name [Code]" with
        /// trailing spaces removed, and ordered by code. The query runs through
        /// PesquisaDAL.Pesquisar, which fills the DataSet passed in; the final argument is null.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            Persistencia.Cadastro.PesquisaDAL.Pesquisar(" select    (RTRIM(Nome) + ' [' + RTRIM(Codigo) + ']') as Nome,    Codigo as Codigo  from WMSEnderecos  order by Codigo ", ds, null);

            return ds;
        }




    }
}
