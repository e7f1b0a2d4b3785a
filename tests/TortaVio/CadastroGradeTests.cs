/*
 * Tests that open grid registers against the test database and edit their rows by clicking the
 * screens' buttons. The stored result is then read back through the DALs. Each test removes its
 * rows before it starts and again in finally. The unit test logs in by itself with its own
 * connection string and shows the screen directly. The lot tests use Tela.Prepara and Tela.Abre,
 * so any dialog the screen raises fails them.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Servico.Cadastro;
using Tests.Database;
using Tests.Telas;
using TortaVio.Cadastro;
using TortaVio.Configuracao;
using Xunit;

namespace Tests.TortaVio;

// The units register that the product screen opens as its unit lookup: rows added and changed in
// the grid are written through UnidadeDAL, and the picked row's code comes back in
// Comum.PesquisaColuna1. The lots register of a product: each new row takes the next lot code,
// after the saved lots and the rows not saved yet.
[Collection("Banco")]
public class CadastroGradeTests
{
    static readonly string Conexao = Tests.Database.CadastrosBancoTests.Conexao;

    /// <summary>
    /// Removes the fixed unit TSTU with its own connection, closed when the using ends.
    /// </summary>
    static void Limpa()
    {
        using var conexao = new SqlConnection(Conexao);
        using var comando = new SqlCommand("delete from Unidades where Codigo = 'TSTU'", conexao);
        conexao.Open();
        comando.ExecuteNonQuery();
    }

    static T Controle<T>(Form f, string nome) where T : Control => (T)f.Controls.Find(nome, true)[0];

    [Fact]
    public void UnitAddedAndRenamedInTheGridIsStoredAndThePickedCodeHandedBack()
    {
        // The unit test sets up its own login: Comum and RegraNegocio are constructed, and the
        // connection string is set before Login. Login must return a user before the screen opens.
        new Comum();
        new RegraNegocio();
        RegraNegocio.Conexao = Conexao + ";MultipleActiveResultSets=True;";
        Assert.NotNull(new UsuarioServico().Login("ADMIN", "admin"));
        Limpa();
        try
        {
            using var f = new FmUnidades();
            // Shown without Tela.Abre, so dialogs here are not watched or closed.
            f.Show();
            var grid = Controle<DataGridView>(f, "GridDados");

            Controle<Button>(f, "BtNovo").PerformClick();
            // The test takes the last grid row as the one BtNovo added.
            var nova = grid.Rows[grid.Rows.Count - 1];
            nova.Cells["Codigo"].Value = "TSTU";
            nova.Cells["Nome"].Value = "Unidade de teste";
            Controle<Button>(f, "BtGravar").PerformClick();
            Assert.True(UnidadeDAL.Existe("TSTU"));

            // The row is found again by code. Single fails if TSTU appears zero times or more than
            // once.
            var linha = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Codigo"].Value == "TSTU");
            linha.Cells["Nome"].Value = "Unidade renomeada";
            Controle<Button>(f, "BtGravar").PerformClick();
            var lida = new Unidade { Codigo = "TSTU" };
            Assert.Equal("", UnidadeDAL.Ler(lida));
            // Trim lets trailing spaces in the stored name pass.
            Assert.Equal("Unidade renomeada", lida.Nome.Trim());

            // Cleared first so the next check proves that BtSelecionar wrote the code.
            Comum.PesquisaColuna1 = "";
            linha = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Codigo"].Value == "TSTU");
            // The current cell is in the Nome column, yet the code comes back, so the selection
            // returns the row's code whichever cell is current.
            grid.CurrentCell = linha.Cells["Nome"];
            Controle<Button>(f, "BtSelecionar").PerformClick();
            Assert.Equal("TSTU", Comum.PesquisaColuna1);
            Assert.Equal(DialogResult.OK, f.DialogResult);
        }
        finally
        {
            Limpa();
        }
    }

    [Fact]
    public void LotsMadeWithNovoKeepTheirOwnCodes()
    {
        Tela.Prepara();
        var produto = Tela.Produto("TSTL31", "Produto com lotes");
        // Besides the lots, this removes log rows for lots whose Codigo starts with the product
        // code (charindex 1).
        const string remove = "delete from ProdutosLotes where Produto = @Codigo; delete from Logg where Tabela = 'Lote' and charindex(@Codigo, Codigo) = 1";
        // Turns on lot control for the product before the screen loads its lots.
        CadastrosBancoTests.Executa(remove + "; update Produtos set Lote = 'S' where Codigo = @Codigo", produto.Codigo);
        try
        {
            using var f = new FmProdutosLotes();
            Tela.Abre(f, () =>
            {
                Controle<TextBox>(f, "TbFiltro").Text = produto.Codigo;
                Controle<Button>(f, "BtCarregar").PerformClick();
                var grid = Controle<DataGridView>(f, "GridDados");
                // one lot saved alone, then two made with Novo before one Gravar
                foreach (string[] descricoes in new[] { new[] { "LOTE A" }, new[] { "LOTE B", "LOTE C" } })
                {
                    foreach (string descricao in descricoes)
                    {
                        Controle<Button>(f, "BtNovo").PerformClick();
                        grid.Rows[grid.Rows.Count - 1].Cells["Descricao"].Value = descricao;
                    }
                    Controle<Button>(f, "BtGravar").PerformClick();
                }
            });
            // Codes are traced as follows. LOTE A is saved alone and gets 1. LOTE B takes 2 after
            // the saved lot, and LOTE C takes 3 by counting the unsaved row B. Ordering by string
            // is enough for single digits.
            Assert.Equal(new[] { ("1", "LOTE A"), ("2", "LOTE B"), ("3", "LOTE C") },
                ProdutoLoteDAL.GetTable(produto.Codigo).Select(l => (l.CodLote.Trim(), l.Descricao.Trim())).OrderBy(l => l.Item1));
        }
        finally
        {
            // Removes lots and log rows first, then the product and its related rows.
            CadastrosBancoTests.Executa(remove, produto.Codigo);
            Tela.RemoveProduto(produto.Codigo);
        }
    }

    /// <summary>A lot the user marks as not going to the NF-e is stored so; one left as it comes goes.</summary>
    [Fact]
    public void LotMarkedNotForTheInvoiceIsStoredSo()
    {
        Tela.Prepara();
        var produto = Tela.Produto("TSTL32", "Produto com lotes");
        const string remove = "delete from ProdutosLotes where Produto = @Codigo; delete from Logg where Tabela = 'Lote' and charindex(@Codigo, Codigo) = 1";
        CadastrosBancoTests.Executa(remove + "; update Produtos set Lote = 'S' where Codigo = @Codigo", produto.Codigo);
        try
        {
            using var f = new FmProdutosLotes();
            Tela.Abre(f, () =>
            {
                Controle<TextBox>(f, "TbFiltro").Text = produto.Codigo;
                Controle<Button>(f, "BtCarregar").PerformClick();
                var grid = Controle<DataGridView>(f, "GridDados");
                // With null, the VaiParaNFe cell is left as the new row has it; with "N", it is
                // marked. The descriptions become "LOTE S" and "LOTE N".
                foreach (string vai in new[] { null, "N" })
                {
                    Controle<Button>(f, "BtNovo").PerformClick();
                    grid.Rows[grid.Rows.Count - 1].Cells["Descricao"].Value = "LOTE " + (vai ?? "S");
                    if (vai != null) grid.Rows[grid.Rows.Count - 1].Cells["VaiParaNFe"].Value = vai;
                }
                Controle<Button>(f, "BtGravar").PerformClick();
            });
            // The row left untouched is stored as "S"; both rows get their codes, 1 and 2, from a
            // single Gravar.
            Assert.Equal(new[] { ("1", "S"), ("2", "N") },
                ProdutoLoteDAL.GetTable(produto.Codigo).Select(l => (l.CodLote.Trim(), l.VaiParaNFe.Trim())).OrderBy(l => l.Item1));
        }
        finally
        {
            CadastrosBancoTests.Executa(remove, produto.Codigo);
            Tela.RemoveProduto(produto.Codigo);
        }
    }
}
