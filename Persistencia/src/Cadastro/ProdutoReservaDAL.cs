/*
 * Reads, writes and validates rows of the ProdutosReservas table, where each row reserves a
 * quantity of a product and can be tied to a clifor, a branch or a cost center, a user and a
 * reason. Ler and GetTable join the product, user and lookup tables to fill ProdutoReserva
 * objects. Incluir and Alterar first run Consistir, which calls each field check and the Existe
 * methods of other DAL classes, then check Existe here before writing and record the action
 * through LoggDAL. The GetReserva methods sum unexpired quantities per product, optionally
 * narrowed to a branch or a cost center. Each public entry point opens its own connection from
 * RegraNegocio.Conexao, and failures while a query runs are rethrown as a new Exception with a
 * class prefix and the original message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;
using System;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// All members are static and no fields are shared, so each call stands alone and calls can be
    /// made in any order.
    /// </summary>
    public class ProdutoReservaDAL
    {
        /// <summary>
        /// Fills the given reservation in place from the row whose Id matches reserva.Id. It
        /// returns an empty string when found, or a not-found message otherwise, so a missing row
        /// is not an exception. Products and users are joined through the where clause, so a
        /// reservation whose product or user code has no matching row is reported as not existing.
        /// Clifor, branch and cost center use left joins and never hide a row.
        /// </summary>
        public static string Ler(ProdutoReserva reserva)
        {
            string retorno = "";
            // Open runs before the try, so a connection failure reaches the caller as the raw
            // exception without the class prefix.
            using (SqlConnection cnn = new(RegraNegocio.Conexao))
            {
                cnn.Open();
                SqlCommand cmd = cnn.CreateCommand();
                cmd.Connection = cnn;
                try
                {

                    string textoSql = "";
                    textoSql += " select top 1  ";
                    textoSql += "  ProdutosReservas.Id, ";
                    textoSql += "  ProdutosReservas.Produto, ";
                    textoSql += "  Produtos.Nome as NomeProduto, ";
                    // coalesce turns a null optional code, or a name left null because the left
                    // join found nothing, into an empty string, so these string fields never
                    // receive DBNull.
                    textoSql += "  coalesce(ProdutosReservas.Clifor, '') as Clifor, ";
                    textoSql += "  coalesce(Clifor.Nome, '') as NomeClifor, ";
                    textoSql += "  coalesce(ProdutosReservas.Filial, '') as Filial, ";
                    textoSql += "  coalesce(Filiais.Nome, '') as NomeFilial, ";
                    textoSql += "  coalesce(ProdutosReservas.CCusto, '') as CCusto, ";
                    textoSql += "  coalesce(CCustos.Nome, '') as NomeCCusto, ";
                    textoSql += "  ProdutosReservas.DataReserva, ";
                    textoSql += "  ProdutosReservas.DataExpiracao, ";
                    textoSql += "  ProdutosReservas.Quantidade, ";
                    textoSql += "  ProdutosReservas.Observacao, ";
                    textoSql += "  ProdutosReservas.Usuario, ";
                    textoSql += "  ProdutosReservas.Motivo, ";
                    textoSql += "  Usuarios.Nome as NomeUsuario ";
                    textoSql += "  from Produtos, Usuarios, ProdutosReservas ";
                    textoSql += "      left join Clifor ";
                    textoSql += "        on Clifor.Codigo = ProdutosReservas.Clifor ";
                    textoSql += "      left join Filiais ";
                    textoSql += "        on Filiais.Codigo = ProdutosReservas.Filial ";
                    textoSql += "      left join CCustos ";
                    textoSql += "        on CCustos.Codigo = ProdutosReservas.CCusto ";
                    textoSql += " where ProdutosReservas.Id = @Id ";
                    textoSql += "   and Produtos.Codigo = ProdutosReservas.Produto ";
                    textoSql += "   and Usuarios.Codigo = ProdutosReservas.Usuario ";
                    cmd.CommandText = textoSql;

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Id", reserva.Id));

                    bool achou = false;
                    // Existe is reset before reading so that an object still holding true from an
                    // earlier read reports false when no row comes back.
                    reserva.Existe = false;
                    using SqlDataReader dados = cmd.ExecuteReader();
                    // Because of top 1 this loop runs at most once. When nothing matches, every
                    // field except Existe keeps whatever value the caller put in.
                    while (dados.Read())
                    {
                        achou = true;
                        reserva.Existe = true;
                        reserva.Id = int.Parse(dados["Id"].ToString());
                        reserva.CodProduto = dados["Produto"].ToString();
                        reserva.NomeProduto = dados["NomeProduto"].ToString();
                        reserva.CodClifor = dados["Clifor"].ToString();
                        reserva.NomeClifor = dados["NomeClifor"].ToString();
                        reserva.CodFilial = dados["Filial"].ToString();
                        reserva.NomeFilial = dados["NomeFilial"].ToString();
                        reserva.CodCCusto = dados["CCusto"].ToString();
                        reserva.NomeCCusto = dados["NomeCCusto"].ToString();
                        // Dates and the quantity are turned into text with ToString and read back
                        // with Parse, both using the current culture, so the round trip relies on
                        // that culture staying the same between the two calls.
                        reserva.DataReserva = System.DateTime.Parse(dados["DataReserva"].ToString());
                        reserva.DataExpiracao = System.DateTime.Parse(dados["DataExpiracao"].ToString());
                        reserva.Quantidade = decimal.Parse(dados["Quantidade"].ToString());
                        // Observacao and Motivo are not coalesced in the query, but a null value
                        // still becomes an empty string here because DBNull.ToString returns an
                        // empty string.
                        reserva.Observacao = dados["Observacao"].ToString();
                        reserva.CodUsuario = dados["Usuario"].ToString();
                        reserva.Motivo = dados["Motivo"].ToString();
                        reserva.NomeUsuario = dados["NomeUsuario"].ToString();
                    }
                    if (!achou)
                    {
                        retorno = "Não existe a reserva. ";
                    }
                }
                catch (System.Exception erro)
                {
                    // The original exception is replaced and only its message is kept, so its type
                    // and stack trace do not reach the caller.
                    throw new System.Exception("ProdutoReservaDAL - Falha na leitura de reserva de produto. \n" + erro.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Counts the rows with the given Id and returns false only when that count is zero. It
        /// uses its own connection, separate from any connection the caller holds.
        /// </summary>
        public static bool Existe(int id)
        {
            bool retorno = true;
            using (SqlConnection cnn = new(RegraNegocio.Conexao))
            {
                cnn.Open();
                SqlCommand cmd = cnn.CreateCommand();
                cmd.Connection = cnn;

                try
                {
                    cmd.CommandText = "select count(*) from ProdutosReservas where Id = @Id ";

                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Id", id));

                    // count(*) comes back as a SQL int, so the direct unboxing cast to int matches
                    // the returned value.
                    int iRetorno = (int)cmd.ExecuteScalar();
                    if (iRetorno == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("ProdutoReservaDAL - Falha em ver se existe reserva. \n" + erro.Message);
                }
                return retorno;
            }
        }


        /// <summary>
        /// Validation runs first, and all of its messages are thrown together in one exception.
        /// After that, an existing row with the same Id blocks the insert. The insert leaves Id out
        /// of its column list, so the stored Id is not taken from reserva.Id. On success the method
        /// returns an empty string, and every failure path throws instead.
        /// </summary>
        public static string Incluir(ProdutoReserva reserva)
        {
            string retorno = Consistir(reserva);
            if (retorno != "")
            {
                throw new Exception("ProdutosReservaDAL - Erros detectados. \n" + retorno);
            }

            if (Existe(reserva.Id))
            {
                throw new Exception("ProdutoReservaDAL - Já existe a reserva.");
            }

            using (SqlConnection cnn = new(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    try
                    {
                        cnn.Open();
                        string textoSql = "";
                        textoSql += " insert into ProdutosReservas ( ";
                        textoSql += " Produto, ";
                        textoSql += " Clifor, ";
                        textoSql += " Filial, ";
                        textoSql += " CCusto, ";
                        textoSql += " DataReserva, ";
                        textoSql += " DataExpiracao, ";
                        textoSql += " Quantidade, ";
                        textoSql += " Observacao, ";
                        textoSql += " Usuario, ";
                        textoSql += " Motivo ";
                        textoSql += " ) values(  ";
                        textoSql += " @Produto, ";
                        textoSql += " @Clifor, ";
                        textoSql += " @Filial, ";
                        textoSql += " @CCusto, ";
                        textoSql += " @DataReserva, ";
                        textoSql += " @DataExpiracao, ";
                        textoSql += " @Quantidade, ";
                        textoSql += " @Observacao, ";
                        textoSql += " @Usuario, ";
                        textoSql += " @Motivo ";
                        textoSql += " ) ";

                        cmd.CommandText = textoSql;
                        // Product, observation and user are passed directly, while the three
                        // optional codes go through Util.GetDBNull. Trim throws here if CodProduto
                        // or Observacao is null, and the catch below wraps that error as an
                        // insertion failure.
                        cmd.Parameters.Add(new SqlParameter("@Produto", reserva.CodProduto.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Clifor", Util.GetDBNull(reserva.CodClifor)));
                        cmd.Parameters.Add(new SqlParameter("@Filial", Util.GetDBNull(reserva.CodFilial)));
                        cmd.Parameters.Add(new SqlParameter("@CCusto", Util.GetDBNull(reserva.CodCCusto)));
                        cmd.Parameters.Add(new SqlParameter("@DataReserva", reserva.DataReserva));
                        cmd.Parameters.Add(new SqlParameter("@DataExpiracao", reserva.DataExpiracao));
                        cmd.Parameters.Add(new SqlParameter("@Quantidade", reserva.Quantidade));
                        cmd.Parameters.Add(new SqlParameter("@Observacao", reserva.Observacao.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Usuario", reserva.CodUsuario));
                        cmd.Parameters.Add(new SqlParameter("@Motivo", reserva.Motivo));

                        cmd.ExecuteNonQuery();
                        // The log key is the product code plus the clifor code, not the Id that
                        // Alterar and Excluir use, because the new Id is not read back. Logging
                        // runs only after the insert succeeds. If LoggDAL throws, the inserted row
                        // stays in the table while the caller sees an insertion failure.
                        LoggDAL.Incluir("ProdutoReserva", reserva.CodProduto.Trim() + " " + reserva.CodClifor.Trim(), "INCL", "");
                    }
                    catch (System.Exception erro)
                    {
                        throw new System.Exception("ProdutoReservaDAL - Falha na inclusão de reserva. \n" + erro.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Runs the same validation as Incluir but requires the row to exist, then overwrites every
        /// editable column of the row with that Id. It returns retorno, which is empty by this
        /// point because a non-empty result has already thrown.
        /// </summary>
        public static string Alterar(ProdutoReserva reserva)
        {
            string retorno = Consistir(reserva);
            if (!retorno.Equals(""))
            {
                throw new Exception("ProdutoReservaDAL - Erros detectados. \n" + retorno);
            }

            if (!Existe(reserva.Id))
            {
                throw new Exception("ProdutoReservaDAL - Não existe a reserva.");
            }

            using SqlConnection cnn = new(RegraNegocio.Conexao);
            using SqlCommand cmd = cnn.CreateCommand();
            try
            {
                cnn.Open();

                string textoSql = "";
                textoSql += " update ProdutosReservas set ";
                textoSql += " Produto = @Produto, ";
                textoSql += " Clifor = @Clifor, ";
                textoSql += " Filial = @Filial, ";
                textoSql += " CCusto = @CCusto, ";
                textoSql += " DataReserva = @DataReserva, ";
                textoSql += " DataExpiracao = @DataExpiracao, ";
                textoSql += " Quantidade = @Quantidade, ";
                textoSql += " Observacao = @Observacao, ";
                textoSql += " Usuario = @Usuario, ";
                textoSql += " Motivo = @Motivo ";
                textoSql += " where Id = @Id ";
                cmd.CommandText = textoSql;
                cmd.Connection = cnn;

                // @Id appears only in the where clause, so the update never changes a row's Id and
                // can only touch the one row that Existe confirmed.
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@Id", reserva.Id));
                cmd.Parameters.Add(new SqlParameter("@Produto", reserva.CodProduto.Trim()));
                cmd.Parameters.Add(new SqlParameter("@Clifor", Util.GetDBNull(reserva.CodClifor)));
                cmd.Parameters.Add(new SqlParameter("@Filial", Util.GetDBNull(reserva.CodFilial)));
                cmd.Parameters.Add(new SqlParameter("@CCusto", Util.GetDBNull(reserva.CodCCusto)));
                cmd.Parameters.Add(new SqlParameter("@DataReserva", reserva.DataReserva));
                cmd.Parameters.Add(new SqlParameter("@DataExpiracao", reserva.DataExpiracao));
                cmd.Parameters.Add(new SqlParameter("@Quantidade", reserva.Quantidade));
                cmd.Parameters.Add(new SqlParameter("@Observacao", reserva.Observacao.Trim()));
                cmd.Parameters.Add(new SqlParameter("@Usuario", reserva.CodUsuario));
                cmd.Parameters.Add(new SqlParameter("@Motivo", reserva.Motivo));
                
                cmd.ExecuteNonQuery();
                // The entry is logged by Id with the action ALTE, and only after the update has
                // run.
                LoggDAL.Incluir("ProdutoReserva", reserva.Id.ToString(), "ALTE", "");
            }
            catch (System.Exception erro)
            {
                throw new System.Exception("ProdutoReservaDAL - Falha na alteração de reserva. \n" + erro.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Deletes by Id only after Existe confirms the row. No field validation runs, so
        /// reserva.Id is the only field that matters. Returns an empty string on success.
        /// </summary>
        public static string Excluir(ProdutoReserva reserva)
        {
            string retorno = "";

            if (!Existe(reserva.Id))
            {
                throw new Exception("ProdutoReservaDAL - Não existe a reserva.");
            }

            using (SqlConnection cnn = new(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    try
                    {
                        cnn.Open();

                        cmd.CommandText = " delete from ProdutosReservas where Id = @Id  ";

                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Id", reserva.Id));

                        cmd.ExecuteNonQuery();
                        // The log entry uses the Id and the action EXCL and is written after the
                        // delete. A failure inside LoggDAL is reported as a deletion failure even
                        // though the row has already been removed.
                        LoggDAL.Incluir("ProdutoReserva", reserva.Id.ToString(), "EXCL", "");
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("ProdutoReservaDAL - Falha na exclusão de reserva. \n" + erro.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Runs the field checks in a fixed order and joins their messages, each ending in a
        /// newline. An empty result means the reservation passed, and a non-empty result lists
        /// every failure instead of stopping at the first. For example, an unknown product code P1
        /// and an unknown user U1 give two lines, "Código de produto inválido. P1" and "Código de
        /// usuário inválido. U1". Several checks query other tables through their own DAL classes,
        /// so one call can open several connections.
        /// </summary>
        public static string Consistir(ProdutoReserva reserva)
        {
            string retorno = "";
            retorno += ConsistirId(reserva.Id.ToString());
            retorno += ConsistirProduto(reserva.CodProduto);
            retorno += ConsistirClifor(reserva.CodClifor);
            retorno += ConsistirFilial(reserva.CodFilial);
            retorno += ConsistirCCusto(reserva.CodCCusto);
            retorno += ConsistirObservacao(reserva.CodProduto);
            retorno += ConsistirDataReserva(reserva.DataReserva.ToString());
            retorno += ConsistirDataExpiracao(reserva.DataExpiracao.ToString());
            retorno += ConsistirQuantidade(reserva.Quantidade.ToString());
            retorno += ConsistirObservacao(reserva.Observacao);
            retorno += ConsistirUsuario(reserva.CodUsuario);
            retorno += ConsistirMotivo(reserva.Motivo);
            return retorno;
        }

        public static string ConsistirId(string x)
        {
            string retorno = "";
            // The Id is checked as text against the bounds 0 and 99999999. Any non-empty answer
            // from Util.ConsistirNum is replaced by this class's own message with the offending
            // value appended.
            if (!Util.ConsistirNum(x, 0, 0M, 99999999M).Equals("")) retorno = "Id inválido. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Product is required. Every code, including a blank one, is looked up and fails when
        /// ProdutoDAL.Existe returns false.
        /// </summary>
        public static string ConsistirProduto(string codigo)
        {
            string retorno = "";
            if (!ProdutoDAL.Existe(codigo))
            {
                retorno = "Código de produto inválido. " + codigo + Environment.NewLine;
            }
            return retorno;
        }

        /// <summary>
        /// Clifor is optional. A blank or whitespace-only code is accepted without a lookup, and
        /// only a non-blank code must exist. A null code throws at Trim.
        /// </summary>
        public static string ConsistirClifor(string codigo)
        {
            string retorno = "";
            if (codigo.Trim() != "")
            {
                if (!CliforDAL.Existe(codigo))
                {
                    retorno = "Código de clifor inválido. " + codigo + Environment.NewLine;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Follows the same optional rule as ConsistirClifor, with the lookup done through
        /// FilialDAL.
        /// </summary>
        public static string ConsistirFilial(string codigo)
        {
            string retorno = "";
            if (codigo.Trim() != "")
            {
                if (!FilialDAL.Existe(codigo))
                {
                    retorno = "Código da filial inválido. " + codigo + Environment.NewLine;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Follows the same optional rule as ConsistirClifor, with the lookup done through
        /// CCustoDAL.
        /// </summary>
        public static string ConsistirCCusto(string codigo)
        {
            string retorno = "";
            if (codigo.Trim() != "")
            {
                if (!CCustoDAL.Existe(codigo))
                {
                    retorno = "Código de centro de custo inválido. " + codigo + Environment.NewLine;
                }
            }
            return retorno;
        }

        /// <summary>
        /// The date arrives from Consistir as text and is judged by Util.ConsistirData with the
        /// arguments 720 and 720. The message shows the text as the current culture rendered it.
        /// </summary>
        public static string ConsistirDataReserva(string x)
        {
            string retorno = "";
            if (!Util.ConsistirData(x, 720, 720).Equals("")) retorno = "Data de reserva inválida. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Uses the same Util.ConsistirData arguments as the reservation date. The two dates are
        /// checked independently, and no check in this class compares the expiration with the
        /// reservation date.
        /// </summary>
        public static string ConsistirDataExpiracao(string x)
        {
            string retorno = "";
            if (!Util.ConsistirData(x, 720, 720).Equals("")) retorno = "Data de expiração da reserva inválida. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// The bounds passed are 0.0001 and 99999999, so the lower bound differs from the 0 that
        /// ConsistirId uses.
        /// </summary>
        public static string ConsistirQuantidade(string x)
        {
            string retorno = "";
            if (!Util.ConsistirNum(x, 0, 0.0001M, 99999999M).Equals("")) retorno = "Quantidade inválida. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Passes a length of 256 to Util.ConsistirAlfaBranco and turns any non-empty answer into
        /// this class's message.
        /// </summary>
        public static string ConsistirObservacao(string x)
        {
            string retorno = "";
            if (!Util.ConsistirAlfaBranco(x, 256).Equals("")) retorno = "Observação inválida. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// User is required like product. There is no blank shortcut, so an empty code still
        /// reaches UsuarioDAL.Existe.
        /// </summary>
        public static string ConsistirUsuario(string codigo)
        {
            string retorno = "";
            if (!UsuarioDAL.Existe(codigo))
            {
                retorno = "Código de usuário inválido. " + codigo + Environment.NewLine;
            }
            return retorno;
        }

        /// <summary>
        /// The reason must be accepted by Util.ConsistirFaixa against the list in
        /// ProdutoReserva.Motivos.
        /// </summary>
        public static string ConsistirMotivo(string x)
        {
            string retorno = "";
            if (Util.ConsistirFaixa(x, ProdutoReserva.Motivos) != "")
            {
                retorno = "Motivo inválido. " + x + Environment.NewLine;
            }
            return retorno;
        }


        /// <summary>
        /// Opens a connection, creates a command on it and delegates to the overload below. The
        /// connection closes when the using block ends, after the sum has been read.
        /// </summary>
        public static decimal GetReserva(string codProduto)
        {
            using (SqlConnection cnn = new(RegraNegocio.Conexao))
            {
                cnn.Open();
                SqlCommand cmd = cnn.CreateCommand();
                cmd.Connection = cnn;
                return GetReserva(codProduto, cmd);
            }
        }
        /// <summary>
        /// Sums the quantity of every reservation of the product whose expiration is at or after
        /// the server's current time from getDate(), across all clifors, branches and cost centers.
        /// The caller's command is reused, and its CommandText and Parameters are overwritten, so
        /// any earlier setup on it is lost. With no matching rows, coalesce turns the null sum into
        /// 0, so ExecuteScalar returns a value rather than DBNull before the cast. For example,
        /// active reservations of 3 and 2.5 plus an expired one of 10 give 5.5.
        /// </summary>
        public static decimal GetReserva(string codProduto, SqlCommand command)
        {
            decimal retorno = 0.0000M;
            try
            {
                command.CommandText = " select "
                                    + " coalesce(sum(Quantidade), 0) as Quantidade "
                                    + " from ProdutosReservas "
                                    + " where Produto = @Produto "
                                    + "   and DataExpiracao >= getDate() ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", codProduto.Trim()));
                retorno = (decimal)command.ExecuteScalar();
            }
            catch (Exception erro)
            {
                throw new Exception("ProdutoReservaDAL - Falha em ver quantidade em reserva. \n" + erro.Message);
            }
            return retorno;
        }

        public static decimal GetReservaFilial(string codProduto, string codFilial)
        {
            using (SqlConnection cnn = new(RegraNegocio.Conexao))
            {
                cnn.Open();
                SqlCommand cmd = cnn.CreateCommand();
                cmd.Connection = cnn;
                return GetReservaFilial(codProduto, codFilial, cmd);
            }
        }
        public static decimal GetReservaFilial(string codProduto, string codFilial, SqlCommand command)
        {
            decimal retorno = 0.0000M;
            try
            {
                command.CommandText = " select "
                                    + " coalesce(sum(Quantidade), 0) as Quantidade "
                                    + " from ProdutosReservas "
                                    + " where Produto = @Produto "
                                    + "   and Filial = @Filial "
                                    + "   and DataExpiracao >= getDate() ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", codProduto.Trim()));
                command.Parameters.Add(new SqlParameter("@Filial", codFilial.Trim()));
                retorno = (decimal)command.ExecuteScalar();
            }
            catch (Exception erro)
            {
                throw new Exception("ProdutoReservaDAL - Falha em ver quantidade em reserva na filial. \n" + erro.Message);
            }
            return retorno;
        }

        public static decimal GetReservaCCusto(string codProduto, string codCCusto)
        {
            using (SqlConnection cnn = new(RegraNegocio.Conexao))
            {
                cnn.Open();
                SqlCommand cmd = cnn.CreateCommand();
                cmd.Connection = cnn;
                return GetReservaCCusto(codProduto, codCCusto, cmd);
            }
        }
        /// <summary>
        /// Computes the same sum restricted to one cost center. As with branches, reservations
        /// stored without a cost center match no code.
        /// </summary>
        public static decimal GetReservaCCusto(string codProduto, string codCCusto, SqlCommand command)
        {
            decimal retorno = 0.0000M;
            try
            {
                command.CommandText = " select "
                                    + " coalesce(sum(Quantidade), 0) as Quantidade "
                                    + " from ProdutosReservas "
                                    + " where Produto = @Produto "
                                    + "   and CCusto = @CCusto "
                                    + "   and DataExpiracao >= getDate() ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", codProduto.Trim()));
                command.Parameters.Add(new SqlParameter("@CCusto", codCCusto.Trim()));
                retorno = (decimal)command.ExecuteScalar();
            }
            catch (Exception erro)
            {
                throw new Exception("ProdutoReservaDAL - Falha em ver quantidade em reserva no c custo. \n" + erro.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Returns every reservation whose product and user rows exist, ordered by Id, in a new
        /// list that is empty when there are none. Unlike Ler, it neither selects nor fills branch
        /// and cost center, it trims Observacao, and it does not set Existe.
        /// </summary>
        public static System.Collections.Generic.IList<ProdutoReserva> GetTable()
        {
            System.Collections.Generic.IList<ProdutoReserva> retorno = new System.Collections.Generic.List<ProdutoReserva>();
            using (SqlConnection cnn = new(RegraNegocio.Conexao))
            {
                cnn.Open();
                SqlCommand cmd = cnn.CreateCommand();
                cmd.Connection = cnn;
                try
                {
                    string textoSql = "";
                    textoSql += " select ";
                    textoSql += " ProdutosReservas.Id as Id, ";
                    textoSql += " ProdutosReservas.Produto as CodProduto, ";
                    textoSql += " Produtos.Nome as NomeProduto, ";
                    textoSql += " coalesce(ProdutosReservas.Clifor, '') as CodClifor, ";
                    textoSql += " coalesce(Clifor.Nome, '') as NomeClifor, ";
                    textoSql += " ProdutosReservas.DataReserva, ";
                    textoSql += " ProdutosReservas.DataExpiracao, ";
                    textoSql += " ProdutosReservas.Quantidade, ";
                    textoSql += " ProdutosReservas.Observacao, ";
                    textoSql += " ProdutosReservas.Usuario as CodUsuario, ";
                    textoSql += " Usuarios.Nome as NomeUsuario, ";
                    textoSql += " ProdutosReservas.Motivo as Motivo ";
                    textoSql += " from Produtos, Usuarios, ProdutosReservas ";
                    // Only clifor is left-joined here, so a reservation with no clifor still
                    // appears, with an empty code and name.
                    textoSql += "  left join Clifor on Clifor.Codigo = ProdutosReservas.Clifor ";
                    textoSql += "  where Produtos.Codigo = ProdutosReservas.Produto ";
                    textoSql += "    and Usuarios.Codigo = ProdutosReservas.Usuario ";
                    textoSql += " order by ProdutosReservas.Id ";
                    cmd.CommandText = textoSql;

                    using SqlDataReader dados = cmd.ExecuteReader();
                    while (dados.Read())
                    {
                        ProdutoReserva reserva = new()
                        {
                            Id = int.Parse(dados["Id"].ToString()),
                            CodProduto = dados["CodProduto"].ToString(),
                            NomeProduto = dados["NomeProduto"].ToString(),
                            CodClifor = dados["CodClifor"].ToString(),
                            NomeClifor = dados["NomeClifor"].ToString(),
                            DataReserva = System.DateTime.Parse(dados["DataReserva"].ToString()),
                            DataExpiracao = System.DateTime.Parse(dados["DataExpiracao"].ToString()),
                            Quantidade = decimal.Parse(dados["Quantidade"].ToString()),
                            Observacao = dados["Observacao"].ToString().Trim(),
                            CodUsuario = dados["CodUsuario"].ToString(),
                            NomeUsuario = dados["NomeUsuario"].ToString(),
                            Motivo = dados["Motivo"].ToString()
                        };
                        retorno.Add(reserva);
                    }
                }
                catch (Exception erro)
                {
                    // Any failure, including a parse error on a single row, discards the rows read
                    // so far and throws, so the caller never gets a partial list.
                    throw new Exception("ProdutoReservasDAL - Falha na coleta de reservas. \n" + erro.Message);
                }
                return retorno;
            }
        }
    }
}
