/*
 * Reads, validates, inserts, updates and deletes rows of the PatBens table for a
 * Modelo.Patrimonio.PatBem, each public method opening its own SqlConnection from
 * RegraNegocio.Conexao. Incluir and Alterar first run Consistir, which chains one check per field
 * and concatenates their messages; a non-empty result stops the write with an exception.
 * Parametrizar builds the parameter set shared by the insert and the update, turning blank
 * agregador, insurer and write-off reason codes into NULL, and Ler turns those NULLs back into
 * empty strings. Each write is followed by a LoggDAL entry under the table name "PatBem", which
 * GetProximo later queries. Failures are rethrown as a plain Exception carrying a "PatBemDAL"
 * prefix and the original message.
 */
using Modelo.Configuracao;
using System;
using System.Linq;
using Microsoft.Data.SqlClient;
using System.Text.RegularExpressions;

namespace Persistencia.Patrimonio
{
    /// <summary>
    /// All members are static and keep no state between calls; every database call gets a fresh
    /// connection that its using block closes.
    /// </summary>
    public class PatBemDAL
    {
        /// <summary>
        /// Fills the passed bem in place from the row whose Codigo equals bem.Id and returns ""
        /// when found, or a not-found message when no row matches, in which case bem is left as it
        /// was. The subselects add display names for the agregador, product and supplier, each
        /// defaulting to "" when the reference has no match.
        /// </summary>
        public static string Ler(Modelo.Patrimonio.PatBem bem)
        {
            string msgErro = "";

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection is opened outside the try, so a failure to open propagates as the
                // original exception, without the PatBemDAL prefix.
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    string sql = "";
                    sql += " select top 1 ";
                    sql += " Codigo, ";
                    sql += " Descricao, ";
                    sql += " Filial, ";
                    sql += " Localizacao, ";
                    sql += " Grupo, ";
                    sql += " coalesce(Agregador, '') as Agregador, ";
                    // The agregador is looked up in this same PatBens table, so its display name
                    // is another bem's Descricao.
                    sql += " coalesce((select top 1 Descricao from PatBens where PatBens.Codigo = Agregador), '') as NomeAgregador, ";
                    sql += " Produto, ";
                    sql += " coalesce((select top 1 Nome from Produtos where Produtos.Codigo = Produto), '') as NomeProduto, ";
                    sql += " NumPatrimonio, ";
                    sql += " Caracteristica, ";
                    sql += " Observacao, ";
                    sql += " CCusto, ";
                    // A NULL insurer reads back as an empty code, so a record saved without an
                    // insurer stays without one after it is read.
                    sql += " coalesce(Seguradora, '') as Seguradora, ";
                    sql += " VrSegurado, ";
                    sql += " VrPremio, ";
                    sql += " DataVencimentoSeguro, ";
                    sql += " Responsavel, ";
                    sql += " DataResponsavel, ";
                    sql += " Fornecedor, ";
                    sql += " coalesce((select top 1 Nome from Clifor where Clifor.Codigo = Fornecedor), '') as NomeFornecedor, ";
                    // A NULL write-off date becomes 1900-01-01 so the DateTime.Parse below gets
                    // text to parse; the other date and money columns get no default, and a NULL
                    // there reads as an empty string, which makes Parse throw and ends in the
                    // catch below.
                    sql += " coalesce(DataBaixa, '1900-01-01') as DataBaixa, ";
                    sql += " coalesce(MotivoBaixa, '') as MotivoBaixa, ";
                    sql += " VrCompra, ";
                    sql += " VrVenda, ";
                    sql += " Grafico ";
                    sql += " from PatBens ";
                    sql += " where Codigo = @Codigo ";

                    command.CommandText = sql;
                    command.Parameters.Add(new SqlParameter("@Codigo", bem.Id));

                    bool existe = false;

                    using (var dr = command.ExecuteReader())
                    {
                        // Because of top 1 the reader yields at most one row, so this body runs
                        // once or not at all, and existe records which.
                        while (dr.Read())
                        {
                            existe = true;
                            bem.Id = dr["Codigo"].ToString();
                            bem.CodFilial = dr["Filial"].ToString();
                            bem.CodLocalizacao = dr["Localizacao"].ToString();
                            bem.CodGrupo = dr["Grupo"].ToString();
                            bem.CodAgregador = dr["Agregador"].ToString();
                            bem.NomeAgregador = dr["NomeAgregador"].ToString();
                            bem.CodProduto = dr["Produto"].ToString();
                            bem.NomeProduto = dr["NomeProduto"].ToString();
                            bem.NumPatrimonio = dr["NumPatrimonio"].ToString();
                            bem.Descricao = dr["Descricao"].ToString();
                            bem.Caracteristica = dr["Caracteristica"].ToString();
                            bem.Observacao = dr["Observacao"].ToString();
                            bem.CodCCusto = dr["CCusto"].ToString();
                            bem.CodSeguradora = dr["Seguradora"].ToString();
                            // The values are parsed with the current culture.
                            bem.VrSegurado = decimal.Parse(dr["VrSegurado"].ToString());
                            bem.VrPremio = decimal.Parse(dr["VrPremio"].ToString());
                            bem.DataVencimentoSeguro = DateTime.Parse(dr["DataVencimentoSeguro"].ToString());
                            bem.CodResponsavel = dr["Responsavel"].ToString();
                            bem.DataResponsavel = DateTime.Parse(dr["DataResponsavel"].ToString());
                            bem.CodFornecedor = dr["Fornecedor"].ToString();
                            bem.NomeFornecedor = dr["NomeFornecedor"].ToString();
                            bem.DataBaixa = DateTime.Parse(dr["DataBaixa"].ToString());
                            bem.CodMotivoBaixa = dr["MotivoBaixa"].ToString();
                            bem.VrCompra = decimal.Parse(dr["VrCompra"].ToString());
                            bem.VrVenda = decimal.Parse(dr["VrVenda"].ToString());
                            // Grafico is read as text and kept on the model as the image id.
                            bem.Imagem = dr["Grafico"].ToString();
                        }
                    }
                    if (!existe)
                    {
                        msgErro = "Não existe o bem do patrimônio " ;
                    }

                }
                catch (Exception ex)
                {
                    // Only the message of the caught exception is kept; its type and stack trace
                    // do not reach the caller.
                    throw new Exception("PatBemDAL - Falha na leitura de bem de patrimônio. \n" + ex.Message);
                }
                return msgErro;
            }
        }

        /// <summary>
        /// Returns "" when at least one PatBens row has the given code and a not-found message
        /// otherwise, so "" means the bem exists. Incluir treats "" as a duplicate, while Excluir
        /// and ConsistirAgregador treat a non-empty answer as missing.
        /// </summary>
        public static string Existe(string codigo)
        {
            string msgErro = "";

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    string sql = "";
                    sql += "select count(*) from PatBens where Codigo = @Codigo ";

                    command.CommandText = sql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    // SQL Server types count(*) as int, which this direct unboxing cast relies on.
                    var conta = (int)command.ExecuteScalar();
                    if (conta == 0)
                    {
                        msgErro = "Não existe o bem do patrimônio. ";
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PatBemDAL - Falha na ver se existe de bem do patrimônio. \n" + ex.Message);
                }
                return msgErro;
            }
        }

        /// <summary>
        /// Inserts bem after two checks that both run before this method opens its connection:
        /// field validation through Consistir, then a duplicate-code check. Returns "" on success;
        /// every failure is an exception rather than a message.
        /// </summary>
        public static string Incluir(Modelo.Patrimonio.PatBem bem)
        {
            string msgErro = Consistir(bem);
            if (msgErro != "")
            {
                throw new Exception("PatBemDAL - Erros detectados.\n" + msgErro);
            }

            // Existe returns "" when the code is already present, so an empty answer here means a
            // duplicate code.
            if (Existe(bem.Id).Equals(""))
            {
                throw new Exception("PatBemDAL - Já existe o bem do patrimônio. ");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        string sql = "";
                        sql += " insert into PatBens ( ";
                        sql += " Codigo, ";
                        sql += " Descricao, ";
                        sql += " Filial, ";
                        sql += " Localizacao, ";
                        sql += " Grupo, ";
                        sql += " Agregador, ";
                        sql += " Produto, ";
                        sql += " NumPatrimonio, ";
                        sql += " Caracteristica, ";
                        sql += " Observacao, ";
                        sql += " CCusto, ";
                        sql += " Seguradora, ";
                        sql += " VrSegurado, ";
                        sql += " VrPremio, ";
                        sql += " DataVencimentoSeguro, ";
                        sql += " Responsavel, ";
                        sql += " DataResponsavel, ";
                        sql += " Fornecedor, ";
                        sql += " DataBaixa, ";
                        sql += " MotivoBaixa, ";
                        sql += " VrCompra, ";
                        sql += " VrVenda, ";
                        sql += " Grafico ";
                        sql += " ) Values ( ";
                        sql += " @Codigo, ";
                        sql += " @Descricao, ";
                        sql += " @Filial, ";
                        sql += " @Localizacao, ";
                        sql += " @Grupo, ";
                        // These placeholder names must match the ones Parametrizar adds;
                        // @CodAgregador and @CodProduto differ from their column names.
                        sql += " @CodAgregador, ";
                        sql += " @CodProduto, ";
                        sql += " @NumPatrimonio, ";
                        sql += " @Caracteristica, ";
                        sql += " @Observacao, ";
                        sql += " @CCusto, ";
                        sql += " @Seguradora, ";
                        sql += " @VrSegurado, ";
                        sql += " @VrPremio, ";
                        sql += " @DataVencimentoSeguro, ";
                        sql += " @Responsavel, ";
                        sql += " @DataResponsavel, ";
                        sql += " @Fornecedor, ";
                        sql += " @DataBaixa, ";
                        sql += " @MotivoBaixa, ";
                        sql += " @VrCompra, ";
                        sql += " @VrVenda, ";
                        sql += " @Grafico ";
                        sql += " )";

                        command.CommandText = sql;
                        command.Parameters.Clear();
                        // Parametrizar adds one parameter per column of this statement; the Clear
                        // before it leaves the command holding only that set.
                        Parametrizar(command, bem);
                        command.ExecuteNonQuery();

                        // The log entry is written after the insert and in no shared transaction,
                        // so if logging throws, the row is already stored while the caller gets
                        // the inclusion failure message.
                        Cadastro.LoggDAL.Incluir("PatBem", bem.Id, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PatBemDAL - Falha na inclusão de bem do patrimônio. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Validates bem and rewrites every column of the row whose Codigo equals bem.Id, with no
        /// existence check first. The returned msgErro is always "" by this point, because a
        /// non-empty one threw above.
        /// </summary>
        public static string Alterar(Modelo.Patrimonio.PatBem bem)
        {
            string msgErro = Consistir(bem);
            if (msgErro != "")
            {
                throw new Exception("PatBemDAL - Erros detectados.\n" + msgErro);
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        string sql = "";
                        sql += " update PatBens set ";
                        // Codigo is both assigned and matched from the same @Codigo, so the row
                        // keeps its code and a bem cannot be renamed through this method.
                        sql += " Codigo = @Codigo, ";
                        sql += " Descricao = @Descricao, ";
                        sql += " Filial = @Filial, ";
                        sql += " Localizacao = @Localizacao, ";
                        sql += " Grupo = @Grupo, ";
                        sql += " Agregador = @CodAgregador, ";
                        sql += " Produto = @CodProduto, ";
                        sql += " NumPatrimonio = @NumPatrimonio, ";
                        sql += " Caracteristica = @Caracteristica, ";
                        sql += " Observacao = @Observacao, ";
                        sql += " CCusto = @CCusto, ";
                        sql += " Seguradora = @Seguradora, ";
                        sql += " VrSegurado = @VrSegurado, ";
                        sql += " VrPremio = @VrPremio, ";
                        sql += " DataVencimentoSeguro = @DataVencimentoSeguro, ";
                        sql += " Responsavel = @Responsavel, ";
                        sql += " DataResponsavel = @DataResponsavel, ";
                        sql += " Fornecedor = @Fornecedor, ";
                        sql += " DataBaixa = @DataBaixa, ";
                        sql += " MotivoBaixa = @MotivoBaixa, ";
                        sql += " VrCompra = @VrCompra, ";
                        sql += " VrVenda = @VrVenda, ";
                        sql += " Grafico = @Grafico ";
                        sql += " where Codigo = @Codigo ";

                        command.CommandText = sql;
                        command.Connection = connection;
                        Parametrizar(command, bem);
                        command.ExecuteNonQuery();
                        // The update is logged under the same "PatBem" table name as inserts and
                        // deletes, with operation code "ALTE".
                        Cadastro.LoggDAL.Incluir("PatBem", bem.Id, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("PatBemDAL - Falha na alteração de bem do patrimônio. \n" + ex.Message);
                    }
                    return msgErro;
                }
            }
        }

        /// <summary>
        /// Deletes the row whose code is bem.Id after confirming it exists; only Id is read from
        /// bem. Returns "" on success.
        /// </summary>
        public static string Excluir(Modelo.Patrimonio.PatBem bem)
        {
            string msgErro = "";

            // A non-empty answer from Existe means no row has this code.
            if (Existe(bem.Id) != "")
            {
                throw new Exception("PatBemDAL - Não existe o bem do patrimônio.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        command.CommandText = " delete from PatBens where Codigo = @Codigo ";
                        command.Parameters.Add(new SqlParameter("@Codigo", bem.Id));
                        command.ExecuteNonQuery();
                        // The deletion is logged with operation code "EXCL" after the row is gone,
                        // outside any transaction with the delete.
                        Cadastro.LoggDAL.Incluir("PatBem", bem.Id, "EXCL", "");

                    }
                    catch (Exception ex)
                    {
                        // The message carries the trimmed code of the bem whose deletion failed.
                        throw new Exception("PatBemDAL - Falha na exclusão de bem do patrimônio com código " + bem.Id.Trim() + "\n" + ex.Message);
                    }
                    return msgErro;
                }
            }
        }

        /// <summary>
        /// Runs every field check in a fixed order and concatenates their messages, each ending in
        /// Environment.NewLine, so the caller gets all problems at once; "" means the bem passed.
        /// Money and date fields are turned into text with ToString under the current culture
        /// before checking. Several checks query other tables through their own DAL classes, each
        /// with its own connection.
        /// </summary>
        public static string Consistir(Modelo.Patrimonio.PatBem local)
        {
            string msgErro = "";

            msgErro += ConsistirCodigo(local.Id);
            msgErro += ConsistirFilial(local.CodFilial);
            msgErro += ConsistirLocalizacao(local.CodLocalizacao);
            msgErro += ConsistirGrupo(local.CodGrupo);
            msgErro += ConsistirAgregador(local.CodAgregador);
            msgErro += ConsistirCodProduto(local.CodProduto);
            msgErro += ConsistirNumPatrimonio(local.NumPatrimonio);
            msgErro += ConsistirDescricao(local.Descricao);
            msgErro += ConsistirCaracteristica(local.Caracteristica);
            msgErro += ConsistirObservacao(local.Observacao);
            msgErro += ConsistirCCusto(local.CodCCusto);
            msgErro += ConsistirSeguradora(local.CodSeguradora);
            msgErro += ConsistirVrSegurado(local.VrSegurado.ToString());
            msgErro += ConsistirVrPremio(local.VrPremio.ToString());
            msgErro += ConsistirDataVencSeguro(local.DataVencimentoSeguro.ToString());
            msgErro += ConsistirResponsavel(local.CodResponsavel);
            msgErro += ConsistirDataResponsavel(local.DataResponsavel.ToString());
            msgErro += ConsistirFornecedor(local.CodFornecedor);
            msgErro += ConsistirDataBaixa(local.DataBaixa.ToString());
            msgErro += ConsistirMotivoBaixa(local.CodMotivoBaixa);
            msgErro += ConsistirVrCompra(local.VrCompra.ToString());
            msgErro += ConsistirVrVenda(local.VrVenda.ToString());
            msgErro += ConsistirImagem(local.Imagem);

            return msgErro;
        }

        /// <summary>
        /// Accepts 1 to 25 characters that are digits or uppercase ASCII letters after trimming:
        /// "PC0012" passes, while "pc0012", "" and "PC-12" fail. A null codigo throws on Trim, and
        /// the error message shows the code untrimmed.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string msgErro = "";

            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,25}$)"))
            {
                msgErro = "Código inválido. " + codigo + Environment.NewLine;
            }

            return msgErro;
        }

        public static string ConsistirFilial(string codFilial)
        {
            string msgErro = "";

            // FilialDAL.Existe returns a bool, unlike this class's Existe, which returns a message
            // where "" means found.
            if (!Cadastro.FilialDAL.Existe(codFilial))
                msgErro = "Filial invalida. " + codFilial + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirLocalizacao(string codLocal)
        {
            string msgErro = "";

            // PatLocalizacaoDAL.Consistir follows the message convention: "" means the location is
            // valid.
            if (PatLocalizacaoDAL.Consistir(codLocal) != "")
                msgErro = "Localização invalida. " + codLocal + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirGrupo(string codGrupo)
        {
            string msgErro = "";

            // As with the location, an empty answer from PatGrupoDAL.Consistir means the group is
            // valid.
            if (PatGrupoDAL.Consistir(codGrupo) != "")
                msgErro = "Grupo invalido. " + codGrupo + Environment.NewLine;

            return msgErro;
        }

        /// <summary>
        /// The agregador is optional: "" skips the check, and any other code must name an existing
        /// bem in the same PatBens table. Parametrizar stores a blank agregador as NULL.
        /// </summary>
        public static string ConsistirAgregador(string codAgregador)
        {
            string msgErro = "";

            if (codAgregador != "")
            {
                if (Existe(codAgregador) != "")
                    msgErro = "Bem agregador invalido. " + codAgregador + Environment.NewLine;
            }

            return msgErro;
        }

        public static string ConsistirCodProduto(string codProduto)
        {
            string msgErro = "";

            // ProdutoDAL.Existe answers with a bool, so the product code is required and must
            // exist.
            if (!Cadastro.ProdutoDAL.Existe(codProduto))
                msgErro = "Código de produto inválido. " + codProduto + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirNumPatrimonio(string numPatrimonio)
        {
            string msgErro = "";

            // Number and description are checked with ConsistirAlfa; only the length limit
            // differs, 25 here and 100 for the description.
            if (Modelo._Util.Util.ConsistirAlfa(numPatrimonio, 25) != "")
                msgErro = "Número de patrimônio invalido. " + numPatrimonio + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirDescricao(string descricao)
        {
            string msgErro = "";

            if (Modelo._Util.Util.ConsistirAlfa(descricao, 100) != "")
                msgErro = "Descrição inválida. " + descricao + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirCaracteristica(string caracteristica)
        {
            string msgErro = "";

            // Characteristic and observation use ConsistirAlfaBranco instead, with limits 250 and
            // 500.
            if (Modelo._Util.Util.ConsistirAlfaBranco(caracteristica, 250) != "")
                msgErro = "Característica inválida. " + caracteristica + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirObservacao(string observacao)
        {
            string msgErro = "";

            if (Modelo._Util.Util.ConsistirAlfaBranco(observacao, 500) != "")
                msgErro = "Observação inválida. " + observacao + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirCCusto(string ccusto)
        {
            string msgErro = "";

            // CCustoDAL.Existe answers with a bool; the cost center is required, unlike the
            // insurer below.
            if (!Cadastro.CCustoDAL.Existe(ccusto))
                msgErro = "C de Custo inválido. " + ccusto + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirSeguradora(string seguradora)
        {
            string msgErro = "";

            // An empty insurer is allowed. It is stored as NULL and Ler reads it back as empty.
            if (seguradora != "")
            {
                if (PatSeguradoraDAL.Consistir(seguradora) != "")
                    msgErro = "Seguradora inválida. " + seguradora + Environment.NewLine;
            }

            return msgErro;
        }

        public static string ConsistirVrSegurado(string vrSegurado)
        {
            string msgErro = "";

            // All four money fields, insured value, premium, purchase and sale, use ConsistirNum
            // with the same arguments 2, 0 and 999999999, so a change to one range belongs in each
            // of them.
            if (Modelo._Util.Util.ConsistirNum(vrSegurado, 2, 0, 999999999) != "")
                msgErro = "Valor segurado inválido. " + vrSegurado + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirVrPremio(string vrPremio)
        {
            string msgErro = "";

            if (Modelo._Util.Util.ConsistirNum(vrPremio, 2, 0, 999999999) != "")
                msgErro = "Valor do prêmio inválido. " + vrPremio + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirDataVencSeguro(string dataVenc)
        {
            string msgErro = "";

            // All three date fields use ConsistirData with the same arguments 365000 and 365000.
            if (Modelo._Util.Util.ConsistirData(dataVenc, 365000, 365000) != "")
                msgErro = "Data vencimento seguro inválida. " + dataVenc + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirResponsavel(string responsavel)
        {
            string msgErro = "";

            // The responsible party is always checked, so it cannot be left blank the way the
            // insurer or write-off reason can.
            if (PatResponsavelDAL.Consistir(responsavel) != "")
                msgErro = "Responsável inválido. " + responsavel + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirDataResponsavel(string dataResp)
        {
            string msgErro = "";

            if (Modelo._Util.Util.ConsistirData(dataResp, 365000, 365000) != "")
                msgErro = "Data do responável inválida. " + dataResp + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirFornecedor(string fornecedor)
        {
            string msgErro = "";

            // The supplier is looked up through CliforDAL.Existe, which answers with a bool; the
            // supplier is required.
            if (!Cadastro.CliforDAL.Existe(fornecedor))
                msgErro = "Fornecedor inválido. " + fornecedor + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirDataBaixa(string dataBaixa)
        {
            string msgErro = "";

            // The write-off date is checked even for a bem with no write-off reason, since the
            // model always holds a DateTime here.
            if (Modelo._Util.Util.ConsistirData(dataBaixa, 365000, 365000) != "")
                msgErro = "Data da baixa inválida. " + dataBaixa + Environment.NewLine;

            return msgErro;
        }

        /// <summary>
        /// Like the agregador and the insurer, the write-off reason is optional; Parametrizar
        /// stores a blank value as NULL and Ler reads NULL back as "".
        /// </summary>
        public static string ConsistirMotivoBaixa(string motivoBaixa)
        {
            string msgErro = "";

            if (motivoBaixa != "")
            {
                if (PatMotivoBaixaDAL.Consistir(motivoBaixa) != "")
                    msgErro = "Motivo baixa inválido. " + motivoBaixa + Environment.NewLine;
            }

            return msgErro;
        }

        public static string ConsistirVrCompra(string vrCompra)
        {
            string msgErro = "";

            if (Modelo._Util.Util.ConsistirNum(vrCompra, 2, 0, 999999999) != "")
                msgErro = "Valor da compra inválido. " + vrCompra + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirVrVenda(string vrVenda)
        {
            string msgErro = "";

            if (Modelo._Util.Util.ConsistirNum(vrVenda, 2, 0, 999999999) != "")
                msgErro = "Valor da venda inválido. " + vrVenda + Environment.NewLine;

            return msgErro;
        }

        public static string ConsistirImagem(string codImagem)
        {
            string msgErro = "";

            // The image id is checked as text with limit 100, using the same helper as
            // characteristic and observation.
            if (Modelo._Util.Util.ConsistirAlfaBranco(codImagem, 100) != "")
                msgErro = "Id da imagem invalido. " + codImagem + Environment.NewLine;

            return msgErro;
        }

        /// <summary>
        /// Adds the parameters shared by the insert in Incluir and the update in Alterar, so a
        /// column added to either statement needs its parameter here too. SqlParameter binds by
        /// name, so the order of the Add calls does not matter.
        /// </summary>
        public static void Parametrizar(SqlCommand command, Modelo.Patrimonio.PatBem bem)
        {
            command.Parameters.Add(new SqlParameter("@Codigo", bem.Id));
            command.Parameters.Add(new SqlParameter("@Filial", bem.CodFilial));
            command.Parameters.Add(new SqlParameter("@Localizacao", bem.CodLocalizacao));
            command.Parameters.Add(new SqlParameter("@Grupo", bem.CodGrupo));
            // A blank optional code is sent as DBNull so the column holds NULL rather than an
            // empty string; a value of only spaces counts as blank here because of Trim, and a
            // null code throws on Trim.
            if (bem.CodAgregador.Trim() == "")
            {
                command.Parameters.Add(new SqlParameter("@CodAgregador", DBNull.Value));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@CodAgregador", bem.CodAgregador));
            }
            command.Parameters.Add(new SqlParameter("@CodProduto", bem.CodProduto));
            command.Parameters.Add(new SqlParameter("@NumPatrimonio", bem.NumPatrimonio));
            command.Parameters.Add(new SqlParameter("@Descricao", bem.Descricao));
            command.Parameters.Add(new SqlParameter("@Caracteristica", bem.Caracteristica));
            command.Parameters.Add(new SqlParameter("@Observacao", bem.Observacao));
            command.Parameters.Add(new SqlParameter("@CCusto", bem.CodCCusto));
            if (bem.CodSeguradora.Trim() == "")
            {
                command.Parameters.Add(new SqlParameter("@Seguradora", DBNull.Value));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@Seguradora", bem.CodSeguradora));
            }
            command.Parameters.Add(new SqlParameter("@VrSegurado", bem.VrSegurado));
            command.Parameters.Add(new SqlParameter("@VrPremio", bem.VrPremio));
            command.Parameters.Add(new SqlParameter("@DataVencimentoSeguro", bem.DataVencimentoSeguro));
            command.Parameters.Add(new SqlParameter("@Responsavel", bem.CodResponsavel));
            command.Parameters.Add(new SqlParameter("@Dataresponsavel", bem.DataResponsavel));
            command.Parameters.Add(new SqlParameter("@Fornecedor", bem.CodFornecedor));
            // The write-off date is always sent as a DateTime and never as NULL, so a bem read
            // through Ler and saved again stores 1900-01-01 when the column was NULL.
            command.Parameters.Add(new SqlParameter("@DataBaixa", bem.DataBaixa));
            if (bem.CodMotivoBaixa.Trim() == "")
            {
                command.Parameters.Add(new SqlParameter("@MotivoBaixa", DBNull.Value));
            }
            else
            {
                command.Parameters.Add(new SqlParameter("@MotivoBaixa", bem.CodMotivoBaixa));
            }
            command.Parameters.Add(new SqlParameter("@VrCompra", bem.VrCompra));
            command.Parameters.Add(new SqlParameter("@VrVenda", bem.VrVenda));
            command.Parameters.Add(new SqlParameter("@Grafico", bem.Imagem));
        }

        /// <summary>
        /// Fills a four-slot array from three queries on one command and connection: slot 0 gets
        /// the highest PatBens code, slot 1 the code of the Logg row with the highest Numero for
        /// table "PatBem", and slot 2 the first code above codigo. Any slot not assigned stays
        /// null.
        /// </summary>
        public static string[] GetProximo(string codigo)
        {
            string[] retorno = new string[4];
            string sql = "";

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    // max without group by always returns one row, and coalesce turns an empty
                    // table's NULL into "", so slot 0 is never null.
                    sql = " select coalesce(max(PatBens.Codigo), '') as Codigo from PatBens ";
                    command.CommandText = sql;

                    using (var dr = command.ExecuteReader())
                    while (dr.Read())
                    {
                        retorno[0] = dr["Codigo"].ToString();

                    }

                    // Only rows logged under "PatBem" count, which are the ones Incluir, Alterar
                    // and Excluir write; with none, the subquery yields NULL, the in matches
                    // nothing and slot 1 stays null.
                    sql = " select Logg.Codigo ";
                    sql += " from Logg ";
                    sql += " where Logg.Numero in  ";
                    sql += " (select max(Logg.Numero) from Logg where Logg.Tabela = 'PatBem') ";
                    command.CommandText = sql;

                    using (var dr = command.ExecuteReader())
                    while (dr.Read())
                    {
                        retorno[1] = dr["Codigo"].ToString();
                    }


                    // The order by makes top 1 the smallest greater code.
                    sql = " select top 1 PatBens.Codigo from PatBens where PatBens.Codigo > @Codigo order by PatBens.Codigo ";
                    command.CommandText = sql;
                    // The parameter is added only now because the first two statements take none.
                    // Codes compare as strings, so with codes "10" and "9", the code after "10" is
                    // "9".
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));

                    using (var dr = command.ExecuteReader())
                    while (dr.Read())
                    {
                        // When no code is greater, as when codigo is already the highest, the loop
                        // never runs and slot 2 stays null.
                        retorno[2] = dr["Codigo"].ToString();
                    }


                }
                catch (Exception ex)
                {
                    // Any failure in the three queries is reported with this single message, which
                    // does not say which query failed.
                    throw new Exception("PatBemDAL - Falha na leitura de bem seguinte. \n" + ex.Message);
                }
                return retorno;
            }
        }
    }
}
