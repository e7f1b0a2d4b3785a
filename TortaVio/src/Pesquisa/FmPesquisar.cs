using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;

namespace TortaVio.Pesquisa
{
    /// <summary>
    /// Shared search dialog. Lists the rows that the Pesquisadora points at (Origem "Q" a select
    /// run through PesquisaDAL, "T" a table, "G" the data of a grid, "A" the tuples of Array, "L"
    /// the objects of Lista), narrows them by the words typed in the filter box and hands the
    /// picked row back in Comum.PesquisaColuna1..4 (first four columns). Closing without a pick
    /// leaves them "". Every *Pesq dialog is this form with its own source.
    /// </summary>
    public partial class FmPesquisar : Form
    {
        /// <summary>
        /// True: the rows are listed as the dialog opens. False: only after Enter in the filter box.
        /// </summary>
        public bool executaPesquisaAuto = true;

        protected Pesquisadora Pesquisadora;
        private DataTable tabela;

        public FmPesquisar(Pesquisadora pesquisadora) : this()
        {
            Pesquisadora = pesquisadora;
            Text = pesquisadora.Titulo;
        }

        protected FmPesquisar(string query, string titulo, string filtro = "")
            : this(Pesquisadora.ConfiguraQuery(query, titulo))
        {
            TbFiltro.Text = filtro ?? "";
        }

        protected FmPesquisar()
        {
            InitializeComponent();
            LimpaRetorno();
        }

        private static void LimpaRetorno()
        {
            Comum.PesquisaColuna1 = "";
            Comum.PesquisaColuna2 = "";
            Comum.PesquisaColuna3 = "";
            Comum.PesquisaColuna4 = "";
        }

        /// <summary>
        /// The rows to list. Dialogs whose rows depend on a value the caller gives override this.
        /// </summary>
        protected virtual DataTable CarregaTabela()
        {
            switch (Pesquisadora.Origem)
            {
                case "T":
                    return Pesquisadora.Tabela;
                case "G":
                    return ParaTabela(Pesquisadora.Grid.GetType().GetProperty("DataSource")?.GetValue(Pesquisadora.Grid));
                case "A":
                    DataTable dt = new DataTable();
                    dt.Columns.Add("Código");
                    dt.Columns.Add("Nome");
                    bool terceira = Pesquisadora.Array.Any(t => !string.IsNullOrEmpty(t.C3));
                    if (terceira) dt.Columns.Add("Descrição");
                    foreach (Tupla t in Pesquisadora.Array)
                    {
                        if (terceira) dt.Rows.Add(t.C1, t.C2, t.C3);
                        else dt.Rows.Add(t.C1, t.C2);
                    }
                    return dt;
                case "L":
                    return ParaTabela(Pesquisadora.Lista);
                default:
                    DataSet ds = new DataSet();
                    PesquisaDAL.Pesquisar(Pesquisadora.Query, ds);
                    return ds.Tables["Pesquisa"];
            }
        }

        /// <summary>
        /// Runs a select that takes a value from the caller, with the value as a parameter.
        /// </summary>
        protected static DataTable Consulta(string query, string parametro, object valor)
        {
            DataTable dt = new DataTable("Pesquisa");
            using SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao);
            using SqlDataAdapter adaptador = new SqlDataAdapter(query, conexao);
            adaptador.SelectCommand.Parameters.Add(new SqlParameter(parametro, valor ?? ""));
            adaptador.Fill(dt);
            return dt;
        }

        /// <summary>
        /// A grid's or a list's data as a table: DataTable, DataView and DataSet as they are,
        /// other lists by the public properties of their items.
        /// </summary>
        private static DataTable ParaTabela(object dados)
        {
            if (dados is DataTable tabela) return tabela;
            if (dados is DataView vista) return vista.ToTable();
            if (dados is DataSet ds) return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
            if (dados is BindingSource bs) return ParaTabela(bs.DataSource);
            DataTable dt = new DataTable();
            if (dados is not IEnumerable itens) return dt;
            PropertyInfo[] props = null;
            foreach (object item in itens)
            {
                if (item == null) continue;
                if (props == null)
                {
                    props = item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        .Where(p => p.GetIndexParameters().Length == 0).ToArray();
                    foreach (PropertyInfo p in props) dt.Columns.Add(p.Name);
                }
                dt.Rows.Add(props.Select(p => Convert.ToString(p.GetValue(item))).ToArray<object>());
            }
            return dt;
        }

        /// <summary>
        /// DataView row filter for the typed text: each word must appear in some column.
        /// </summary>
        public static string MontaFiltro(DataTable tabela, string filtro)
        {
            List<string> termos = new List<string>();
            foreach (string palavra in (filtro ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string valor = "";
                foreach (char c in palavra)
                {
                    if (c == '*' || c == '%' || c == '[' || c == ']') valor += "[" + c + "]";
                    else if (c == '\'') valor += "''";
                    else valor += c;
                }
                IEnumerable<string> colunas = tabela.Columns.Cast<DataColumn>()
                    .Select(col => "Convert([" + col.ColumnName.Replace("\\", "\\\\").Replace("]", "\\]") + "], 'System.String') like '%" + valor + "%'");
                termos.Add("(" + string.Join(" or ", colunas) + ")");
            }
            return string.Join(" and ", termos);
        }

        public void Pesquisar()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                tabela = CarregaTabela() ?? new DataTable();
                Grid.DataSource = tabela.DefaultView;
                Filtra();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na pesquisa. \n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void Filtra()
        {
            if (tabela != null) tabela.DefaultView.RowFilter = MontaFiltro(tabela, TbFiltro.Text);
        }

        private void Seleciona()
        {
            DataGridViewRow linha = Grid.CurrentRow;
            if (linha == null) return;
            string Coluna(int i) => i < linha.Cells.Count ? Convert.ToString(linha.Cells[i].Value)?.Trim() ?? "" : "";
            Comum.PesquisaColuna1 = Coluna(0);
            Comum.PesquisaColuna2 = Coluna(1);
            Comum.PesquisaColuna3 = Coluna(2);
            Comum.PesquisaColuna4 = Coluna(3);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void FmPesquisar_Load(object sender, EventArgs e)
        {
            if (executaPesquisaAuto) Pesquisar();
        }

        private void TbFiltro_TextChanged(object sender, EventArgs e)
        {
            Filtra();
        }

        private void TbFiltro_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                if (tabela == null) Pesquisar();
                else Seleciona();
            }
            if (e.KeyCode == Keys.Down && Grid.Rows.Count > 0) Grid.Focus();
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            e.SuppressKeyPress = true;
            Seleciona();
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0) Seleciona();
        }

        private void BtOk_Click(object sender, EventArgs e)
        {
            Seleciona();
        }

        private void BtCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
