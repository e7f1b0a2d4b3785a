/*
 * Lets the user edit one third-party note of a contract through a heading form plus two grids:
 * items and instalments. BtLer_Click loads the note by the id typed and fills the fields and
 * grids. Tela works the other way, building a note from the fields and grids for BtGravar_Click.
 * Saving asks ContratoNotaTerceiroDAL.Existe whether to call Alterar or Incluir, and deleting
 * reads the note before handing it to Excluir. The DAL calls report problems as a text that is
 * empty on success. Parse and conversion failures surface as exceptions, which each handler
 * catches and shows.
 */
using System;
using System.Windows.Forms;
using Modelo.Comercial;
using Persistencia.Comercial;

namespace TortaVio.Comercial
{
    /// <summary>
    /// Third-party notes charged to a contract: the heading, its items and its instalments, read,
    /// added, changed and removed with ContratoNotaTerceiroDAL.
    /// </summary>
    public partial class FmContratosNotasTerceiros : Form
    {
        public FmContratosNotasTerceiros()
        {
            InitializeComponent();
        }

        private void BtLer_Click(object sender, EventArgs e)
        {
            try
            {
                // int.Parse throws on an empty or non-numeric id, and the catch below reports that
                // as a read failure.
                ContratoNotaTerceiro nota = new ContratoNotaTerceiro { Id = int.Parse(TbId.Text) };
                string erro = ContratoNotaTerceiroDAL.Ler(nota);
                // Ler fills the note object in place; on a non-empty error the method returns
                // before touching any field, so the form keeps its previous contents.
                if (erro != "")
                {
                    MessageBox.Show(Name + " - " + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                TbContrato.Text = nota.IdContrato.ToString();
                TbItem.Text = nota.Item.ToString();
                TbSerie.Text = nota.Serie;
                TbNumero.Text = nota.Numero.ToString();
                DtEmissao.Value = nota.DataEmissao;
                TbFornecedor.Text = nota.Fornecedor.Codigo;
                TbObservacao.Text = nota.Observacao;
                // Both grids are cleared first so rows of a note read earlier do not stay mixed in
                // with this one.
                GridItens.Rows.Clear();
                foreach (ContratoNotaTerceiroItem item in nota.Itens)
                    GridItens.Rows.Add(item.Item, item.Produto.Codigo, item.Quantidade, item.Unidade, item.Preco, item.Observacao);
                GridParcelas.Rows.Clear();
                // Due dates go into the grid as dd/MM/yyyy text, which Tela later reads back with
                // DateTime.Parse.
                foreach (ContratoNotaTerceiroParcela parcela in nota.Parcelas)
                    GridParcelas.Rows.Add(parcela.Parcela, parcela.DataVencimento.ToString("dd/MM/yyyy"), parcela.Valor);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na leitura da nota.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds a whole note from the screen, including items and instalments, each tied to the
        /// note's id. Any field or cell that fails to parse throws to the caller.
        /// </summary>
        private ContratoNotaTerceiro Tela()
        {
            ContratoNotaTerceiro nota = new ContratoNotaTerceiro
            {
                Id = int.Parse(TbId.Text),
                IdContrato = int.Parse(TbContrato.Text),
                Item = int.Parse(TbItem.Text),
                Serie = TbSerie.Text.Trim(),
                Numero = int.Parse(TbNumero.Text),
                DataEmissao = DtEmissao.Value.Date,
                Observacao = TbObservacao.Text
            };
            nota.Fornecedor.Codigo = TbFornecedor.Text.Trim();
            foreach (DataGridViewRow linha in GridItens.Rows)
            {
                // The grid's placeholder row for new entries is skipped, since its empty cells
                // would otherwise become an item of zeros.
                if (linha.IsNewRow) continue;
                ContratoNotaTerceiroItem item = new ContratoNotaTerceiroItem
                {
                    IdNota = nota.Id,
                    Item = Convert.ToInt32(linha.Cells["Item"].Value),
                    Quantidade = Convert.ToDecimal(linha.Cells["Quantidade"].Value),
                    Unidade = Convert.ToString(linha.Cells["Unidade"].Value),
                    Preco = Convert.ToDecimal(linha.Cells["Preco"].Value),
                    Observacao = Convert.ToString(linha.Cells["Observacao"].Value) ?? ""
                };
                item.Produto.Codigo = Convert.ToString(linha.Cells["Produto"].Value);
                // Item value is quantity times price, e.g. 2.5 × 4.00 = 10.00.
                item.Valor = item.Quantidade * item.Preco;
                nota.Itens.Add(item);
            }
            foreach (DataGridViewRow linha in GridParcelas.Rows)
            {
                if (linha.IsNewRow) continue;
                // The Vencimento cell holds text, parsed with the current culture.
                nota.Parcelas.Add(new ContratoNotaTerceiroParcela
                {
                    IdNota = nota.Id,
                    Parcela = Convert.ToInt32(linha.Cells["Parcela"].Value),
                    DataVencimento = DateTime.Parse(Convert.ToString(linha.Cells["Vencimento"].Value)),
                    Valor = Convert.ToDecimal(linha.Cells["ValorParcela"].Value)
                });
            }
            // The note total is the sum of item values, e.g. 10.00 + 5.50 = 15.50; instalment
            // values do not enter it.
            foreach (ContratoNotaTerceiroItem item in nota.Itens) nota.Valor += item.Valor;
            return nota;
        }

        private void BtGravar_Click(object sender, EventArgs e)
        {
            try
            {
                ContratoNotaTerceiro nota = Tela();
                // Existe on the typed id picks the write: Alterar for a stored note, Incluir for a
                // new one.
                string erro = ContratoNotaTerceiroDAL.Existe(nota.Id) ? ContratoNotaTerceiroDAL.Alterar(nota) : ContratoNotaTerceiroDAL.Incluir(nota);
                MessageBox.Show(erro == "" ? "Nota gravada." : Name + " - Erro detectado na gravação.\n" + erro, "Notas de Terceiros");
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na gravação da nota.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtExcluir_Click(object sender, EventArgs e)
        {
            // Nothing is read or deleted unless the user answers Yes.
            if (MessageBox.Show("Confirma a exclusão?", "Confirme", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            try
            {
                ContratoNotaTerceiro nota = new ContratoNotaTerceiro { Id = int.Parse(TbId.Text) };
                // Loads the stored note into the object so Excluir receives it filled, not just
                // its id.
                ContratoNotaTerceiroDAL.Ler(nota);
                string erro = ContratoNotaTerceiroDAL.Excluir(nota);
                MessageBox.Show(erro == "" ? "Nota excluída." : Name + " - Erro detectado na exclusão.\n" + erro, "Notas de Terceiros");
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na exclusão da nota.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
