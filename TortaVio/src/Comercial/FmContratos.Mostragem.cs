using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Data.SqlClient;
using Modelo.Comercial;

namespace TortaVio.Comercial
{
    // Members that CmId_Leave and CmCliente_Leave call and no file of the screen held: the CFOP
    // proposed for the contract's customer and the lists of the notes, summary and cash-flow tabs.
    public partial class FmContratos : Form
    {
        /// <summary>
        /// Proposes the outgoing CFOP for the contract's customer and branch by the CFOP rules; an
        /// empty result keeps the current selection.
        /// </summary>
        private void PreencheCFOP(Contrato objeto)
        {
            if (objeto?.Cliente == null) return;
            Modelo.Configuracao.RegraCFOP regra = new Modelo.Configuracao.RegraCFOP();
            regra.Fato = "SAI";
            regra.TipoNota = "N";
            regra.Agente = objeto.Cliente.Codigo ?? "";
            regra.EstadoDestino = objeto.Cliente.Estado ?? "";
            regra.Filial = objeto.Filial?.Codigo ?? "";
            regra.EstadoOrigem = objeto.Filial?.Estado ?? "";
            regra.FlagDentro = regra.EstadoOrigem.Trim() == regra.EstadoDestino.Trim() ? "S" : "N";
            regra.Natureza = objeto.CodNatureza ?? "";
            if (Persistencia.Configuracao.RegraCFOPDAL.Integrar(regra) && regra.CFOP.Codigo != "")
                CmCFOP.SelectedValue = regra.CFOP.Codigo;
        }

        /// <summary>
        /// Runs a query with the contract id as its only parameter and hands each row to the caller.
        /// </summary>
        private void LerLinhas(string query, Action<SqlDataReader> linha)
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.CommandText = query;
                command.Parameters.Add(new SqlParameter("@Contrato", contrato.Id));
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read()) linha(reader);
                }
            }
        }

        private static void Cabecalho(ListView lista, params string[] colunas)
        {
            lista.View = View.Details;
            lista.FullRowSelect = true;
            if (lista.Columns.Count > 0) return;
            foreach (string coluna in colunas) lista.Columns.Add(coluna, 110);
        }

        /// <summary>
        /// Lists the contract's own invoice lines (ContratosMV links each item to a note line).
        /// </summary>
        private void MostragemNotasProprias()
        {
            CmNotasProprias.Items.Clear();
            Cabecalho(CmNotasProprias, "Item", "Série", "Número", "Emissão", "Produto", "Valor");
            LerLinhas(@"select ContratosMV.Item, MV.Serie, MV.Numero, MV.DataEmissao, MVItens.Produto, MVItens.Valor
 from ContratosMV
 inner join MVItens on MVItens.Seq = ContratosMV.SeqNotaItem
 inner join MV on MV.Seq = MVItens.SeqNota
 where ContratosMV.Contrato = @Contrato
 order by MV.DataEmissao", r => CmNotasProprias.Items.Add(new ListViewItem(new[] {
                r["Item"].ToString(), r["Serie"].ToString().Trim(), r["Numero"].ToString(),
                Convert.ToDateTime(r["DataEmissao"]).ToString("dd/MM/yyyy"), r["Produto"].ToString().Trim(),
                Convert.ToDecimal(r["Valor"]).ToString("N2") })));
        }

        /// <summary>
        /// Lists the third-party notes recorded against the contract.
        /// </summary>
        private void MostragemNotasTerceiros()
        {
            CmNotasTerceiros.Items.Clear();
            Cabecalho(CmNotasTerceiros, "Id", "Item", "Série", "Número", "Emissão", "Fornecedor", "Valor");
            LerLinhas(@"select Id, Item, Serie, Numero, DataEmissao, Fornecedor, Valor
 from ContratosNotasTerceiros
 where Contrato = @Contrato
 order by DataEmissao", r => CmNotasTerceiros.Items.Add(new ListViewItem(new[] {
                r["Id"].ToString(), r["Item"].ToString(), r["Serie"].ToString().Trim(), r["Numero"].ToString(),
                Convert.ToDateTime(r["DataEmissao"]).ToString("dd/MM/yyyy"), r["Fornecedor"].ToString().Trim(),
                Convert.ToDecimal(r["Valor"]).ToString("N2") })));
        }

        /// <summary>
        /// One line per contract item: what was invoiced on own notes, what third-party notes cost,
        /// and the difference.
        /// </summary>
        private void MostragemResumo()
        {
            CmResumo.Items.Clear();
            Cabecalho(CmResumo, "Item", "Serviço", "Faturado", "Terceiros", "Resultado");
            var faturado = new Dictionary<int, decimal>();
            var terceiros = new Dictionary<int, decimal>();
            LerLinhas(@"select ContratosMV.Item, sum(MVItens.Valor) as Valor
 from ContratosMV inner join MVItens on MVItens.Seq = ContratosMV.SeqNotaItem
 where ContratosMV.Contrato = @Contrato group by ContratosMV.Item",
                r => faturado[Convert.ToInt32(r["Item"])] = Convert.ToDecimal(r["Valor"]));
            LerLinhas(@"select Item, sum(Valor) as Valor from ContratosNotasTerceiros
 where Contrato = @Contrato group by Item",
                r => terceiros[Convert.ToInt32(r["Item"])] = Convert.ToDecimal(r["Valor"]));
            foreach (ContratoItem item in contrato.Itens ?? new List<ContratoItem>())
            {
                faturado.TryGetValue(item.Item, out decimal f);
                terceiros.TryGetValue(item.Item, out decimal t);
                CmResumo.Items.Add(new ListViewItem(new[] { item.Item.ToString(), item.Produto?.Codigo?.Trim() ?? "",
                    f.ToString("N2"), t.ToString("N2"), (f - t).ToString("N2") }));
            }
        }

        /// <summary>
        /// The contract's expected cash flow in date order: its verbas (R receives, P pays) and the
        /// instalments of its third-party notes, with the running balance.
        /// </summary>
        private void MostragemFluxo()
        {
            CmFluxo.Items.Clear();
            Cabecalho(CmFluxo, "Data", "Origem", "Item", "Parcela", "Valor", "Saldo");
            var linhas = new List<Tuple<DateTime, string, int, int, decimal>>();
            foreach (ContratoVerbas verba in contrato.Verbas ?? new List<ContratoVerbas>())
                linhas.Add(Tuple.Create(verba.Data, "Verba", verba.Item, verba.Parcela, verba.Essencia == "P" ? -verba.Valor : verba.Valor));
            LerLinhas(@"select ContratosNotasTerceiros.Item, ContratosNotasTerceirosParcelas.Parcela,
 ContratosNotasTerceirosParcelas.DataVencimento, ContratosNotasTerceirosParcelas.Valor
 from ContratosNotasTerceiros
 inner join ContratosNotasTerceirosParcelas on ContratosNotasTerceirosParcelas.NotaTerceiro = cast(ContratosNotasTerceiros.Id as varchar(20))
 where ContratosNotasTerceiros.Contrato = @Contrato",
                r => linhas.Add(Tuple.Create(Convert.ToDateTime(r["DataVencimento"]), "Terceiros", Convert.ToInt32(r["Item"]),
                    Convert.ToInt32(r["Parcela"]), -Convert.ToDecimal(r["Valor"]))));
            decimal saldo = 0;
            foreach (var l in linhas.OrderBy(l => l.Item1))
            {
                saldo += l.Item5;
                CmFluxo.Items.Add(new ListViewItem(new[] { l.Item1.ToString("dd/MM/yyyy"), l.Item2, l.Item3.ToString(),
                    l.Item4.ToString(), l.Item5.ToString("N2"), saldo.ToString("N2") }));
            }
        }
    }
}
