using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TortaVio.Dialogos2
{
    /// <summary>
    /// Common body of the small register screens that the main screens open from their function
    /// lists (profiles, types, brands, units...): the rows of one table in a grid, edited in place
    /// and written back through the table's DAL. Each screen says how its rows are read, found,
    /// added, changed and removed. Picking a row (double click or Selecionar) hands its code back
    /// in Comum.PesquisaColuna1, as the lookups that open these screens read it.
    /// </summary>
    public partial class FmCadastroGrade : Form
    {
        private IList lista;
        private readonly HashSet<object> alterados = new HashSet<object>();

        public FmCadastroGrade()
        {
            InitializeComponent();
        }

        /// <summary>Label of the filter box (product, supplier...); null hides it.</summary>
        protected virtual string Filtro => null;
        protected virtual IList Carregar(string filtro) => new List<object>();
        protected virtual object Novo(string filtro) => null;
        protected virtual bool Existe(object item) => false;
        protected virtual string Incluir(object item) => "";
        protected virtual string Alterar(object item) => "";
        protected virtual string Excluir(object item) => "";
        protected virtual string Codigo(object item) => "";
        /// <summary>Writes the changed rows; a screen whose DAL stores the whole set at once overrides it.</summary>
        protected virtual string Gravar(IList lista, ICollection<object> alterados)
        {
            string erros = "";
            foreach (object item in alterados)
            {
                try
                {
                    string r = Existe(item) ? Alterar(item) : Incluir(item);
                    if (!string.IsNullOrEmpty(r)) erros += r + "\n";
                }
                catch (Exception ex)
                {
                    erros += ex.Message + "\n";
                }
            }
            return erros;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            LbFiltro.Visible = TbFiltro.Visible = BtCarregar.Visible = Filtro != null;
            LbFiltro.Text = Filtro ?? "";
            if (Filtro == null) Mostragem();
        }

        protected void Mostragem()
        {
            try
            {
                alterados.Clear();
                lista = Carregar(TbFiltro.Text.Trim());
                Ligar();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na leitura.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Binds the grid to the rows; the columns of plain values can be typed into.</summary>
        private void Ligar()
        {
            GridDados.DataSource = null;
            GridDados.DataSource = lista;
            foreach (DataGridViewColumn coluna in GridDados.Columns)
            {
                Type tipo = coluna.ValueType == null ? typeof(object) : Nullable.GetUnderlyingType(coluna.ValueType) ?? coluna.ValueType;
                coluna.ReadOnly = !(tipo == typeof(string) || tipo.IsPrimitive || tipo == typeof(decimal) || tipo == typeof(DateTime));
            }
        }

        private void BtCarregar_Click(object sender, EventArgs e) => Mostragem();

        private void GridDados_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < GridDados.Rows.Count && GridDados.Rows[e.RowIndex].DataBoundItem != null)
                alterados.Add(GridDados.Rows[e.RowIndex].DataBoundItem);
        }

        private void BtNovo_Click(object sender, EventArgs e)
        {
            object item = Novo(TbFiltro.Text.Trim());
            if (item == null || lista == null) return;
            lista.Add(item);
            alterados.Add(item);
            Ligar();
            GridDados.CurrentCell = GridDados.Rows[GridDados.Rows.Count - 1].Cells[0];
        }

        private void BtGravar_Click(object sender, EventArgs e)
        {
            GridDados.EndEdit();
            string erros;
            try
            {
                erros = Gravar(lista, alterados);
            }
            catch (Exception ex)
            {
                erros = ex.Message;
            }
            if (!string.IsNullOrEmpty(erros))
                MessageBox.Show(Name + " - Erro detectado na gravação.\n" + erros, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Mostragem();
        }

        private void BtExcluir_Click(object sender, EventArgs e)
        {
            object item = GridDados.CurrentRow?.DataBoundItem;
            if (item == null) return;
            if (MessageBox.Show("Confirma a exclusão?", "Confirme", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            try
            {
                string r = Existe(item) ? Excluir(item) : "";
                if (!string.IsNullOrEmpty(r))
                    MessageBox.Show(Name + " - Erro detectado na exclusão.\n" + r, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na exclusão.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Mostragem();
        }

        private void BtSelecionar_Click(object sender, EventArgs e)
        {
            object item = GridDados.CurrentRow?.DataBoundItem;
            if (item == null) return;
            Modelo.Cadastro.Comum.PesquisaColuna1 = Codigo(item);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void GridDados_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0) BtSelecionar_Click(sender, e);
        }

        private void BtSair_Click(object sender, EventArgs e) => Close();
    }
}
