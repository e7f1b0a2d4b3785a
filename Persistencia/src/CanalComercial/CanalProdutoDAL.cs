/*
 * Reads, validates and writes rows of the CanaisProdutos table, each identified by the pair of
 * Canal and Produto codes, through static methods that each open their own SqlConnection from
 * RegraNegocio.Conexao and share no state. Incluir and Alterar first run Consistir, which joins
 * one message per failing field, and throw when that text is not empty; then they check the row
 * with Existe, write it, and record the action through LoggDAL.Incluir. The read methods fill
 * CanalProduto objects and then load the linked product, category and brand through their own DAL
 * classes. AtualizaSaldosCanal subtracts an order's quantities from the channel's available
 * balances.
 */
namespace Persistencia.CanalComercial
{
    using System;
    using System.Data;
    using Microsoft.Data.SqlClient;
    using System.Data.Common;
    using Modelo.Cadastro;
    using Modelo.Configuracao;
    using Modelo._Util;
    using Modelo.Comercial;
    using System.Collections.Generic;
    using System.Linq;
    using Modelo.Pesquisa;
    using Persistencia.Cadastro;

    /// <summary>
    /// Holds no fields and every method is static, so callers need no instance and no call depends
    /// on an earlier one having run; Incluir and Alterar call Consistir and Existe themselves.
    /// </summary>
    public class CanalProdutoDAL
    {

        /// <summary>
        /// Método estático para Ler os dados de produto no canal
        /// </summary>
        public static string Ler(CanalProduto canpro)
        {
            // Stays empty when a row is found, so the caller tests for an empty string; it is set
            // only after the read finds nothing.
            string msg = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection is opened before the try block, so a failure to open escapes as
                // the original exception rather than the wrapped message in the catch below.
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();

                cmd.Connection = conn;
                try
                {
                    // "top 1" limits the read to one row, so the loop below fills the object at
                    // most once.
                    var sql = " select top 1 \r\n" +
                              "      Canal,\r\n" +
                              "      Produto,\r\n" +
                              "      IdNoCanal,\r\n" +
                              "      Nome,\r\n" +
                              "      Descricao,\r\n" +
                              "      Categoria,\r\n" +
                              "      Marca,\r\n" +
                              "      Status, \r\n" +
                              "      case\r\n" +
                              "        when Status = 'A' then 'Ativo'\r\n" +
                              "        when Status = 'I' then 'Inativo'\r\n" +
                              "      else  'Inativo' \r\n" +
                              "      end as StatusNome, \r\n" +
                              "      SaldoInicial,\r\n" +
                              "      SaldoDisponivel,\r\n" +
                              "      SaldoMinimoAlerta,\r\n" +
                              "      Precificacao,\r\n" +
                              "      case\r\n" +
                              "        when Precificacao = 'R' then 'Regra'\r\n" +
                              "        when Precificacao = 'D' then 'Preço Direto'\r\n" +
                              "        when Precificacao = 'P' then 'Promoção'\r\n" +
                              "        else  Precificacao \r\n" +
                              "      end as PrecificacaoNome, \r\n" +
                              "      PrecoReferencia, \r\n" +
                              "      PrecoDireto, \r\n" +
                              "      PrecoPromocao,  \r\n" +
                              "      InicioPromocao, \r\n" +
                              "      FimPromocao,\r\n" +
                              "      PesoLiquido, \r\n" +
                              "      PesoBruto,\r\n" +
                              "      Volume,\r\n" +
                              "      FlagImplantado,\r\n" +
                              "      case\r\n" +
                              "        when FlagImplantado = 'S' then 'Implantado'\r\n" +
                              "        when FlagImplantado = 'N' then 'Não Implantado'\r\n" +
                              "        else  FlagImplantado\r\n" +
                              "      end as FlagImplantadoNome \r\n" +
                              " from CanaisProdutos \r\n" +
                              "where Canal = @Canal\r\n" +
                              "  and Produto = @Produto";

                    // Besides the raw codes, the query returns display names computed in SQL: any
                    // Status other than 'A', null included, reads as 'Inativo', while an unknown
                    // Precificacao or FlagImplantado code is returned as it is.
                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    // The lookup key is read from the object itself, so canpro and its Produto
                    // must be set before the call; the same object then receives the row's values.
                    cmd.Parameters.Add(new SqlParameter("@Canal", canpro.IdCanal));
                    cmd.Parameters.Add(new SqlParameter("@Produto", canpro.Produto.Codigo));

                    // Needed because nothing else shows, once the while loop has ended, whether
                    // any row was read.
                    bool encontrou = false;

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {

                        while (reader.Read())
                        {
                            encontrou = true;

                            // The key fields are written back from the row, so after a successful
                            // read the object holds the stored values rather than the ones the
                            // caller supplied.
                            canpro.IdCanal = Util.ConverteParaString(reader["Canal"]);
                            canpro.Produto.Codigo = Util.ConverteParaString(reader["Produto"]);
                            canpro.IdNoCanal = Util.ConverteParaString(reader["IdNoCanal"]);
                            canpro.Nome = Util.ConverteParaString(reader["Nome"]);
                            canpro.Descricao = Util.ConverteParaString(reader["Descricao"]);
                            // Only the ids of category and brand are set here; their other data is
                            // loaded further down, after the product, from these ids.
                            canpro.Categoria.Id = Util.ConverteParaString(reader["Categoria"]);
                            canpro.Marca.Id = Util.ConverteParaString(reader["Marca"]);
                            canpro.Status = Util.ConverteParaString(reader["Status"]);
                            canpro.StatusNome = Util.ConverteParaString(reader["StatusNome"]);
                            // Every decimal column in this file is converted with the same second
                            // argument, 8, to Util.ConverteParaDecimal.
                            canpro.SaldoInicial = Util.ConverteParaDecimal(reader["SaldoInicial"], 8);
                            canpro.SaldoDisponivel = Util.ConverteParaDecimal(reader["SaldoDisponivel"], 8);
                            canpro.SaldoMinimoAlerta = Util.ConverteParaDecimal(reader["SaldoMinimoAlerta"], 8);
                            canpro.Precificacao = Util.ConverteParaString(reader["Precificacao"]);
                            canpro.PrecificacaoNome = Util.ConverteParaString(reader["PrecificacaoNome"]);
                            canpro.PrecoDireto = Util.ConverteParaDecimal(reader["PrecoDireto"], 8);
                            canpro.PrecoReferencia = Util.ConverteParaDecimal(reader["PrecoReferencia"], 8);
                            canpro.PrecoPromocao = Util.ConverteParaDecimal(reader["PrecoPromocao"], 8);
                            // Dates are converted by Util.ConverteParaData and assigned as they
                            // come; they are validated only when the object is passed to Incluir
                            // or Alterar.
                            canpro.InicioPromocao = Util.ConverteParaData(reader["InicioPromocao"]);
                            canpro.FimPromocao = Util.ConverteParaData(reader["FimPromocao"]);
                            canpro.PesoLiquido = Util.ConverteParaDecimal(reader["PesoLiquido"], 8);
                            canpro.PesoBruto = Util.ConverteParaDecimal(reader["PesoBruto"], 8);
                            canpro.Volume = Util.ConverteParaDecimal(reader["Volume"], 8);
                            canpro.FlagImplantado = Util.ConverteParaString(reader["FlagImplantado"]);
                            canpro.FlagImplantadoNome = Util.ConverteParaString(reader["FlagImplantadoNome"]);

                            // The product must be loaded before IdProduto is derived, because the
                            // derivation reads its secondary code.
                            ProdutoDAL.Ler(canpro.Produto);
                            // IdProduto is the product's secondary code when there is one, and its
                            // main code otherwise. Alterar locates the row by Produto.Codigo,
                            // not by this value.
                            canpro.IdProduto = string.IsNullOrEmpty(canpro.Produto.Secundario.CodigoSecundario) ? canpro.Produto.Codigo : canpro.Produto.Secundario.CodigoSecundario;
                            // Category and brand are loaded from the ids assigned above, so these
                            // two calls must stay after those assignments.
                            CanalCategoriaDAL.Ler(canpro.Categoria);
                            CanalMarcaDAL.Ler(canpro.Marca);

                            
                        }
                    }
                    // When no row matches, the object keeps the values the caller passed in and
                    // only the message reports the miss; no exception is thrown for it.
                    if (!encontrou)
                    {
                        msg = "Não existe o produto no canal";
                    }

                }
                catch (SqlException ex)
                {
                    // Only SqlException is wrapped here; any other exception, for example from the
                    // related Ler calls, propagates unchanged.
                    throw new Exception("CanalProdutoDAL - Falha na leitura de produto em canal. \n" + ex.Message);
                }

                // Returns an empty string on success and the not-found message otherwise.
                return msg;
            }
        }

        /// <summary>
        /// Verifica se existe o código na tabela
        /// </summary>
        public static bool Existe(string idCanal, string idProduto)
        {
            // Starts as true and turns false only when the count is zero, so any count of one or
            // more means the pair exists.
            bool retorno = true;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.Connection = conn;

                    try
                    {
                        // Counts rows instead of reading them; both Canal and Produto must match,
                        // which is the same key used by Ler, Alterar and Excluir.
                        cmd.CommandText = "select count(*) from CanaisProdutos where Canal = @Canal and Produto = @Produto ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Canal", idCanal));
                        cmd.Parameters.Add(new SqlParameter("@Produto", idProduto));
                        // The connection is opened inside the try, so unlike in Ler a failure to
                        // open is wrapped by the catch below.
                        conn.Open();
                        // count(*) comes back as an int from SQL Server, so this direct cast
                        // holds.
                        var existe = (int)cmd.ExecuteScalar();
                        if (existe == 0)
                        {
                            retorno = false;
                        }

                    }
                    catch (Exception ex)
                    {
                        // Every exception type is caught and rethrown as a plain Exception
                        // carrying only the message text, so callers cannot catch a SqlException
                        // from this method.
                        throw new Exception("CanalProdutoDAL - Falha na existência de produto de canal. \n" + ex.Message);
                    }

                    return retorno;
                }
            }

        }


        /// <summary>
        /// Método para Incluir o produto no canal
        /// </summary>
        public static string Incluir(CanalProduto canpro)
        {
            //Consistir informações
            var msg = Consistir(canpro);
            // Any non-empty result aborts the insert; the thrown text carries every failing field,
            // one per line, as Consistir built it.
            if (msg != "")
            {
                throw new Exception("CanalProdutoDAL - Erros detectados.\n" + msg);
            }

            //Verificar se já existe
            if (Existe(canpro.IdCanal, canpro.Produto.Codigo))
            {
                // Existence is checked with the untrimmed codes, while the insert below stores
                // them trimmed.
                throw new Exception("CanalProdutoDAL - Já existe o produto no canal.");
            }

            // A fresh connection is used for the insert, separate from the one Existe opened and
            // closed.
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();

                        //Inserir a tabela nova
                        string sql = "insert into CanaisProdutos ( \r\n" +
                                        "      Canal,\r\n" +
                                        "      Produto,\r\n" +
                                        "      IdNoCanal,\r\n" +
                                        "      Nome,\r\n" +
                                        "      Descricao,\r\n" +
                                        "      Categoria,\r\n" +
                                        "      Marca,\r\n" +
                                        "      Status, \r\n" +
                                        "      SaldoInicial,\r\n" +
                                        "      SaldoDisponivel,\r\n" +
                                        "      SaldoMinimoAlerta,\r\n" +
                                        "      Precificacao,\r\n" +
                                        "      PrecoReferencia, \r\n" +
                                        "      PrecoDireto, \r\n" +
                                        "      PrecoPromocao,  \r\n" +
                                        "      InicioPromocao, \r\n" +
                                        "      FimPromocao,\r\n" +
                                        "      PesoLiquido, \r\n" +
                                        "      PesoBruto,\r\n" +
                                        "      Volume,\r\n" +
                                        "      FlagImplantado\r\n" +
                                    ") values ( \r\n" +
                                        "      @Canal,\r\n" +
                                        "      @Produto,\r\n" +
                                        "      @IdNoCanal,\r\n" +
                                        "      @Nome,\r\n" +
                                        "      @Descricao,\r\n" +
                                        "      @Categoria,\r\n" +
                                        "      @Marca,\r\n" +
                                        "      @Status, \r\n" +
                                        "      @SaldoInicial,\r\n" +
                                        "      @SaldoDisponivel,\r\n" +
                                        "      @SaldoMinimoAlerta,\r\n" +
                                        "      @Precificacao,\r\n" +
                                        "      @PrecoReferencia, \r\n" +
                                        "      @PrecoDireto, \r\n" +
                                        "      @PrecoPromocao,  \r\n" +
                                        "      @InicioPromocao, \r\n" +
                                        "      @FimPromocao,\r\n" +
                                        "      @PesoLiquido, \r\n" +
                                        "      @PesoBruto,\r\n" +
                                        "      @Volume,\r\n" +
                                        "      @FlagImplantado\r\n" +
                                    ") ";

                        cmd.CommandText = sql;
                        cmd.Parameters.Clear();
                        // Key and code fields are trimmed before they are stored. Nome is stored
                        // as given, and the numeric and date fields are passed unchanged.
                        cmd.Parameters.Add(new SqlParameter("@Canal", canpro.IdCanal.Trim()));
                        // Trim is called on each of these strings, so every one of them must be
                        // non-null here; a null raises an exception that the catch below rewraps
                        // as an inclusion failure.
                        cmd.Parameters.Add(new SqlParameter("@Produto", canpro.Produto.Codigo.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@IdNoCanal", canpro.IdNoCanal.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Nome", canpro.Nome));
                        cmd.Parameters.Add(new SqlParameter("@Descricao", canpro.Descricao.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Categoria", canpro.Categoria.Id.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Marca", canpro.Marca.Id.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Status", canpro.Status.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@SaldoInicial", canpro.SaldoInicial));
                        cmd.Parameters.Add(new SqlParameter("@SaldoDisponivel", canpro.SaldoDisponivel));
                        cmd.Parameters.Add(new SqlParameter("@SaldoMinimoAlerta", canpro.SaldoMinimoAlerta));
                        cmd.Parameters.Add(new SqlParameter("@Precificacao", canpro.Precificacao.Trim()));
                        cmd.Parameters.Add(new SqlParameter("@PrecoDireto", canpro.PrecoDireto));
                        cmd.Parameters.Add(new SqlParameter("@PrecoReferencia", canpro.PrecoReferencia));
                        cmd.Parameters.Add(new SqlParameter("@PrecoPromocao", canpro.PrecoPromocao));
                        cmd.Parameters.Add(new SqlParameter("@InicioPromocao", canpro.InicioPromocao));
                        cmd.Parameters.Add(new SqlParameter("@FimPromocao", canpro.FimPromocao));
                        cmd.Parameters.Add(new SqlParameter("@PesoLiquido", canpro.PesoLiquido));
                        cmd.Parameters.Add(new SqlParameter("@PesoBruto", canpro.PesoBruto));
                        cmd.Parameters.Add(new SqlParameter("@Volume", canpro.Volume));
                        cmd.Parameters.Add(new SqlParameter("@FlagImplantado", canpro.FlagImplantado.Trim()));
                        // The number of affected rows is not checked; a database error instead
                        // surfaces as an exception caught below.
                        cmd.ExecuteNonQuery();

                        //Logg
                        LoggDAL.Incluir("CanalProduto", canpro.IdCanal.Trim() + " " + canpro.Produto.Codigo, "INCL", "");

                    }
                    catch (Exception ex)
                    {
                        // This catch also covers LoggDAL.Incluir, so a logging failure after a
                        // successful insert reaches the caller as an inclusion failure while the
                        // row stays inserted.
                        throw new Exception("CanalProdutoDAL - Falha na inclusão de produto de canal. \n" + ex.Message);
                    }

                    // Success always returns an empty string; every failure path throws instead of
                    // returning a message.
                    return "";
                }
            }
        }


        /// <summary>
        /// Altera registro na tabela
        /// </summary>
        public static string Alterar(CanalProduto canpro)
        {

            //Consistir informações
            var msg = Consistir(canpro);
            // The same validation as in Incluir runs before any update, so both write paths accept
            // the same field values.
            if (msg != "")
            {
                throw new Exception("CanalProdutoDAL - Erros detectados.\n" + msg);
            }

            //Verificar se existe
            if (!Existe(canpro.IdCanal, canpro.Produto.Codigo))
            {
                // Unlike in Incluir, the row must already exist; the check uses the untrimmed
                // codes, the same ones bound in the WHERE clause below.
                throw new Exception("CanalProdutoDAL - Não existe o produto do canal.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        //Abrir Conexão
                        conn.Open();

                        // Every column is overwritten from the object, so fields the caller did
                        // not load are written as whatever the object holds; a full read with Ler
                        // beforehand keeps the other columns as they are.
                        string sql = "update CanaisProdutos set \r\n" +
                                     "      Canal = @Canal,\r\n" +
                                     "      Produto = @Produto,\r\n" +
                                     "      IdNoCanal = @IdNoCanal,\r\n" +
                                     "      Nome = @Nome,\r\n" +
                                     "      Descricao = @Descricao,\r\n" +
                                     "      Categoria = @Categoria,\r\n" +
                                     "      Marca = @Marca,\r\n" +
                                     "      Status = @Status, \r\n" +
                                     "      SaldoInicial = @SaldoInicial,\r\n" +
                                     "      SaldoDisponivel = @SaldoDisponivel,\r\n" +
                                     "      SaldoMinimoAlerta = @SaldoMinimoAlerta,\r\n" +
                                     "      Precificacao = @Precificacao,\r\n" +
                                     "      PrecoReferencia = @PrecoReferencia, \r\n" +
                                     "      PrecoDireto = @PrecoDireto, \r\n" +
                                     "      PrecoPromocao = @PrecoPromocao,  \r\n" +
                                     "      InicioPromocao = @InicioPromocao, \r\n" +
                                     "      FimPromocao = @FimPromocao,\r\n" +
                                     "      PesoLiquido = @PesoLiquido, \r\n" +
                                     "      PesoBruto = @PesoBruto,\r\n" +
                                     "      Volume = @Volume,\r\n" +
                                     "      FlagImplantado = @FlagImplantado";
                        // Canal and Produto are set from the same parameters used in the WHERE
                        // clause, so this statement does not move a row to another key.
                        sql += " where Canal = @Canal ";
                        sql += "   and Produto = @Produto ";

                        cmd.CommandText = sql;
                        cmd.Connection = conn;
                        cmd.Parameters.Clear();
                        // No value is trimmed here, unlike in Incluir, so strings are stored
                        // exactly as the object holds them.
                        cmd.Parameters.Add(new SqlParameter("@Canal", canpro.IdCanal));
                        cmd.Parameters.Add(new SqlParameter("@Produto", canpro.Produto.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@IdNoCanal", canpro.IdNoCanal));
                        cmd.Parameters.Add(new SqlParameter("@Nome", canpro.Nome));
                        cmd.Parameters.Add(new SqlParameter("@Descricao", canpro.Descricao));
                        cmd.Parameters.Add(new SqlParameter("@Categoria", canpro.Categoria.Id));
                        cmd.Parameters.Add(new SqlParameter("@Marca", canpro.Marca.Id));
                        cmd.Parameters.Add(new SqlParameter("@Status", canpro.Status));
                        cmd.Parameters.Add(new SqlParameter("@SaldoInicial", canpro.SaldoInicial));
                        cmd.Parameters.Add(new SqlParameter("@SaldoDisponivel", canpro.SaldoDisponivel));
                        cmd.Parameters.Add(new SqlParameter("@SaldoMinimoAlerta", canpro.SaldoMinimoAlerta));
                        cmd.Parameters.Add(new SqlParameter("@Precificacao", canpro.Precificacao));
                        cmd.Parameters.Add(new SqlParameter("@PrecoReferencia", canpro.PrecoReferencia));
                        cmd.Parameters.Add(new SqlParameter("@PrecoDireto", canpro.PrecoDireto));
                        cmd.Parameters.Add(new SqlParameter("@PrecoPromocao", canpro.PrecoPromocao));
                        cmd.Parameters.Add(new SqlParameter("@InicioPromocao", canpro.InicioPromocao));
                        cmd.Parameters.Add(new SqlParameter("@FimPromocao", canpro.FimPromocao));
                        cmd.Parameters.Add(new SqlParameter("@PesoLiquido", canpro.PesoLiquido));
                        cmd.Parameters.Add(new SqlParameter("@PesoBruto", canpro.PesoBruto));
                        cmd.Parameters.Add(new SqlParameter("@Volume", canpro.Volume));
                        cmd.Parameters.Add(new SqlParameter("@FlagImplantado", canpro.FlagImplantado));
                        // Affected rows are not counted; Existe above is what reports a missing
                        // row.
                        cmd.ExecuteNonQuery();

                        //Registrar a alteração no log
                        LoggDAL.Incluir("CanalProduto", canpro.IdCanal.Trim() + " " + canpro.Produto.Codigo, "ALTE", "");

                    }
                    catch (Exception ex)
                    {
                        // As in Incluir, a failure in logging is reported as an update failure
                        // even after the update itself ran.
                        throw new Exception("CanalProdutoDAL - Falha na alteração de produto de canal. \n" + ex.Message);
                    }
                    // msg is always empty at this point, because a non-empty validation result
                    // threw earlier.
                    return msg;
                }
            }
        }

        /// <summary>
        /// Altera registro na tabela o id do produto no Canal
        /// </summary>
        public static string AlterarIdProdutoNoCanal(string idCanal, string idProduto, string idProdutoCanal)
        {

            // No Existe check and no Consistir run come before this update, so an unknown Canal
            // and Produto pair simply changes no rows.
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        //Abrir Conexão
                        conn.Open();

                        // Besides storing the channel's id, the update marks the product as
                        // implanted by setting FlagImplantado to 'S', the code that Ler and
                        // ListarPorCanal show as 'Implantado'.
                        string sql = "update CanaisProdutos set \r\n" +
                                     "      IdNoCanal = @IdNoCanal,\r\n" +
                                     "      FlagImplantado = 'S'";
                        sql += " where Canal = @Canal ";
                        sql += "   and Produto = @Produto ";

                        cmd.CommandText = sql;
                        cmd.Connection = conn;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Canal", idCanal));
                        cmd.Parameters.Add(new SqlParameter("@Produto", idProduto));
                        cmd.Parameters.Add(new SqlParameter("@IdNoCanal", idProdutoCanal));
                        // The affected-row count is ignored, so the method returns success and
                        // logs even when no row matched.
                        cmd.ExecuteNonQuery();

                        //Registrar a alteração no log
                        LoggDAL.Incluir("CanalProduto", idCanal + " " + idProduto, "ALTE", "idProdutoCanal");
                        // Success is signalled by an empty string.
                        return "";
                    }
                    catch (Exception ex)
                    {
                        // Errors are returned as text rather than thrown, unlike in the other
                        // write methods of this class, so the caller must test the result for a
                        // non-empty string.
                        return "CanalProdutoDAL - Falha na alteração de produto de canal. \n" + ex.Message;
                    }
                }

            }
        }

        /// <summary>
        /// Exclui registro na tabela
        /// </summary>
        public static string Excluir(string idCanal, string idProduto)
        {
            // Stays empty on success, which is the only value this method returns.
            string msg = "";

            //Verificar se não existe
            if (!Existe(idCanal, idProduto))
            {
                // Deleting a pair that does not exist is an error, thrown before the connection
                // for the delete is opened.
                throw new Exception("CanalProdutoDAL - Não existe produto do canal.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {

                    try
                    {
                        //Abrir Conexão
                        conn.Open();

                        // Only the row with this Canal and Produto is removed; rows of the same
                        // product in other channels stay.
                        cmd.CommandText = " delete from CanaisProdutos where Canal = @Canal and Produto = @Produto ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Canal", idCanal));
                        cmd.Parameters.Add(new SqlParameter("@Produto", idProduto));
                        cmd.ExecuteNonQuery();

                        //Registrar a exclusão no log
                        LoggDAL.Incluir("CanalProduto", idCanal.Trim() + " " + idProduto, "EXCL", "");

                    }
                    catch (Exception ex)
                    {
                        msg = "Falha";
                        throw new Exception("CanalProdutoDAL - Falha na exclusão de produto de canal. \n" + ex.Message);
                    }

                    return msg;
                }
            }
        }


        /// <summary>
        /// Método Consistir os dados do objeto, usado na inclusão e alteração
        /// </summary>
        public static string Consistir(CanalProduto canpro)
        {
            // Collects the messages of all checks instead of stopping at the first, so the caller
            // sees every invalid field at once.
            string msg = "";

            try
            {
                // The channel, product, category and brand checks each query the database.
                // Category and brand must exist for this same channel.
                msg += ConsistirCanal(canpro.IdCanal);
                // Validates the product's main code, the same value used as the Produto key, not
                // the derived IdProduto.
                msg += ConsistirProduto(canpro.Produto.Codigo);
                msg += ConsistirIdNoCanal(canpro.IdNoCanal);
                msg += ConsistirNome(canpro.Nome);
                msg += ConsistirDescricao(canpro.Descricao);
                msg += ConsistirCategoria(canpro.IdCanal, canpro.Categoria.Id);
                msg += ConsistirMarca(canpro.IdCanal, canpro.Marca.Id);
                msg += ConsistirStatus(canpro.Status);
                // Numbers and dates are passed as text, using the current culture's ToString, and
                // parsed again by the Util checks.
                msg += ConsistirQuantDisponibilizada(canpro.SaldoInicial.ToString());
                msg += ConsistirSaldoMinimoAlerta(canpro.SaldoMinimoAlerta.ToString());
                msg += ConsistirSaldoDisponivel(canpro.SaldoDisponivel.ToString());
                msg += ConsistirPrecificacao(canpro.Precificacao);
                msg += ConsistirPrecoPromocao(canpro.PrecoPromocao.ToString());
                msg += ConsistirPrecoReferencia(canpro.PrecoReferencia.ToString());
                msg += ConsistirPrecoDireto(canpro.PrecoDireto.ToString());
                msg += ConsistirInicioPromocao(canpro.InicioPromocao.ToString());
                msg += ConsistirFimPromocao(canpro.FimPromocao.ToString());
                msg += ConsistirPesoLiquido(canpro.PesoLiquido.ToString());
                msg += ConsistirPesoBruto(canpro.PesoBruto.ToString());
                msg += ConsistirVolume(canpro.Volume.ToString());
                msg += ConsistirFlagImplantado(canpro.FlagImplantado);

            }
            catch (Exception ex)
            {
                // Exceptions raised inside the individual checks, such as database errors in the
                // existence lookups, are wrapped here; a merely invalid value does not throw but
                // adds its message.
                throw new Exception("CanalProdutoDAL - Falha na consistência de produto de canal. \n" + ex.Message);
            }
            // Each message ends with Environment.NewLine, so the result is empty only when every
            // check passed; two bad fields, for example, give two lines.
            return msg;
        }

        /// <summary>
        /// Returns an empty string when the channel exists, otherwise a one-line message.
        /// </summary>
        public static string ConsistirCanal(string x)
        {
            string msg = "";
            // The result depends only on CanalDAL.Existe; the code is passed to it unchanged,
            // without trimming.
            if (!CanalDAL.Existe(x))
                msg = "Canal inválido " + x + Environment.NewLine;
            return msg;

        }

        /// <summary>
        /// Same pattern as ConsistirCanal, looked up through ProdutoDAL.Existe: an empty string
        /// when the code is found, otherwise one line naming it.
        /// </summary>
        public static string ConsistirProduto(string x)
        {
            string msg = "";
            if (!ProdutoDAL.Existe(x))
                msg = "Produto inválido " + x + Environment.NewLine;
            return msg;

        }


        /// <summary>
        /// Accepts up to 60 characters as checked by Util.ConsistirAlfa. Nome is checked with 100
        /// and Descricao with 8000.
        /// </summary>
        public static string ConsistirIdNoCanal(string x)
        {
            string msg = "";

            // Only whether Util.ConsistirAlfa returns a non-empty string matters; its own text is
            // discarded and replaced by this method's message, as in the other Util-based checks.
            if (Util.ConsistirAlfa(x, 60) != "")
                msg = "Id no canal inválido " + x + Environment.NewLine;

            return msg;

        }

        /// <summary>
        /// Takes the channel as well as the category id, because the category is looked up within
        /// that channel through CanalCategoriaDAL.Existe.
        /// </summary>
        public static string ConsistirCategoria(string idCanal, string idCategoria)
        {
            string msg = "";
            if (!CanalCategoriaDAL.Existe(idCanal, idCategoria))
                msg = "Categoria inválida " + idCategoria + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Brand counterpart of ConsistirCategoria, checked through CanalMarcaDAL.Existe for the
        /// same channel.
        /// </summary>
        public static string ConsistirMarca(string idCanal, string idMarca)
        {
            string msg = "";
            if (!CanalMarcaDAL.Existe(idCanal, idMarca))
                msg = "Marca inválida " + idMarca + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// The rejected value is copied into the message, so an overlong name also makes the
        /// message long.
        /// </summary>
        public static string ConsistirNome(string id)
        {
            string msg = "";

            if (
                Util.ConsistirAlfa(id, 100) != "")
            {
                msg = "Nome inválido.. " + id + Environment.NewLine;
            }
            return msg;

        }

        /// <summary>
        /// Allows the largest text of all the alfa checks in this class.
        /// </summary>
        public static string ConsistirDescricao(string id)
        {
            string msg = "";

            if (
                Util.ConsistirAlfa(id, 8000) != "")
            {
                msg = "Descrição inválida. " + id + Environment.NewLine;
            }



            return msg;

        }
        public static string ConsistirStatus(string x)
        {
            string msg = "";
            // The value must be one of the codes in CanalProduto.Statuss. Precificacao and
            // FlagImplantado are checked the same way against their own lists.
            if (Util.ConsistirFaixa(x, CanalProduto.Statuss) != "")
                msg = "Status inválido " + x + Environment.NewLine;
            return msg;
        }
        /// <summary>
        /// Validates SaldoInicial, which is the field Consistir passes here, despite the method's
        /// name.
        /// </summary>
        public static string ConsistirQuantDisponibilizada(string x)
        {
            string msg = "";
            // The three stock fields use the same ConsistirNum arguments, with values from 0 to
            // 99999999.
            if (Util.ConsistirNum(x, 8, 0, 99999999) != "")
                msg = "Quantidade dispobilizada inválida " + x + Environment.NewLine;
            return msg;

        }

        public static string ConsistirSaldoMinimoAlerta(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 8, 0, 99999999) != "")
                msg = "Saldo mínimo inválido " + x + Environment.NewLine;
            return msg;

        }

        public static string ConsistirSaldoDisponivel(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 8, 0, 99999999) != "")
                msg = "Saldo disponível inválido " + x + Environment.NewLine;
            return msg;

        }


        /// <summary>
        /// Accepts only codes listed in CanalProduto.Precificacoes; the SQL in Ler names 'R', 'D'
        /// and 'P', and shows any other code as it is.
        /// </summary>
        public static string ConsistirPrecificacao(string x)
        {
            string msg = "";
            if (Util.ConsistirFaixa(x, CanalProduto.Precificacoes) != "")
                msg = "Tipo de precificação inválido " + x + Environment.NewLine;
            return msg;
        }
        public static string ConsistirPrecoReferencia(string x)
        {
            string msg = "";
            // The three price fields share their ConsistirNum arguments, again with values up to
            // 99999999.
            if (Util.ConsistirNum(x, 2, 0, 99999999) != "")
                msg = "Preço referência inválido " + x + Environment.NewLine;
            return msg;

        }
        /// <summary>
        /// Uses the same check as ConsistirPrecoReferencia; only the message differs.
        /// </summary>
        public static string ConsistirPrecoDireto(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 2, 0, 99999999) != "")
                msg = "Preço direto inválido " + x + Environment.NewLine;
            return msg;

        }

        /// <summary>
        /// Checks the promotional price alone; nothing here ties it to the promotion dates or to
        /// Precificacao.
        /// </summary>
        public static string ConsistirPrecoPromocao(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 2, 0, 99999999) != "")
                msg = "Preço promoção inválido " + x + Environment.NewLine;
            return msg;

        }

       
        /// <summary>
        /// Receives the date as text produced by ToString in Consistir, so the check depends on
        /// Util.ConsistirData accepting that format.
        /// </summary>
        public static string ConsistirInicioPromocao(string x)
        {
            string msg = "";
            if (Util.ConsistirData(x) != "")
                msg = "Data de início de promoção inválida " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Checked on its own; neither this method nor ConsistirInicioPromocao compares the end
        /// date with the start.
        /// </summary>
        public static string ConsistirFimPromocao(string x)
        {
            string msg = "";
            if (Util.ConsistirData(x) != "")
                msg = "Data de fim de promoção inválida " + x + Environment.NewLine;
            return msg;
        }
        public static string ConsistirPesoBruto(string x)
        {
            string msg = "";
            // The weights and the volume share smaller limits, with values up to 99999.
            if (Util.ConsistirNum(x, 4, 0, 99999) != "")
                msg = "Preço bruto inválido " + x + Environment.NewLine;
            return msg;

        }

        /// <summary>
        /// Validates PesoLiquido with the same limits as PesoBruto, and nothing compares the two
        /// weights.
        /// </summary>
        public static string ConsistirPesoLiquido(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 4, 0, 99999) != "")
                msg = "Preço líquido inválido " + x + Environment.NewLine;
            return msg;

        }
        public static string ConsistirVolume(string x)
        {
            string msg = "";
            if (Util.ConsistirNum(x, 4, 0, 99999) != "")
                msg = "Volume inválido " + x + Environment.NewLine;
            return msg;

        }

        /// <summary>
        /// Accepts only the codes in CanalProduto.Implantacoes; AlterarIdProdutoNoCanal writes 'S'
        /// directly without going through this check.
        /// </summary>
        public static string ConsistirFlagImplantado(string x)
        {
            string msg = "";
            if (Util.ConsistirFaixa(x, CanalProduto.Implantacoes) != "")
                msg = "Flag de implatação inválido " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Deducts each order item's quantity from the channel's available stock and collects
        /// low-stock warnings. Only products that already have a row in CanaisProdutos for this
        /// channel are read, updated and logged; order items with no such row are left out
        /// silently. Returns true after the updates run, and false only when the reader comes back
        /// null.
        /// </summary>
        public static bool AtualizaSaldosCanal(Pedido pedido, string idCanal, out string alertasEstoque) {
            // The out value is set first so the caller receives an empty string even when the
            // method returns false early.
            alertasEstoque = string.Empty;

            // Codes are trimmed here, and trimmed again when matching order items back to rows
            // below, so padding on CodAlternativo does not stop a match.
            var codigosProdutos = pedido.Itens.Select(x => x.CodAlternativo.Trim()).ToList();
            // Holds one update statement per product read; its count also supplies the next
            // parameter index.
            var listaSaldosQuery = new List<string>();
            // Parameters for the queued updates, two per product, added only after the read so
            // they never mix with the select's parameters.
            var listaParametrosSaldo = new List<SqlParameter>();
            // Warning lines for products whose new balance reached the minimum.
            var listaAlertasSaldo = new List<string>();
            // Codes of every product whose balance is updated, used only in the log text.
            var listaProdutosComSaldo = new List<string>();

            using (var conn = new SqlConnection(RegraNegocio.Conexao)) {
                // The using declaration disposes the command when the connection block ends; the
                // same command runs both the select and the update batch.
                using var cmd = conn.CreateCommand();

                // Each product code gets its own parameter, @Produto0, @Produto1 and so on, in
                // list order. The values are never concatenated into the SQL text.
                var sql = @$"select 
	Produto, 
	SaldoDisponivel, 
	SaldoInicial, 
    SaldoMinimoAlerta 
from 
	CanaisProdutos
where 
    Produto in ({string.Join(",", codigosProdutos.Select((x, i) => $"@Produto{i}").ToList())})
    and Canal = @Canal";

                cmd.Connection = conn;
                cmd.CommandText = sql;
                cmd.Parameters.Clear();
                // The channel filter is one shared parameter, added before the per-product
                // parameters.
                cmd.Parameters.Add(new SqlParameter("@Canal", idCanal));
                // The loop index matches the index used in the IN list above, so @Produto{i}
                // always binds codigosProdutos[i].
                for (var i = 0; i < codigosProdutos.Count; i++)
                    cmd.Parameters.Add(new SqlParameter($"@Produto{i}", codigosProdutos[i]));

                // Opened only after the command is fully built; everything up to here runs without
                // a database connection.
                conn.Open();

                using (var reader = cmd.ExecuteReader()) {
                    if (reader == null)
                        return false;

                    // Each row is one product of this channel that appears in the order; products
                    // without a row never reach this loop.
                    while (reader.Read()) {
                        // The code read from the table is the key for the order lookup, the update
                        // and the log.
                        var codigoProduto = Util.ConverteParaString(reader["Produto"]);
                        // The three balances are converted the same way as in Ler.
                        var saldoDisponivel = Util.ConverteParaDecimal(reader["SaldoDisponivel"], 8);
                        var saldoInicial = Util.ConverteParaDecimal(reader["SaldoInicial"], 8);
                        var saldoMinimoAlerta = Util.ConverteParaDecimal(reader["SaldoMinimoAlerta"], 8);
                        // The ordered quantity comes from the first order item whose trimmed
                        // alternative code equals the product read from the table.
                        var qPedida = pedido.Itens.FirstOrDefault(x => x.CodAlternativo.Trim() == codigoProduto).QPedida;

                        // This is the new available balance only. SaldoInicial is read but never
                        // changed. For example, a balance of 10 with an ordered quantity of 3
                        // becomes 7. The result can go below zero, because nothing here stops it.
                        var novoSaldoDisponivel = saldoDisponivel - qPedida;
                        // The index is the number of statements queued so far, so the @Saldo and
                        // @ProdutoSaldo names stay unique across the batch. For example, the third
                        // product read uses @Saldo2 and @ProdutoSaldo2.
                        var indice = listaSaldosQuery.Count;
                        // Every queued statement shares the single @Canal parameter that is added
                        // once before the batch runs.
                        var query = $" update CanaisProdutos set SaldoDisponivel = @Saldo{indice} where Produto = @ProdutoSaldo{indice} and Canal = @Canal; ";

                        // Statements are only queued here; nothing is written until the reader is
                        // closed.
                        listaSaldosQuery.Add(query);
                        // The new balance is bound as a parameter rather than written into the SQL
                        // text.
                        listaParametrosSaldo.Add(new SqlParameter($"@Saldo{indice}", novoSaldoDisponivel));
                        listaParametrosSaldo.Add(new SqlParameter($"@ProdutoSaldo{indice}", codigoProduto));

                        // The warning fires when the new balance is equal to or below the minimum.
                        // For example, a balance of 10, an order of 3 and a minimum of 7 give 7,
                        // which warns. With a minimum of 6 the same order does not warn.
                        if (novoSaldoDisponivel <= saldoMinimoAlerta) {
                            // The warning shows the balance after the deduction, not the one read
                            // from the table.
                            listaAlertasSaldo.Add($"- [ATENÇÃO] Produto {codigoProduto} com saldo abaixo ou igual ao mínimo. Saldo atual: {novoSaldoDisponivel}");
                        }

                        // Recorded for the log whether or not a warning was raised.
                        listaProdutosComSaldo.Add(codigoProduto);
                    }
                }

                // The reader above has been disposed by this point, so the same command and open
                // connection can run the batched updates. Issuing them while the reader was still
                // open would make SqlClient reject the command on this connection.
                cmd.CommandText = string.Join(Environment.NewLine, listaSaldosQuery);
                // Clear the parameters first, because the SELECT's @Produto parameters must not be
                // sent with the update batch.
                cmd.Parameters.Clear();
                // @Canal is added again because the Clear above removed it along with the @Produto
                // parameters.
                cmd.Parameters.Add(new SqlParameter("@Canal", idCanal));
                // Adds the @Saldo and @ProdutoSaldo pairs collected in the loop, matching the
                // indices in the queued statements.
                cmd.Parameters.AddRange(listaParametrosSaldo.ToArray());
                // All updates go in one batch, sent as a single round trip with no explicit
                // transaction around it.
                if (listaSaldosQuery.Count > 0)
                    cmd.ExecuteNonQuery();

                // The log lists the order's identifiers and every product whose balance was
                // changed, separated by semicolons.
                LoggDAL.Incluir("CanalProduto", idCanal, "ALTE", $"AtualizaSaldosCanal - Ped.ID: {pedido.Id} - Ped.Canal: {pedido.NumeroInterno} - {string.Join(";", listaProdutosComSaldo)}");
                // Warnings are joined by new lines. The result is an empty string when no product
                // reached its minimum.
                alertasEstoque = string.Join(Environment.NewLine, listaAlertasSaldo);
            }

            // Reaching here means the select ran and any queued updates were executed; this method
            // catches no database errors, so they propagate to the caller.
            return true;
        }

        /// <summary>
        /// Método para Ler os dados dos produtos do canal
        /// </summary>
        public static List<CanalProduto> ListarPorCanal(string codigoCanal, List<string> listaCodigosProdutos = null)
        {
            // Starts empty, so a channel with no matching rows returns an empty list rather than
            // null.
            var lista = new List<CanalProduto>();
            try
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    SqlCommand cmd = conn.CreateCommand();

                    cmd.Connection = conn;
                    // Unlike the query in Ler, this one does not select SaldoMinimoAlerta, so that
                    // property is not filled on the returned objects.
                    var sql = " select \r\n" +
                              "      Canal,\r\n" +
                              "      Produto,\r\n" +
                              "      IdNoCanal,\r\n" +
                              "      Nome,\r\n" +
                              "      Descricao,\r\n" +
                              "      Categoria,\r\n" +
                              "      Marca,\r\n" +
                              "      Status, \r\n" +
                              "      case\r\n" +
                              "        when Status = 'A' then 'Ativo'\r\n" +
                              "        when Status = 'I' then 'Inativo'\r\n" +
                              "      else  'Inativo' \r\n" +
                              "      end as StatusNome, \r\n" +
                              "      SaldoInicial,\r\n" +
                              "      SaldoDisponivel,\r\n" +
                              "      Precificacao,\r\n" +
                              "      case\r\n" +
                              "        when Precificacao = 'R' then 'Regra'\r\n" +
                              "        when Precificacao = 'D' then 'Preço Direto'\r\n" +
                              "        when Precificacao = 'P' then 'Promoção'\r\n" +
                              "        else  Precificacao \r\n" +
                              "      end as PrecificacaoNome, \r\n" +
                              "      PrecoReferencia, \r\n" +
                              "      PrecoDireto, \r\n" +
                              "      PrecoPromocao,  \r\n" +
                              "      InicioPromocao, \r\n" +
                              "      FimPromocao,\r\n" +
                              "      PesoLiquido, \r\n" +
                              "      PesoBruto,\r\n" +
                              "      Volume,\r\n" +
                              "      FlagImplantado,\r\n" +
                              "      case\r\n" +
                              "        when FlagImplantado = 'S' then 'Implantado'\r\n" +
                              "        when FlagImplantado = 'N' then 'Não Implantado'\r\n" +
                              "        else  FlagImplantado\r\n" +
                              "      end as FlagImplantadoNome \r\n" +
                              " from CanaisProdutos \r\n" +
                              "where Canal = @Canal";
                    // A null or empty code list means no product filter, so every product of the
                    // channel is returned.
                    if (listaCodigosProdutos != null && listaCodigosProdutos.Count > 0)
                    {
                        // The IN clause is appended only when codes were given, with one
                        // @Produto{i} parameter per code.
                        sql += $" and Produto in ({string.Join(",", listaCodigosProdutos.Select((x, i) => $"@Produto{i}"))}) ";
                        for (var i = 0; i < listaCodigosProdutos.Count; i++)
                            cmd.Parameters.Add(new SqlParameter($"@Produto{i}", listaCodigosProdutos[i]));
                    }

                    cmd.CommandText = sql;
                    // The parameters may be added before or after CommandText is set, because they
                    // are bound by name when the command runs.
                    cmd.Parameters.Add(new SqlParameter("@Canal", codigoCanal));
                    conn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            if (reader == null)
                                return null;

                            // A new object for each row; the code assigns straight into its
                            // Produto, Categoria and Marca, so these must already exist after
                            // construction.
                            var canpro = new CanalProduto();
                            canpro.IdCanal = Util.ConverteParaString(reader["Canal"]);
                            // IdProduto is not set in this method, unlike in Ler.
                            canpro.Produto.Codigo = Util.ConverteParaString(reader["Produto"]);
                            canpro.IdNoCanal = Util.ConverteParaString(reader["IdNoCanal"]);
                            canpro.Nome = Util.ConverteParaString(reader["Nome"]);
                            canpro.Descricao = Util.ConverteParaString(reader["Descricao"]);
                            canpro.Categoria.Id = Util.ConverteParaString(reader["Categoria"]);
                            canpro.Marca.Id = Util.ConverteParaString(reader["Marca"]);
                            canpro.Status = Util.ConverteParaString(reader["Status"]);
                            canpro.StatusNome = Util.ConverteParaString(reader["StatusNome"]);
                            canpro.SaldoInicial = Util.ConverteParaDecimal(reader["SaldoInicial"], 8);
                            canpro.SaldoDisponivel = Util.ConverteParaDecimal(reader["SaldoDisponivel"], 8);
                            canpro.Precificacao = Util.ConverteParaString(reader["Precificacao"]);
                            canpro.PrecificacaoNome = Util.ConverteParaString(reader["PrecificacaoNome"]);
                            canpro.PrecoDireto = Util.ConverteParaDecimal(reader["PrecoDireto"], 8);
                            canpro.PrecoReferencia = Util.ConverteParaDecimal(reader["PrecoReferencia"], 8);
                            canpro.PrecoPromocao = Util.ConverteParaDecimal(reader["PrecoPromocao"], 8);
                            canpro.InicioPromocao = Util.ConverteParaData(reader["InicioPromocao"]);
                            canpro.FimPromocao = Util.ConverteParaData(reader["FimPromocao"]);
                            canpro.PesoLiquido = Util.ConverteParaDecimal(reader["PesoLiquido"], 8);
                            canpro.PesoBruto = Util.ConverteParaDecimal(reader["PesoBruto"], 8);
                            canpro.Volume = Util.ConverteParaDecimal(reader["Volume"], 8);
                            canpro.FlagImplantado = Util.ConverteParaString(reader["FlagImplantado"]);
                            canpro.FlagImplantadoNome = Util.ConverteParaString(reader["FlagImplantadoNome"]);

                            // Each row triggers its own reads of the product, category and brand.
                            // The cost therefore grows with the number of rows returned.
                            ProdutoDAL.Ler(canpro.Produto);
                            CanalCategoriaDAL.Ler(canpro.Categoria);
                            CanalMarcaDAL.Ler(canpro.Marca);

                            lista.Add(canpro);
                        }
                    }

                    return lista;
                }
            }

            catch (SqlException ex)
            {
                // Only SqlException is rewrapped; other exceptions propagate as they are.
                throw new Exception("CanalProdutoDAL - Falha na listagem de produtos em canal. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Método para Ler os dados dos produtos do canal alterados a partir do log
        /// </summary>
        public static List<CanalProduto> ListaPorCanalEPorLog(string codigoCanal, long ultimoLog)
        {
            try
            {
                // Only the list of product codes is used. The last log id returned through the out
                // parameter is not passed back to the caller.
                var listaCodigosProdutos = ProdutoDAL.ListarCodigosProdutosAPartirLogg(ultimoLog, out long ultimoIdLog, new ParametrosPesquisaProduto());

                // When the log reports no changed products, return an empty list here. Passing an
                // empty list to ListarPorCanal would drop the product filter and return every
                // product in the channel.
                if (listaCodigosProdutos == null || listaCodigosProdutos.Count == 0)
                    return new List<CanalProduto>();

                // Only products of this channel are kept; codes from the log that have no row in
                // the channel are left out by the query.
                return ListarPorCanal(codigoCanal, listaCodigosProdutos);
            }
            catch (SqlException ex)
            {
                throw new Exception("CanalProdutoDAL - Falha na listagem de produtos em canal por log. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Método para Ler o código do produto por código do produto no canal
        /// </summary>
        public static string LerCodigoProdutoPorCodigoCanal(string codigoCanal, string codigoProdutoCanal)
        {
            // Stays empty when no row matches, which is also the result for an unknown channel.
            string produto = string.Empty;
            try
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    SqlCommand cmd = conn.CreateCommand();

                    cmd.Connection = conn;
                    // Searches by the channel's own product id, IdNoCanal, the reverse of Ler,
                    // which searches by Produto.
                    var sql = "select \r\n" +
                              "Produto\r\n" +
                              "from CanaisProdutos \r\n" +
                              "where canal = @Canal \r\n" +
                              "      and IdNoCanal = @IdNoCanal";
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(new SqlParameter("@Canal", codigoCanal));
                    cmd.Parameters.Add(new SqlParameter("@IdNoCanal", codigoProdutoCanal));
                    conn.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // Only the first row is read; the query has no ORDER BY, so if several
                        // products share the same IdNoCanal in a channel, which one is returned is
                        // not fixed.
                        if (reader.Read())
                        {
                            if (reader == null)
                                return string.Empty;

                            // Returns the main product code stored in the Produto column, not the
                            // secondary code that Ler uses for IdProduto.
                            produto = Util.ConverteParaString(reader["Produto"]);
                        }
                    }

                    return produto;
                }
            }

            catch (SqlException ex)
            {
                throw new Exception("CanalProdutoDAL - Falha na leitura de código de produto por código do canal. \n" + ex.Message);
            }
        }
    }
}
