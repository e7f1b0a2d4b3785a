/*
 * Builds and runs a grouped statistics query over accounts and maps each row into a
 * ContaEstatisticaImpressao for printing. ContaEstatistica owns the connection and reader, and
 * hands its fresh command to MontaQueryContasEstatistica. That method must fill the command before
 * ExecuteReader runs. It writes the SELECT with its joins and grouping expressions, then passes
 * each filter to UtilPersistencia.FiltraQuery against the same command. It appends ORDER BY and
 * the sort direction last. No state is kept between calls, since each call opens its own
 * connection and builds its own command.
 */
using Modelo.Financeiro;
using Modelo.Pesquisa;
using Persistencia._Util;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;
using Modelo._Util;
using Modelo._Util.Enums;
using Util = Modelo._Util.Util;

namespace Persistencia.Financeiro
{
    public partial class ContaDAL
    {
        /// <summary>
        /// Returns one item per row of the DISTINCT query, in the query's ORDER BY order, or an
        /// empty list when nothing matches. Any exception from building, opening or reading is
        /// caught and rethrown as a plain Exception whose message is a fixed prefix, a newline and
        /// the original message.
        /// </summary>
        public static List<ContaEstatisticaImpressao> ContaEstatistica(ParametrosPesquisaContas parametros)
        {
            List<ContaEstatisticaImpressao> contas = new List<ContaEstatisticaImpressao>();

            try
            {
                using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmdSQL = conexao.CreateCommand())
                    {
                        // The command gets its text and filters before the connection opens, and
                        // the returned command is ignored because this same command object is
                        // filled in place.
                        MontaQueryContasEstatistica(parametros, cmdSQL);

                        conexao.Open();
                        using (SqlDataReader reader = cmdSQL.ExecuteReader())
                        {
                            // Reads every row. Each reader["..."] name must match an alias in the
                            // SELECT text built by MontaQueryContasEstatistica, and a renamed
                            // alias makes the SqlDataReader indexer throw for the missing column.
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    ContaEstatisticaImpressao conta = new ContaEstatisticaImpressao();

                                    // These three columns hold the concatenated grouping
                                    // expressions built from the selected totalizers, and each is
                                    // the literal empty string when no totalizer was chosen.
                                    conta.Agrupamento = Util.ConverteParaString(reader["Agrupamento"]);
                                    conta.AgrupamentoCabecalho = Util.ConverteParaString(reader["AgrupamentoCabecalho"]);
                                    conta.AgrupamentoValor = Util.ConverteParaString(reader["AgrupamentoValor"]);
                                    conta.Essencia = Util.ConverteParaString(reader["Essencia"]);

                                    // The account number is read as a 64-bit integer, and the
                                    // installment number as a regular integer.
                                    conta.Numero = Util.ConverteParaInteiro64(reader["Numero"]);
                                    conta.NumeroExterno = Util.ConverteParaString(reader["NumeroExterno"]);
                                    conta.Parcela = Util.ConverteParaInteiro(reader["Parcela"]);
                                    conta.PosicaoCodigo = Util.ConverteParaString(reader["PosicaoCodigo"]);

                                    conta.SituacaoCodigo = Util.ConverteParaString(reader["SituacaoCodigo"]);
                                    conta.MotivoCodigo = Util.ConverteParaString(reader["MotivoCodigo"]);
                                    conta.SituacaoMotivo = Util.ConverteParaString(reader["SituacaoMotivo"]);
                                    // DiasAtraso arrives already computed by the SQL CASE and is
                                    // never negative.
                                    conta.DiasAtraso = Util.ConverteParaInteiro(reader["DiasAtraso"]);
                                    conta.PercentualMulta = Util.ConverteParaDecimal(reader["PercentualMulta"]);

                                    conta.EspecieCodigo = Util.ConverteParaString(reader["EspecieCodigo"]);
                                    conta.EspecieNome = Util.ConverteParaString(reader["EspecieNome"]);

                                    conta.NaturezaCodigo = Util.ConverteParaString(reader["NaturezaCodigo"]);
                                    conta.NaturezaNome = Util.ConverteParaString(reader["NaturezaNome"]);

                                    conta.CarteiraCodigo = Util.ConverteParaString(reader["CarteiraCodigo"]);
                                    conta.CarteiraNome = Util.ConverteParaString(reader["CarteiraNome"]);


                                    conta.ClienteCodigo = Util.ConverteParaString(reader["ClienteCodigo"]);
                                    conta.ClienteNome = Util.ConverteParaString(reader["ClienteNome"]);
                                    conta.ClienteNomeReduzido = Util.ConverteParaString(reader["ClienteNomeReduzido"]);

                                    // DataPagamento is selected raw here, so for open accounts it
                                    // may be NULL in the row, unlike the formatted grouping value.
                                    conta.DataEmissao = Util.ConverteParaData(reader["DataEmissao"]);
                                    conta.DataVencimento = Util.ConverteParaData(reader["DataVencimento"]);
                                    conta.DataVencimentoOriginal = Util.ConverteParaData(reader["DataVencimentoOriginal"]);
                                    conta.DataPagamento = Util.ConverteParaData(reader["DataPagamento"]);

                                    conta.ValorOriginal = Util.ConverteParaDecimal(reader["ValorOriginal"]);
                                    conta.Valor = Util.ConverteParaDecimal(reader["Valor"]);
                                    conta.Desconto = Util.ConverteParaDecimal(reader["Desconto"]);
                                    conta.Acrescimo = Util.ConverteParaDecimal(reader["Acrescimo"]);
                                    conta.ValorPago = Util.ConverteParaDecimal(reader["ValorPago"]);

                                    // Invoice columns come from the MV join, which is a LEFT join
                                    // when no invoice or product filter is set, so they can be
                                    // NULL for accounts without an invoice.
                                    conta.ValorNota = Util.ConverteParaDecimal(reader["ValorNota"]);
                                    conta.NotaSerie = Util.ConverteParaString(reader["NotaSerie"]);
                                    conta.NotaNumero = Util.ConverteParaInteiro64(reader["NotaNumero"]);
                                    conta.NotaEntrada = Util.ConverteParaData(reader["NotaEntrada"]);

                                    conta.VendedorCodigo = Util.ConverteParaString(reader["VendedorCodigo"]);
                                    conta.VendedorNome = Util.ConverteParaString(reader["VendedorNome"]);

                                    // The team is reached through the seller's Equipe column, not
                                    // through the account itself.
                                    conta.EquipeCodigo = Util.ConverteParaString(reader["EquipeCodigo"]);
                                    conta.EquipeNome = Util.ConverteParaString(reader["EquipeNome"]);

                                    conta.CentroCustoCodigo = Util.ConverteParaString(reader["CentroCustoCodigo"]);
                                    conta.CentroCustoNome = Util.ConverteParaString(reader["CentroCustoNome"]);

                                    conta.Bordero = Util.ConverteParaString(reader["Bordero"]);
                                    // Centralizadora comes from the client record, while
                                    // NumeroExterno and Observacao come from the account.
                                    conta.Centralizadora = Util.ConverteParaString(reader["Centralizadora"]);
                                    conta.Observacao = Util.ConverteParaString(reader["Observacao"]);

                                    conta.FilialCodigo = Util.ConverteParaString(reader["FilialCodigo"]);
                                    conta.FilialNome = Util.ConverteParaString(reader["FilialNome"]);

                                    contas.Add(conta);
                                }
                            }
                        }
                    }
                }

                return contas;
            }
            catch (Exception ex)
            {
                throw new Exception("MVDAL - Falha ao executar LS." + Environment.NewLine + ex.Message);
            }
        }
        /// <summary>
        /// Writes the full statement into command.CommandText and returns the same command it was
        /// given. The SELECT column list is fixed, and only the three grouping expressions, the
        /// join kind, the filters and the ORDER BY vary with the parameters.
        /// </summary>
        public static SqlCommand MontaQueryContasEstatistica(ParametrosPesquisaContas parametros, SqlCommand command)
        {
            string texto = string.Empty;
            // The invoice, item and product joins are LEFT only when no filter touches MV or
            // Produtos, so accounts without an invoice still appear. If any of NotaSerie, Produto,
            // ProdutoCategoria, ProdutoTipo or ProdutoNCM is set, they become INNER and accounts
            // with no matching invoice item drop out. For example, setting only ProdutoNCM yields
            // INNER.
            if (Util.StringVaziaNulaEmBranco(parametros.NotaSerie) && Util.StringVaziaNulaEmBranco(parametros.Produto) && Util.StringVaziaNulaEmBranco(parametros.ProdutoCategoria) && Util.StringVaziaNulaEmBranco(parametros.ProdutoTipo) && Util.StringVaziaNulaEmBranco(parametros.ProdutoNCM))
            {
                texto = "LEFT";
            }
            else
            {
                texto = "INNER";
            }

            // Four parallel lists get one entry per recognised totalizer, in the same order.
            // selects holds label plus value, titulos only the label, campos only the value, and
            // orderbys holds the sort columns.
            var selects = new List<string>();
            var titulos = new List<string>();
            var campos = new List<string>();
            var orderbys = new List<string>();

            // Totalizers are handled in list order, which sets both the order of the concatenated
            // grouping text and the ORDER BY priority. A name that matches no case adds nothing to
            // any list.
            for (int i = 0; i < parametros.ListaTotalizadoresSelecionados.Count; i++)
            {
                string agrupamento = parametros.ListaTotalizadoresSelecionados[i];
                switch (agrupamento)
                {
                    case "Essencia":
                        {
                            // Maps the P and R codes to readable text for grouping, while sorting
                            // still uses the raw Contas.Essencia code.
                            string valor = @"case 
	when Contas.Essencia = 'P' then 'Pagar' 
	when Contas.Essencia = 'R' then 'Receber'
	else Contas.Situacao 
end";
                            orderbys.Add("Contas.Essencia");
                            selects.Add("'Essência: ' + " + valor);
                            titulos.Add("'Essência'");
                            campos.Add(valor);
                            break;
                        }
                    case "SituacaoMotivo":
                        {
                            // Same status mapping as the SituacaoMotivo column in the SELECT.
                            // Sorting is by the raw Situacao and Motivo codes rather than by the
                            // text.
                            string valor = @"case 
	when Contas.Situacao = 'A' and Contas.Motivo = 'A' then 'Aberta' 
	when Contas.Situacao = 'L' and Contas.Motivo = 'P' then 'Liquidada Paga'
	when Contas.Situacao = 'L' and Contas.Motivo = 'R' then 'Liquidada Renegociada'
	when Contas.Situacao = 'L' and Contas.Motivo = 'C' then 'Liquidada Cancelada'
	else Contas.Situacao 
end";
                            orderbys.Add("Contas.Situacao, Contas.Motivo");
                            selects.Add("'Status: ' + " + valor);
                            titulos.Add("'Status'");
                            campos.Add(valor);
                            break;
                        }
                    case "Especie":
                        {
                            // Grouping text is the trimmed name followed by the trimmed code in
                            // parentheses. Sorting uses the EspecieNome select alias, so groups
                            // are ordered by name.
                            string valor = @"trim(Especies.Nome) + '(' + trim(Contas.Especie) + ')' ";
                            orderbys.Add("EspecieNome");
                            selects.Add("'Espécie: ' + " + valor);
                            titulos.Add("'Espécie'");
                            campos.Add(valor);
                            break;
                        }
                    case "Natureza":
                        {
                            string valor = @"trim(Naturezas.Nome) + '(' + trim(Contas.Natureza) + ')' ";
                            orderbys.Add("NaturezaNome");
                            selects.Add("'Natureza: ' + " + valor);
                            titulos.Add("'Natureza'");
                            campos.Add(valor);
                            break;
                        }
                    case "Carteira":
                        {
                            string valor = @"trim(Carteiras.Nome) + '(' + trim(Contas.Carteira) + ')' ";
                            orderbys.Add("CarteiraNome");
                            selects.Add("'Carteira: ' + " + valor);
                            titulos.Add("'Carteira'");
                            campos.Add(valor);
                            break;
                        }
                    case "CentroCusto":
                        {
                            string valor = @"trim(CCustos.Nome) + '(' + trim(Contas.CCusto) + ')' ";
                            orderbys.Add("CentroCustoNome");
                            selects.Add("'Centro Custo: ' + " + valor);
                            titulos.Add("'Centro Custo'");
                            campos.Add(valor);
                            break;
                        }
                    case "Cliente":
                        {
                            string valor = @"trim(Clifor.Nome) + '(' + trim(Contas.Clifor) + ')' ";
                            orderbys.Add("ClienteNome");
                            selects.Add("'Cliente: ' + " + valor);
                            titulos.Add("'Cliente'");
                            campos.Add(valor);
                            break;
                        }
                    case "DataEmissao":
                        {
                            // The value is formatted as day/month/year text for display, but
                            // sorting uses the raw date column. That way groups come out in
                            // calendar order rather than ordered by the day digits of the text.
                            string valor = @"format(Contas.DataEmissao, 'dd/MM/yyyy')";
                            orderbys.Add("Contas.DataEmissao");
                            selects.Add("'Emissao: ' + " + valor);
                            titulos.Add("'Emissao'");
                            campos.Add(valor);
                            break;
                        }
                    case "DataVencimento":
                        {
                            string valor = @"format(Contas.DataVencimento, 'dd/MM/yyyy')";
                            orderbys.Add("Contas.DataVencimento");
                            selects.Add("'Vencimento: ' + " + valor);
                            titulos.Add("'Vencimento'");
                            campos.Add(valor);
                            break;
                        }
                    case "DataPagamento":
                        {
                            // isnull turns a missing payment date into an empty string. Otherwise
                            // the NULL would make the whole concatenated grouping expression NULL
                            // for open accounts.
                            string valor = @"isnull(format(Contas.DataPagamento, 'dd/MM/yyyy'), '')";
                            orderbys.Add("Contas.DataPagamento");
                            selects.Add("'Pagamento: ' + " + valor);
                            titulos.Add("'Pagamento'");
                            campos.Add(valor);
                            break;
                        }
                    case "Vendedor":
                        {
                            string valor = @"trim(Vendedores.Nome) + '(' + trim(Contas.Vendedor) + ')' ";
                            // Unlike the other name-and-code groupings, sellers are sorted by code
                            // rather than by name.
                            orderbys.Add("VendedorCodigo");
                            selects.Add("'Vendedor: ' + " + valor);
                            titulos.Add("'Vendedor'");
                            campos.Add(valor);
                            break;
                        }
                    case "EquipeVenda":
                        {
                            // The team code is taken from Equipes, reached through the seller,
                            // since the account has no team column of its own.
                            string valor = @"trim(Equipes.Nome) + '(' + trim(Equipes.Codigo) + ')' ";
                            orderbys.Add("EquipeNome");
                            selects.Add("'Equipe Ven.: ' + " + valor);
                            titulos.Add("'Equipe Ven.'");
                            campos.Add(valor);
                            break;
                        }
                    case "Filial":
                        {
                            string valor = @"trim(Filiais.Nome) + '(' + trim(Contas.Filial) + ')' ";
                            orderbys.Add("FilialNome");
                            selects.Add("'Filial: ' + " + valor);
                            titulos.Add("'Filial.'");
                            campos.Add(valor);
                            break;
                        }
                }
            }

            // Each list is joined with a pipe separator expression so SQL concatenates the parts
            // into one string. For example, Especie then Filial gives "'Espécie: ' +
            // trim(Especies.Nome)... + ' | ' + 'Filial: ' + trim(Filiais.Nome)...", which yields
            // text like "Espécie: X(01) | Filial: Y(02)". An empty list becomes the SQL literal ''
            // so the column still exists.
            string selectAgrupador = selects.Count == 0 ? "''" : string.Join(" + ' | ' + ", selects);
            string selectTitulo = titulos.Count == 0 ? "''" : string.Join(" + ' | ' + ", titulos);
            string selectValor = campos.Count == 0 ? "''" : string.Join(" + ' | ' + ", campos);

            // SET DATEFORMAT ymd fixes how date strings are read in this batch. DISTINCT collapses
            // the duplicate rows that the MVItens join produces, one per invoice item, because no
            // item or product column is selected. DiasAtraso counts days from due date to payment
            // for L accounts, or to the current date for A accounts, floored at zero and 0 for
            // other situations. For example, paying 10 days late gives 10, and paying 3 days early
            // gives -3, clamped to 0. The ReadUncommitted table hint reads Contas without waiting
            // on locks, and the text ends in an always-true WHERE so it stays valid whatever later
            // filters do.
            command.CommandText = $@"    SET DATEFORMAT ymd;

    SELECT DISTINCT
            {selectAgrupador} as Agrupamento, 
            {selectTitulo} as AgrupamentoCabecalho, 
            {selectValor} as AgrupamentoValor, 
            Contas.Numero AS Numero,
            Contas.Parcela AS Parcela,
            Contas.Posicao AS PosicaoCodigo,
            Contas.Situacao AS SituacaoCodigo,
            Contas.Motivo AS MotivoCodigo,
            Contas.Essencia AS Essencia,
            case 
	            when Contas.Situacao = 'A' and Contas.Motivo = 'A' then 'Aberta' 
	            when Contas.Situacao = 'L' and Contas.Motivo = 'P' then 'Liquidada Paga'
	            when Contas.Situacao = 'L' and Contas.Motivo = 'R' then 'Liquidada Renegociada'
	            when Contas.Situacao = 'L' and Contas.Motivo = 'C' then 'Liquidada Cancelada'
	            else Contas.Situacao 
            end as SituacaoMotivo,
            CASE
                WHEN Contas.Situacao = 'L' THEN CASE
                                                    WHEN 0 > dateDiff(DAY, Contas.DataVencimento, Contas.DataPagamento) THEN 0
                                                    ELSE dateDiff(DAY, Contas.DataVencimento, Contas.DataPagamento)
                                                END
                WHEN Contas.Situacao = 'A' THEN CASE
                                                    WHEN 0 > dateDiff(DAY, Contas.DataVencimento, getDate()) THEN 0
                                                    ELSE dateDiff(DAY, Contas.DataVencimento, getDate())
                                                END
                ELSE 0
            END AS DiasAtraso,
            Contas.PercMulta AS PercentualMulta,
            Contas.Especie AS EspecieCodigo,
            Especies.Nome AS EspecieNome,
            Contas.Natureza AS NaturezaCodigo,
            Naturezas.Nome AS NaturezaNome,
            Contas.Carteira AS CarteiraCodigo,
            Carteiras.Nome AS CarteiraNome,
            Contas.Clifor AS ClienteCodigo,
            Clifor.Nome AS ClienteNome,
            Clifor.NomeReduzido AS ClienteNomeReduzido,
            Contas.DataEmissao AS DataEmissao,
            Contas.DataVencimento AS DataVencimento,
            Contas.DataVencimentoOriginal AS DataVencimentoOriginal,
            Contas.DataPagamento AS DataPagamento,
            Contas.ValorOriginal AS ValorOriginal,
            Contas.Valor AS Valor,
            Contas.VrDesconto AS Desconto,
            Contas.VrAcrescimo AS Acrescimo,
            Contas.VrPago AS ValorPago,
            MV.Valor AS ValorNota,
            MV.Serie AS NotaSerie,
            MV.Numero AS NotaNumero,
            MV.DataEntSai AS NotaEntrada,
            Contas.Vendedor as VendedorCodigo,
            Vendedores.Nome AS VendedorNome,
            Equipes.Codigo AS EquipeCodigo,
            Equipes.Nome AS EquipeNome,
            Contas.CCusto as CentroCustoCodigo,
            CCustos.Nome AS CentroCustoNome,
            Contas.Bordero AS Bordero,
            Clifor.Centralizadora AS Centralizadora,
            Contas.NumExterno AS NumeroExterno,
            Contas.Texto AS Observacao,
            Contas.Filial AS FilialCodigo,
            Filiais.Nome as FilialNome
    FROM Contas (ReadUncommitted)
    inner join Filiais on Filiais.Codigo = Contas.Filial
    inner join Clifor on Clifor.Codigo = Contas.Clifor
    inner join Vendedores on Vendedores.Codigo = Contas.Vendedor
    inner join Equipes on Equipes.Codigo = Vendedores.Equipe
    inner join Especies on Especies.Codigo = Contas.Especie
    inner join Naturezas on Naturezas.Id = contas.Natureza
    inner join Carteiras on Carteiras.Codigo = contas.Carteira
    inner join CCustos on CCustos.Codigo = Contas.CCusto

    {texto} join MV on MV.seq = Contas.SeqNota
    {texto} join MVItens on MVItens.SeqNota = mv.Seq
    {texto} join Produtos on Produtos.Codigo = MVItens.Produto

    WHERE 1 = 1";

            // Each selected status adds a Motivo code and a Situacao code. For example, Paga plus
            // Cancelada gives motivos P, C and situacoes L, L before de-duplication.
            List<string> motivos = new List<string>();
            List<string> situacoes = new List<string>();
            if (parametros.StatusAberta)
            {
                motivos.Add("A");
                situacoes.Add("A");
            }
            if (parametros.StatusLiquidadaPaga)
            {
                motivos.Add("P");
                situacoes.Add("L");
            }
            if (parametros.StatusLiquidadaCancelada)
            {
                motivos.Add("C");
                situacoes.Add("L");
            }
            if (parametros.StatusLiquidadaRenegociada)
            {
                motivos.Add("R");
                situacoes.Add("L");
            }
            // Removes repeats, since every liquidated status adds its own L.
            motivos = motivos.Distinct().ToList();
            situacoes = situacoes.Distinct().ToList();

            // Account kinds to keep are P for payable and R for receivable, taken from the two
            // checkboxes.
            List<string> essencias = new List<string>();
            if (parametros.ContaPagar) essencias.Add("P");
            if (parametros.ContaReceber) essencias.Add("R");

            // Each date column is filtered with Between over an inclusive lower and upper bound
            // taken from the parameters.
            UtilPersistencia.FiltraQuery("Contas.DataEmissao", new ValorClausulaSQL(new List<DateOnly>() { parametros.DataEmissaoInf, parametros.DataEmissaoSup }, EnumSQLClausulaOperador.Between), command);
            UtilPersistencia.FiltraQuery("Contas.DataVencimento", new ValorClausulaSQL(new List<DateOnly>() { parametros.DataVencimentoInf, parametros.DataVencimentoSup }, EnumSQLClausulaOperador.Between), command);
            UtilPersistencia.FiltraQuery("Contas.DataPagamento", new ValorClausulaSQL(new List<DateOnly>() { parametros.DataPagamentoInf, parametros.DataPagamentoSup }, EnumSQLClausulaOperador.Between), command);

            // Code-based filters use the In operator with the parameter values. The calls are made
            // after CommandText is set so they work on the finished SELECT.
            UtilPersistencia.FiltraQuery("Contas.Numero", new ValorClausulaSQL(parametros.Numero, EnumSQLClausulaOperador.In), command);
            UtilPersistencia.FiltraQuery("Contas.Filial", new ValorClausulaSQL(parametros.Filial, EnumSQLClausulaOperador.In), command);
            UtilPersistencia.FiltraQuery("Contas.CCusto", new ValorClausulaSQL(parametros.CentroCusto, EnumSQLClausulaOperador.In), command);
            UtilPersistencia.FiltraQuery("Contas.Natureza", new ValorClausulaSQL(parametros.Natureza, EnumSQLClausulaOperador.In), command);
            UtilPersistencia.FiltraQuery("Contas.Carteira", new ValorClausulaSQL(parametros.Carteira, EnumSQLClausulaOperador.In), command);
            UtilPersistencia.FiltraQuery("Contas.Especie", new ValorClausulaSQL(parametros.Especie, EnumSQLClausulaOperador.In), command);
            // Observation text is matched with Like, while the other code filters use the In
            // operator.
            UtilPersistencia.FiltraQuery("Contas.Texto", new ValorClausulaSQL(parametros.Texto, EnumSQLClausulaOperador.Like), command);
            // Client and credit-category filters use the Clifor join, and the team filter goes
            // through the seller's team.
            UtilPersistencia.FiltraQuery("Contas.CliFor", new ValorClausulaSQL(parametros.Cliente, EnumSQLClausulaOperador.In), command);
            UtilPersistencia.FiltraQuery("CliFor.CatCredito", new ValorClausulaSQL(parametros.CategoriaCredito, EnumSQLClausulaOperador.In), command);
            UtilPersistencia.FiltraQuery("Contas.Vendedor", new ValorClausulaSQL(parametros.Vendedor, EnumSQLClausulaOperador.In), command);
            UtilPersistencia.FiltraQuery("Equipes.Codigo", new ValorClausulaSQL(parametros.EquipeVenda, EnumSQLClausulaOperador.In), command);
            // These columns exist only through the MV, MVItens and Produtos joins. Setting any of
            // them is what switched those joins to INNER above.
            UtilPersistencia.FiltraQuery("MV.Serie", new ValorClausulaSQL(parametros.NotaSerie, EnumSQLClausulaOperador.In), command);
            UtilPersistencia.FiltraQuery("Produtos.Codigo", new ValorClausulaSQL(parametros.Produto, EnumSQLClausulaOperador.In), command);
            UtilPersistencia.FiltraQuery("Produtos.Categoria", new ValorClausulaSQL(parametros.ProdutoCategoria, EnumSQLClausulaOperador.In), command);
            UtilPersistencia.FiltraQuery("Produtos.Tipo", new ValorClausulaSQL(parametros.ProdutoTipo, EnumSQLClausulaOperador.In), command);
            UtilPersistencia.FiltraQuery("Produtos.NCM", new ValorClausulaSQL(parametros.ProdutoNCM, EnumSQLClausulaOperador.In), command);

            // Motivo and Situacao are filtered as two independent In lists built from the status
            // checkboxes.
            UtilPersistencia.FiltraQuery("Contas.Motivo", new ValorClausulaSQL(motivos, EnumSQLClausulaOperador.In), command);
            UtilPersistencia.FiltraQuery("Contas.Situacao", new ValorClausulaSQL(situacoes, EnumSQLClausulaOperador.In), command);

            UtilPersistencia.FiltraQuery("Contas.Essencia", new ValorClausulaSQL(essencias, EnumSQLClausulaOperador.In), command);

            // The ORDER BY goes after every filter call, so it stays at the end of the statement.
            // With no totalizer it sorts by account number, and otherwise by the totalizer sort
            // columns in selection order.
            command.CommandText += orderbys.Count == 0 ? " ORDER BY Contas.Numero" : $" ORDER BY {string.Join(", ", orderbys)} ";
            // The direction keyword follows only the last ORDER BY expression, so in SQL it
            // applies just to that column and earlier columns keep ascending order. For example,
            // "Contas.Situacao, Contas.Motivo DESC" sorts only Motivo descending.
            command.CommandText += parametros.OrdenarMaiorParaMenor ? " DESC " : " ASC ";

            // Returns the same command it was given, now holding the full text and whatever
            // FiltraQuery placed on it.
            return command;
        }
    }
}
