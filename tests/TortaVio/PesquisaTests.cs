/*
 * Drives the search forms without user input and reads the results through the grid and Comum. The
 * notes test seeds MV rows and a column format in the test database, then opens FmMVPesq, filters
 * and confirms. The filter test checks FmPesquisar's word matching on an in-memory table, with no
 * database. Both tests find controls by name, so renaming Grid, TbFiltro or BtOk breaks them.
 */
using System.Data;
using System.Windows.Forms;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using TortaVio.Movimentacao;
using TortaVio.Pesquisa;
using Xunit;

namespace Tests.TortaVio;

// The shared search dialog: rows from the program's search code, narrowed by the filter box,
// the picked row handed back in Comum.PesquisaColuna1..4.
[Collection("Banco")]
public class PesquisaTests
{
    /// <summary>
    /// Reuses the database tests' connection; the Banco collection keeps these tests from running
    /// in parallel with the other tests in that collection.
    /// </summary>
    static readonly string Conexao = Tests.Database.CadastrosBancoTests.Conexao;

    /// <summary>
    /// Opens a fresh connection for each statement, so each call runs on its own with no shared
    /// transaction.
    /// </summary>
    static void Executa(string sql, params (string, object)[] parametros)
    {
        using var conexao = new SqlConnection(Conexao);
        using var comando = new SqlCommand(sql, conexao);
        foreach (var (nome, valor) in parametros) comando.Parameters.AddWithValue(nome, valor);
        conexao.Open();
        comando.ExecuteNonQuery();
    }

    /// <summary>
    /// Searches nested containers too; a missing name throws IndexOutOfRangeException instead of
    /// returning null.
    /// </summary>
    static T Controle<T>(Form f, string nome) where T : Control => (T)f.Controls.Find(nome, true)[0];

    [Fact]
    public void NotesSearchUsesTheFormatColumnsAndTheFilterAndHandsBackThePickedNote()
    {
        // Points the program's data access at the test database before the form loads its rows.
        RegraNegocio.Conexao = Conexao;
        // Runs both before and after the test, so rows left by a failed earlier run can't collide
        // with the fixed seq values and format code.
        static void Limpa()
        {
            Executa("delete from MV where seq in (990001, 990002)");
            Executa("delete from FormatosColunas where Formato = 'PESQTST'");
            Executa("delete from Formatos where Codigo = 'PESQTST'");
        }
        Limpa();
        try
        {
            foreach (var (seq, numero) in new[] { (990001, 123456), (990002, 654321) })
                Executa("insert into MV (seq, Filial, Fato, Serie, Numero, Status, DataEmissao, DataEntSai) values (@Seq, '07', 'ENT', '2', @Numero, 'N', getdate(), getdate())",
                    ("@Seq", seq), ("@Numero", numero));
            Executa("insert into Formatos (Codigo, Nome, Origem) values ('PESQTST', 'Pesquisa', 'NOTA')");
            // The rows are inserted out of Ordem sequence; the grid columns asserted below follow
            // Ordem, with Id first.
            foreach (var (ordem, coluna) in new[] { (3, "Número"), (1, "Filial"), (2, "Série"), (4, "Fato") })
                Executa("insert into FormatosColunas (Formato, Ordem, Coluna) values ('PESQTST', @Ordem, @Coluna)", ("@Ordem", ordem), ("@Coluna", coluna));

            var selecao = new Selecao { FatoENT = true, Formato = "PESQTST" };
            using var f = new FmMVPesq(selecao, false);
            f.Show();
            var grid = Controle<DataGridView>(f, "Grid");
            Assert.Equal(new[] { "Id", "Filial", "Série", "Número", "Fato" },
                ((DataView)grid.DataSource).Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));

            // Only note 990002 has number 654321, so one row remains.
            Controle<TextBox>(f, "TbFiltro").Text = "654321";
            Assert.Equal(1, grid.Rows.Count);
            Controle<Button>(f, "BtOk").PerformClick();

            Assert.Equal(DialogResult.OK, f.DialogResult);
            // These are the picked row's Id, Filial, Série and Número, the first four grid
            // columns.
            Assert.Equal(("990002", "07", "2", "654321"),
                (Comum.PesquisaColuna1, Comum.PesquisaColuna2, Comum.PesquisaColuna3, Comum.PesquisaColuna4));
        }
        finally
        {
            Limpa();
        }
    }

    [Fact]
    public void FilterNeedsEveryWordInSomeColumnAndTakesWildcardsAndQuotesAsText()
    {
        var tabela = new DataTable();
        tabela.Columns.Add("Codigo");
        tabela.Columns.Add("Nome");
        tabela.Rows.Add("10", "Parafuso 50% inox");
        tabela.Rows.Add("20", "Porca d'agua");
        tabela.Rows.Add("30", "Parafuso zincado");
        using var f = new FmPesquisar(Pesquisadora.ConfiguraTabela(tabela, "Itens"));
        f.Show();
        var grid = Controle<DataGridView>(f, "Grid");
        var filtro = Controle<TextBox>(f, "TbFiltro");

        // Both words must match somewhere in the row: row 10 has "parafuso" in Nome and "10" in
        // Codigo. Row 30 lacks "10", and row 20 lacks "parafuso".
        filtro.Text = "parafuso 10";
        Assert.Equal(new[] { "10" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
        // If % were a wildcard, every code containing 0 would match; only the literal "50%" in row
        // 10 does.
        filtro.Text = "0%";
        Assert.Equal(new[] { "10" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
        // The apostrophe is matched as a plain character against "d'agua".
        filtro.Text = "d'ag";
        Assert.Equal(new[] { "20" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));

        // Closing the form without OK leaves PesquisaColuna1 empty.
        f.Close();
        Assert.Equal("", Comum.PesquisaColuna1);
    }
}
