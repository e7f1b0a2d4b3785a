/*
 * Keeps commission rules in the RegrasComissoes table and uses them to work out commission lines.
 * Ler, Incluir, Alterar and Excluir read or change one rule by Codigo. Incluir and Alterar first
 * run Consistir and then check for the row with Existe. All three writers log the action through
 * LoggDAL after their statement runs. Calcular deletes the non-manual Comissoes rows for the start
 * date, collects MV sequence numbers or Conta numbers for the period, and passes each one through
 * an Integrar overload. That overload picks the first matching rule by Ordem and adds rows to a
 * shared DataTable, which is then sorted and copied, rounded to two places, into
 * apuracao.Comissoes.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Comissoes;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Modelo._Util;
using Persistencia.Cadastro;
using Persistencia.Financeiro;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Text.RegularExpressions;

namespace Persistencia.Configuracao
{
    /// <summary>
    /// Holds only static methods and no fields, so calls share no state inside this class. Each
    /// method that opens a connection builds it from RegraNegocio.Conexao and disposes it through
    /// using before returning. Errors are rethrown as a plain Exception whose message starts with
    /// the class name and ends with the inner message; the inner exception object itself is not
    /// attached, so callers see text rather than the original exception type.
    /// </summary>
    public class RegraComissaoDAL
    {
        /// <summary>
        /// Fills the given regra in place from the row whose Codigo equals regra.Codigo. It returns
        /// an empty string when the row is found, or a message naming the code when nothing
        /// matches, leaving the object untouched in that case. Numeric and date columns go through
        /// ToString and Parse. A NULL column prints as an empty string and makes Parse throw, which
        /// the catch turns into a read failure.
        /// </summary>
        public static string Ler(Modelo.Configuracao.RegraComissao regra)
        {
            string ret = ""; string comando = "";
            // The connection is opened before the try, so a failure to open escapes without the
            // class prefix in its message.
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand commandBuscar = conexao.CreateCommand();
                commandBuscar.Connection = conexao;
                try
                {
                    // top 1 together with the where on Codigo yields at most one row, so the
                    // reader loop below runs at most once.
                    comando += " select top 1 ";
                    comando += " Codigo, ";
                    comando += " Ordem,  ";
                    comando += " Nome, ";
                    comando += " Percentual, ";
                    comando += " FlagXPercentual, ";
                    comando += " CodValorBase, ";
                    comando += " VigenciaInicial, ";
                    comando += " VigenciaFinal, ";
                    comando += " FatoLista, ";
                    comando += " AgenteLista, ";
                    comando += " GrPrecoAgenteLista, ";
                    comando += " FilialLista, ";
                    comando += " OperacaoLista, ";
                    comando += " CategoriaLista, ";
                    comando += " ProdutoLista, ";
                    comando += " ProdutoTipoLista, ";
                    comando += " FornecedorProdutoLista, ";
                    comando += " NaturezaLista, ";
                    comando += " VendedorLista, ";
                    comando += " VendedorTipoLista, ";
                    comando += " TerritorioLista, ";
                    comando += " GrupoPrecoLista, ";
                    comando += " MarcaLista, ";
                    comando += " RazaoPrecoTabelaInf, ";
                    comando += " RazaoPrecoTabelaSup,";
                    comando += " QualidadeInf, ";
                    comando += " QualidadeSup, ";
                    comando += " PrazoMedioInf, ";
                    comando += " PrazoMedioSup ";
                    comando += " from RegrasComissoes ";
                    comando += " where Codigo = @Codigo ";
                    commandBuscar.CommandText = comando;

                    commandBuscar.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));

                    // achou records whether the reader produced any row; it is the only signal
                    // used to decide on the not-found message.
                    bool achou = false;
                    using (SqlDataReader reader = commandBuscar.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            achou = true;
                            // Codigo is overwritten with the trimmed stored value, so any trailing
                            // padding from the column disappears from the caller's object.
                            regra.Codigo = reader["Codigo"].ToString().Trim();
                            regra.Ordem = int.Parse(reader["Ordem"].ToString());
                            regra.Nome = reader["Nome"].ToString().Trim();
                            regra.Percentual = decimal.Parse(reader["Percentual"].ToString());
                            regra.FlagXPercentual = reader["FlagXPercentual"].ToString().Trim();
                            regra.CodValorBase = reader["CodValorBase"].ToString().Trim();
                            regra.VigenciaInicial = DateTime.Parse(reader["VigenciaInicial"].ToString());
                            regra.VigenciaFinal = DateTime.Parse(reader["VigenciaFinal"].ToString());
                            regra.FatoLista = reader["FatoLista"].ToString().Trim();
                            regra.AgenteLista = reader["AgenteLista"].ToString().Trim();
                            // The column names GrPrecoAgenteLista and FornecedorProdutoLista pair
                            // with the model properties GrupoPrecoAgenteLista and FornecedorLista;
                            // Incluir, Alterar and Parametrizar use the same pairing, so renaming
                            // one side means changing all of them.
                            regra.GrupoPrecoAgenteLista = reader["GrPrecoAgenteLista"].ToString().Trim();
                            regra.FilialLista = reader["FilialLista"].ToString().Trim();
                            regra.OperacaoLista = reader["OperacaoLista"].ToString().Trim();
                            regra.CategoriaLista = reader["CategoriaLista"].ToString().Trim();
                            regra.ProdutoLista = reader["ProdutoLista"].ToString().Trim();
                            regra.ProdutoTipoLista = reader["ProdutoTipoLista"].ToString().Trim();
                            regra.FornecedorLista = reader["FornecedorProdutoLista"].ToString().Trim();
                            regra.NaturezaLista = reader["NaturezaLista"].ToString().Trim();
                            regra.VendedorLista = reader["VendedorLista"].ToString().Trim();
                            regra.VendedorTipoLista = reader["VendedorTipoLista"].ToString().Trim();
                            regra.TerritorioLista = reader["TerritorioLista"].ToString().Trim();
                            regra.GrupoPrecoLista = reader["GrupoPrecoLista"].ToString().Trim();
                            regra.MarcaLista = reader["MarcaLista"].ToString().Trim();
                            regra.RazaoPrecoTabelaInf = decimal.Parse(reader["RazaoPrecoTabelaInf"].ToString());
                            regra.RazaoPrecoTabelaSup = decimal.Parse(reader["RazaoPrecoTabelaSup"].ToString());
                            regra.QualidadeInf = decimal.Parse(reader["QualidadeInf"].ToString());
                            regra.QualidadeSup = decimal.Parse(reader["QualidadeSup"].ToString());
                            regra.PrazoMedioInf = int.Parse(reader["PrazoMedioInf"].ToString());
                            regra.PrazoMedioSup = int.Parse(reader["PrazoMedioSup"].ToString());
                        }
                    }
                    // Only a missing row sets ret; parse and connection errors throw instead of
                    // returning text.
                    if (!achou)
                    {
                        ret = "Não existe A regra de comissão " + regra.Codigo;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("RegraComissaoDAL - Falha na leitura de regra de comissão. " + e.Message);
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns true when at least one RegrasComissoes row has this Codigo and false when the
        /// count is zero. ret starts as true and changes only after a successful count, so an error
        /// never produces false; it throws instead. Incluir, Alterar and Excluir call this before
        /// opening their own connection, so the check and the write run on separate connections.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool ret = true;
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand commandBuscar = conexao.CreateCommand();
                commandBuscar.Connection = conexao;
                try
                {
                    commandBuscar.CommandText = "select count(*) from RegrasComissoes where Codigo = @Codigo ";
                    commandBuscar.Parameters.Clear();
                    commandBuscar.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back from SQL Server as int, so the direct cast to Int32
                    // matches the boxed value ExecuteScalar returns.
                    Int32 qtde = (Int32)commandBuscar.ExecuteScalar();
                    if (qtde == 0)
                    {
                        ret = false;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("RegraComissaoDAL - Falha em ver se existe de regra de comissão. \n" + e.Message);
                }
                return ret;
            }
        }

        /// <summary>
        /// This overload reads the Comissoes table, not RegrasComissoes. It is true when any
        /// commission row is dated on datainf's calendar day. Only the date part is bound, so an
        /// input of 14:30 on some day matches rows stored at that day's midnight. The equality is
        /// the same one Limpeza uses when deleting.
        /// </summary>
        public static bool Existe(DateTime datainf)
        {
            bool ret = true;
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand commandBuscar = conexao.CreateCommand();
                commandBuscar.Connection = conexao;
                try
                {
                    commandBuscar.CommandText = "select count(*) from Comissoes ";
                    commandBuscar.CommandText += " where Data = @Data ";
                    commandBuscar.Parameters.Clear();
                    commandBuscar.Parameters.Add(new SqlParameter("@Data", datainf.Date));
                    Int32 qtde = (Int32)commandBuscar.ExecuteScalar();
                    if (qtde == 0)
                    {
                        ret = false;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("RegraComissaoDAL - Falha em ver se existe de período de comissão. \n" + e.Message);
                }
                return ret;
            }
        }

        /// <summary>
        /// Validates, refuses a duplicate Codigo, inserts and logs, in that order. When any field
        /// fails, a single exception carries every message from Consistir and nothing is written.
        /// The returned string is the Consistir result, which is empty by the time the method
        /// reaches the return.
        /// </summary>
        public static string Incluir(Modelo.Configuracao.RegraComissao regra)
        {
            string ret = Consistir(regra);
            if (!ret.Equals(""))
            {
                throw new Exception("RegraComissaoDAL - Erros detectados \n" + ret);
            }
            if (Existe(regra.Codigo))
            {
                throw new Exception("RegraComissaoDAL - Já existe a regra.");
            }
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand commandInserir = conexao.CreateCommand())
            {
                conexao.Open();
                try
                {
                    string comando = "";
                    comando += " insert into RegrasComissoes ( ";
                    comando += " Codigo, ";
                    comando += " Ordem,  ";
                    comando += " Nome, ";
                    comando += " Percentual,  ";
                    comando += " FlagXPercentual,  ";
                    comando += " CodValorBase,  ";
                    comando += " VigenciaInicial,  ";
                    comando += " VigenciaFinal,  ";
                    comando += " FatoLista, ";
                    comando += " AgenteLista, ";
                    comando += " GrPrecoAgenteLista, ";
                    comando += " FilialLista, ";
                    comando += " OperacaoLista, ";
                    comando += " CategoriaLista, ";
                    comando += " ProdutoLista, ";
                    comando += " ProdutoTipoLista, ";
                    comando += " FornecedorProdutoLista, ";
                    comando += " NaturezaLista, ";
                    comando += " VendedorLista, ";
                    comando += " VendedorTipoLista, ";
                    comando += " TerritorioLista, ";
                    comando += " GrupoPrecoLista, ";
                    comando += " MarcaLista, ";
                    comando += " RazaoPrecoTabelaInf, ";
                    comando += " RazaoPrecoTabelaSup, ";
                    comando += " QualidadeInf, ";
                    comando += " QualidadeSup, ";
                    comando += " PrazoMedioInf, ";
                    comando += " PrazoMedioSup ";
                    comando += " ) values ( ";
                    comando += " @Codigo, ";
                    comando += " @Ordem,  ";
                    comando += " @Nome, ";
                    comando += " @Percentual,  ";
                    comando += " @FlagXPercentual,  ";
                    comando += " @CodValorBase,  ";
                    comando += " @VigenciaInicial,  ";
                    comando += " @VigenciaFinal,  ";
                    comando += " @FatoLista, ";
                    comando += " @AgenteLista, ";
                    comando += " @GrPrecoAgenteLista, ";
                    comando += " @FilialLista, ";
                    comando += " @OperacaoLista, ";
                    comando += " @CategoriaLista, ";
                    comando += " @ProdutoLista, ";
                    comando += " @ProdutoTipoLista, ";
                    comando += " @FornecedorProdutoLista, ";
                    comando += " @NaturezaLista, ";
                    comando += " @VendedorLista, ";
                    comando += " @VendedorTipoLista, ";
                    comando += " @TerritorioLista, ";
                    comando += " @GrupoPrecoLista, ";
                    comando += " @MarcaLista, ";
                    comando += " @RazaoPrecoTabelaInf, ";
                    comando += " @RazaoPrecoTabelaSup, ";
                    comando += " @QualidadeInf, ";
                    comando += " @QualidadeSup, ";
                    comando += " @PrazoMedioInf, ";
                    comando += " @PrazoMedioSup ";
                    comando += " ) ";
                    commandInserir.CommandText = comando;
                    // Parametrizar clears the parameter list and also replaces blank list fields
                    // on regra with '*', so after the insert the caller's object holds the stored
                    // values.
                    Parametrizar(commandInserir, regra);
                    commandInserir.ExecuteNonQuery();

                    // Logging runs only after ExecuteNonQuery returns without error. It passes the
                    // tag INCL; Alterar and Excluir pass ALTE and EXCL in the same position.
                    LoggDAL.Incluir("RegraComissao", regra.Codigo, "INCL", "");
                }
                catch (Exception e)
                {
                    throw new Exception("RegraComissaoDAL - Falha na inclusão de regra de comissão. " + e.Message);
                }
                return ret;
            }
        }

        /// <summary>
        /// Follows the same sequence as Incluir but requires the rule to exist already. Codigo is
        /// used only as the where key, so the update rewrites every other column and cannot rename
        /// a rule. A Codigo that is not stored throws before the update's connection is opened.
        /// </summary>
        public static string Alterar(Modelo.Configuracao.RegraComissao regra)
        {
            string ret = Consistir(regra);
            if (!ret.Equals(""))
            {
                throw new Exception("RegraComissaoDAL - Erros detectados \n" + ret);
            }
            if (!Existe(regra.Codigo))
            {
                throw new Exception("RegraComissaoDAL - Não existe a regra.");
            }
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand commandAlterar = conexao.CreateCommand())
            {
                conexao.Open();
                try
                {
                    string comando = "";
                    comando += " update RegrasComissoes set ";
                    comando += " Ordem = @Ordem, ";
                    comando += " Nome = @Nome, ";
                    comando += " Percentual = @Percentual,  ";
                    comando += " FlagXPercentual = @FlagXPercentual,  ";
                    comando += " CodValorBase = @CodValorBase,  ";
                    comando += " VigenciaInicial = @VigenciaInicial,  ";
                    comando += " VigenciaFinal = @VigenciaFinal,  ";
                    comando += " FatoLista = @FatoLista, ";
                    comando += " AgenteLista = @AgenteLista, ";
                    comando += " GrPrecoAgenteLista = @GrPrecoAgenteLista, ";
                    comando += " FilialLista = @FilialLista, ";
                    comando += " OperacaoLista = @OperacaoLista, ";
                    comando += " CategoriaLista = @CategoriaLista, ";
                    comando += " ProdutoLista = @ProdutoLista, ";
                    comando += " ProdutoTipoLista = @ProdutoTipoLista, ";
                    comando += " FornecedorProdutoLista = @FornecedorProdutoLista, ";
                    comando += " NaturezaLista = @NaturezaLista, ";
                    comando += " VendedorLista = @VendedorLista, ";
                    comando += " VendedorTipoLista = @VendedorTipoLista, ";
                    comando += " TerritorioLista = @TerritorioLista, ";
                    comando += " GrupoPrecoLista = @GrupoPrecoLista, ";
                    comando += " MarcaLista = @MarcaLista, ";
                    comando += " RazaoPrecoTabelaInf = @RazaoPrecoTabelaInf, ";
                    comando += " RazaoPrecoTabelaSup = @RazaoPrecoTabelaSup, ";
                    comando += " QualidadeInf = @QualidadeInf, ";
                    comando += " QualidadeSup = @QualidadeSup, ";
                    comando += " PrazoMedioInf = @PrazoMedioInf, ";
                    comando += " PrazoMedioSup = @PrazoMedioSup ";
                    comando += " where Codigo = @Codigo ";
                    commandAlterar.CommandText = comando;

                    // The command was created from this connection, so this assignment keeps it on
                    // the same connection.
                    commandAlterar.Connection = conexao;

                    Parametrizar(commandAlterar, regra);
                    commandAlterar.ExecuteNonQuery();

                    LoggDAL.Incluir("RegraComissao", regra.Codigo, "ALTE", "");
                }
                catch (Exception e)
                {
                    throw new Exception("RegraComissaoDAL - Falha na alteração de regra de comissão. " + e.Message);
                }
                return ret;
            }
        }

        /// <summary>
        /// Deletes by Codigo after checking that the rule exists. Only regra.Codigo is read and no
        /// Consistir call is made, so the other fields of the object may hold anything. This method
        /// sends no statement to the Comissoes table, so rows there that carry this code in Regra
        /// stay as they are.
        /// </summary>
        public static string Excluir(Modelo.Configuracao.RegraComissao regra)
        {
            string ret = "";
            if (!Existe(regra.Codigo))
            {
                throw new Exception("RegraComissaoDAL - Não existe a regra.");
            }
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand commandExcluir = conexao.CreateCommand())
            {
                conexao.Open();
                try
                {
                    commandExcluir.CommandText = " delete from RegrasComissoes where Codigo = @Codigo ";
                    commandExcluir.Parameters.Clear();
                    commandExcluir.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                    commandExcluir.ExecuteNonQuery();

                    LoggDAL.Incluir("RegraComissao", regra.Codigo, "EXCL", "");
                }
                catch (Exception e)
                {
                    throw new Exception("RegraComissaoDAL - Falha na exclusão de regra de comissão. " + e.Message);
                }
                return ret;
            }
        }

        /// <summary>
        /// Runs each field check and concatenates their messages. Each message ends with
        /// Environment.NewLine, so the result is empty for a valid rule and otherwise holds one
        /// line per failed field. For example, a lowercase Codigo together with FlagXPercentual 'X'
        /// gives two lines. The list fields, VigenciaInicial and VigenciaFinal are not checked
        /// here. Numeric fields are turned into text with ToString before being checked.
        /// </summary>
        public static string Consistir(Modelo.Configuracao.RegraComissao regra)
        {
            string ret = "";
            try
            {
                ret += ConsistirCodigo(regra.Codigo);
                ret += ConsistirNome(regra.Nome);
                ret += ConsistirOrdem(regra.Ordem.ToString());
                ret += ConsistirPercentual(regra.Percentual.ToString());
                ret += ConsistirFlagXPercentual(regra.FlagXPercentual);
                ret += ConsistirCodValorBase(regra.CodValorBase);
                ret += ConsistirRazaoPrecoTabelaInf(regra.RazaoPrecoTabelaInf.ToString());
                ret += ConsistirRazaoPrecoTabelaSup(regra.RazaoPrecoTabelaSup.ToString());
                ret += ConsistirPrazoMedioInf(regra.PrazoMedioInf.ToString());
                ret += ConsistirPrazoMedioSup(regra.PrazoMedioSup.ToString());
                ret += ConsistirQualidadeInf(regra.QualidadeInf.ToString());
                ret += ConsistirQualidadeSup(regra.QualidadeSup.ToString());
            }
            catch (Exception e)
            {
                throw new Exception("RegraComissaoDAL - Falha na consistência de regra de comissão. " + e.Message);
            }
            return ret;
        }

        /// <summary>
        /// Accepts one to sixteen characters from 0-9 and uppercase A-Z, after trimming. 'AB12'
        /// passes, 'ab12' fails on case, and a seventeen-character code fails on length. Inner
        /// spaces fail, while leading and trailing ones are removed before matching. The message
        /// repeats the untrimmed input. A null code throws on Trim, and Consistir reports that as a
        /// consistency failure.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string ret = "";
            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,16}$)"))
            {
                ret = "Código inválido. " + codigo + Environment.NewLine;
            }
            return ret;
        }

        /// <summary>
        /// Delegates to Util.ConsistirAlfa with the argument 45. Any non-empty reply marks the name
        /// invalid, and the message shows the trimmed name.
        /// </summary>
        public static string ConsistirNome(string nome)
        {
            string ret = "";

            if (!Util.ConsistirAlfa(nome, 45).Equals("")) ret = "Nome inválido. " + nome.Trim() + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Ordem arrives as the int's text and is passed to Util.ConsistirNum with the arguments 0,
        /// 0 and 999999. Ordem matters later because rule matching takes the lowest Ordem first.
        /// </summary>
        public static string ConsistirOrdem(string ordem)
        {
            string ret = "";

            if (!Util.ConsistirNum(ordem, 0, 0, 999999).Equals("")) ret = "Ordem inválida. " + ordem + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Passed to Util.ConsistirNum with the arguments 8, -100 and 100; any non-empty reply
        /// becomes the message. The stored Percentual is later multiplied by the base and by
        /// XPercentual, then divided by 100.
        /// </summary>
        public static string ConsistirPercentual(string percentual)
        {
            string ret = "";

            if (!Util.ConsistirNum(percentual, 8, -100, 100).Equals("")) ret = "Percentual de comissão inválido.  " + percentual + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Only the exact strings 'S' and 'N' pass. The comparison is ordinal and untrimmed, so 's'
        /// or 'S ' fail. A null flag throws from Equals, and Consistir wraps that. The flag later
        /// decides whether the XComissao multiplier query runs.
        /// </summary>
        public static string ConsistirFlagXPercentual(string flagXPercentual)
        {
            string ret = "";

            if (!flagXPercentual.Equals("S") && !flagXPercentual.Equals("N")) ret = "Flag de correção do percentual inválido. Deve ser S ou N. " + flagXPercentual + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Checks the code against RegraComissao.ValoresBases through Util.ConsistirFaixa. The
        /// calculation recognises LIQUIDO, BRUTO, TABELA, PV1 to PV4, CST, CMD, CVD and PENT, and
        /// also RECEBIDO on the Conta path. Any other accepted code leaves the base value
        /// unchanged.
        /// </summary>
        public static string ConsistirCodValorBase(string codigo)
        {
            string ret = "";
            if (Util.ConsistirFaixa(codigo, Modelo.Configuracao.RegraComissao.ValoresBases) != "")
            {
                ret = "Valor base inválido. " + codigo + Environment.NewLine;
            }
            return ret;
        }

        /// <summary>
        /// Passed to Util.ConsistirNum with 8, -999999 and 1000000. Matching later requires the
        /// computed ratio to lie between the stored Inf and Sup inclusive. A rule with Inf 0.9 and
        /// Sup 1 therefore matches a ratio of 0.95 but not 1.05.
        /// </summary>
        public static string ConsistirRazaoPrecoTabelaInf(string razao)
        {
            string ret = "";

            if (!Util.ConsistirNum(razao, 8, -999999, 1000000).Equals("")) ret = "Razão preço tabela inferior inválido.  " + razao + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Validated on its own, without comparing it to the inferior bound. The between used in
        /// matching treats an Inf above Sup as an empty range that no ratio satisfies.
        /// </summary>
        public static string ConsistirRazaoPrecoTabelaSup(string razao)
        {
            string ret = "";
            if (!Util.ConsistirNum(razao, 8, -999999, 1000000).Equals("")) ret = "Razão preço tabela superior inválido.  " + razao + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Passed to Util.ConsistirNum with 0, 0 and 10000000. It is compared against the weighted
        /// average of days computed in the Integrar overloads. On the MV and Conta paths that
        /// average becomes 0 at or below PrazoAVista, so a rule meant for those sales must include
        /// 0 in its range.
        /// </summary>
        public static string ConsistirPrazoMedioInf(string prazomedio)
        {
            string ret = "";
            if (!Util.ConsistirNum(prazomedio, 0, 0, 10000000).Equals("")) ret = "Prazo médio inferior inválido.  " + prazomedio + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Same check as the inferior bound. Matching uses between, so both ends are inclusive: Inf
        /// 0 and Sup 30 accept 0 and 30.
        /// </summary>
        public static string ConsistirPrazoMedioSup(string prazomedio)
        {
            string ret = "";

            if (!Util.ConsistirNum(prazomedio, 0, 0, 10000000).Equals("")) ret = "Prazo médio superior inválido.  " + prazomedio + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Passed to Util.ConsistirNum with 8, -999999 and 1000000. The item's Qualidade must fall
        /// between QualidadeInf and QualidadeSup inclusive for the rule to match.
        /// </summary>
        public static string ConsistirQualidadeInf(string qualidade)
        {
            string ret = "";

            if (!Util.ConsistirNum(qualidade, 8, -999999, 1000000).Equals("")) ret = "Qualidade inferior inválida.  " + qualidade + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Same arguments as the inferior bound. On the Conta path Qualidade starts at 1 and is
        /// then replaced by each item's value before matching.
        /// </summary>
        public static string ConsistirQualidadeSup(string qualidade)
        {
            string ret = "";

            if (!Util.ConsistirNum(qualidade, 8, -999999, 1000000).Equals("")) ret = "Qualidade superior inválido.  " + qualidade + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Binds every placeholder used by the insert and update statements to regra's values,
        /// clearing previous parameters first so the method can be applied to a reused command.
        /// Before the list fields are bound, a blank or whitespace-only list is replaced by '*' and
        /// written back into regra; the matching query treats '*' as accepting every value. Binding
        /// is by name, so the add order need not follow the SQL text. A null list field throws from
        /// Trim before the statement runs.
        /// </summary>
        public static void Parametrizar(SqlCommand command, Modelo.Configuracao.RegraComissao regra)
        {
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
            command.Parameters.Add(new SqlParameter("@Ordem", regra.Ordem));
            command.Parameters.Add(new SqlParameter("@Nome", regra.Nome));
            command.Parameters.Add(new SqlParameter("@Percentual", regra.Percentual));
            command.Parameters.Add(new SqlParameter("@FlagXPercentual", regra.FlagXPercentual));
            command.Parameters.Add(new SqlParameter("@CodValorBase", regra.CodValorBase));
            command.Parameters.Add(new SqlParameter("@VigenciaInicial", regra.VigenciaInicial));
            command.Parameters.Add(new SqlParameter("@VigenciaFinal", regra.VigenciaFinal));
            if (regra.FatoLista.Trim().Equals(""))
            {
                regra.FatoLista = "*";
            }
            if (regra.AgenteLista.Trim().Equals(""))
            {
                regra.AgenteLista = "*";
            }
            if (regra.GrupoPrecoAgenteLista.Trim().Equals(""))
            {
                regra.GrupoPrecoAgenteLista = "*";
            }
            if (regra.FilialLista.Trim().Equals(""))
            {
                regra.FilialLista = "*";
            }
            if (regra.OperacaoLista.Trim().Equals(""))
            {
                regra.OperacaoLista = "*";
            }
            if (regra.CategoriaLista.Trim().Equals(""))
            {
                regra.CategoriaLista = "*";
            }
            if (regra.ProdutoLista.Trim().Equals(""))
            {
                regra.ProdutoLista = "*";
            }
            if (regra.FornecedorLista.Trim().Equals(""))
            {
                regra.FornecedorLista = "*";
            }
            if (regra.NaturezaLista.Trim().Equals(""))
            {
                regra.NaturezaLista = "*";
            }
            if (regra.VendedorLista.Trim().Equals(""))
            {
                regra.VendedorLista = "*";
            }
            if (regra.TerritorioLista.Trim().Equals(""))
            {
                regra.TerritorioLista = "*";
            }
            if (regra.GrupoPrecoLista.Trim().Equals(""))
            {
                regra.GrupoPrecoLista = "*";
            }
            if (regra.MarcaLista.Trim().Equals(""))
            {
                regra.MarcaLista = "*";
            }
            command.Parameters.Add(new SqlParameter("@FatoLista", regra.FatoLista));
            command.Parameters.Add(new SqlParameter("@AgenteLista", regra.AgenteLista));
            command.Parameters.Add(new SqlParameter("@GrPrecoAgenteLista", regra.GrupoPrecoAgenteLista));
            command.Parameters.Add(new SqlParameter("@FilialLista", regra.FilialLista));
            command.Parameters.Add(new SqlParameter("@OperacaoLista", regra.OperacaoLista));
            command.Parameters.Add(new SqlParameter("@CategoriaLista", regra.CategoriaLista));
            command.Parameters.Add(new SqlParameter("@ProdutoLista", regra.ProdutoLista));
            command.Parameters.Add(new SqlParameter("@ProdutoTipoLista", regra.ProdutoTipoLista));
            command.Parameters.Add(new SqlParameter("@FornecedorProdutoLista", regra.FornecedorLista));
            command.Parameters.Add(new SqlParameter("@MarcaLista", regra.MarcaLista));
            command.Parameters.Add(new SqlParameter("@NaturezaLista", regra.NaturezaLista));
            command.Parameters.Add(new SqlParameter("@VendedorLista", regra.VendedorLista));
            command.Parameters.Add(new SqlParameter("@VendedorTipoLista", regra.VendedorTipoLista));
            command.Parameters.Add(new SqlParameter("@TerritorioLista", regra.TerritorioLista));
            command.Parameters.Add(new SqlParameter("@GrupoPrecoLista", regra.GrupoPrecoLista));
            command.Parameters.Add(new SqlParameter("@RazaoPrecoTabelaInf", regra.RazaoPrecoTabelaInf));
            command.Parameters.Add(new SqlParameter("@RazaoPrecoTabelaSup", regra.RazaoPrecoTabelaSup));
            command.Parameters.Add(new SqlParameter("@QualidadeInf", regra.QualidadeInf));
            command.Parameters.Add(new SqlParameter("@QualidadeSup", regra.QualidadeSup));
            command.Parameters.Add(new SqlParameter("@PrazoMedioInf", regra.PrazoMedioInf));
            command.Parameters.Add(new SqlParameter("@PrazoMedioSup", regra.PrazoMedioSup));
        }

        /// <summary>
        /// Rebuilds apuracao.Comissoes for the period. Old entries are cleared in memory, and
        /// Limpeza deletes stored rows for the start date. Source documents are then chosen by
        /// Origem, and every item that matched a rule becomes one row of tabComissao. Origem 'V'
        /// reads MV records by the sequence numbers from BuscaNota, and 'R' reads Conta records
        /// from BuscaConta. Any other Origem leaves the list empty after the deletion.
        /// </summary>
        public static void Calcular(Modelo.Comissoes.ComissaoApuracao apuracao)
        {
            // Column order matters because the Integrar overloads add rows with positional
            // Rows.Add. Inserting, removing or reordering a column here must be matched in every
            // Rows.Add call. The column named Comissão carries an accent and is read back by that
            // exact name below.
            DataTable tabComissao = new DataTable();
            tabComissao.Columns.Add("Filial", typeof(string));
            tabComissao.Columns.Add("FilialNome", typeof(string));
            tabComissao.Columns.Add("Vendedor", typeof(string));
            tabComissao.Columns.Add("Nome", typeof(string));
            tabComissao.Columns.Add("Email", typeof(string));
            tabComissao.Columns.Add("Data", typeof(DateTime));
            tabComissao.Columns.Add("Item", typeof(int));
            tabComissao.Columns.Add("Produto", typeof(string));
            tabComissao.Columns.Add("ProdutoNome", typeof(string));
            tabComissao.Columns.Add("Quantidade", typeof(decimal));
            tabComissao.Columns.Add("Desconto", typeof(decimal));
            tabComissao.Columns.Add("Acrescimo", typeof(decimal));
            tabComissao.Columns.Add("VrUnitario", typeof(decimal));
            tabComissao.Columns.Add("Conta", typeof(int));
            tabComissao.Columns.Add("Pedido", typeof(int));
            tabComissao.Columns.Add("Nota", typeof(string));
            tabComissao.Columns.Add("Base", typeof(decimal));
            tabComissao.Columns.Add("Perc", typeof(decimal));
            tabComissao.Columns.Add("Comissão", typeof(decimal));
            tabComissao.Columns.Add("Regra", typeof(string));
            tabComissao.Columns.Add("CodigoCliente", typeof(string));
            tabComissao.Columns.Add("RazaoSoc", typeof(string));
            tabComissao.Columns.Add("NomeFant", typeof(string));

            // Cleared before any database work, so if the calculation throws, apuracao is left
            // with an empty list rather than earlier results.
            apuracao.Comissoes.Clear();

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand command = conexao.CreateCommand())
            {
                conexao.Open();
                try
                {
                    // Limpeza runs on this connection and command before any document is read. No
                    // transaction is opened here, so its delete stays in effect if a later step
                    // throws.
                    Limpeza(apuracao, command);

                    if (apuracao.Origem == "V") // integração de notas
                    {
                        // BuscaNota builds its own query text and runs it through PesquisaDAL. It
                        // returns MV.Seq values in ascending order.
                        List<int> listaNotas = BuscaNota(apuracao, command);

                        foreach (int id in listaNotas)
                        {
                            // A fresh MV is created per sequence number and filled by MVDAL.Ler.
                            // Integrar then appends to tabComissao one row for each item that
                            // matched a rule.
                            Modelo.Cadastro.MV nota = new Modelo.Cadastro.MV();
                            nota.Seq = id;
                            MVDAL.Ler(nota);
                            DataTable tabelaItens = Integrar(nota, tabComissao);
                        }
                    }
                    // For receipts, each Conta is loaded by number and handed to the Conta
                    // overload of Integrar, which reloads the linked MV itself to reach the items.
                    if (apuracao.Origem == "R") // integração de recebimentos
                    {
                        List<int> listaContas = BuscaConta(apuracao, command);

                        foreach (int num in listaContas)
                        {
                            Modelo.Financeiro.Conta conta = new Modelo.Financeiro.Conta();
                            conta.Numero = num;
                            ContaDAL.Ler(conta);
                            Integrar(conta, tabComissao);
                        }
                    }
                    // Sorting goes through the table's DefaultView, and ToTable copies the rows in
                    // view order. For Origem 'V' rows group by seller, then by the Nota text, then
                    // by Conta. Nota is a string column and sorts as text, so '123 [...' comes
                    // before '45 [...'.
                    DataView view = tabComissao.DefaultView;
                    if (apuracao.Origem == "V")
                    {
                        view.Sort = "Vendedor, Nota, Conta";
                    }
                    if (apuracao.Origem == "R")
                    {
                        view.Sort = "Vendedor, Conta, Nota";
                    }
                    DataTable tabelaItens2 = view.ToTable();


                    // Each row becomes a Comissao through the Util conversion helpers. The int
                    // columns Item, Conta and Pedido are read with ConverteParaInteiro64.
                    foreach (DataRow row in tabelaItens2.Rows)
                    {
                        Modelo.Comissoes.Comissao item = new Modelo.Comissoes.Comissao();
                        item.CodFilial = Util.ConverteParaString(row["Filial"]);
                        item.NomeFilial = Util.ConverteParaString(row["FilialNome"]);
                        item.CodVendedor = Util.ConverteParaString(row["Vendedor"]);
                        item.NomeVendedor = Util.ConverteParaString(row["Nome"]);
                        item.EmailVendedor = Util.ConverteParaString(row["Email"]);
                        item.Data = Util.ConverteParaData(row["Data"]);
                        item.IdMVItem = Util.ConverteParaInteiro64(row["Item"]);
                        item.CodProduto = Util.ConverteParaString(row["Produto"]);
                        item.NomeProduto = Util.ConverteParaString(row["ProdutoNome"]);
                        item.Quantidade = Util.ConverteParaDecimal(row["Quantidade"]);
                        item.Desconto = Util.ConverteParaDecimal(row["Desconto"]);
                        item.Acrescimo = Util.ConverteParaDecimal(row["Acrescimo"]);
                        item.VrUnitario = Util.ConverteParaDecimal(row["VrUnitario"]);
                        item.IdConta = Util.ConverteParaInteiro64(row["Conta"]);
                        item.IdPedido = Util.ConverteParaInteiro64(row["Pedido"]);
                        item.Nota = Util.ConverteParaString(row["Nota"]);
                        item.VrBase = Util.ConverteParaDecimal(row["Base"]);
                        item.Percentual = Util.ConverteParaDecimal(row["Perc"]);
                        item.VrComissao = Util.ConverteParaDecimal(row["Comissão"]);
                        item.CodRegra = Util.ConverteParaString(row["Regra"]);
                        item.CodigoCliente = Util.ConverteParaString(row["CodigoCliente"]);
                        item.RazaoSocialCliente = Util.ConverteParaString(row["RazaoSoc"]);
                        item.NomeFantasiaCliente = Util.ConverteParaString(row["NomeFant"]);
                        // Rounding happens only here, after the sort, and uses decimal.Round's
                        // default banker's rounding: 2.345 becomes 2.34 and 2.355 becomes 2.36.
                        // The values inside tabComissao stay unrounded, so a sum of rounded lines
                        // can differ by cents from the raw sum.
                        item.VrBase = decimal.Round(item.VrBase, 2);
                        item.Percentual = decimal.Round(item.Percentual, 2);
                        item.VrComissao = decimal.Round(item.VrComissao, 2);
                        apuracao.Comissoes.Add(item);
                    }
                }
                catch (Exception e)
                {
                    // Failures from Limpeza, the searches and Integrar already carry their own
                    // prefix, so the final message can nest several prefixes.
                    throw new Exception("RegraComissaoDAL - Falha no cálculo de comissão. " + e.Message);
                }
            }
        }

        /// <summary>
        /// Deletes commission rows dated on DataInicial's calendar day. Rows whose Regra reads
        /// MANUAL in any letter case are kept, because both sides are compared after upper. Only
        /// the start date is used, so rows dated on later days of the period are not touched by
        /// this delete. The caller's command is reused, and its text and parameters are replaced.
        /// </summary>
        public static void Limpeza(Modelo.Comissoes.ComissaoApuracao apuracao, SqlCommand command)
        {
            string comando = ""; ;
            comando += " delete from Comissoes ";
            comando += "  where Data = @Data ";
            comando += "    and upper(Regra) <> 'MANUAL' ";

            try
            {
                command.CommandText = comando;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Data", apuracao.DataInicial.Date));
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception("RegraComissaoDAL - Falha na limpeza de comissão. " + e.Message);
            }
        }

        /// <summary>
        /// Returns the MV.Seq values for a sales calculation. The fixed part keeps TipoNota other
        /// than 'R', Status 'N' and Fato ENT or SAI, joined to MVClifor and to Vendedores by
        /// seller. The filial, seller and seller-type lists are optional. Each list that is neither
        /// empty nor '*' is turned into a condition by Util.GetWhere and appended after the fixed
        /// conditions.
        /// </summary>
        public static List<int> BuscaNota(Modelo.Comissoes.ComissaoApuracao apuracao, SqlCommand command)
        {
            List<int> lista = new List<int>();
            string comando = "select\r\n    MV.Seq \r\nfrom MV (ReadUncommitted), MVClifor (ReadUncommitted), Vendedores (ReadUncommitted)\r\nwhere \r\n    MV.TipoNota <> 'R'\r\n    and MV.Status = 'N'\r\n    and MV.Fato in ('ENT', 'SAI')  \r\n    and MV.Seq = MVClifor.SeqNota\r\n    and Vendedores.Codigo = MVClifor.Vendedor";

            // An empty list is mapped to '*' first, and '*' skips the filter, so both an empty
            // list and '*' mean no restriction on that column.
            string lst = apuracao.FiliaisLista.Trim();
            if (lst == "")
            {
                lst = "*";
            }
            if (lst != "*")
            {
                comando += Util.GetWhere("MV.Filial", lst);
            }
            lst = apuracao.VendedoresLista.Trim();
            if (lst == "")
            {
                lst = "*";
            }
            if (lst != "*")
            {
                comando += Util.GetWhere("MVClifor.Vendedor", lst);
            }
            lst = apuracao.TiposLista.Trim();
            if (lst == "")
            {
                lst = "*";
            }
            if (lst != "*")
            {
                comando += Util.GetWhere("Vendedores.Tipo", lst);
            }

            // The period includes both ends. The lower bound is DataInicial's date, and the upper
            // bound is strictly before the day after DataFinal, so a document at 23:59 on the
            // final day is counted. Dates are written as yyyyMMdd literals, the unseparated form
            // SQL Server reads the same way under any language setting.
            comando += " and MV.DataEmissao >= '" + apuracao.DataInicial.ToString("yyyyMMdd") + "' and MV.DataEmissao < '" + apuracao.DataFinal.AddDays(1).ToString("yyyyMMdd") + "' ";
            comando += " order by MV.Seq ";
            try
            {
                DataSet dados = new DataSet();
                dados.Clear();
                // PesquisaDAL.Pesquisar runs the text and fills the DataSet, and only its first
                // table is read. Seq is parsed from its text, so a NULL would throw and be
                // reported as a search failure.
                PesquisaDAL.Pesquisar(comando, dados);
                for (int cont = 0; cont < dados.Tables[0].Rows.Count; cont++)
                {
                    DataRow rowatu = dados.Tables[0].Rows[cont];
                    lista.Add(int.Parse(rowatu["Seq"].ToString()));
                }
                return lista;
            }
            catch (Exception e)
            {
                throw new Exception("RegraComissaoDAL - Falha na busca de notas para cálculo de comissão. " + e.Message);
            }
        }

        /// <summary>
        /// Collects Conta numbers for receipt-based commission. The first select takes Contas with
        /// Essencia 'R', Situacao 'L' and Motivo 'P'. The second, joined through MV and Operacoes,
        /// takes Essencia 'P' accounts in the same state whose MV has Fato ENT and whose
        /// operation's Transacao is DEVVENDA. union removes duplicate numbers. The optional filters
        /// and the payment-date range are appended at the end of the statement text.
        /// </summary>
        public static List<int> BuscaConta(Modelo.Comissoes.ComissaoApuracao apuracao, SqlCommand command)
        {
            List<int> lista = new List<int>();
            string comando = "select \r\n    Contas.Numero\r\nfrom Contas (ReadUncommitted)\r\nwhere\r\n    Essencia = 'R'\r\n    and Situacao = 'L' \r\n    and Motivo = 'P'\r\n\r\nunion\r\n\r\nselect \r\n    Contas.Numero\r\nfrom Contas (ReadUncommitted), MV(ReadUncommitted), Operacoes (ReadUncommitted)\r\nwhere\r\n    Contas.Essencia = 'P'\r\n    and Contas.Situacao = 'L' \r\n    and Contas.Motivo = 'P'\r\n    and MV.Seq = Contas.SeqNota\r\n    and MV.Fato = 'ENT'\r\n    and Operacoes.Codigo = MV.Operacao\r\n    and Operacoes.Transacao = 'DEVVENDA'\r\n";

            // As in BuscaNota, an empty list becomes '*' and '*' adds no condition; there is no
            // seller-type list on this path.
            string lst = apuracao.FiliaisLista.Trim();
            if (lst == "")
            {
                lst = "*";
            }
            if (lst != "*")
            {
                comando += Util.GetWhere("Contas.Filial", lst);
            }
            lst = apuracao.VendedoresLista.Trim();
            if (lst == "")
            {
                lst = "*";
            }
            if (lst != "*")
            {
                comando += Util.GetWhere("Contas.Vendedor", lst);
            }
            // The $ prefix has no placeholders and changes nothing. The range follows the same
            // inclusive-day rule as BuscaNota, applied to DataPagamento, and order by 1 sorts the
            // combined result by its first column, Numero.
            comando += $" and DataPagamento >= '" + apuracao.DataInicial.ToString("yyyyMMdd") + "' and DataPagamento < '" + apuracao.DataFinal.AddDays(1).ToString("yyyyMMdd") + "' ";
            comando += " order by 1 ";
            try
            {
                DataSet dados = new DataSet();
                dados.Clear();
                PesquisaDAL.Pesquisar(comando, dados);
                for (int cont = 0; cont < dados.Tables[0].Rows.Count; cont++)
                {
                    DataRow rowatu = dados.Tables[0].Rows[cont];
                    lista.Add(int.Parse(rowatu["Numero"].ToString()));
                }
                return lista;
            }
            catch (Exception e)
            {
                throw new Exception("RegraComissaoDAL - Falha na busca de recebimentos para cálculo de comissão. " + e.Message);
            }
        }

        /// <summary>
        /// Same pattern for orders: Pedidos joined to PedidosClifor with Fato 'SAI', optional
        /// filial and seller filters, and the inclusive date range on Data. The Numero values come
        /// back in ascending order, and there is no seller-type filter here.
        /// </summary>
        public static List<int> BuscaPedido(Modelo.Comissoes.ComissaoApuracao apuracao, SqlCommand command)
        {
            List<int> lista = new List<int>();
            string comando = "select \r\n    Pedidos.Numero\r\nfrom Pedidos, PedidosClifor\r\nwhere\r\n\tFato = 'SAI'\r\n\tand PedidosClifor.Pedido =  Pedidos.Numero";

            string lst = apuracao.FiliaisLista.Trim();
            if (lst == "")
            {
                lst = "*";
            }
            if (lst != "*")
            {
                comando += Util.GetWhere("Pedidos.Filial", lst);
            }
            lst = apuracao.VendedoresLista.Trim();
            if (lst == "")
            {
                lst = "*";
            }
            if (lst != "*")
            {
                comando += Util.GetWhere("PedidosClifor.Vendedor", lst);
            }
            comando += $" and Data >= '" + apuracao.DataInicial.ToString("yyyyMMdd") + "' and Data < '" + apuracao.DataFinal.AddDays(1).ToString("yyyyMMdd") + "' ";
            comando += " order by Numero ";
            try
            {
                DataSet dados = new DataSet();
                dados.Clear();
                PesquisaDAL.Pesquisar(comando, dados);
                for (int cont = 0; cont < dados.Tables[0].Rows.Count; cont++)
                {
                    DataRow rowatu = dados.Tables[0].Rows[cont];
                    lista.Add(int.Parse(rowatu["Numero"].ToString()));
                }
                return lista;
            }
            catch (Exception e)
            {
                throw new Exception("RegraComissaoDAL - Falha na busca de pedidos para cálculo de comissão. " + e.Message);
            }
        }

        /// <summary>
        /// Turns each MV item into a commission line through the item overload and appends it to
        /// tabItens when a rule matched, which shows as a non-empty CodRegra. For Fato ENT the base
        /// and commission are negated after the line is built, so 100 and 5 become -100 and -5 in
        /// the table. The MV's own Comissao and ComissaoBase totals are added inside the item
        /// overload before that negation and stay positive. The method returns the same table it
        /// received.
        /// </summary>
        public static DataTable Integrar(Modelo.Cadastro.MV nota, DataTable tabItens)
        {
            try
            {
                foreach (Modelo.Cadastro.MVItem item in nota.Itens)
                {
                    Modelo.Comissoes.Comissao linha = Integrar(nota, item);
                    if (nota.Fato == "ENT")
                    {
                        linha.VrBase = -linha.VrBase;
                        linha.VrComissao = -linha.VrComissao;
                    }
                    if (linha.CodRegra.Trim() != "")
                    {
                        // The twenty-three arguments follow the column order defined in Calcular.
                        // A wrong count throws, and a wrong order either stores values under the
                        // wrong headings or fails type conversion.
                        tabItens.Rows.Add(linha.CodFilial, linha.NomeFilial, linha.CodVendedor, linha.NomeVendedor, linha.EmailVendedor, linha.Data, linha.IdMVItem, linha.CodProduto, linha.NomeProduto,
                            linha.Quantidade, linha.Desconto, linha.Acrescimo, linha.VrUnitario, linha.IdConta, linha.IdPedido, linha.Nota, linha.VrBase, linha.Percentual, linha.VrComissao, linha.CodRegra,
                            linha.CodigoCliente, linha.RazaoSocialCliente, linha.NomeFantasiaCliente);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("RegraComissaoDAL - Falha no cálculo de comissão (Integração de Nota). " + e.Message);
            }
            return tabItens;
        }

        /// <summary>
        /// Builds commission lines for an account by matching rules against the account's own data.
        /// When the account points to an MV, the account value is prorated over that MV's items.
        /// Operacao, Categoria, Produto, Fornecedor and GrupoPreco stay empty for every item here,
        /// so only rules whose lists for those fields are '*' can match on this path. An account
        /// with SeqMV 0, or whose MV read returns a non-empty message, adds no rows.
        /// </summary>
        public static void Integrar(Modelo.Financeiro.Conta conta, DataTable tabItens)
        {
            Modelo.Configuracao.RegraComissao regra = new RegraComissao();
            regra.Origem = "R";
            regra.Fato = "SAI";
            // Fato starts from the account's Essencia ('P' gives ENT, anything else SAI). The item
            // loop below overwrites it with the MV's own Fato before matching.
            if (conta.Essencia == "P")
            {
                regra.Fato = "ENT";
            }
            // Rule validity is checked against the account's DataEmissao, while the line itself is
            // dated with DataPagamento.
            regra.Data = conta.DataEmissao;
            regra.Agente = conta.Clifor.Codigo;
            regra.GrupoPrecoAgente = conta.Clifor.CodGrupoPreco;
            regra.Filial = conta.Filial.Codigo;
            regra.Operacao = "";
            regra.Categoria = "";
            regra.Produto = "";
            regra.Fornecedor = "";
            regra.Natureza = conta.Natureza.Id;
            regra.Vendedor = conta.CodVendedor;
            regra.VendedorTipo = conta.TipoVendedor;
            regra.Territorio = conta.Clifor.CodTerritorio;
            regra.GrupoPreco = "";
            // Starting values are ratio 1, quality 1 and prazo 0. They stay in force for matching
            // when the MV has no table prices, and PrazoMedio stays 0 when the MV has no items.
            regra.RazaoPrecoTabela = 1;
            regra.Qualidade = 1;
            regra.PrazoMedio = 0;

            Modelo.Cadastro.MV nota = new MV();

            if (conta.SeqMV != 0)
            {
                nota.Seq = conta.SeqMV;
                string msg = MVDAL.Ler(nota);

                if (msg == "") // se a nota existe
                {
                    // PrazoMedio comes from the MV's parcelas, weighting each parcela's days by
                    // its value. Parcelas of 100 at 30 days and 300 at 60 days give (3000 + 18000)
                    // / 400 = 52.5, cut to 52 by the int cast. Each parcela's days are also
                    // truncated, so 29.9 days counts as 29. Values at or below
                    // RegraNegocio.PrazoAVista become 0.
                    foreach (MVItem item in nota.Itens)
                    {
                        regra.Qualidade = item.Qualidade;
                        regra.PrazoMedio = 0;
                        decimal vezesDias = 0;
                        decimal valorTotal = 0;
                        foreach (Conta parcela in nota.Parcelas)
                        {
                            TimeSpan qtdeDias = parcela.DataVencimento.Subtract(parcela.DataEmissao);
                            int dias = (int)qtdeDias.TotalDays;
                            vezesDias = vezesDias + ((decimal)dias * parcela.Valor);
                            valorTotal += parcela.Valor;
                        }
                        // With no parcelas, or parcelas that sum to zero, the division is skipped
                        // and PrazoMedio stays 0.
                        if (valorTotal != 0)
                        {
                            regra.PrazoMedio = (int)(vezesDias / valorTotal);
                        }
                        if (regra.PrazoMedio <= Modelo.Configuracao.RegraNegocio.PrazoAVista)
                        {
                            regra.PrazoMedio = 0;
                        }
                    }
                    // For each item, the ratio of effective unit value to table price is refreshed
                    // only when PrecoUnitTabela is non-zero. An item without a table price
                    // inherits the previous item's ratio, or 1 for the first item. Valor 90 over
                    // Quantidade 2 against a table price of 50 gives 90 / 2 / 50 = 0.9. A zero
                    // Quantidade with a table price throws DivideByZeroException, which reaches
                    // Calcular's catch.
                    foreach (MVItem item in nota.Itens)
                    {
                        if (item.PrecoUnitTabela != 0)
                        {
                            regra.RazaoPrecoTabela = Math.Round(item.Valor / item.Quantidade / item.PrecoUnitTabela, 8);
                        };
                        regra.ProdutoTipo = item.Produto.Tipo;
                        regra.Qualidade = item.Qualidade;
                        regra.Fato = nota.Fato;
                        // The rule lookup writes Codigo, Percentual, XPercentual, CodValorBase,
                        // ValorBase and ValorComissao onto the shared regra. Codigo is reset
                        // inside the lookup, so an unmatched item cannot keep the previous item's
                        // code.
                        Integrar(regra, item, item.Produto);

                        decimal quantidade = item.Quantidade;
                        decimal vrunit = item.VrUnit;
                        decimal vrunittabela = item.PrecoUnitTabela;
                        decimal desconto = item.Desconto;
                        decimal perc = 0;

                        if (vrunittabela > vrunit && desconto == 0)
                        {
                            decimal diferenca = vrunittabela - vrunit;
                            perc = (diferenca / vrunittabela) * 100;
                        }
                        else
                        {
                            if ((vrunit == vrunittabela || vrunittabela == 0) && desconto > 0)
                            {
                                decimal totaldosdescontos = quantidade * vrunit;
                                perc = (desconto / (totaldosdescontos)) * 100;
                            }
                        }
                        // Unlike the MV path, the base comes from the account. It is ValorOriginal
                        // by default, or VrPago when the matched rule's CodValorBase is RECEBIDO,
                        // and it is negated when the MV has Fato ENT.
                        Modelo.Comissoes.Comissao linha = new Modelo.Comissoes.Comissao();
                        linha.Data = conta.DataPagamento;
                        linha.CodVendedor = conta.CodVendedor;
                        linha.NomeVendedor = conta.NomeVendedor;

                        linha.VrBase = conta.ValorOriginal;
                        if (regra.CodValorBase == "RECEBIDO")
                        {
                            linha.VrBase = conta.VrPago;
                        }

                        if (nota.Fato == "ENT")
                        {
                            linha.VrBase = -conta.ValorOriginal;
                            if (regra.CodValorBase == "RECEBIDO")
                            {
                                linha.VrBase = -conta.VrPago;
                            }
                        }

                        linha.Percentual = regra.Percentual;
                        linha.VrComissao = 0;
                        // The base is prorated by the item's share of the MV value before the
                        // commission is applied. An account of 300 on an MV of 1000 with an item
                        // of 400 gives a base of 120. At 5 percent with XPercentual 1, the
                        // commission is 120 × 5 × 1 / 100 = 6. When nota.Valor is 0, the base
                        // stays at the whole account value and the commission is 0.
                        if (nota.Valor != 0)
                        {
                            linha.VrBase = linha.VrBase / nota.Valor * item.Valor;
                            linha.VrComissao = linha.VrBase * regra.Percentual * regra.XPercentual / 100;
                        }
                        linha.IdConta = conta.Numero;
                        linha.IdMVItem = item.Seq;
                        // The Nota text has the form 'Seq [Serie Numero]'. Seq 123, Serie code ' 1
                        // ' and Numero 456 give '123 [1 456]', and Calcular sorts on this text.
                        linha.Nota = nota.Seq.ToString() + " [" + nota.Serie.Codigo.Trim() + " " + nota.Numero.ToString() + "]";
                        linha.CodRegra = regra.Codigo;
                        // On this path Desconto carries the MV's Desconto value, while the MV path
                        // stores a percentage in the same column.
                        linha.Desconto = nota.Desconto;
                        linha.EmailVendedor = nota.Vendedor.Endereco.EMail;
                        linha.CodigoCliente = nota.Agente.Codigo;
                        linha.NomeFantasiaCliente = nota.Agente.NomeReduzido;
                        linha.RazaoSocialCliente = nota.Agente.Nome;
                        // Rows are added only when the lookup found a rule. CodFilial, NomeFilial,
                        // CodProduto, NomeProduto, Quantidade and VrUnitario are not assigned in
                        // this method, so those columns receive whatever a new Comissao holds.
                        if (linha.CodRegra.Trim() != "")
                        {
                            tabItens.Rows.Add(linha.CodFilial, linha.NomeFilial, linha.CodVendedor, linha.NomeVendedor, linha.EmailVendedor, linha.Data, linha.IdMVItem, linha.CodProduto, linha.NomeProduto,
                            linha.Quantidade, linha.Desconto, linha.Acrescimo, linha.VrUnitario, linha.IdConta, linha.IdPedido, linha.Nota, linha.VrBase, linha.Percentual, linha.VrComissao, linha.CodRegra,
                            linha.CodigoCliente, linha.RazaoSocialCliente, linha.NomeFantasiaCliente);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes one line for an MV item. It fills a fresh RegraComissao with matching keys from
        /// the MV, its Agente and Vendedor, and the item's Produto. The rule lookup then sets the
        /// percentage and amounts, the result is added to the MV's running totals, and the figures
        /// are copied into a Comissao. The line is returned even when no rule matched; CodRegra is
        /// then empty and the caller drops it.
        /// </summary>
        public static Modelo.Comissoes.Comissao Integrar(Modelo.Cadastro.MV nota, Modelo.Cadastro.MVItem item)
        {
            Modelo.Configuracao.RegraComissao regra = new RegraComissao();
            regra.Origem = "V";
            regra.Data = nota.DataEmissao;
            regra.Fato = nota.Fato;
            regra.Agente = nota.Agente.Codigo;
            regra.GrupoPrecoAgente = nota.Agente.CodGrupoPreco;
            regra.Filial = nota.Filial.Codigo;
            regra.Operacao = nota.Operacao.Id;
            regra.Categoria = item.Produto.Categoria.Id;
            regra.Produto = item.Produto.Codigo;
            regra.ProdutoTipo = item.Produto.Tipo;
            regra.Fornecedor = item.Produto.CodFornecedor;
            regra.Natureza = nota.Natureza.Id;
            regra.Vendedor = nota.Vendedor.Codigo;
            regra.VendedorTipo = nota.Vendedor.Tipo;
            regra.Territorio = nota.Agente.CodTerritorio;
            regra.GrupoPreco = item.Produto.GrupoPreco.Id;
            // The ratio is computed from this item only. Without a table price it is 1, so a rule
            // must include 1 between its Inf and Sup to match items that have no table price.
            regra.RazaoPrecoTabela = 1;
            if (item.PrecoUnitTabela != 0)
            {
                regra.RazaoPrecoTabela = Math.Round(item.Valor / item.Quantidade / item.PrecoUnitTabela, 8);
            }
            regra.Qualidade = item.Qualidade;

            // PrazoMedio uses the weighted average of days described for the Conta overload, then
            // drops to 0 at or below PrazoAVista. A rule covering that case needs 0 within
            // PrazoMedioInf to PrazoMedioSup.
            regra.PrazoMedio = 0;
            decimal vezesDias = 0;
            decimal valorTotal = 0;
            foreach (Conta parcela in nota.Parcelas)
            {
                TimeSpan qtdeDias = parcela.DataVencimento.Subtract(parcela.DataEmissao);
                int dias = (int)qtdeDias.TotalDays;
                vezesDias = vezesDias + ((decimal)dias * parcela.Valor);
                valorTotal += parcela.Valor;
            }
            if (valorTotal != 0)
            {
                regra.PrazoMedio = (int)(vezesDias / valorTotal);
            }
            if (regra.PrazoMedio <= Modelo.Configuracao.RegraNegocio.PrazoAVista)
            {
                regra.PrazoMedio = 0;
            }
            Integrar(regra, item, item.Produto);

            // Totals accumulate on the MV across its items. ComissaoPerc is a ratio, not a
            // percentage: commissions of 6 on a base of 120 give 0.05. The guard avoids dividing
            // by a zero base.
            nota.Comissao += regra.ValorComissao;
            nota.ComissaoBase += regra.ValorBase;
            if (nota.ComissaoBase != 0)
            {
                nota.ComissaoPerc = nota.Comissao / nota.ComissaoBase;
            }

            decimal quantidade = item.Quantidade;
            decimal vrunit = item.VrUnit;
            decimal vrunittabela = item.PrecoUnitTabela;
            decimal desconto = item.Desconto;
            decimal perc = 0;
            // Desconto on the line is a percentage derived here. When the table price is above the
            // unit price and there is no explicit discount, table 50 and unit 45 give (5 / 50) ×
            // 100 = 10. When the unit equals the table price, or there is no table price, and the
            // discount is positive, 10 on 2 units at 50 gives 10 / 100 × 100 = 10. Any other
            // combination leaves 0. In the second case a zero quantity or unit price makes the
            // divisor zero and throws.
            if (vrunittabela > vrunit && desconto == 0)
            {
                decimal diferenca = vrunittabela - vrunit;
                perc = (diferenca / vrunittabela) * 100;
            }
            else
            {
                if ((vrunit == vrunittabela || vrunittabela == 0) && desconto > 0)
                {
                    decimal totaldosdescontos = quantidade * vrunit;
                    perc = (desconto / (totaldosdescontos)) * 100;
                }
            }

            Modelo.Comissoes.Comissao linha = new Modelo.Comissoes.Comissao();
            linha.CodFilial = nota.Filial.Codigo;
            linha.NomeFilial = nota.Filial.Nome;
            linha.Data = nota.DataEmissao;
            linha.CodVendedor = nota.Vendedor.Codigo;
            linha.NomeVendedor = nota.Vendedor.Nome;
            linha.EmailVendedor = nota.Vendedor.Endereco.EMail;
            linha.VrBase = regra.ValorBase;
            linha.Percentual = regra.Percentual;
            linha.VrComissao = regra.ValorComissao;
            linha.IdMVItem = item.Seq;
            // The product column shows CodSecundario. Acrescimo carries the MV-wide
            // VrDespesaDentro, so every line of the same MV repeats that value.
            linha.CodProduto = item.CodSecundario;
            linha.NomeProduto = item.Nome;
            linha.Quantidade = item.Quantidade;
            linha.Desconto = perc;
            linha.Acrescimo = nota.VrDespesaDentro;
            linha.VrUnitario = item.VrUnit;
            linha.Nota = nota.Seq.ToString() + " [" + nota.Serie.Codigo.Trim() + " " + nota.Numero.ToString() + "]";
            linha.CodRegra = regra.Codigo;
            linha.IdPedido = item.SeqPedido;
            linha.CodigoCliente = nota.Agente.Codigo;
            linha.RazaoSocialCliente = nota.Agente.Nome;
            linha.NomeFantasiaCliente = nota.Agente.NomeReduzido;
            return linha;
        }

        public static void Integrar(Modelo.Configuracao.RegraComissao regra, Modelo.Cadastro.MVItem item, Modelo.Cadastro.Produto produto)
        {
            string comando = " select top 1  \r\n         Codigo,       \r\n         Percentual,       \r\n         FlagXPercentual,       \r\n         CodValorBase       \r\n\r\n  from   RegrasComissoes       \r\n\r\n where       (@Data between VigenciaInicial and VigenciaFinal)       \r\n         and (@Filial in (select value from string_split(FilialLista, ','))    or (RTRIM(FilialLista) = '*'))       \r\n         and (@GrupoPreco in (select value from string_split(GrupoPrecoLista, ','))    or (RTRIM(GrupoPrecoLista) = '*'))       \r\n         and (@Agente in (select value from string_split(AgenteLista, ','))    or(RTRIM(AgenteLista) = '*'))       \r\n         and (@GrPrecoAgente in (select value from string_split(GrPrecoAgenteLista, ','))    or(RTRIM(GrPrecoAgenteLista) = '*'))       \r\n         and (@Natureza in (select value from string_split(NaturezaLista, ','))    or(RTRIM(NaturezaLista) = '*'))       \r\n         and (@Vendedor in (select value from string_split(VendedorLista, ','))    or(RTRIM(VendedorLista) = '*'))       \r\n         and (@VendedorTipo in (select value from string_split(VendedorTipoLista, ','))    or(RTRIM(VendedorTipoLista) = '*'))       \r\n         and (@Territorio in (select value from string_split(TerritorioLista, ','))    or(RTRIM(TerritorioLista) = '*'))       \r\n         and (@Fato in (select value from string_split(FatoLista, ','))    or (RTRIM(FatoLista) = '*'))       \r\n         and (@FornecedorProduto in (select value from string_split(FornecedorProdutoLista, ','))    or (RTRIM(FornecedorProdutoLista) = '*'))       \r\n         and (@Operacao in (select value from string_split(OperacaoLista, ','))    or(RTRIM(OperacaoLista) = '*'))       \r\n         and (@Categoria in (select value from string_split(CategoriaLista, ','))    or(RTRIM(CategoriaLista) = '*'))       \r\n         and (@Produto in (select value from string_split(ProdutoLista, ','))    or(RTRIM(ProdutoLista) = '*'))       \r\n         and (@ProdutoTipo in (select value from string_split(ProdutoTipoLista, ','))    or(RTRIM(ProdutoTipoLista) = '*'))       \r\n         and (@GrupoPreco in (select value from string_split(GrupoPrecoLista, ','))    or(RTRIM(GrupoPrecoLista) = '*'))       \r\n         and (@FornecedorProduto in (select value from string_split(FornecedorProdutoLista, ','))    or(RTRIM(FornecedorProdutoLista) = '*'))       \r\n         and (@Qualidade between QualidadeInf and QualidadeSup) \r\n         and (@PrazoMedio between PrazoMedioInf and PrazoMedioSup)                     \r\n         and (@RazaoPrecoTabela between RazaoPrecoTabelaInf and RazaoPrecoTabelaSup)\r\n   order by Ordem, Codigo \r\n";

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand commandcobr = conexao.CreateCommand();
                commandcobr.Connection = conexao;
                try
                {
                    // Cleared so that a lookup with no matching row leaves Codigo empty.
                    // Percentual, FlagXPercentual and CodValorBase are not cleared, so after no
                    // match they keep whatever regra held before.
                    regra.Codigo = "";
                    commandcobr.CommandText = comando;
                    commandcobr.Parameters.Clear();
                    commandcobr.Parameters.Add(new SqlParameter("@Fato", regra.Fato));
                    commandcobr.Parameters.Add(new SqlParameter("@Data", regra.Data));
                    commandcobr.Parameters.Add(new SqlParameter("@Agente", regra.Agente));
                    commandcobr.Parameters.Add(new SqlParameter("@GrPrecoAgente", regra.GrupoPrecoAgente));
                    commandcobr.Parameters.Add(new SqlParameter("@Filial", regra.Filial));
                    commandcobr.Parameters.Add(new SqlParameter("@Operacao", regra.Operacao));
                    commandcobr.Parameters.Add(new SqlParameter("@Categoria", regra.Categoria));
                    commandcobr.Parameters.Add(new SqlParameter("@Produto", regra.Produto));
                    commandcobr.Parameters.Add(new SqlParameter("@ProdutoTipo", regra.ProdutoTipo));
                    commandcobr.Parameters.Add(new SqlParameter("@FornecedorProduto", regra.Fornecedor));
                    commandcobr.Parameters.Add(new SqlParameter("@Natureza", regra.Natureza));
                    commandcobr.Parameters.Add(new SqlParameter("@Vendedor", regra.Vendedor));
                    commandcobr.Parameters.Add(new SqlParameter("@VendedorTipo", regra.VendedorTipo));
                    commandcobr.Parameters.Add(new SqlParameter("@Territorio", regra.Territorio));
                    commandcobr.Parameters.Add(new SqlParameter("@GrupoPreco", regra.GrupoPreco));
                    commandcobr.Parameters.Add(new SqlParameter("@RazaoPrecoTabela", regra.RazaoPrecoTabela));
                    commandcobr.Parameters.Add(new SqlParameter("@Qualidade", regra.Qualidade));
                    commandcobr.Parameters.Add(new SqlParameter("@PrazoMedio", regra.PrazoMedio));
                    using (SqlDataReader reader = commandcobr.ExecuteReader())
                    {
                        // top 1 returns at most one row, so this loop assigns the four fields at
                        // most once.
                        while (reader.Read())
                        {
                            regra.Codigo = reader["Codigo"].ToString().Trim();
                            regra.Percentual = decimal.Parse(reader["Percentual"].ToString());
                            regra.FlagXPercentual = reader["FlagXPercentual"].ToString().Trim();
                            regra.CodValorBase = reader["CodValorBase"].ToString().Trim();
                        }
                    }

                    // se tiver que se integrar com valores do item

                    regra.XPercentual = 1;
                    // XPercentual changes from 1 only when the rule's flag is 'S' and the join
                    // finds the item. The multiplier is the product of the XComissao factors from
                    // Filiais, Clifor, Vendedores, Equipes, Produtos, CPG and Operacoes, so 1.1 ×
                    // 0.9 with the rest at 1 gives 0.99. If any joined row does not exist, no row
                    // comes back and the multiplier stays 1.
                    if (regra.FlagXPercentual == "S")
                    {
                        comando = "";
                        comando += " select ";
                        comando += " (Filiais.XComissao * Clifor.XComissao * Vendedores.XComissao * Equipes.XComissao * Produtos.XComissao * CPG.XComissao * Operacoes.XComissao) as Ajuste ";
                        comando += " from MV, MVClifor, Filiais, Clifor, Produtos, CPG, Operacoes, Vendedores, Equipes, MVItens ";
                        comando += " where MVItens.Seq = @IdItem ";
                        comando += "   and MVItens.SeqNota = MV.Seq ";
                        comando += "   and Filiais.Codigo = MV.Filial ";
                        comando += "   and MVClifor.SeqNota = MV.Seq ";
                        comando += "   and Clifor.Codigo = MVClifor.Clifor ";
                        comando += "   and Produtos.Codigo = MVItens.Produto ";
                        comando += "   and Vendedores.Codigo = MVClifor.Vendedor ";
                        comando += "   and Equipes.Codigo = Vendedores.Equipe ";
                        comando += "   and CPG.Codigo = MV.CPG ";
                        comando += "   and Operacoes.Codigo = MV.Operacao ";
                        commandcobr.CommandText = comando;
                        commandcobr.Parameters.Clear();
                        commandcobr.Parameters.Add(new SqlParameter("@IdItem", item.Seq));
                        using (SqlDataReader reader = commandcobr.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                regra.XPercentual = decimal.Parse(reader["Ajuste"].ToString());
                            }
                        }
                    }

                    // Picks the base by CodValorBase. LIQUIDO uses the item value, BRUTO adds back
                    // the item discount, TABELA uses the table unit price, and PV1 to PV4, CST,
                    // CMD, CVD and PENT read the Produto passed in. Any other code, including
                    // RECEBIDO or an empty code after no match, leaves ValorBase as it was. The
                    // commission is base × Percentual × XPercentual / 100, so a base of 200 at 5
                    // with multiplier 1.2 gives 12.
                    if (regra.CodValorBase == "LIQUIDO") regra.ValorBase = item.Valor;
                    if (regra.CodValorBase == "BRUTO") regra.ValorBase = item.Valor + item.Desconto;
                    if (regra.CodValorBase == "TABELA") regra.ValorBase = item.PrecoUnitTabela;
                    if (regra.CodValorBase == "PV1") regra.ValorBase = produto.PrecoVenda1;
                    if (regra.CodValorBase == "PV2") regra.ValorBase = produto.PrecoVenda2;
                    if (regra.CodValorBase == "PV3") regra.ValorBase = produto.PrecoVenda3;
                    if (regra.CodValorBase == "PV4") regra.ValorBase = produto.PrecoVenda4;
                    if (regra.CodValorBase == "CST") regra.ValorBase = produto.Custo;
                    if (regra.CodValorBase == "CMD") regra.ValorBase = produto.CustoMedio;
                    if (regra.CodValorBase == "CVD") regra.ValorBase = produto.CustoVenda;
                    if (regra.CodValorBase == "PENT") regra.ValorBase = produto.UltPrecoEntrada;
                    regra.ValorComissao = regra.ValorBase * regra.Percentual * regra.XPercentual / 100;
                }
                catch (Exception e)
                {
                    throw new Exception("RegraComissaoDAL - Falha na integração de comissão. \n" + e.Message);
                }
            }
        }
        /// <summary>
        /// Order version of the MV table overload: one line per order item, added only when a rule
        /// matched. No sign change is applied, whatever the order's Fato, and the same table is
        /// returned.
        /// </summary>
        public static DataTable Integrar(Modelo.Cadastro.Pedido pedido, DataTable tabItens)
        {
            foreach (Modelo.Cadastro.PedidoItem item in pedido.Itens)
            {
                Modelo.Comissoes.Comissao linha = Integrar(pedido, item);
                if (!linha.CodRegra.Trim().Equals(""))
                {
                    tabItens.Rows.Add(linha.CodFilial, linha.NomeFilial, linha.CodVendedor, linha.NomeVendedor, linha.EmailVendedor, linha.Data, linha.IdMVItem, linha.CodProduto, linha.NomeProduto,
                            linha.Quantidade, linha.Desconto, linha.Acrescimo, linha.VrUnitario, linha.IdConta, linha.IdPedido, linha.Nota, linha.VrBase, linha.Percentual, linha.VrComissao, linha.CodRegra,
                            linha.CodigoCliente, linha.RazaoSocialCliente, linha.NomeFantasiaCliente);
                }
            }
            return tabItens;
        }

        /// <summary>
        /// Builds the line the same way as the MV item overload, using order data and Origem 'P'.
        /// The ratio here is VrUnit over PrecoUnitTabela, for example 45 / 50 = 0.9, with no
        /// division by quantity. The weighted prazo comes from the order's parcelas but is not
        /// compared with PrazoAVista, so an average of 5 days stays 5 and only rules whose prazo
        /// range includes 5 can match.
        /// </summary>
        public static Modelo.Comissoes.Comissao Integrar(Modelo.Cadastro.Pedido pedido, Modelo.Cadastro.PedidoItem item)
        {
            Modelo.Configuracao.RegraComissao regra = new RegraComissao();
            regra.Origem = "P";
            regra.Data = pedido.DataPedido;
            regra.Fato = pedido.Fato;
            regra.Agente = pedido.Agente.Codigo;
            regra.GrupoPrecoAgente = pedido.Agente.CodGrupoPreco;
            regra.Filial = pedido.Filial.Codigo;
            regra.Operacao = pedido.Operacao.Id;
            regra.Categoria = item.Produto.Categoria.Id;
            regra.Produto = item.Produto.Codigo;
            regra.ProdutoTipo = item.Produto.Tipo;
            regra.Fornecedor = item.Produto.CodFornecedor;
            regra.Natureza = pedido.Natureza.Id;
            regra.Vendedor = pedido.Vendedor.Codigo;
            regra.VendedorTipo = pedido.Vendedor.Tipo;
            regra.Territorio = pedido.Agente.CodTerritorio;
            regra.GrupoPreco = item.Produto.GrupoPreco.Id;
            regra.RazaoPrecoTabela = 1;
            if (item.PrecoUnitTabela != 0)
            {
                regra.RazaoPrecoTabela = Math.Round(item.VrUnit / item.PrecoUnitTabela, 8);
            }
            regra.Qualidade = item.Qualidade;
            regra.PrazoMedio = 0;
            decimal vezesDias = 0;
            decimal valorTotal = 0;
            foreach (Conta parcela in pedido.Parcelas)
            {
                TimeSpan qtdeDias = parcela.DataVencimento.Subtract(parcela.DataEmissao);
                int dias = (int)qtdeDias.TotalDays;
                vezesDias = vezesDias + ((decimal)dias * parcela.Valor);
                valorTotal += parcela.Valor;
            }
            if (valorTotal != 0)
            {
                regra.PrazoMedio = (int)(vezesDias / valorTotal);
            }

            Integrar(regra, item, item.Produto);

            pedido.Comissao += regra.ValorComissao;
            pedido.ComissaoBase += regra.ValorBase;
            if (pedido.ComissaoBase != 0)
            {
                pedido.ComissaoPerc = pedido.Comissao / pedido.ComissaoBase;
            }
            // Quantity is the ordered amount minus the cancelled amount, so 10 ordered and 3
            // cancelled gives 7. It feeds the discount percentage's divisor and the line's
            // Quantidade.
            decimal quantidade = item.QPedida - item.QCancelada;
            decimal vrunit = item.VrUnit;
            decimal vrunittabela = item.PrecoUnitTabela;
            decimal desconto = item.Desconto;
            decimal perc = 0;
            if (vrunittabela > vrunit && desconto == 0)
            {
                decimal diferenca = vrunittabela - vrunit;
                perc = (diferenca / vrunittabela) * 100;
            }
            else
            {
                if ((vrunit == vrunittabela || vrunittabela == 0) && desconto > 0)
                {
                    decimal totaldosdescontos = quantidade * vrunit;
                    perc = (desconto / (totaldosdescontos)) * 100;
                }
            }
            Modelo.Comissoes.Comissao linha = new Modelo.Comissoes.Comissao();
            linha.CodFilial = pedido.Filial.Codigo;
            linha.NomeFilial = pedido.Filial.Nome;
            linha.Data = pedido.DataPedido;
            linha.CodVendedor = pedido.Vendedor.Codigo;
            linha.NomeVendedor = pedido.Vendedor.Nome;
            linha.EmailVendedor = pedido.Vendedor.Endereco.EMail;
            linha.VrBase = regra.ValorBase;
            linha.Percentual = regra.Percentual;
            linha.VrComissao = regra.ValorComissao;
            // IdMVItem receives the order item's Seq, and Nota receives the order Id as text, so
            // Calcular sorts these as strings. IdPedido is not assigned here.
            linha.IdMVItem = item.Seq;
            linha.CodProduto = item.CodAlternativo;
            linha.NomeProduto = item.Nome;
            linha.Quantidade = item.QPedida - item.QCancelada;
            linha.VrUnitario = item.VrUnit;
            linha.Desconto = perc;
            linha.Nota = pedido.Id.ToString();
            linha.CodRegra = regra.Codigo;
            linha.CodigoCliente = pedido.Agente.Codigo;
            linha.RazaoSocialCliente = pedido.Agente.Nome;
            linha.NomeFantasiaCliente = pedido.Agente.NomeReduzido;
            return linha;
        }

        /// <summary>
        /// Runs the same rule lookup for an order item, with the same conditions in a different
        /// textual order, so the lowest Ordem and then Codigo still wins. The multiplier query
        /// reaches Filiais, Clifor, Vendedores, Equipes, Produtos, CPG and Operacoes through
        /// Pedidos, PedidosItens and PedidosClifor. The base codes map to the order item's Valor,
        /// Desconto and PrecoUnitTabela.
        /// </summary>
        public static void Integrar(Modelo.Configuracao.RegraComissao regra, Modelo.Cadastro.PedidoItem item, Modelo.Cadastro.Produto produto)
        {
            string comando = "";
            comando = "";
            comando += " select top 1 ";
            comando += " Codigo, ";
            comando += " Percentual, ";
            comando += " FlagXPercentual, ";
            comando += " CodValorBase ";
            comando += " from RegrasComissoes ";
            comando += " where (@Data between VigenciaInicial and VigenciaFinal) ";
            comando += "   and (@Filial in (select value from string_split(FilialLista, ','))    or (RTRIM(FilialLista) = '*')) ";
            comando += "   and (@GrupoPreco in (select value from string_split(GrupoPrecoLista, ','))    or (RTRIM(GrupoPrecoLista) = '*')) ";
            comando += "   and (@Agente in (select value from string_split(AgenteLista, ','))    or(RTRIM(AgenteLista) = '*')) ";
            comando += "   and (@GrPrecoAgente in (select value from string_split(GrPrecoAgenteLista, ','))    or(RTRIM(GrPrecoAgenteLista) = '*')) ";
            comando += "   and (@Natureza in (select value from string_split(NaturezaLista, ','))    or(RTRIM(NaturezaLista) = '*')) ";
            comando += "   and (@Vendedor in (select value from string_split(VendedorLista, ','))    or(RTRIM(VendedorLista) = '*')) ";
            comando += "   and (@VendedorTipo in (select value from string_split(VendedorTipoLista, ','))    or(RTRIM(VendedorTipoLista) = '*')) ";
            comando += "   and (@Territorio in (select value from string_split(TerritorioLista, ','))    or(RTRIM(TerritorioLista) = '*')) ";
            comando += "   and (@PrazoMedio between PrazoMedioInf and PrazoMedioSup) ";
            comando += "   and (@Fato in (select value from string_split(FatoLista, ','))    or (RTRIM(FatoLista) = '*')) ";
            comando += "   and (@FornecedorProduto in (select value from string_split(FornecedorProdutoLista, ','))    or (RTRIM(FornecedorProdutoLista) = '*')) ";
            comando += "   and (@Operacao in (select value from string_split(OperacaoLista, ','))    or(RTRIM(OperacaoLista) = '*')) ";
            comando += "   and (@Categoria in (select value from string_split(CategoriaLista, ','))    or(RTRIM(CategoriaLista) = '*')) ";
            comando += "   and (@Produto in (select value from string_split(ProdutoLista, ','))    or(RTRIM(ProdutoLista) = '*')) ";
            comando += "   and (@ProdutoTipo in (select value from string_split(ProdutoTipoLista, ','))    or(RTRIM(ProdutoTipoLista) = '*')) ";
            comando += "   and (@GrupoPreco in (select value from string_split(GrupoPrecoLista, ','))    or(RTRIM(GrupoPrecoLista) = '*')) ";
            comando += "   and (@FornecedorProduto in (select value from string_split(FornecedorProdutoLista, ','))    or(RTRIM(FornecedorProdutoLista) = '*')) ";
            comando += "   and (@RazaoPrecoTabela between RazaoPrecoTabelaInf and RazaoPrecoTabelaSup) ";
            comando += "   and (@Qualidade between QualidadeInf and QualidadeSup) ";
            comando += " order by Ordem, Codigo ";
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand commandcobr = conexao.CreateCommand();
                commandcobr.Connection = conexao;
                try
                {
                    // As in the MV version, clearing Codigo lets the caller tell a match from no
                    // match by an empty CodRegra.
                    regra.Codigo = "";
                    commandcobr.CommandText = comando;
                    commandcobr.Parameters.Clear();
                    commandcobr.Parameters.Add(new SqlParameter("@Fato", regra.Fato));
                    commandcobr.Parameters.Add(new SqlParameter("@Data", regra.Data));
                    commandcobr.Parameters.Add(new SqlParameter("@Agente", regra.Agente));
                    commandcobr.Parameters.Add(new SqlParameter("@GrPrecoAgente", regra.GrupoPrecoAgente));
                    commandcobr.Parameters.Add(new SqlParameter("@Filial", regra.Filial));
                    commandcobr.Parameters.Add(new SqlParameter("@Operacao", regra.Operacao));
                    commandcobr.Parameters.Add(new SqlParameter("@Categoria", regra.Categoria));
                    commandcobr.Parameters.Add(new SqlParameter("@Produto", regra.Produto));
                    commandcobr.Parameters.Add(new SqlParameter("@ProdutoTipo", regra.ProdutoTipo));
                    commandcobr.Parameters.Add(new SqlParameter("@FornecedorProduto", regra.Fornecedor));
                    commandcobr.Parameters.Add(new SqlParameter("@Natureza", regra.Natureza));
                    commandcobr.Parameters.Add(new SqlParameter("@Vendedor", regra.Vendedor));
                    commandcobr.Parameters.Add(new SqlParameter("@VendedorTipo", regra.VendedorTipo));
                    commandcobr.Parameters.Add(new SqlParameter("@Territorio", regra.Territorio));
                    commandcobr.Parameters.Add(new SqlParameter("@GrupoPreco", regra.GrupoPreco));
                    commandcobr.Parameters.Add(new SqlParameter("@RazaoPrecoTabela", regra.RazaoPrecoTabela));
                    commandcobr.Parameters.Add(new SqlParameter("@Qualidade", regra.Qualidade));
                    commandcobr.Parameters.Add(new SqlParameter("@PrazoMedio", regra.PrazoMedio));
                    using (SqlDataReader reader = commandcobr.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            regra.Codigo = reader["Codigo"].ToString().Trim();
                            regra.Percentual = decimal.Parse(reader["Percentual"].ToString());
                            regra.FlagXPercentual = reader["FlagXPercentual"].ToString().Trim();
                            regra.CodValorBase = reader["CodValorBase"].ToString().Trim();
                        }
                    }
                    // se tiver que se integrar com valores do item

                    regra.XPercentual = 1;
                    // XPercentual starts at 1 just above and is replaced by the value of each row
                    // the reader returns, so with several rows the last one read decides.
                    if (regra.FlagXPercentual == "S")
                    {
                        comando = "SELECT ( filiais.xcomissao * clifor.xcomissao * vendedores.xcomissao * equipes.xcomissao\r\n         * produtos.xcomissao * cpg.xcomissao * operacoes.xcomissao ) AS Ajuste\r\nFROM   Pedidos,\r\n\t   PedidosItens,\r\n       pedidosclifor,\r\n       filiais,\r\n       clifor,\r\n       produtos,\r\n       cpg,\r\n       operacoes,\r\n       vendedores,\r\n       equipes,\r\n       mvitens\r\nWHERE  pedidositens.seq = @IdItem\r\n       AND pedidositens.pedido = pedidos.numero\r\n       AND filiais.codigo = pedidos.filial\r\n       AND pedidosclifor.pedido = pedidos.numero\r\n       AND clifor.codigo = pedidosclifor.clifor\r\n       AND produtos.codigo = pedidositens.produto\r\n       AND vendedores.codigo = pedidosclifor.vendedor\r\n       AND equipes.codigo = vendedores.equipe\r\n       AND cpg.codigo = pedidos.cpg\r\n       AND operacoes.codigo = pedidos.operacao ";
                        commandcobr.CommandText = comando;
                        commandcobr.Parameters.Clear();
                        commandcobr.Parameters.Add(new SqlParameter("@IdItem", item.Seq));
                        using (SqlDataReader reader = commandcobr.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                regra.XPercentual = decimal.Parse(reader["Ajuste"].ToString());
                            }
                        }
                    }


                    // Same base table and formula as the MV version; a code outside the list
                    // leaves ValorBase as regra already held it.
                    if (regra.CodValorBase == "LIQUIDO") regra.ValorBase = item.Valor;
                    if (regra.CodValorBase == "BRUTO") regra.ValorBase = item.Valor + item.Desconto;
                    if (regra.CodValorBase == "TABELA") regra.ValorBase = item.PrecoUnitTabela;
                    if (regra.CodValorBase == "PV1") regra.ValorBase = produto.PrecoVenda1;
                    if (regra.CodValorBase == "PV2") regra.ValorBase = produto.PrecoVenda2;
                    if (regra.CodValorBase == "PV3") regra.ValorBase = produto.PrecoVenda3;
                    if (regra.CodValorBase == "PV4") regra.ValorBase = produto.PrecoVenda4;
                    if (regra.CodValorBase == "CST") regra.ValorBase = produto.Custo;
                    if (regra.CodValorBase == "CMD") regra.ValorBase = produto.CustoMedio;
                    if (regra.CodValorBase == "CVD") regra.ValorBase = produto.CustoVenda;
                    if (regra.CodValorBase == "PENT") regra.ValorBase = produto.UltPrecoEntrada;
                    regra.ValorComissao = regra.ValorBase * regra.Percentual * regra.XPercentual / 100;
                }
                catch (Exception e)
                {
                    throw new Exception("RegraComissaoDAL - Falha na integração de comissão de pedido. \n" + e.Message);
                }
            }
        }
    }
}
