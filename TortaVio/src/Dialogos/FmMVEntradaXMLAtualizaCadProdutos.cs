/*
 * Checks a supplier's NF-e against the product register and lets the user push the note's GTIN,
 * CEST and NCM into it. On load, each item of the note is paired with an NF-e detail by supplier
 * product code, and items where any of the three values differ go into divergencias and into the
 * grid, one row each, marked by default. On update, each marked row's product is read again from
 * the register, given the note's values and saved, and the note item's product then takes the
 * saved GTIN and NCM. Failures are collected per product and shown together, and the dialog closes
 * only when there were none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using NFe.Classes.Informacoes.Detalhe;
using Persistencia.Cadastro;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Items of a supplier's NF-e whose GTIN, CEST or NCM differ from the product register. The
    /// rows marked have the register updated with the values of the note.
    /// </summary>
    public partial class FmMVEntradaXMLAtualizaCadProdutos : Form
    {
        private readonly NFe.Classes.NFe nfe;
        private readonly MV nota;
        /// <summary>
        /// One entry for each grid row, in the same order, so row i of GridItens is
        /// divergencias[i].
        /// </summary>
        private readonly List<(MVItem item, string gtin, string cest, string ncm)> divergencias = new List<(MVItem, string, string, string)>();

        public FmMVEntradaXMLAtualizaCadProdutos(NFe.Classes.NFe nfe, MV nota)
        {
            InitializeComponent();
            this.nfe = nfe;
            this.nota = nota;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            // The supplier's detail is paired with the item by the supplier's product code, and
            // absent values read as the entry screen reads them.
            foreach (MVItem item in nota.Itens)
            {
                // When several details carry the same supplier code, the last one is used; an item
                // with no matching detail is skipped.
                det t = nfe.infNFe.det.LastOrDefault(d => d.prod.cProd.ToString().Trim() == item.CodExternoProduto.Trim());
                if (t == null) continue;
                string gtin = t.prod.cEAN != null ? t.prod.cEAN.ToString() : "SEM GTIN";
                string cest = t.prod.CEST != null ? t.prod.CEST.ToString() : "0000000";
                // An absent NCM becomes "", which keeps the update from overwriting the register's
                // NCM.
                string ncm = t.prod.NCM != null ? t.prod.NCM.ToString() : "";
                // The comparison is exact and case-sensitive, and the register values are not
                // trimmed.
                if (gtin != item.Produto.GTIN || cest != item.Cest || ncm != item.Produto.NCM.Codigo)
                    divergencias.Add((item, gtin, cest, ncm));
            }
            // Rows are added in list order after clearing, which BtAtualizar_Click relies on to
            // pair row i with divergencias[i].
            GridItens.Rows.Clear();
            foreach (var d in divergencias)
                GridItens.Rows.Add(true, d.item.Produto.Codigo.Trim(), d.item.Produto.Nome, d.item.Produto.GTIN, d.gtin, d.item.Cest, d.cest, d.item.Produto.NCM.Codigo, d.ncm);
        }

        private void BtAtualizar_Click(object sender, EventArgs e)
        {
            string erros = "";
            int atualizados = 0;
            for (int i = 0; i < divergencias.Count; i++)
            {
                // Convert.ToBoolean gives false for a null cell, so an empty cell counts as
                // unmarked.
                if (!Convert.ToBoolean(GridItens.Rows[i].Cells["Atualizar"].Value)) continue;
                var d = divergencias[i];
                try
                {
                    // The product is read fresh by its code, and the note's values are written
                    // onto that record before Alterar saves it.
                    Produto produto = new Produto { Codigo = d.item.Produto.Codigo };
                    string msg = ProdutoDAL.Ler(produto);
                    // Ler and Alterar return "" on success; a failed read skips the change and its
                    // message is reported.
                    if (msg == "")
                    {
                        produto.GTIN = d.gtin;
                        produto.CodCest = d.cest;
                        if (d.ncm != "") produto.NCM.Codigo = d.ncm;
                        msg = ProdutoDAL.Alterar(produto);
                    }
                    // A message from either call is added under the product code, and the loop
                    // moves on to the next row.
                    if (msg != "") erros += produto.Codigo.Trim() + ": " + msg + Environment.NewLine;
                    else
                    {
                        d.item.Produto.GTIN = produto.GTIN;
                        d.item.Produto.NCM.Codigo = produto.NCM.Codigo;
                        atualizados++;
                    }
                }
                catch (Exception ex)
                {
                    erros += d.item.Produto.Codigo.Trim() + ": " + ex.Message + Environment.NewLine;
                }
            }
            // After any error the dialog stays open; products already saved stay saved, and are
            // saved again on a second press if their rows are still marked.
            if (erros != "")
                MessageBox.Show(Name + " - Erros na atualização de produtos.\n" + erros, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                MessageBox.Show(Name + " - Produtos atualizados: " + atualizados, "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12) BtVoltar_Click(sender, e);
        }
    }
}
