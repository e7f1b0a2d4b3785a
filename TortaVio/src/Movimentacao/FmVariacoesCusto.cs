/*
 * Loads the items of one note from MVItens when the dialog opens and adds a Variacao column
 * computed from each item's stored before and after average costs. The result is bound to the
 * read-only grid, and nothing is written back. A read failure is shown in a message box and leaves
 * the grid empty.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// After an entry note is saved, shows for each of its items the average cost the product had
    /// before the note, the one it has after, and the variation in percent, as stored on the
    /// note's items.
    /// </summary>
    public partial class FmVariacoesCusto : Form
    {
        private readonly int seqNota;

        public FmVariacoesCusto(int seqNota)
        {
            InitializeComponent();
            this.seqNota = seqNota;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            try
            {
                DataTable tabela = new DataTable();
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand command = conexao.CreateCommand())
                {
                    conexao.Open();
                    command.CommandText = " select Item, Produto, Nome, Quantidade, PrecoUnit, CustoMedioAnterior, CustoMedioAtual " +
                                          "   from MVItens where SeqNota = @SeqNota order by Item ";
                    command.Parameters.Add(new SqlParameter("@SeqNota", seqNota));
                    using SqlDataReader reader = command.ExecuteReader();
                    // Load builds the columns from the reader. The connection closes at the end of
                    // the using blocks, and the table keeps its rows.
                    tabela.Load(reader);
                }
                tabela.Columns.Add("Variacao", typeof(decimal));
                foreach (DataRow linha in tabela.Rows)
                {
                    decimal anterior = linha["CustoMedioAnterior"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["CustoMedioAnterior"]);
                    decimal atual = linha["CustoMedioAtual"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["CustoMedioAtual"]);
                    // This is the percent change over the previous cost, rounded to two places:
                    // 10.00 before and 12.50 after gives 25.00, and 3 and 4 give 33.33. A null
                    // cost counts as 0, and with no previous cost the variation shows 0 instead of
                    // dividing by zero.
                    linha["Variacao"] = anterior == 0 ? 0 : decimal.Round((atual - anterior) * 100 / anterior, 2);
                }
                GridCustos.DataSource = tabela;
                // The label is set only after the grid is bound, so on failure it stays blank.
                LbNota.Text = "Nota " + seqNota;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na leitura dos custos.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
