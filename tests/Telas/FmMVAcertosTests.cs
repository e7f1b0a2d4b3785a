/*
 * Tests for the note adjustment screen (FmMVAcertos), each built the same way: a saved note is
 * made through the FmMVSaidaTests helpers, the screen is opened on that note's Seq, and the note
 * field's leave handler is raised so the note loads. The tests then read controls or the database.
 * Each finally block deletes the note first and then the test product, so a failed assertion does
 * not leave rows behind for later runs in the shared "Banco" collection.
 */
using System.Linq;
using System.Windows.Forms;
using TortaVio.Movimentacao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The note adjustment screen shows a saved note, its carrier and its item, when opened on its id.</summary>
    [Collection("Banco")]
    public class FmMVAcertosTests
    {
        public FmMVAcertosTests() => Tela.Prepara();

        [Fact]
        public void Id_MostraANotaEOsItens()
        {
            var produto = Tela.Produto("TSTN03", "Produto do acerto");
            // Saves an outgoing note with one item of the new product; its Seq is what the screen
            // is opened on.
            var nota = FmMVSaidaTests.Nota("SAI", produto);
            try
            {
                using var fm = new FmMVAcertos(nota.Seq);
                // The screen gets the note's id in its constructor, and the steps raise
                // CmNota_Leave as leaving the note field would.
                Tela.Abre(fm, () => Tela.Evento(fm, "CmNota_Leave"));
                Assert.Equal(nota.Numero.ToString(), Tela.Controle<TextBox>(fm, "CmNumero").Text);
                Assert.Equal("Sem transportadora", Tela.Controle<Control>(fm, "CmTranspNome").Text);
                var itens = Tela.Controle<DataGridView>(fm, "CmItens");
                // The grid's blank new row is skipped, so Single proves the note has exactly one
                // item; cell 2 holds the product's description.
                Assert.Equal("Produto do acerto", itens.Rows.Cast<DataGridViewRow>().Single(r => !r.IsNewRow).Cells[2].Value);
                fm.Close();
            }
            finally
            {
                FmMVSaidaTests.Remove(nota);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>A note of the seeded service sale operation (VendaServ) gets its service row and
        /// opens with Ajustar Serviços enabled.</summary>
        [Fact]
        public void NotaDeServico_AjustarServicosHabilitado()
        {
            var produto = Tela.Produto("TSTN32", "Servico do acerto");
            // The lambda changes the note's operation to VendaServ before it is saved, which is
            // what gives the note its service row.
            var nota = FmMVSaidaTests.Nota("SAI", produto, n => n.Operacao.Id = "VendaServ");
            try
            {
                using var fm = new FmMVAcertos(nota.Seq);
                Tela.Abre(fm, () => Tela.Evento(fm, "CmNota_Leave"));
                Assert.True(Tela.Controle<Button>(fm, "BtAjustarServico").Enabled);
                // Counts the MVServicos rows that point at this note; one row is expected.
                Assert.Equal(1L, Convert.ToInt64(Database.CadastrosBancoTests.Consulta("select count(*) from MVServicos where IdNota = @Codigo", nota.Seq.ToString())));
                fm.Close();
            }
            finally
            {
                FmMVSaidaTests.Remove(nota);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>A new delivery CEP typed in selects the route of that CEP.</summary>
        [Fact]
        public void NovoCEPDeEntrega_SelecionaARotaDoCEP()
        {
            var produto = Tela.Produto("TSTN36", "Produto do novo CEP");
            var nota = FmMVSaidaTests.Nota("SAI", produto);
            Database.CadastrosBancoTests.Executa("delete from RotasCEPs where Inicio = '02000000'; delete from CEP where CEP = @Codigo; " +
                "insert into CEP (CEP, Logradouro, Cidade, Bairro, UF, Pais, CoDMunicipio) values (@Codigo, 'Rua Nova', 'Sao Paulo', 'Norte', 'SP', 'BRASIL', '3550308'); " +
                "insert into RotasCEPs (Rota, Inicio, Fim) values ('01', '02000000', '02999999')", "02002000");
            try
            {
                using var fm = new FmMVAcertos(nota.Seq);
                Tela.Abre(fm, () =>
                {
                    Tela.Evento(fm, "CmNota_Leave");
                    // The route is first set to "Z", so the assertion on "01" shows that the CEP's
                    // leave handler changed it and that it was not already 01.
                    Tela.Controle<ComboBox>(fm, "CbRota").SelectedValue = "Z";
                    Tela.Controle<TextBox>(fm, "TbEntregaCEP").Text = "02002000";
                    Tela.Evento(fm, "TbEntregaCEP_Leave");
                }, "Atualizar o restante do endereço");
                Assert.Equal("01", Tela.Controle<ComboBox>(fm, "CbRota").SelectedValue);
                fm.Close();
            }
            finally
            {
                // Removes the same CEP and route range that the test inserted.
                Database.CadastrosBancoTests.Executa("delete from RotasCEPs where Inicio = '02000000'; delete from CEP where CEP = @Codigo", "02002000");
                FmMVSaidaTests.Remove(nota);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>A sale made on FmMVSaida keeps its client's address (and route) and is adjusted without retyping it.</summary>
        [Fact]
        public void NotaDaSaida_AcertadaComOEnderecoDoCliente()
        {
            var produto = Tela.Produto("TSTA37", "Produto do acerto da saida");
            try
            {
                using (var saida = new FmMVSaida())
                {
                    // Makes a sale on FmMVSaida with one item of the product, quantity 1 at price
                    // 2; disposing the form before the next step leaves only the saved note.
                    Tela.Abre(saida, () => FmMVSaidaTests.Venda(saida, FmMVItensTests.Respostas(d => FmMVItensTests.Item(d, 1, produto.Codigo, "1", "2"))), "Última Nota");
                    saida.Close();
                }
                // The sale's note is found through its product code and then reread after the
                // adjustment, so the assertion checks the saved address.
                using var fm = new FmMVAcertos(FmMVSaidaTests.NotaDoProduto(produto.Codigo).Seq);
                Tela.Abre(fm, () =>
                {
                    Tela.Evento(fm, "CmNota_Leave");
                    Tela.Evento(fm, "CmAcertarNota_Click");
                }, "Nota Acertada");
                var endereco = FmMVSaidaTests.NotaDoProduto(produto.Codigo).EnderecoEntrega;
                Assert.Equal(("Rua das Flores", "3550308", "Z"), (endereco.Logradouro, endereco.CodigoMunicipio, endereco.Rota.Id));
                fm.Close();
            }
            finally
            {
                // The note may be missing if the sale failed, so it is removed only when it was
                // found.
                var nota = FmMVSaidaTests.NotaDoProduto(produto.Codigo);
                if (nota != null) FmMVSaidaTests.Remove(nota);
                Tela.RemoveProduto(produto.Codigo);
            }
        }
    }
}
