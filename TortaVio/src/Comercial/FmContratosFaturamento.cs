/*
 * Billing screen for one contract. Ler loads the contract by the typed Id and fills the grid with
 * one row per item. A row is ticked when the item's status is "A", and it shows the billed
 * instalments as count/total. Faturar reads a note by its Seq and matches each ticked row to the
 * note line with the same trimmed product code. It records a ContratoMV for each match, then
 * reloads the contract so counts and dates refresh.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Modelo.Comercial;
using Persistencia.Cadastro;
using Persistencia.Comercial;

namespace TortaVio.Comercial
{
    /// <summary>
    /// Billing of a contract: its items with the instalments already billed, the last billing date
    /// and the amount of one billing. The note itself is issued on the outgoing-note screen; its Id
    /// typed here records, for each ticked item whose product is on the note, the billing of that
    /// item (ContratoDAL.GravaContratoMV), which moves its last billing date.
    /// </summary>
    public partial class FmContratosFaturamento : Form
    {
        /// <summary>
        /// Null when no contract has been loaded or the last read returned an error; Faturar does
        /// nothing in that state.
        /// </summary>
        private Contrato contrato;

        public FmContratosFaturamento()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prefills the Id, so fm_Load reads the contract as soon as the form loads.
        /// </summary>
        public FmContratosFaturamento(int idContrato) : this()
        {
            TbContrato.Text = idContrato.ToString();
        }

        private void fm_Load(object sender, EventArgs e)
        {
            if (TbContrato.Text != "") BtLer_Click(sender, e);
        }

        private void BtLer_Click(object sender, EventArgs e)
        {
            try
            {
                // A non-numeric or empty Id throws here, and the catch below reports it.
                contrato = new Contrato { Id = int.Parse(TbContrato.Text) };
                string erro = ContratoDAL.Ler(contrato);
                if (erro != "")
                {
                    MessageBox.Show(Name + " - " + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    contrato = null;
                    return;
                }
                LbCliente.Text = contrato.Cliente?.Codigo + " " + contrato.Cliente?.Nome;
                GridItens.Rows.Clear();
                // The Valor column is quantity times price rounded to 2 places. decimal.Round
                // rounds halves to even, so 3 × 1.005 = 3.015 shows as 3.02. The billed count is
                // queried once per item.
                foreach (ContratoItem item in contrato.Itens ?? new System.Collections.Generic.List<ContratoItem>())
                    GridItens.Rows.Add(item.Status == "A", item.Item, item.Produto?.Codigo, item.Descricao, item.Quantidade, item.Preco,
                        decimal.Round(item.Quantidade * item.Preco, 2), ContratoDAL.GetParcelasFaturadas(contrato.Id, item.Item) + "/" + item.Prestacoes,
                        item.DataUltimoFaturamento.ToString("dd/MM/yyyy"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na leitura do contrato.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtVincular_Click(object sender, EventArgs e)
        {
            // Linking needs a contract that was read successfully.
            if (contrato == null) return;
            try
            {
                // The typed note Id is the note's Seq.
                MV nota = new MV { Seq = int.Parse(TbNota.Text) };
                string erro = MVDAL.Ler(nota);
                if (erro != "")
                {
                    MessageBox.Show(Name + " - " + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                int vinculados = 0;
                foreach (DataGridViewRow linha in GridItens.Rows)
                {
                    // Unticked rows are skipped. An empty checkbox cell converts to false.
                    if (!Convert.ToBoolean(linha.Cells["Faturar"].Value)) continue;
                    // Takes the first note line with the same trimmed product code. If the product
                    // appears twice on the note, only that first line is linked. Rows whose
                    // product is not on the note are skipped without a message.
                    MVItem itemNota = nota.Itens.FirstOrDefault(i => i.Produto.Codigo.Trim() == Convert.ToString(linha.Cells["Produto"].Value)?.Trim());
                    if (itemNota == null) continue;
                    // The billing is dated with the note's emission date.
                    ContratoDAL.GravaContratoMV(contrato, new ContratoMV { Item = Convert.ToInt32(linha.Cells["Item"].Value), SeqMVItem = itemNota.Seq, Data = nota.DataEmissao });
                    vinculados++;
                }
                MessageBox.Show(vinculados + " item(ns) faturado(s) na nota " + nota.Seq + ".", "Faturamento");
                // Reloading refreshes the billed counts and last dates, and resets the ticks to
                // the items' status.
                BtLer_Click(sender, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha no faturamento.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
