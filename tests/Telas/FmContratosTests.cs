/*
 * These screen tests run in the "Banco" collection, which xUnit runs one test at a time, against
 * the database. They seed rows with SQL through CadastrosBancoTests.Executa, drive FmContratos and
 * FmContratosNotasTerceiros through Tela, which finds controls by name and calls their handlers by
 * name, and then read results back from the screen, from ContratoDAL or from a query. Fixed Ids in
 * the 990301–990303 range mark the test rows. Each test removes what it inserted in finally, and
 * Limpa at the start clears a header row left by an earlier run.
 */
using System.Reflection;
using System.Windows.Forms;
using Modelo.Comercial;
using Tests.Database;
using TortaVio.Comercial;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The contracts screen shows a saved contract when its Id is entered, and makes a
    /// new one with its items.</summary>
    [Collection("Banco")]
    public class FmContratosTests
    {
        /// <summary>
        /// This runs before every test.
        /// </summary>
        public FmContratosTests() => Tela.Prepara();

        /// <summary>
        /// Only the header row is removed here; items and third-party notes are deleted by the
        /// tests that insert them.
        /// </summary>
        static void Limpa() => CadastrosBancoTests.Executa("delete from Contratos where Id = 990301", "");

        [Fact]
        public void Id_MostraOContratoGravado()
        {
            // Clearing first means the insert starts with no row holding this Id.
            Limpa();
            // The header carries client '1' and a text, which the screen is expected to show once
            // the Id is entered.
            CadastrosBancoTests.Executa("insert into Contratos (Id, Filial, Clifor, CCusto, DiaFaturamento, UltimoFaturamento, CPG, Status, Tipo, Natureza, " +
                "Texto, Numero, Data, DataVigenciaInicial, DataVigenciaFinal, Valor, ValorImplantacao, Parcelas, ValorParcela, Objeto) values " +
                "(990301, '01', '1', '01', 10, '2026-01-01', '', 'A', '01', '01', 'Contrato de teste', 7, '2026-01-01', '2026-01-01', '2026-12-31', " +
                "1200, 0, 12, 100, 'Objeto do teste')", "");
            try
            {
                using var fm = new FmContratos();
                Tela.Abre(fm, () =>
                {
                    // The Id is typed into TbId, and the CmId_Leave handler then loads the
                    // contract.
                    Tela.Controle<TextBox>(fm, "TbId").Text = "990301";
                    Tela.Evento(fm, "CmId_Leave");
                });
                Assert.Equal("1", Tela.Controle<TextBox>(fm, "CmCliente").Text);
                // The name control is read as a plain Control and trimmed, so padding in its text
                // does not fail the comparison.
                Assert.Equal("Geral", Tela.Controle<Control>(fm, "CmClienteNome").Text.Trim());
                Assert.Equal("Contrato de teste", Tela.Controle<TextBox>(fm, "CmTexto").Text);
                fm.Close();
            }
            finally
            {
                Limpa();
            }
        }

        /// <summary>A new contract (Id 0) with two items typed in, as the user enters them item by
        /// item, is saved with the header's billing day and payment condition,
        /// and the screen shows its number.</summary>
        [Fact]
        public void Gravar_IncluiContratoNovoComDoisItens()
        {
            var produtos = new[] { Tela.Produto("TSTC01", "Servico do contrato"), Tela.Produto("TSTC02", "Peca do contrato") };
            // The id stays 0 if saving never happens, and the cleanup in finally then runs with
            // "0".
            int id = 0;
            try
            {
                using var fm = new FmContratos();
                Tela.Abre(fm, () =>
                {
                    // An Id of 0 asks for a new contract; focus is moved to the client field
                    // first, as leaving the Id field would do.
                    Tela.Controle<TextBox>(fm, "TbId").Text = "0";
                    Tela.Controle<TextBox>(fm, "CmCliente").Focus();
                    Tela.Evento(fm, "CmId_Leave");
                    Tela.Controle<TextBox>(fm, "CmCliente").Text = "1";
                    Tela.Evento(fm, "CmCliente_Leave");
                    Tela.Controle<TextBox>(fm, "CmTexto").Text = "Contrato novo do teste";
                    // The items are 2 × 100 = 200 and 3 × 50 = 150, which the saved contract must
                    // total as 350.
                    foreach (var (item, produto, quantidade, preco) in new[] { ("1", produtos[0], "2", "100"), ("2", produtos[1], "3", "50") })
                    {
                        // Each item follows the user's order: item number and its leave handler,
                        // service code and its leave handler, the remaining fields, then
                        // CmEditarItem_Click to store the item.
                        Tela.Controle<TextBox>(fm, "CmItem").Text = item;
                        Tela.Evento(fm, "CmItem_Leave");
                        Tela.Controle<TextBox>(fm, "CmServico").Text = produto.Codigo;
                        Tela.Evento(fm, "CmServico_Leave");
                        Tela.Controle<TextBox>(fm, "CmQuantidade").Text = quantidade;
                        Tela.Controle<TextBox>(fm, "CmVrUnitario").Text = preco;
                        Tela.Controle<ComboBox>(fm, "CmVendedores").SelectedValue = "01";
                        Tela.Controle<ComboBox>(fm, "CmCFOP").SelectedValue = "5102";
                        // The payment condition and billing day are typed per item, yet the check
                        // below reads them from the saved header.
                        Tela.Controle<ComboBox>(fm, "CmCPG").SelectedValue = "AVDIN";
                        Tela.Controle<TextBox>(fm, "CmDiaFaturamento").Text = "10";
                        Tela.Controle<TextBox>(fm, "CmMeses").Text = "12";
                        Tela.Controle<TextBox>(fm, "CmTextoItem").Text = "Item " + item;
                        Tela.Evento(fm, "CmEditarItem_Click");
                    }
                    Tela.Evento(fm, "CmGravar_Click");
                    // The private contrato field is read by reflection after saving to get the Id
                    // the save assigned; the cleanup needs it.
                    id = ((Contrato)fm.GetType().GetField("contrato", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fm)).Id;
                }, "Incluído");
                // the screen shows the new number, so billing and a second Gravar find the contract
                Assert.Equal(id.ToString(), Tela.Controle<TextBox>(fm, "TbId").Text);
                var gravado = new Contrato { Id = id };
                // ContratoDAL.Ler fills the object and returns "" when the read succeeds.
                Assert.Equal("", global::Persistencia.Comercial.ContratoDAL.Ler(gravado));
                // CodCPG is trimmed because the stored code may be padded.
                Assert.Equal((10, "AVDIN", 350m, 2), (gravado.DiaFaturamento, gravado.CodCPG.Trim(), gravado.Valor, gravado.Itens.Count));
                fm.Close();
            }
            finally
            {
                // Items are deleted before the header they belong to.
                CadastrosBancoTests.Executa("delete from ContratosItens where Contrato = @Codigo; delete from Contratos where Id = @Codigo", id.ToString());
                foreach (var produto in produtos) Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>A third-party note moved to another item of its contract on the notes screen is
        /// saved with that item.</summary>
        [Fact]
        public void NotaDeTerceiro_GravaOItemAlterado()
        {
            Limpa();
            // The contract gets items 1 and 2 and one note on item 1; the note's Id is generated
            // by the database and read back below.
            CadastrosBancoTests.Executa("insert into Contratos (Id, Filial, Clifor, Status) values (990301, '01', '1', 'A'); " +
                "insert into ContratosItens (Contrato, Item) values (990301, 1), (990301, 2); " +
                "insert into ContratosNotasTerceiros (Contrato, Item, Serie, Numero, DataEmissao, Fornecedor, Valor, Observacao) " +
                "values (990301, 1, '1', 5, getdate(), '1', 0, '')", "");
            string id = CadastrosBancoTests.Consulta("select Id from ContratosNotasTerceiros where Contrato = 990301", "").ToString();
            try
            {
                using var fm = new FmContratosNotasTerceiros();
                // the dialog's fields carry no names, so they are found by their fields
                TextBox Campo(string nome) => (TextBox)fm.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fm);
                Tela.Abre(fm, () =>
                {
                    // BtLer loads the note by Id, the item is changed to 2, and BtGravar saves it
                    // with the expected "Nota gravada." notice.
                    Campo("TbId").Text = id;
                    Tela.Evento(fm, "BtLer_Click");
                    Campo("TbItem").Text = "2";
                    Tela.Evento(fm, "BtGravar_Click");
                }, "Nota gravada.");
                // The item is read back from the table, not from the screen.
                Assert.Equal("2", CadastrosBancoTests.Consulta("select Item from ContratosNotasTerceiros where Id = @Codigo", id).ToString());
                fm.Close();
            }
            finally
            {
                // Notes and items go before Limpa removes the header.
                CadastrosBancoTests.Executa("delete from ContratosNotasTerceiros where Contrato = 990301; delete from ContratosItens where Contrato = 990301", "");
                Limpa();
            }
        }

        /// <summary>A budget already used by an item of another contract is reported; the
        /// contract's own items do not count.</summary>
        [Fact]
        public void OrcamentoDeOutroContrato_EhApontado()
        {
            // Only an item row is inserted: contract 990302 uses budget 990303, and no header row
            // is needed for this check.
            CadastrosBancoTests.Executa("insert into ContratosItens (Contrato, Item, Orcamento) values (990302, 1, 990303)", "");
            try
            {
                // Against contract 990301 the budget counts as used and a message comes back;
                // against 990302 itself, its own item does not count and "" comes back.
                Assert.NotEqual("", global::Persistencia.Comercial.ContratoDAL.ConsistirOrcamentoDuplicidade(new Contrato { Id = 990301 }, "990303"));
                Assert.Equal("", global::Persistencia.Comercial.ContratoDAL.ConsistirOrcamentoDuplicidade(new Contrato { Id = 990302 }, "990303"));
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from ContratosItens where Contrato = 990302", "");
            }
        }

        /// <summary>Deleting a contract removes the items and instalments of each of its
        /// third-party notes, not only of the first.</summary>
        [Fact]
        public void Excluir_ApagaItensEParcelasDeTodasAsNotasDeTerceiros()
        {
            Limpa();
            // Two notes share the contract, and the insert-select statements give each note Id one
            // item and one instalment.
            CadastrosBancoTests.Executa("insert into Contratos (Id, Filial, Clifor, Status) values (990301, '01', '1', 'A'); " +
                "insert into ContratosNotasTerceiros (Contrato, Item, Serie, Numero) values (990301, 1, '1', 6), (990301, 1, '1', 7); " +
                "insert into ContratosNotasTerceirosItens (NotaTerceiro, Item, Produto) select Id, 1, 'P1' from ContratosNotasTerceiros where Contrato = 990301; " +
                "insert into ContratosNotasTerceirosParcelas (NotaTerceiro, Parcela, Valor) select Id, 1, 10 from ContratosNotasTerceiros where Contrato = 990301", "");
            // The lowest and highest note Ids bound the rows that the checks and the cleanup
            // address.
            string primeira = CadastrosBancoTests.Consulta("select min(Id) from ContratosNotasTerceiros where Contrato = 990301", "").ToString();
            string ultima = CadastrosBancoTests.Consulta("select max(Id) from ContratosNotasTerceiros where Contrato = 990301", "").ToString();
            try
            {
                // Excluir returns "" when the delete succeeds.
                Assert.Equal("", global::Persistencia.Comercial.ContratoDAL.Excluir(new Contrato { Id = 990301 }));
                // The remaining item and instalment rows of both notes are added together;
                // removing only the first note's rows would leave 2, not 0.
                Assert.Equal("0", CadastrosBancoTests.Consulta("select (select count(*) from ContratosNotasTerceirosItens where NotaTerceiro between " + primeira + " and " + ultima +
                    ") + (select count(*) from ContratosNotasTerceirosParcelas where NotaTerceiro between " + primeira + " and " + ultima + ")", "").ToString());
            }
            finally
            {
                // This removes whatever Excluir left behind if it failed before finishing.
                CadastrosBancoTests.Executa("delete from ContratosNotasTerceirosItens where NotaTerceiro between " + primeira + " and " + ultima +
                    "; delete from ContratosNotasTerceirosParcelas where NotaTerceiro between " + primeira + " and " + ultima +
                    "; delete from ContratosNotasTerceiros where Contrato = 990301", "");
                Limpa();
            }
        }
    }
}
