/*
 * Builds and runs a SQL query over Contas rows joined with their MV invoice data, narrows it with
 * the search parameters, and turns each row into a ComissaoSimplificada commission line. The query
 * splits an invoice's taxes, discount and extra charges evenly across its installments. The read
 * loop then adjusts each installment's paid value according to the parameter flags and applies the
 * salesperson's percentage. As it goes, it adds each line's commission into the matching entry of
 * the salesperson list passed in, so the caller gets per-row details in the result and
 * per-salesperson totals in that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using mfin = Modelo.Financeiro;
using Persistencia._Util;
using Modelo._Util.Enums;
using CliforDAL = Persistencia.Cadastro.CliforDAL;
using Modelo.Pesquisa;
using Modelo.Financeiro;
using System.Data.Common;
using Modelo.Comissao;

namespace Persistencia.Financeiro
{
    public partial class ContaDAL
    {
        /// <summary>
        /// Pairs a Contas number with a Carteira code.
        /// </summary>
        public record RecebimentoNumeroCarteira(int NumeroConta, string CodigoCarteira);

        /// <summary>
        /// Returns one commission line per distinct query row and also mutates
        /// listaComissaoVendedores by adding to its Comissao totals. The list must not be null,
        /// because FirstOrDefault is called on it for every row.
        /// </summary>
        public static List<ComissaoSimplificada> ContaComissaoSimplificada(ParametrosPesquisaComissaoSimplificada parametros, List<ComissaoVendedorSimplificada> listaComissaoVendedores)
        {
            // Any failure, including SQL or conversion errors, is rethrown as a new Exception
            // whose message carries only a fixed prefix plus the original message.
            try
            {

                // The joins to MVItens and MVImpostos yield one row per item and tax, but no
                // selected column comes from those outer joins, so distinct collapses the copies
                // back to one row per installment. Each per-installment share divides a
                // whole-invoice figure by the count of Contas rows that share the same SeqNota.
                // For example, invoice taxes of 90 spread over 3 installments give an
                // ImpostoSubtrair of 30. Only taxes flagged '+' on items whose Bonificacao is 'N'
                // are summed. The salesperson join and the Essencia letter ('R' when OrigemVendas,
                // else 'P') are spliced into the text from the parameters.
                string sqlCommand = $@"select distinct
	Contas.Numero,
	Contas.Clifor as CliforCodigo,
	Clifor.Nome as CliforNome,

    Vendedores.Codigo as VendedorCodigo,
    Vendedores.Nome as VendedorNome,
    Vendedores.NomeReduzido as VendedorNomeReduzido,

	Contas.Filial as FilialCodigo,
	Filiais.Nome as FilialNome,
	Contas.Carteira as CarteiraCodigo,
	Carteiras.Nome as CarteiraNome,
	Contas.Usuario as UsuarioCodigo,
	Usuarios.Nome as UsuarioNome,
	MV.Valor as NotaValor,
	MV.DespesaDentro as NotaDespesas,	
	MV.Desconto as NotaDescontos,
	-- VALOR TOTAL DO IMPOSTO DA NOTA
	(
		select SUM(coalesce(MVImpostos.Valor, 0)) as Imposto
		from mv
		inner join MVItens on MVItens.SeqNota = mv.Seq
		left join MVImpostos on MVImpostos.SeqItem = MVItens.Seq 
		and MVImpostos.FlagSomaNota = '+' 
		and MVItens.Bonificacao IN ('N') -- ATENÇÃO
		where mv.seq = Contas.SeqNota
		group by mv.Seq
	) as NotaImpostos,
	-- TOTAL DE PARCELAS DA NOTA
	(
		select  COUNT(cc.SeqNota) 
		from contas cc 
		where cc.SeqNota = Contas.SeqNota 
		group by cc.SeqNota
	) as NotaParcelas,
	-- CALCULO DE IMPOSTO CONSIDERANDO A QUANTIDADE DE PARCELAS
	(
		select SUM(coalesce(MVImpostos.Valor, 0)) as Imposto
		from mv
		inner join MVItens on MVItens.SeqNota = mv.Seq
		left join MVImpostos on MVImpostos.SeqItem = MVItens.Seq 
		and MVImpostos.FlagSomaNota = '+' 
		and MVItens.Bonificacao IN ('N') -- ATENÇÃO
		where mv.seq = Contas.SeqNota
		group by mv.Seq
	) /
	(
		select  COUNT(cc.SeqNota) 
		from contas cc 
		where cc.SeqNota = Contas.SeqNota 
		group by cc.SeqNota
	) as ImpostoSubtrair,
	-- CALCULO DE DESCONTO NFE CONSIDERANDO A QUANT. DE PARCELAS
	case when MV.Desconto is null or MV.Desconto = 0 then 0 else 
		MV.Desconto / (
		select  COUNT(cc.SeqNota) 
		from contas cc 
		where cc.SeqNota = Contas.SeqNota 
		group by cc.SeqNota
	) 	
	end as DescontoNotaSomar,
	-- CALCULO DE ACRESCIMOS NFE CONSIDERANDO A QUANT. DE PARCELAS
	case when MV.DespesaDentro is null or MV.DespesaDentro = 0 then 0 else 
		MV.DespesaDentro / (
		select  COUNT(cc.SeqNota) 
		from contas cc 
		where cc.SeqNota = Contas.SeqNota 
		group by cc.SeqNota
	) 	
	end as AcrescimosNotaSubtrair, 
	Contas.Parcela, 
	Contas.SeqNota as NotaId,
    MV.Numero as NotaNumero,
    MV.Serie as NotaSerie,
	Contas.Situacao,
	Contas.Posicao,
	Contas.DataEmissao,
	Contas.DataVencimento,
	Contas.DataPagamento,
	Contas.VRPago as Valor,
	Contas.VrAcrescimo as AcrescimosSubtrair,
    Contas.VrDesconto as DescontoSomar,
    Contas.VrDesconto
from Contas
inner join Filiais on Filiais.Codigo = Contas.Filial
inner join Clifor on Clifor.Codigo = Contas.Clifor
inner join Vendedores on {(parametros.UtilizarVendedorCadastro ? "Vendedores.Codigo = Clifor.Vendedor" : "Vendedores.Codigo = Contas.Vendedor")}
inner join Usuarios on Usuarios.Codigo = Contas.Usuario
inner join Carteiras on Carteiras.Codigo = Contas.Carteira
left join MV on MV.Seq = Contas.SeqNota
left join MVItens on MVItens.SeqNota = Contas.SeqNota
left join MVImpostos on MVImpostos.SeqItem = MVItens.Seq and MVImpostos.FlagSomaNota = '+' and MVItens.Bonificacao IN ('N')
where 
    Contas.Essencia = '{(parametros.OrigemVendas ? "R" : "P")}'";

                // The connection string comes from the global configuration; both the connection
                // and the command are disposed when the method exits.
                using var connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao);
                using var command = connection.CreateCommand();
                command.CommandText = sqlCommand;

                // Situacao always includes L and Motivo always includes P. IncluirTitulosEmAberto
                // widens them to L, A and P, A, R, so open titles are listed alongside paid ones.
                var situacoes = new List<string>();
                var motivos = new List<string>();
                situacoes.Add("L");
                motivos.Add("P");
                if (parametros.IncluirTitulosEmAberto)
                {
                    situacoes.Add("A");
                    motivos.Add("A");
                    motivos.Add("R");
                }

                // Must name the same column the salesperson join uses, so that filtering by
                // VendedoresLista matches the salesperson whose code is returned in
                // VendedorCodigo.
                var vendedor = parametros.UtilizarVendedorCadastro ? "Clifor.Vendedor" : "Contas.Vendedor";

                // Each FiltraQuery call receives the command itself, so every filter must be added
                // before the order by text is appended further down. The date ranges use Between
                // on the initial and final values.
                UtilPersistencia.FiltraQuery("Contas.DataEmissao", new ValorClausulaSQL(new List<DateOnly> { parametros.EmissaoInicial, parametros.EmissaoFinal }, EnumSQLClausulaOperador.Between, ""), command, "and", "");
                UtilPersistencia.FiltraQuery("Contas.DataVencimento", new ValorClausulaSQL(new List<DateOnly> { parametros.VencimnetoInicial, parametros.VencimnetoFinal }, EnumSQLClausulaOperador.Between, ""), command, "and", "");
                UtilPersistencia.FiltraQuery("Contas.DataPagamento", new ValorClausulaSQL(new List<DateOnly> { parametros.PagamentoInicial, parametros.PagamentoFinal }, EnumSQLClausulaOperador.Between, ""), command, "and", "");
                UtilPersistencia.FiltraQuery("Contas.Filial", new ValorClausulaSQL(parametros.FiliaisLista, EnumSQLClausulaOperador.In), command, "and", "");
                UtilPersistencia.FiltraQuery("Contas.Carteira", new ValorClausulaSQL(parametros.CarteiraLista, EnumSQLClausulaOperador.In), command, "and", "");
                UtilPersistencia.FiltraQuery("Contas.CliFor", new ValorClausulaSQL(parametros.ClienteLista, EnumSQLClausulaOperador.In), command, "and", "");
                UtilPersistencia.FiltraQuery(vendedor, new ValorClausulaSQL(parametros.VendedoresLista, EnumSQLClausulaOperador.In), command, "and", "");
                UtilPersistencia.FiltraQuery("Contas.Usuario", new ValorClausulaSQL(parametros.UsuariosLista, EnumSQLClausulaOperador.In), command, "and", "");
                UtilPersistencia.FiltraQuery("MV.Serie", new ValorClausulaSQL(parametros.MVSerieLista, EnumSQLClausulaOperador.In), command, "and", "");
                UtilPersistencia.FiltraQuery("MV.Numero", new ValorClausulaSQL(parametros.MVNumeroLista, EnumSQLClausulaOperador.In), command, "and", "");
                UtilPersistencia.FiltraQuery("MV.Seq", new ValorClausulaSQL(parametros.MVIdLista, EnumSQLClausulaOperador.In), command, "and", "");
                // Motivo and Situacao are filtered with the lists built above rather than with
                // caller input.
                UtilPersistencia.FiltraQuery("Contas.Motivo", new ValorClausulaSQL(motivos, EnumSQLClausulaOperador.Equals, ""), command, "and", "");
                UtilPersistencia.FiltraQuery("Contas.Situacao", new ValorClausulaSQL(situacoes, EnumSQLClausulaOperador.Equals, ""), command, "and", "");
                // Rows are grouped by salesperson, and by Filial first when OrdernarPorFilial is
                // set, then by account number and installment. The returned list keeps this order.
                command.CommandText = command.CommandText + "order by " + (parametros.OrdernarPorFilial ? "Contas.Filial," : "") + " VendedorCodigo, Contas.Numero, Contas.Parcela ";

                // The connection is opened only after the full command text has been built.
                connection.Open();
                var com = new List<ComissaoSimplificada>();
                using (var reader = command.ExecuteReader())
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            var comissao = new ComissaoSimplificada();
                            comissao.Numero = Util.ConverteParaString(reader["Numero"]);
                            comissao.CliforCodigo = Util.ConverteParaString(reader["CliforCodigo"]);
                            comissao.CliforNome = Util.ConverteParaString(reader["CliforNome"]);
                            comissao.VendedorCodigo = Util.ConverteParaString(reader["VendedorCodigo"]);
                            comissao.VendedorNome = Util.ConverteParaString(reader["VendedorNome"]);
                            comissao.VendedorNomeReduzido = Util.ConverteParaString(reader["VendedorNomeReduzido"]);
                            comissao.FilialCodigo = Util.ConverteParaString(reader["FilialCodigo"]);
                            comissao.FilialNome = Util.ConverteParaString(reader["FilialNome"]);
                            comissao.CarteiraCodigo = Util.ConverteParaString(reader["CarteiraCodigo"]);
                            comissao.CarteiraNome = Util.ConverteParaString(reader["CarteiraNome"]);
                            comissao.UsuarioCodigo = Util.ConverteParaString(reader["UsuarioCodigo"]);
                            comissao.UsuarioNome = Util.ConverteParaString(reader["UsuarioNome"]);
                            comissao.NotaValor = Util.ConverteParaDecimal(reader["NotaValor"]);
                            comissao.NotaDespesas = Util.ConverteParaDecimal(reader["NotaDespesas"]);
                            comissao.NotaDescontos = Util.ConverteParaDecimal(reader["NotaDescontos"]);
                            comissao.NotaImpostos = Util.ConverteParaDecimal(reader["NotaImpostos"]);
                            comissao.NotaParcelas = Util.ConverteParaInteiro(reader["NotaParcelas"]);
                            comissao.ImpostoSubtrair = Util.ConverteParaDecimal(reader["ImpostoSubtrair"]);
                            comissao.DescontoSomar = Util.ConverteParaDecimal(reader["DescontoSomar"]);
                            comissao.AcrescimosSubtrair = Util.ConverteParaDecimal(reader["AcrescimosSubtrair"]);
                            comissao.Parcela = Util.ConverteParaInteiro(reader["Parcela"]);
                            comissao.NotaId = Util.ConverteParaString(reader["NotaId"]);
                            comissao.NotaSerie = Util.ConverteParaString(reader["NotaSerie"]);
                            comissao.NotaNumero = Util.ConverteParaString(reader["NotaNumero"]);
                            comissao.Situacao = Util.ConverteParaString(reader["Situacao"]);
                            comissao.Posicao = Util.ConverteParaString(reader["Posicao"]);
                            comissao.DataEmissao = Util.ConverteParaDateOnly(reader["DataEmissao"]);
                            comissao.DataVencimento = Util.ConverteParaDateOnly(reader["DataVencimento"]);
                            comissao.DataPagamento = Util.ConverteParaDateOnly(reader["DataPagamento"]);
                            comissao.Valor = Util.ConverteParaDecimal(reader["Valor"]);
                            // Matches by exact string equality on the salesperson code and takes
                            // the first hit. With no match, the percentage is zero and no total in
                            // the list is touched.
                            var comissaoVendedor = listaComissaoVendedores.FirstOrDefault(x => x.Codigo == comissao.VendedorCodigo);
                            // Starts from VRPago, the amount paid on this installment, not from
                            // the invoice total. For example, a Valor of 1000 with all three flags
                            // set, AcrescimosSubtrair 20, ImpostoSubtrair 30 and DescontoSomar 10
                            // gives 1000 - 20 - 30 + 10 = 960.
                            decimal valorCalcular = comissao.Valor;
                            decimal valorComissaoCalcular = comissaoVendedor?.Porcentagem ?? decimal.Zero;
                            if (parametros.SubtrairAcrescimos) valorCalcular -= comissao.AcrescimosSubtrair;
                            if (parametros.SubtrairImpostos) valorCalcular -= comissao.ImpostoSubtrair;
                            // DescontoSomar holds the installment's own VrDesconto, not the
                            // invoice discount share computed in the query.
                            if (parametros.SomarDescontos) valorCalcular += comissao.DescontoSomar;
                            // The adjusted base and the percentage are stored on the line so the
                            // caller can see how ComissaoValor was derived.
                            comissao.ValorCalculado = valorCalcular;
                            comissao.ComissaoPercentual = valorComissaoCalcular;
                            comissao.ComissaoValor = Util.CalculaPorcentagem(valorCalcular, valorComissaoCalcular);
                            // Adds to whatever Comissao already holds, so reusing the same list
                            // across calls accumulates totals unless the caller resets them first.
                            if (comissaoVendedor != null) comissaoVendedor.Comissao += comissao.ComissaoValor;
                            com.Add(comissao);
                        }
                    }
                }

                // Returns an empty list when no rows match.
                return com;
            }
            catch (Exception ex)
            {
                // Only the message text of the caught exception is kept in the new exception.
                throw new Exception("ContaDAL - Falha ao executar ContaComissaoSimplificada." + Environment.NewLine + ex.Message);
            }
        }
    }
}
