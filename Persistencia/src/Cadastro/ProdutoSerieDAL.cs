/*
 * Reads, validates, inserts, updates and deletes rows of the ProdutosSeries table, where each row
 * is keyed by a product code and a serial code; it also lists a product's series and compares
 * their count with the product's stock balance. Incluir and Alterar first run Consistir, which
 * joins the messages from the per-field Consistir* checks. They then call Existe on its own
 * connection, and only after that open a second connection for the write. Both writes fill their
 * parameters through Parametrizar, so insert and update share the same eleven parameter names.
 * Every method that runs SQL here opens its own connection from RegraNegocio.Conexao, except the
 * Alterar overload that takes a SqlCommand. Incluir, Alterar and Excluir record an INCL, ALTE or
 * EXCL entry through LoggDAL after their statement succeeds.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Producao;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Static data-access methods for product series; none of them keeps state between calls, so
    /// each call reads the database afresh.
    /// </summary>
    public class ProdutoSerieDAL
    {
        /// <summary>
        /// Fills the passed ProdutoSerie in place from the row matching its CodProduto and
        /// CodSerie, and returns an empty string when the row was found. When no row matches, the
        /// object keeps its input values and a "Não existe" message is returned instead of an
        /// exception, so callers must test the result for "".
        /// </summary>
        public static string Ler(ProdutoSerie serie)
        {
            string result = "";
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;
                try
                {
                    string str = "";
                    str += " select top 1 ";
                    str += "   ProdutosSeries.Produto, ";
                    str += "   ProdutosSeries.Serie, ";
                    str += "   ProdutosSeries.Descricao, ";
                    str += "   ProdutosSeries.FlagEmEstoque, ";
                    str += "   case ";
                    str += "      when ProdutosSeries.FlagEmEstoque = 'F' then 'Fora' ";
                    str += "      when ProdutosSeries.FlagEmEstoque = 'D' then 'Dentro' ";
                    str += "      else ProdutosSeries.FlagEmEstoque ";
                    str += "   end as FlagEmEstoqueNome, ";
                    str += "   ProdutosSeries.Fabricante, ";
                    str += "   ProdutosSeries.NFSerieFabricante, ";
                    str += "   ProdutosSeries.NFNumeroFabricante, ";
                    str += "   ProdutosSeries.NFDataFabricante, ";
                    str += "   ProdutosSeries.DataGarantia, ";
                    str += "   ProdutosSeries.DataGarantiaExtendida, ";
                    str += "   ProdutosSeries.Posicao, ";
                    str += "   coalesce(ProdutosSeries.Clifor, '') as Clifor, ";
                    // The client name comes from a correlated subquery on Clifor, and the client
                    // code is coalesced to ''. A series with no client, or with a code missing
                    // from Clifor, therefore reads back as empty strings rather than DBNull.
                    str += "   coalesce((select top 1 Nome from Clifor where Clifor.Codigo = ProdutosSeries.Clifor), '') as NomeClifor ";
                    str += "   from ProdutosSeries ";
                    str += "  where ProdutosSeries.Produto = @CodProduto ";
                    str += "    and ProdutosSeries.Serie   = @CodSerie ";
                    sqlCommand.CommandText = str;
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@CodProduto", serie.CodProduto));
                    sqlCommand.Parameters.Add(new SqlParameter("@CodSerie", serie.CodSerie));
                    // Set on the first row read; it is the only signal that the key matched,
                    // because serie already holds the key values before the query runs.
                    bool flag = false;
                    using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                    {
                        while (sqlDataReader.Read())
                        {
                            flag = true;
                            serie.CodProduto = sqlDataReader["Produto"].ToString().Trim();
                            serie.CodSerie = sqlDataReader["Serie"].ToString().Trim();
                            serie.Descricao = sqlDataReader["Descricao"].ToString().Trim();
                            serie.FlagEmEstoque = sqlDataReader["FlagEmEstoque"].ToString().Trim();
                            serie.FlagEmEstoqueNome = sqlDataReader["FlagEmEstoqueNome"].ToString().Trim();
                            serie.Fabricante = sqlDataReader["Fabricante"].ToString().Trim();
                            serie.NFSerieFabricante = sqlDataReader["NFSerieFabricante"].ToString().Trim();
                            serie.NFNumeroFabricante = sqlDataReader["NFNumeroFabricante"].ToString().Trim();
                            // The dates go through ToString and DateTime.Parse in the current
                            // culture. A NULL column becomes an empty string, which Parse rejects,
                            // and the catch below then reports it as a read failure.
                            serie.NFDataFabricante = DateTime.Parse(sqlDataReader["NFDataFabricante"].ToString());
                            serie.DataGarantia = DateTime.Parse(sqlDataReader["DataGarantia"].ToString());
                            serie.DataGarantiaExtendida = DateTime.Parse(sqlDataReader["DataGarantiaExtendida"].ToString());
                            serie.Posicao = sqlDataReader["Posicao"].ToString().Trim();
                            serie.CodClifor = sqlDataReader["Clifor"].ToString().Trim();
                            serie.NomeClifor = sqlDataReader["NomeClifor"].ToString().Trim();
                        }
                    }
                    // The message uses the key values passed in, since nothing was overwritten
                    // when no row came back.
                    if (!flag)
                    {
                        result = "ProdutoSerieDAL - Não existe série de produto " + serie.CodProduto.Trim() + " " + serie.CodSerie;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including parse errors from the reader loop, is rethrown as a
                    // plain Exception, so the original exception type is not kept.
                    throw new Exception("ProdutoSerieDAL - Falha na leitura de série de produto. \n" + ex.Message);
                }
                return result;
            }
        }

        /// <summary>
        /// Returns true when at least one row has this product and serial pair. It starts as true
        /// and turns false only when the count is exactly 0.
        /// </summary>
        public static bool Existe(string codProduto, string codSerie)
        {
            bool result = true;
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;
                try
                {
                    string str = "";
                    str += " select count(*) from ProdutosSeries ";
                    str += " where ProdutosSeries.Produto = @CodProduto ";
                    str += "   and ProdutosSeries.Serie = @CodSerie ";
                    sqlCommand.CommandText = str;
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@CodProduto", codProduto));
                    sqlCommand.Parameters.Add(new SqlParameter("@CodSerie", codSerie));
                    // select count(*) yields an int on SQL Server, so the direct cast matches what
                    // ExecuteScalar returns here.
                    int num = (int)sqlCommand.ExecuteScalar();
                    if (num == 0)
                    {
                        result = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoSerieDAL - Falha em ver se existe de série de produto. \n" + ex.Message);
                }
                return result;
            }
        }

        /// <summary>
        /// Insert runs in this order: validation, then a duplicate check, then the insert, then the
        /// log entry. Each step throws before the next one starts, so a rejected series leaves
        /// neither a row nor a log line. On success it always returns "".
        /// </summary>
        public static string Incluir(ProdutoSerie serie)
        {
            string text = ProdutoSerieDAL.Consistir(serie);
            if (!text.Equals(""))
            {
                throw new Exception("ProdutoSerieDAL - Erros detectados. \n" + text);
            }
            // Existe opens a separate connection, so the duplicate test and the insert are two
            // independent round trips rather than one statement.
            if (ProdutoSerieDAL.Existe(serie.CodProduto, serie.CodSerie))
            {
                throw new Exception("ProdutoSerieDAL - Já existe série " + serie.CodSerie.Trim() + " do produto " + serie.CodProduto.Trim());
            }
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlConnection.Open();
                    try
                    {
                        string str = "";
                        str += " insert into ProdutosSeries ( ";
                        str += " Produto, ";
                        str += " Serie, ";
                        str += " Descricao, ";
                        str += " FlagEmEstoque, ";
                        str += " Fabricante, ";
                        str += " NFSerieFabricante, ";
                        str += " NFNumeroFabricante, ";
                        str += " NFDataFabricante, ";
                        str += " DataGarantia, ";
                        str += " DataGarantiaExtendida, ";
                        str += " Posicao, ";
                        str += " Clifor ";
                        str += " ) Values ( ";
                        str += " @CodProduto, ";
                        str += " @CodSerie, ";
                        str += " @Descricao, ";
                        str += " @FlagEmEstoque, ";
                        str += " @Fabricante, ";
                        str += " @NFSerieFabricante, ";
                        str += " @NFNumeroFabricante, ";
                        str += " @NFDataFabricante, ";
                        str += " @DataGarantia, ";
                        str += " @DataGarantiaExtendida, ";
                        str += " @Posicao, ";
                        // Clifor is written as null whatever serie.CodClifor holds; Parametrizar
                        // adds no Clifor parameter for it.
                        str += " null ";
                        str += ")";
                        sqlCommand.CommandText = str;
                        ProdutoSerieDAL.Parametrizar(sqlCommand, serie);
                        sqlCommand.ExecuteNonQuery();
                        // Logging comes after ExecuteNonQuery inside the try, so a failed insert
                        // is not logged. A logging failure is reported with the inclusion-failure
                        // message even though the row was written.
                        LoggDAL.Incluir("Serie", serie.CodProduto + " " + serie.CodSerie, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoSerieDAL - Falha na inclusão de série de produto. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Update keeps the same order as Incluir, but requires the row to exist. The key columns
        /// appear in both the set list and the where clause with the same parameters, so the
        /// product and serial codes themselves never change here. The client column is not touched.
        /// </summary>
        public static string Alterar(ProdutoSerie serie)
        {
            string text = ProdutoSerieDAL.Consistir(serie);
            if (!text.Equals(""))
            {
                throw new Exception("ProdutoSerieDAL - Erros detectados. \n" + text);
            }
            if (!ProdutoSerieDAL.Existe(serie.CodProduto, serie.CodSerie))
            {
                throw new Exception("ProdutoSerieDAL - Não existe serie " + serie.CodSerie.Trim() + " do produto " + serie.CodProduto.Trim());
            }
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlConnection.Open();
                    try
                    {
                        string str = "";
                        str += " update ProdutosSeries set ";
                        // Produto and Serie are set to the very values used to find the row, which
                        // makes these two assignments keep the key as it is.
                        str += " Produto = @CodProduto, ";
                        str += " Serie = @CodSerie, ";
                        str += " Descricao = @Descricao, ";
                        str += " FlagEmEstoque = @FlagEmEstoque, ";
                        str += " Fabricante = @Fabricante, ";
                        str += " NFSerieFabricante = @NFSerieFabricante, ";
                        str += " NFNumeroFabricante = @NFNumeroFabricante, ";
                        str += " NFDataFabricante = @NFDataFabricante, ";
                        str += " DataGarantia = @DataGarantia, ";
                        str += " DataGarantiaExtendida = @DataGarantiaExtendida, ";
                        str += " Posicao = @Posicao ";
                        str += " where Produto = @CodProduto ";
                        str += "   and Serie = @CodSerie ";
                        sqlCommand.CommandText = str;
                        sqlCommand.Connection = sqlConnection;
                        ProdutoSerieDAL.Parametrizar(sqlCommand, serie);
                        sqlCommand.ExecuteNonQuery();
                        LoggDAL.Incluir("Serie", serie.CodProduto + " " + serie.CodSerie, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoSerieDAL - Falha na alteração de série de produto. \n" + ex.Message);
                    }
                    // At this point text is always "", because any validation message has already
                    // been thrown above.
                    return text;
                }
            }
        }

        /// <summary>
        /// Updates only FlagEmEstoque on the caller's command, so the statement runs on whatever
        /// connection and transaction that command already carries. It performs no validation, no
        /// existence check and no log entry, and a key with no matching row changes nothing without
        /// raising an error.
        /// </summary>
        public static string Alterar(ProdutoSerie serie, SqlCommand command)
        {
            try
            {
                string commandText = "update ProdutosSeries set \r\n      FlagEmEstoque = @FlagEmEstoque \r\nwhere Produto = @CodProduto \r\n  and Serie = @CodSerie ";
                command.CommandText = commandText;
                // Parametrizar clears and then adds all eleven parameters, although the statement
                // uses only three. It also dereferences Descricao, Fabricante and the other string
                // fields, so those must be non-null even for this flag-only update.
                ProdutoSerieDAL.Parametrizar(command, serie);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("ProdutoSerieDAL - Falha na alteração de dentro / fora de série de produto. \n" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Deletes the row only after Existe confirms it. The not-found exception carries no
        /// "ProdutoSerieDAL" prefix, unlike the other messages in this class. Returns "" on success
        /// and logs EXCL after the delete.
        /// </summary>
        public static string Excluir(ProdutoSerie serie)
        {
            string result = "";
            if (!ProdutoSerieDAL.Existe(serie.CodProduto, serie.CodSerie))
            {
                throw new Exception("Não existe serie " + serie.CodSerie.Trim() + " do produto " + serie.CodProduto.Trim());
            }
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlConnection.Open();
                    try
                    {
                        string str = "";
                        str += " delete from ProdutosSeries ";
                        str += " where Produto = @CodProduto ";
                        str += "   and Serie   = @CodSerie ";
                        sqlCommand.CommandText = str;
                        // Only the two key parameters are bound here, unlike insert and update, so
                        // the rest of serie may be empty.
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.Add(new SqlParameter("@CodProduto", serie.CodProduto));
                        sqlCommand.Parameters.Add(new SqlParameter("@CodSerie", serie.CodSerie));
                        sqlCommand.ExecuteNonQuery();
                        LoggDAL.Incluir("Serie", serie.CodProduto + " " + serie.CodSerie, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ProdutoSerieDAL - Falha na exclusão de série de produto. \n" + ex.Message);
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Runs every field check, even after an earlier one fails, and concatenates their
        /// messages; each message ends in Environment.NewLine. An empty result means every field
        /// passed. For example, a bad serial code plus an unknown position gives two lines, "Código
        /// inválido. …" then "Código da posição inválido. …".
        /// </summary>
        public static string Consistir(ProdutoSerie serie)
        {
            string text = "";
            text += ProdutoSerieDAL.ConsistirCodProduto(serie.CodProduto);
            text += ProdutoSerieDAL.ConsistirCodigo(serie.CodSerie);
            text += ProdutoSerieDAL.ConsistirDescricao(serie.Descricao);
            text += ProdutoSerieDAL.ConsistirFlagEmEstoque(serie.FlagEmEstoque);
            text += ProdutoSerieDAL.ConsistirFabricante(serie.Fabricante);
            text += ProdutoSerieDAL.ConsistirNFSerieFabricante(serie.NFSerieFabricante);
            text += ProdutoSerieDAL.ConsistirNFNumeroFabricante(serie.NFNumeroFabricante);
            // The DateTime fields are turned into strings in the current culture so the
            // string-based date checks can parse them back.
            text += ProdutoSerieDAL.ConsistirNFDataFabricante(serie.NFDataFabricante.ToString());
            text += ProdutoSerieDAL.ConsistirDataGarantia(serie.DataGarantia.ToString());
            text += ProdutoSerieDAL.ConsistirDataGarantiaExtendida(serie.DataGarantiaExtendida.ToString());
            text += ProdutoSerieDAL.ConsistirPosicao(serie.Posicao);
            return text + ProdutoSerieDAL.ConsistirClifor(serie.CodClifor);
        }

        /// <summary>
        /// Valid only when ProdutoDAL.Existe finds the code; no format check is done here.
        /// </summary>
        public static string ConsistirCodProduto(string x)
        {
            string result = "";
            if (!ProdutoDAL.Existe(x))
            {
                result = "Produto inválida. " + x.Trim() + Environment.NewLine;
            }
            return result;
        }

        /// <summary>
        /// Validates the serial code by pattern alone; it does not look up the database.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string result = "";
            // After trimming, the code must be 1 to 32 characters, each a digit, an uppercase A–Z
            // letter, a dot or a slash. "AB/12.3" passes; "ab12", "AB-12" and an all-blank string
            // fail.
            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z./]{1,32}$)"))
            {
                result = "Código inválido. " + codigo + Environment.NewLine;
            }
            return result;
        }

        public static string ConsistirDescricao(string x)
        {
            string result = "";
            // Util.ConsistirAlfa returns "" when the text passes its check for a limit of 8000;
            // any other return is turned into this message.
            if (!Util.ConsistirAlfa(x, 8000).Equals(""))
            {
                result = "Descrição inválida. " + x.Trim() + Environment.NewLine;
            }
            return result;
        }

        public static string ConsistirFlagEmEstoque(string x)
        {
            string result = "";
            // FlagEmEstoque must be one of the values in ProdutoSerie.EmEstoquesValidos, as judged
            // by Util.ConsistirFaixa.
            if (!Util.ConsistirFaixa(x, ProdutoSerie.EmEstoquesValidos).Equals(""))
            {
                result = "Em estoque inválido. " + x.Trim() + Environment.NewLine;
            }
            return result;
        }

        public static string ConsistirFabricante(string x)
        {
            string result = "";
            // Fabricante is checked with ConsistirAlfaBranco for a limit of 30; the two invoice
            // fields below use the same helper with 6 and 10.
            if (!Util.ConsistirAlfaBranco(x, 30).Equals(""))
            {
                result = "Nome do fabricante inválido. " + x.Trim() + Environment.NewLine;
            }
            return result;
        }

        public static string ConsistirNFSerieFabricante(string x)
        {
            string result = "";
            if (!Util.ConsistirAlfaBranco(x, 6).Equals(""))
            {
                result = "Número de série da nota do fabricante inválido. " + x.Trim() + Environment.NewLine;
            }
            return result;
        }

        public static string ConsistirNFNumeroFabricante(string x)
        {
            string result = "";
            if (!Util.ConsistirAlfaBranco(x, 10).Equals(""))
            {
                result = "Número da nota do fabricante inválido. " + x.Trim() + Environment.NewLine;
            }
            return result;
        }

        /// <summary>
        /// Two stages. If the text does not parse as a date at all, the method returns at once with
        /// "não formatada". Otherwise the second check can still report "inválida".
        /// </summary>
        public static string ConsistirNFDataFabricante(string x)
        {
            string result = "";
            if (!Util.ConsistirData(x).Equals(""))
            {
                return "Data da nota do fabricante não formatada. " + x.Trim() + Environment.NewLine;
            }
            // A date equal to 1 January 1900 formats to "19000101" and skips the range check, so
            // that date always passes. Any other date must pass Util.ConsistirData with the
            // arguments 5000 and 5000.
            if (!DateTime.Parse(x).ToString("yyyyMMdd").Equals("19000101") && !Util.ConsistirData(x, 5000, 5000).Equals(""))
            {
                result = "Data da nota do fabricante inválida. " + x.Trim() + Environment.NewLine;
            }
            return result;
        }

        /// <summary>
        /// Same two-stage check as ConsistirNFDataFabricante, applied to the warranty date and with
        /// its own messages.
        /// </summary>
        public static string ConsistirDataGarantia(string x)
        {
            string result = "";
            if (!Util.ConsistirData(x).Equals(""))
            {
                return "Data de garantia não formatada. " + x.Trim() + Environment.NewLine;
            }
            if (!DateTime.Parse(x).ToString("yyyyMMdd").Equals("19000101") && !Util.ConsistirData(x, 5000, 5000).Equals(""))
            {
                result = "Data de garantia inválida. " + x.Trim() + Environment.NewLine;
            }
            return result;
        }

        /// <summary>
        /// Same two-stage check again for the extended warranty date, including the 1 January 1900
        /// exemption.
        /// </summary>
        public static string ConsistirDataGarantiaExtendida(string x)
        {
            string result = "";
            if (!Util.ConsistirData(x).Equals(""))
            {
                return "Data de garantia extendida não formatada. " + x.Trim() + Environment.NewLine;
            }
            if (!DateTime.Parse(x).ToString("yyyyMMdd").Equals("19000101") && !Util.ConsistirData(x, 5000, 5000).Equals(""))
            {
                result = "Data de garantia extendida inválida. " + x.Trim() + Environment.NewLine;
            }
            return result;
        }

        /// <summary>
        /// The position is required: any code that PcpPosicaoDAL.VerSeExiste does not find fails,
        /// with no exception for an empty string.
        /// </summary>
        public static string ConsistirPosicao(string x)
        {
            string result = "";
            if (!PcpPosicaoDAL.VerSeExiste(x))
            {
                return "Código da posição inválido. " + x.Trim() + Environment.NewLine;
            }
            return result;
        }

        /// <summary>
        /// An empty client code is accepted without a lookup; any other code must exist according
        /// to CliforDAL.Existe.
        /// </summary>
        public static string ConsistirClifor(string x)
        {
            string result = "";
            if (!x.Equals("") && !CliforDAL.Existe(x))
            {
                result = "Clifor inválido. " + x.Trim() + Environment.NewLine;
            }
            return result;
        }

        /// <summary>
        /// Binds the eleven parameters shared by insert, both updates and any other caller,
        /// trimming every string except FlagEmEstoque.
        /// </summary>
        public static void Parametrizar(SqlCommand command, ProdutoSerie serie)
        {
            // Clearing first lets the same SqlCommand be reused without duplicate parameter names,
            // which SqlClient would reject.
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@CodProduto", serie.CodProduto.Trim()));
            command.Parameters.Add(new SqlParameter("@CodSerie", serie.CodSerie.Trim()));
            command.Parameters.Add(new SqlParameter("@Descricao", serie.Descricao.Trim()));
            command.Parameters.Add(new SqlParameter("@FlagEmEstoque", serie.FlagEmEstoque));
            command.Parameters.Add(new SqlParameter("@Fabricante", serie.Fabricante.Trim()));
            command.Parameters.Add(new SqlParameter("@NFSerieFabricante", serie.NFSerieFabricante.Trim()));
            command.Parameters.Add(new SqlParameter("@NFNumeroFabricante", serie.NFNumeroFabricante.Trim()));
            // The dates are bound as DateTime values rather than strings, so the column conversion
            // does not depend on culture.
            command.Parameters.Add(new SqlParameter("@NFDataFabricante", serie.NFDataFabricante));
            command.Parameters.Add(new SqlParameter("@DataGarantia", serie.DataGarantia));
            command.Parameters.Add(new SqlParameter("@DataGarantiaExtendida", serie.DataGarantiaExtendida));
            command.Parameters.Add(new SqlParameter("@Posicao", serie.Posicao.Trim()));
        }

        /// <summary>
        /// Returns the series of one product ordered by serial code, or an empty list when it has
        /// none. Each item is only partly filled: FlagEmEstoque, the invoice fields, the other
        /// dates and the client stay at their defaults, and only FlagEmEstoqueNome carries the
        /// stock state.
        /// </summary>
        public static IList<ProdutoSerie> GetTable(string codProduto)
        {
            IList<ProdutoSerie> list = new List<ProdutoSerie>();
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;
                try
                {
                    // Produto and Serie are rtrimmed in SQL, which is why they are not trimmed
                    // again in C#. The case expression maps 'F' to Fora and 'D' to Dentro, and
                    // passes any other flag through unchanged.
                    string text = "select \r\n         rtrim(ProdutosSeries.Produto) as Produto, \r\n         rtrim(ProdutosSeries.Serie) as Serie, \r\n         ProdutosSeries.DataGarantia, \r\n         case \r\n            when ProdutosSeries.FlagEmEstoque = 'F' then 'Fora' \r\n            when ProdutosSeries.FlagEmEstoque = 'D' then 'Dentro' \r\n            else ProdutosSeries.FlagEmEstoque \r\n         end as FlagEmEstoqueNome, \r\n         ProdutosSeries.Posicao,\r\n         ProdutosSeries.Fabricante,\r\n         ProdutosSeries.Descricao\r\n    from ProdutosSeries \r\n   where ProdutosSeries.Produto = @CodProduto \r\n        order by ProdutosSeries.Serie ";
                    sqlCommand.CommandText = text;
                    sqlCommand.Parameters.Clear();
                    sqlCommand.Parameters.Add(new SqlParameter("@CodProduto", codProduto));
                    using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                    {
                        while (sqlDataReader.Read())
                        {
                            // As in Ler, a NULL DataGarantia becomes "" and makes DateTime.Parse
                            // throw, which aborts the whole list through the catch below.
                            ProdutoSerie item = new ProdutoSerie
                            {
                                CodProduto = sqlDataReader["Produto"].ToString(),
                                CodSerie = sqlDataReader["Serie"].ToString(),
                                DataGarantia = DateTime.Parse(sqlDataReader["DataGarantia"].ToString()),
                                FlagEmEstoqueNome = sqlDataReader["FlagEmEstoqueNome"].ToString(),
                                Posicao = sqlDataReader["Posicao"].ToString(),
                                Descricao = sqlDataReader["Descricao"].ToString().Trim(),
                                Fabricante = sqlDataReader["Fabricante"].ToString().Trim()
                            };
                            list.Add(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoSerieDAL - Falha na coleta de séries do produto. \n" + ex.Message);
                }
                return list;
            }
        }

        /// <summary>
        /// Returns the number of this product's series flagged 'D' minus the saldo stored for the
        /// product in Produtos. For example, 7 series inside and a saldo of 5 gives 2, and 3 inside
        /// with a saldo of 5 gives -2; 0 means the counts agree.
        /// </summary>
        public static decimal GetAjuste(string codProduto)
        {
            decimal result = 0m;
            string text = "";
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Connection = sqlConnection;
                try
                {
                    // Both subqueries run in one statement, so the count and the balance are read
                    // together. If Produtos has no row for the code, the subtraction is NULL.
                    text += " select ( ";
                    text += " select coalesce(count(*), '00000') as Saldo ";
                    text += "   from ProdutosSeries ";
                    text = text + "  where ProdutosSeries.Produto = @CodProduto ";
                    text += "    and ProdutosSeries.FlagEmEstoque = 'D' ";
                    text += " ) - ( ";
                    text += " select saldo  ";
                    text += "   from Produtos ";
                    text = text + "  where Produtos.Codigo = @CodProduto ";
                    text += " ) ";
                    sqlCommand.CommandText = text;
                    sqlCommand.Parameters.Add(new SqlParameter("@CodProduto", codProduto.Trim()));
                    // ExecuteScalar's result goes through ToString and decimal.Parse. A NULL
                    // difference becomes DBNull, whose text is empty, so Parse throws and the
                    // catch reports it with the adjustment-check message.
                    result = decimal.Parse(sqlCommand.ExecuteScalar().ToString());
                }
                catch (Exception ex)
                {
                    throw new Exception("ProdutoSerieDAL - Falha na verificação da necessidade de ajuste de séries de um produto.\n" + ex.Message);
                }
                return result;
            }
        }
    }
}
