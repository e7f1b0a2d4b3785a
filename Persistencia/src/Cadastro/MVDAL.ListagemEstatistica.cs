/*
 * Runs a query over SQL Server and turns each returned row into one
 * MVListagemEstatisticaImpressao, giving back the whole result as a list. LSEstatistica opens its
 * own connection from the configured connection string and hands the command to
 * MontaQueryLSEstatistica, which sets it up from the search parameters. It then reads the rows in
 * order and maps each named column onto the matching field. Any failure, whether in building the
 * query, connecting or reading, comes out as a single exception carrying only a short prefix and
 * the original message.
 */
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Persistencia.Cadastro
{
    public partial class MVDAL
    {
        //LS
        public static List<MVListagemEstatisticaImpressao> LSEstatistica(ParametrosPesquisaMVLSEstatistica parametros)
        {
            // The list is created before the try block, so a query with no rows returns an empty
            // list rather than null.
            List<MVListagemEstatisticaImpressao> TodosLista = new List<MVListagemEstatisticaImpressao>();
            try
            {
                // Connection, command and reader each sit in their own using block, so all three
                // are disposed, and the connection closed, even when mapping a row throws.
                using (SqlConnection Conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand Cmd = Conn.CreateCommand())
                    {
                        // The command is set up before the connection is opened, and it is
                        // executed exactly as this call leaves it.
                        MontaQueryLSEstatistica(parametros, Cmd);

                        Conn.Open();

                        using (SqlDataReader Dr = Cmd.ExecuteReader())
                        {
                            if (Dr != null)
                            {
                                while (Dr.Read())
                                {
                                    // One object is built per row and nothing is merged, so the
                                    // list keeps the query's row order and its duplicates.
                                    MVListagemEstatisticaImpressao obj = new MVListagemEstatisticaImpressao();
                                    // Columns are looked up by name, so every name read below must
                                    // be returned by the query built in MontaQueryLSEstatistica; a
                                    // missing one makes the reader throw, and the catch below
                                    // wraps that error. A NULL column comes back as DBNull, whose
                                    // ToString gives an empty string.
                                    obj.Agrupamento = Dr["Agrupamento"]?.ToString().Trim() ?? "";
                                    obj.AgrupamentoCabecalho= Dr["AgrupamentoCabecalho"]?.ToString().Trim() ?? "";
                                    obj.AgrupamentoValor = Dr["AgrupamentoValor"]?.ToString().Trim() ?? "";
                                    obj.Filial = Dr["Filial"]?.ToString().Trim()?? "";
                                    obj.Seq = Dr["Seq"]?.ToString().Trim() ?? "";
                                    // Numeric and date columns go through the Util converters
                                    // instead of direct casts, so how NULL or mismatched types are
                                    // handled is left to those helpers.
                                    obj.Numero = Modelo._Util.Util.ConverteParaInteiro(Dr["Numero"]);
                                    obj.Serie = Dr["Serie"]?.ToString().Trim() ?? "";
                                    obj.Valor = Modelo._Util.Util.ConverteParaDecimal(Dr["Valor"]);
                                    obj.VrMercadoria = Modelo._Util.Util.ConverteParaDecimal(Dr["VrMercadoria"]);
                                    obj.VrServico = Modelo._Util.Util.ConverteParaDecimal(Dr["VrServico"]);
                                    obj.Tiponota = Dr["Tiponota"]?.ToString().Trim() ?? "";
                                    obj.Operacao = Dr["Operacao"]?.ToString().Trim() ?? "";
                                    obj.Fato = Dr["Fato"]?.ToString().Trim() ?? "";
                                    obj.Natureza = Dr["Natureza"]?.ToString().Trim() ?? "";
                                    obj.DataEmissao = Modelo._Util.Util.ConverteParaDateOnly(Dr["DataEmissao"]);
                                    obj.DataEntSai = Modelo._Util.Util.ConverteParaDateOnly(Dr["DataEntSai"]);
                                    obj.Razao = Modelo._Util.Util.ConverteParaDecimal(Dr["Razao"]);
                                    // The flag is true only when the trimmed ProdutoNatureza is
                                    // exactly "S". The comparison is case-sensitive, so "s" or any
                                    // other value gives false.
                                    obj.Servico = ("S" == (Dr["ProdutoNatureza"]?.ToString().Trim() ?? "")?true:false);
                                    obj.ProdutoCodigo = Dr["ProdutoCodigo"]?.ToString().Trim() ?? "";
                                    obj.ProdutoNome = Dr["ProdutoNome"]?.ToString().Trim() ?? "";
                                    obj.ProdutoQuantidade = Modelo._Util.Util.ConverteParaDecimal(Dr["ProdutoQuantidade"]);
                                    obj.ProdutoValorTotal = Modelo._Util.Util.ConverteParaDecimal(Dr["ProdutoValorTotal"]);
                                    obj.ProdutoDesconto = Modelo._Util.Util.ConverteParaDecimal(Dr["ProdutoDesconto"]);
                                    obj.ProdutoValorUnitario = Modelo._Util.Util.ConverteParaDecimal(Dr["ProdutoValorUnitario"]);
                                    obj.ProdutoUnidade = Dr["ProdutoUnidade"]?.ToString().Trim() ?? "";
                                    obj.ProdutoProporcao = Modelo._Util.Util.ConverteParaDecimal(Dr["ProdutoProporcao"]);
                                    obj.ProdutoPeso = Modelo._Util.Util.ConverteParaDecimal(Dr["ProdutoPeso"]);
                                    obj.ProdutoNCM = Dr["ProdutoNCM"]?.ToString().Trim() ?? "";
                                    obj.ProdutoTipo = Modelo._Util.Util.ConverteParaString(Dr["ProdutoTipo"]);
                                    obj.ProdutoCategoriaCodigo = Dr["ProdutoCategoriaCodigo"]?.ToString().Trim() ?? "";
                                    obj.ProdutoCategoriaNome = Dr["ProdutoCategoriaNome"]?.ToString().Trim() ?? "";
                                    obj.CategoriaPrincipalProduto = Dr["CategoriaPrincipalProduto"]?.ToString().Trim() ?? "";
                                    obj.ProdutoBonificado = Dr["ProdutoBonificado"]?.ToString().Trim() ?? "";
                                    obj.VendedorCodigo = Dr["VendedorCodigo"]?.ToString().Trim() ?? "";
                                    obj.VendedorNome = Dr["VendedorNome"]?.ToString().Trim() ?? "";
                                    obj.VendedorEquipeCodigo = Dr["VendedorEquipeCodigo"]?.ToString().Trim() ?? "";
                                    obj.VendedorEquipeNome = Dr["VendedorEquipeNome"]?.ToString().Trim() ?? "";
                                    obj.CentroCustoCodigo = Dr["CentroCustoCodigo"]?.ToString().Trim() ?? "";
                                    obj.CentroCustoNome = Dr["CentroCustoNome"]?.ToString().Trim() ?? "";
                                    obj.ClienteNome = Dr["ClienteNome"]?.ToString().Trim() ?? "";
                                    obj.ClienteCodigo = Dr["ClienteCodigo"]?.ToString().Trim() ?? "";
                                    obj.ClienteTerritorio = Dr["ClienteTerritorio"]?.ToString().Trim() ?? "";
                                    // These three address columns are also passed through
                                    // RemoveAcentosECaracteresEspeciais and then uppercased with
                                    // the current culture, while the other text columns are only
                                    // trimmed.
                                    obj.ClienteBairro = Util.RemoveAcentosECaracteresEspeciais(Util.ConverteParaString(Dr["ClienteBairro"])).ToUpper();
                                    obj.ClienteCidade = Util.RemoveAcentosECaracteresEspeciais(Util.ConverteParaString(Dr["ClienteCidade"])).ToUpper();
                                    obj.ClienteUF = Util.RemoveAcentosECaracteresEspeciais(Util.ConverteParaString(Dr["ClienteUF"])).ToUpper();
                                    obj.FornecedorCodigo = Modelo._Util.Util.ConverteParaString(Dr["FornecedorCodigo"]);
                                    obj.FornecedorNome = Modelo._Util.Util.ConverteParaString(Dr["FornecedorNome"]);
                                    obj.Centralizadora = Modelo._Util.Util.ConverteParaString(Dr["Centralizadora"]);

                                    // A row is added only after all its columns have mapped, so a
                                    // row that fails part way never reaches the list.
                                    TodosLista.Add(obj);
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message text of the original exception is kept: it is not attached as
                // the inner exception, so its type and stack trace do not reach the caller.
                throw new Exception("Erro ao executar LS." + Environment.NewLine + ex.Message);
            }

            // Reached only when every row was read without error; the caller gets either the full
            // list or an exception, never a partial list.
            return TodosLista;
        }

    }
}
