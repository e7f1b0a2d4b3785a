/*
 * Tests of the client, client credit and product screens, run against the test database. Each test
 * first saves its data through the services or plain SQL, then drives the screen through its
 * controls and handlers, and finally checks both the screen and the rows read back through the
 * DALs. ClienteComAnotacao and ClienteComContatos seed a client, RemoveCliente deletes all they
 * insert, and each test cleans up in finally. InformaId, Digita and Dialogo act as the user does:
 * they move focus, edit grid cells and work modal dialogs through timers that must be started
 * before the dialog opens.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Servico.Cadastro;
using Tests.Database;
using Tests.Telas;
using TortaVio.Cadastro;
using Xunit;

namespace Tests.TortaVio
{
    /// <summary>
    /// The registration screens (clifor, clifor credit, products with their price simulator)
    /// opening against the database stand-in and showing what the test saved first through the
    /// services.
    /// </summary>
    [Collection("Banco")]
    public class CadastroTelasTests
    {
        /// <summary>
        /// These are the same two objects Tela.Prepara builds, created before each test of this
        /// class.
        /// </summary>
        public CadastroTelasTests()
        {
            new CadastrosBancoTests();
            new Generico();
        }

        /// <summary>
        /// This saves client codigo through CliForServico with one address of a variant type TSTL
        /// of the test's own and one note. Rows left by an earlier run are deleted first, so the
        /// insert does not fail on existing keys.
        /// </summary>
        private static CliFor ClienteComAnotacao(string codigo)
        {
            CadastrosBancoTests.Executa("delete from CliforAnotacoes where Clifor = @Codigo; delete from Variantes where Clifor = @Codigo; delete from Clifor where Codigo = @Codigo", codigo);
            CadastrosBancoTests.Executa("delete from VariantesTipos where Codigo = @Codigo; insert into VariantesTipos (Codigo, Nome) values (@Codigo, 'Entrega do teste')", "TSTL");
            CliFor cliente = CadastrosBancoTests.NovoCliente(codigo);
            // its CEP is known, so leaving or closing the screen looks nothing up outside
            cliente.Secundario.CEP = cliente.Endereco.CEP = "01001099";
            // The CEP row the client points to is recreated with this test's data.
            CadastrosBancoTests.Executa("delete from CEP where CEP = @Codigo; insert into CEP (CEP, Logradouro, Cidade, Bairro, UF, Pais, CodMunicipio) " +
                "values (@Codigo, 'Rua do Teste', 'Sao Paulo', 'Centro', 'SP', '105', '3550308')", "01001099");
            cliente.Enderecos.Add(new CliforEndereco { Id = "1", Tipo = "TSTL", Nome = "Deposito", Logradouro = "Rua da Entrega", Numero = 7, Bairro = "Centro", Cidade = "Sao Paulo", Estado = "SP" });
            cliente.Anotacoes.Add(new CliForAnotacao { Data = new DateTime(2026, 3, 2), Observacao = "Ligar na segunda" });
            var servico = new CliForServico();
            // Incluir returns null on failure, and the service's notifications become the
            // assertion message.
            Assert.True(servico.Incluir(cliente) != null, servico.Notificacoes.ExibeErros);
            return cliente;
        }

        /// <summary>
        /// Unlike Tela.Controle, a missing control fails here with an index error instead of an
        /// empty-sequence error.
        /// </summary>
        private static T Controle<T>(Form fm, string nome) where T : Control => (T)fm.Controls.Find(nome, true)[0];

        /// <summary>Types the id and leaves the box, as the user does.</summary>
        private static void InformaId(Form fm, string caixa, string codigo, string proximo)
        {
            // Focus goes to the box and then to proximo, so the box's Leave handlers run as they
            // do when the user tabs out. DoEvents lets the queued messages be handled before the
            // test reads the screen.
            TextBox id = Controle<TextBox>(fm, caixa);
            id.Focus();
            id.Text = codigo;
            Controle<Control>(fm, proximo).Focus();
            Application.DoEvents();
        }

        [Fact]
        public void FmClifor_MostraOClienteSeuEnderecoESuaAnotacao()
        {
            ClienteComAnotacao("TSTL01");
            try
            {
                using (FmClifor fm = new FmClifor())
                {
                    fm.Show();
                    Application.DoEvents();
                    // Leaving the id box is what loads the client into the screen.
                    InformaId(fm, "TbId", "TSTL01", "TbNome");

                    Assert.Equal("Cliente de Teste Ltda", Controle<TextBox>(fm, "TbNome").Text);
                    // SubItems[1] holds the address name, and SubItems[5] begins with the street
                    // followed by the number.
                    ListViewItem endereco = Assert.Single(Controle<ListView>(fm, "CmSecundarios").Items.Cast<ListViewItem>());
                    Assert.Equal("Deposito", endereco.SubItems[1].Text);
                    Assert.StartsWith("Rua da Entrega 7", endereco.SubItems[5].Text);
                    ListViewItem anotacao = Assert.Single(Controle<ListView>(fm, "CmAnotacoes").Items.Cast<ListViewItem>());
                    Assert.Equal("02/03/2026", anotacao.SubItems[1].Text);
                    Assert.Equal("Ligar na segunda", anotacao.SubItems[2].Text);
                    fm.Close();
                }
            }
            finally
            {
                RemoveCliente("TSTL01");
            }
        }

        [Fact]
        public void FmCliforCredito_MostraAsAnotacoesNaGradeEditavel()
        {
            ClienteComAnotacao("TSTL02");
            try
            {
                using (FmCliforCredito fm = new FmCliforCredito())
                {
                    fm.Show();
                    Application.DoEvents();
                    InformaId(fm, "CmId", "TSTL02", "CmNome");

                    Assert.Equal("Cliente de Teste Ltda", Controle<TextBox>(fm, "CmNome").Text);
                    DataGridView anotacoes = Controle<DataGridView>(fm, "CmAnotacoes");
                    // the saved note, then the grid's row for a new one
                    Assert.Equal(2, anotacoes.Rows.Count);
                    Assert.Equal("02/03/2026", anotacoes.Rows[0].Cells["Data"].Value);
                    Assert.Equal("Ligar na segunda", anotacoes.Rows[0].Cells["Observacao"].Value);
                    fm.Close();
                }
            }
            finally
            {
                RemoveCliente("TSTL02");
            }
        }

        /// <summary>
        /// Counts a client's rows in the given table. Only the code is a parameter, and the table
        /// name is concatenated into the SQL.
        /// </summary>
        private static int Conta(string tabela, string codigo)
        {
            using (var conexao = new Microsoft.Data.SqlClient.SqlConnection(CadastrosBancoTests.Conexao))
            using (var comando = new Microsoft.Data.SqlClient.SqlCommand("select count(*) from " + tabela + " where Clifor = @Codigo", conexao))
            {
                conexao.Open();
                comando.Parameters.AddWithValue("@Codigo", codigo);
                return Convert.ToInt32(comando.ExecuteScalar());
            }
        }

        /// <summary>The client of ClienteComAnotacao with two contacts of a type of the test's own.</summary>
        private static void ClienteComContatos(string codigo)
        {
            // Two contacts of type TSTC, C1 and C2, are added with different phones, so a test can
            // tell which contact the screen shows.
            ClienteComAnotacao(codigo);
            CadastrosBancoTests.Executa("delete from CliforContatos where Clifor = @Codigo; delete from CliforImagens where Clifor = @Codigo; " +
                "delete from CliforContatosTipos where Codigo = 'TSTC'; insert into CliforContatosTipos (Codigo, Nome, FlagPrincipal) values ('TSTC', 'Compras do teste', 'N'); " +
                "insert into CliforContatos (Clifor, Codigo, Nome, Setor, Cargo, Telefone, Celular, Fax, EMail, Texto, Tipo, Data) values " +
                "(@Codigo, 'C1', 'Maria', '', 'Compradora', '1144445555', '', '', '', '', 'TSTC', '2026-03-02'), " +
                "(@Codigo, 'C2', 'Joao', '', 'Gerente', '1155556666', '', '', '', '', 'TSTC', '2026-03-02')", codigo);
        }

        /// <summary>
        /// This removes the contacts, images, notes, addresses and the client, then the shared TSTC
        /// and TSTL types and the CEP row. Each test calls it in finally, once for every code it
        /// used.
        /// </summary>
        private static void RemoveCliente(string codigo) =>
            CadastrosBancoTests.Executa("delete from CliforContatos where Clifor = @Codigo; delete from CliforContatosTipos where Codigo = 'TSTC'; " +
                "delete from CliforImagens where Clifor = @Codigo; delete from CliforAnotacoes where Clifor = @Codigo; " +
                "delete from Variantes where Clifor = @Codigo; delete from Clifor where Codigo = @Codigo; " +
                "delete from VariantesTipos where Codigo = 'TSTL'; delete from CEP where CEP = '01001099'", codigo);

        /// <summary>Works the modal dialog of type T once the screen opens it, then closes it.</summary>
        private static void Dialogo<T>(Action<T> passo) where T : Form
        {
            // The timer returns at once, so it must be started before the action that opens the
            // dialog. Its ticks still run while ShowDialog is waiting.
            var relogio = new System.Windows.Forms.Timer { Interval = 100 };
            relogio.Tick += (s, e) =>
            {
                T dialogo = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialogo == null) return;
                // The timer is stopped before passo runs, so the dialog is worked only once. It is
                // closed in finally even when passo throws.
                relogio.Stop();
                try { passo(dialogo); }
                finally { dialogo.Close(); }
            };
            relogio.Start();
        }

        /// <summary>Types into a grid cell as the user does: the cell must take the edit.</summary>
        private static void Digita(DataGridView grade, DataGridViewCell celula, string texto)
        {
            grade.CurrentCell = celula;
            // BeginEdit returns false when the cell does not accept an edit, for example a
            // read-only cell. That case fails the test with this message instead of typing
            // nowhere.
            Assert.True(grade.BeginEdit(true), "a célula não aceita digitação");
            grade.EditingControl.Text = texto;
            // EndEdit commits the typed text to the cell, as leaving the cell would.
            grade.EndEdit();
        }

        [Fact]
        public void FmCliforCredito_GravaRendaENovaAnotacaoEGuardaContatosEEnderecos()
        {
            const string codigo = "TSTL04";
            ClienteComContatos(codigo);
            var cultura = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // as Program.Main sets it: the grid's dates are dd/MM/yyyy
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
                using (FmCliforCredito fm = new FmCliforCredito())
                {
                    Tela.Abre(fm, () =>
                    {
                        // Tela.Abre allows exactly one notice, the 'Alterado' raised by saving.
                        // Any other dialog fails the test.
                        InformaId(fm, "CmId", codigo, "CmNome");
                        DataGridView anotacoes = Controle<DataGridView>(fm, "CmAnotacoes");
                        // the user enters the grid's row for a new note and types it
                        Digita(anotacoes, anotacoes.Rows[1].Cells["Observacao"], "Cobrar em abril");
                        Controle<TextBox>(fm, "cmRenda").Text = "30000";
                        Controle<Button>(fm, "CmGravar").PerformClick();
                    }, "Alterado");
                    fm.Close();
                }
                var lido = new CliFor { Codigo = codigo };
                global::Persistencia.Cadastro.CliforDAL.Ler(lido);
                // After the save, the client is read back through the DAL and not from the screen.
                Assert.Equal(30000m, lido.Renda);
                global::Persistencia.Cadastro.CliforDAL.LerAnotacoes(lido);
                // The new note follows the seeded one, and Trim removes any padding on the stored
                // text.
                Assert.Equal(new[] { "Ligar na segunda", "Cobrar em abril" }, lido.Anotacoes.Select(a => a.Observacao.Trim()));
                // The save of income and notes still leaves the client's two contacts and its one
                // address in place.
                Assert.Equal(2, Conta("CliforContatos", codigo));
                Assert.Equal(1, Conta("Variantes", codigo));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = cultura;
                RemoveCliente(codigo);
            }
        }

        [Fact]
        public void FmCliforCredito_GravaOClienteSemeadoNaCategoriaDeLimitePequeno()
        {
            try
            {
                using (FmCliforCredito fm = new FmCliforCredito())
                {
                    Tela.Abre(fm, () =>
                    {
                        // Client '1' comes from the database seed. Its credit category is set back
                        // to '01' in finally, so later tests see the seed again.
                        InformaId(fm, "CmId", "1", "CmNome");
                        Controle<ComboBox>(fm, "CmCategoriaCredito").SelectedValue = "02";
                        Controle<Button>(fm, "CmGravar").PerformClick();
                    }, "Alterado");
                    fm.Close();
                }
                var lido = new CliFor { Codigo = "1" };
                global::Persistencia.Cadastro.CliforDAL.Ler(lido);
                Assert.Equal("02", lido.CodCatCredito);
            }
            finally
            {
                CadastrosBancoTests.Executa("update Clifor set CatCredito = '01' where Codigo = @Codigo", "1");
            }
        }

        [Fact]
        public void FmClifor_GravaCSLLEImagemEMostraOTelefoneDoContatoEscolhido()
        {
            const string codigo = "TSTL05";
            ClienteComContatos(codigo);
            // a document no other client of the tests holds, as the screen refuses a duplicate, and the seeded country
            CadastrosBancoTests.Executa("update Clifor set CNPJ = '44555666000181', Pais = 'BRASIL' where Codigo = @Codigo", codigo);
            // A 4 × 3 PNG, stored in Base64, is saved so that its Id can be typed on the screen.
            // Its Id is only read after Incluir.
            var imagem = new Modelo.Configuracao.Imagem { Origem = "LOGO", Nome = "Imagem do teste", Descricao = "" };
            using (var desenho = new System.Drawing.Bitmap(4, 3))
            using (var arquivo = new System.IO.MemoryStream())
            {
                desenho.Save(arquivo, System.Drawing.Imaging.ImageFormat.Png);
                imagem.Conteudo = Convert.ToBase64String(arquivo.ToArray());
            }
            global::Persistencia.Cofiguracao.ImagemDAL.Incluir(imagem);
            try
            {
                using (FmClifor fm = new FmClifor())
                {
                    Tela.Abre(fm, () =>
                    {
                        InformaId(fm, "TbId", codigo, "TbNome");
                        // the second contact, then the first: each shows its own phone
                        foreach (string contato in new[] { "C2", "C1" })
                        {
                            Controle<TextBox>(fm, "CmContatoId").Text = contato;
                            Tela.Evento(fm, "CmContatoId_Leave");
                        }
                        Assert.Equal("1144445555", Controle<TextBox>(fm, "CmContatoTelefone").Text);
                        // The image Id is typed, and then the handler that adds it to the client
                        // is invoked directly.
                        Controle<TextBox>(fm, "CmIdImagem").Text = imagem.Id.ToString();
                        Tela.Evento(fm, "CmEditarImagem_Click");
                        Controle<TextBox>(fm, "CmPercRedBaseCSLL").Text = "10";
                        // Saving raises the 'Alterado' notice that Tela.Abre expects.
                        Controle<Button>(fm, "BtGravar").PerformClick();
                    }, "Alterado");

                    // the client read again shows its image in the Imagens tab
                    InformaId(fm, "TbId", codigo, "TbNome");
                    // Single fails unless the image grid holds exactly the one image added above.
                    DataGridViewRow linha = Assert.Single(Controle<DataGridView>(fm, "CmImagens").Rows.Cast<DataGridViewRow>());
                    Assert.Equal(imagem.Id.ToString(), linha.Cells["ImagemId"].Value);
                    // The image cell holds an image built from the stored content.
                    Assert.IsAssignableFrom<System.Drawing.Image>(linha.Cells["ImagemImagem"].Value);
                    fm.Close();
                }
                var lido = new CliFor { Codigo = codigo };
                global::Persistencia.Cadastro.CliforDAL.Ler(lido);
                Assert.Equal(10m, lido.PercRedBaseCSLL);
                Assert.Equal(2, Conta("CliforContatos", codigo));
                // As in the credit test, saving still leaves the contacts and the address in
                // place.
                Assert.Equal(1, Conta("Variantes", codigo));
            }
            finally
            {
                RemoveCliente(codigo);
                CadastrosBancoTests.Executa("delete from Imagens where Id = @Codigo", imagem.Id.ToString());
            }
        }

        [Fact]
        public void FmClifor_InclusaoComCodigoJaExistente_NaoEDesistenciaDoNovoCodigoNaoGravam()
        {
            // TSTL06 is shown first so that its data is on the screen when the new code TSTL07 is
            // typed.
            ClienteComContatos("TSTL06");
            CadastrosBancoTests.Executa("update Clifor set CNPJ = '44555666000181', Pais = 'BRASIL' where Codigo = @Codigo", "TSTL06");
            // every question is answered No and every notice closed, as the user who keeps the other client
            var respostas = new System.Windows.Forms.Timer { Interval = 100 };
            respostas.Tick += (s, e) =>
            {
                foreach (Form caixa in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    // The '&' is removed because the button text may carry a mnemonic marker.
                    Button nao = caixa.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "No");
                    if (nao != null) nao.PerformClick(); else caixa.Close();
                }
            };
            respostas.Start();
            try
            {
                using (FmClifor fm = new FmClifor())
                {
                    fm.Show();
                    Application.DoEvents();
                    InformaId(fm, "TbId", "TSTL06", "TbNome");
                    // a new code, with the data shown; meanwhile another user saves a client under it
                    InformaId(fm, "TbId", "TSTL07", "TbNome");
                    // After the screen has checked the new code, the row of TSTL06 is renamed to
                    // TSTL07 directly in the database.
                    CadastrosBancoTests.Executa("update Clifor set Codigo = 'TSTL07', Nome = 'Cliente do outro usuario' where Codigo = @Codigo", "TSTL06");
                    Controle<TextBox>(fm, "TbNome").Text = "Nome digitado";
                    // The FmBox dialog that saving may open is closed with no input. It is set up
                    // before the click, because the click blocks while the dialog is shown.
                    Dialogo<global::TortaVio._Util.FmBox>(box => { });
                    Controle<Button>(fm, "BtGravar").PerformClick();
                    Application.DoEvents();
                    fm.Close();
                }
                var lido = new CliFor { Codigo = "TSTL07" };
                // TSTL07 keeps the other user's name, so the name typed on the screen was not
                // saved.
                Assert.Equal("", global::Persistencia.Cadastro.CliforDAL.Ler(lido));
                Assert.Equal("Cliente do outro usuario", lido.Nome);
            }
            finally
            {
                respostas.Stop();
                RemoveCliente("TSTL06");
                // Both codes are removed, since the renamed row now sits under TSTL07.
                RemoveCliente("TSTL07");
            }
        }

        [Fact]
        public void FmClifor_FuncoesCriaUmTipoDeEnderecoDigitadoNaGrade()
        {
            // Type 9 is deleted before and after the test, so the code typed in the grid is new
            // each time.
            CadastrosBancoTests.Executa("delete from VariantesTipos where Codigo = @Codigo", "9");
            try
            {
                using (FmClifor fm = new FmClifor())
                {
                    Tela.Abre(fm, () =>
                    {
                        // The dialog handler is set up before the Funções selection that opens the
                        // dialog modally.
                        Dialogo<FmCliforSecundarioTipos>(tipos =>
                        {
                            DataGridView grade = Controle<DataGridView>(tipos, "GridDados");
                            Controle<Button>(tipos, "BtNovo").PerformClick();
                            // BtNovo adds a row at the end of the grid, so the last row is the new
                            // one.
                            DataGridViewRow nova = grade.Rows[grade.Rows.Count - 1];
                            Digita(grade, nova.Cells["Codigo"], "9");
                            Digita(grade, nova.Cells["Nome"], "Tipo do teste");
                            Controle<Button>(tipos, "BtGravar").PerformClick();
                        });
                        Controle<ComboBox>(fm, "cmFuncoes").SelectedItem = "Tipos de Secundário";
                    });
                    fm.Close();
                }
                // The type is checked through the DAL after the dialog saved it.
                Assert.True(global::Persistencia.Cadastro.CliforSecundarioTipoDAL.Existe("9"));
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from VariantesTipos where Codigo = @Codigo", "9");
            }
        }

        [Fact]
        public void FmClifor_FuncoesRenomeiaOTipoDeContatoDoCadastroInicial()
        {
            try
            {
                using (FmClifor fm = new FmClifor())
                {
                    Tela.Abre(fm, () =>
                    {
                        Dialogo<FmCliforContatosTipos>(tipos =>
                        {
                            DataGridView grade = Controle<DataGridView>(tipos, "GridDados");
                            // The seeded contact type '1' is found by its code, whatever its
                            // position in the grid.
                            DataGridViewRow geral = grade.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Codigo"].Value == "1");
                            Digita(grade, geral.Cells["Nome"], "Geral do teste");
                            Controle<Button>(tipos, "BtGravar").PerformClick();
                        });
                        Controle<ComboBox>(fm, "cmFuncoes").SelectedItem = "Tipos de Contatos";
                    });
                    fm.Close();
                }
                var tipo = new CliForContatoTipo { Codigo = "1" };
                Assert.Equal("", global::Persistencia.Cadastro.CliforContatoTipoDAL.Ler(tipo));
                Assert.Equal("Geral do teste", tipo.Nome);
            }
            finally
            {
                // The seed's name 'Geral' is put back for later tests.
                CadastrosBancoTests.Executa("update CliforContatosTipos set Nome = 'Geral' where Codigo = @Codigo", "1");
            }
        }

        [Fact]
        public void FmProdutos_SimuladorBuscaOsAcrescimosDaRegraDeQualidade()
        {
            const string codigo = "TSTL03";
            // Leftovers of this code are deleted first, including its quality rule.
            CadastrosBancoTests.Executa("delete from Produtos where Codigo = @Codigo; delete from ProdutosFiliais where Produto = @Codigo; " +
                "delete from ProdutosCodigos where Codigo = @Codigo; delete from RegrasQualidade where Codigo = @Codigo", codigo);
            var novo = new Produto { Codigo = codigo, Nome = "Produto do Simulador", PrecoVenda1 = 2m, CodFornecedor = "1", CodMarca = "1" };
            novo.Categoria.Id = "1";
            novo.GrupoPreco.Id = "01";
            novo.NCM.Codigo = "22021000";
            novo.Secundario.CodigoSecundario = codigo;
            novo.Secundario.Nome = novo.Nome;
            // The product has no cost, which is what the PMZ in the check below depends on.
            Assert.NotNull(new ProdutoServico().Incluir(novo));
            // a quality rule for this product alone: 10 % commission and 15 % ICMS
            CadastrosBancoTests.Executa("insert into RegrasQualidade (Codigo, Ordem, Nome, Markup, Margem, Comissao, CustoFixo, IPI, ICMS, ST, MVA, PIS, COFINS, Outros, " +
                "FilialLista, NCMLista, CategoriaLista, ProdutoLista, FornecedorLista, EstadoOrigemLista, EstadoDestinoLista, GrupoPrecoLista) " +
                "values (@Codigo, 0, 'Regra do teste', 0, 0, 10, 0, 0, 15, 0, 0, 0, 0, 0, '*', '*', '*', @Codigo, '*', '*', '*', '*')", codigo);
            try
            {
                using (FmProdutos fm = new FmProdutos(codigo))
                {
                    fm.Show();
                    Application.DoEvents();
                    Assert.Equal("Produto do Simulador", Controle<TextBox>(fm, "CmNome").Text);

                    TabPage simulacao = Controle<TabPage>(fm, "TabAbaSimulacao");
                    ((TabControl)simulacao.Parent).SelectedTab = simulacao;
                    Application.DoEvents();
                    Controle<Button>(fm, "BtBuscarQualidade").PerformClick();

                    // CmDespesa1 shows the rule's 10 % commission, CmDespesa4 its 15 % ICMS, and
                    // the total is their sum: 10 + 15 = 25.
                    Assert.Equal(10m, decimal.Parse(Controle<TextBox>(fm, "CmDespesa1").Text));
                    Assert.Equal(15m, decimal.Parse(Controle<TextBox>(fm, "CmDespesa4").Text));
                    Assert.Equal(25m, decimal.Parse(Controle<TextBox>(fm, "CmDespesaTotal").Text));
                    // no cost yet, so the base cost is 1: 1 * 100 / 75, and price 2 leaves (2 - 1 - 0.5) / 2
                    Assert.Equal(1.3333m, decimal.Parse(Controle<TextBox>(fm, "CmPMZ").Text));
                    // The margin of price 2 is 0.5 / 2 = 25 %.
                    Assert.Equal(25m, decimal.Parse(Controle<TextBox>(fm, "CmMargem1").Text));
                    fm.Close();
                }
            }
            finally
            {
                // The rule is deleted before the product it names.
                CadastrosBancoTests.Executa("delete from RegrasQualidade where Codigo = @Codigo", codigo);
                Tela.RemoveProduto(codigo);
            }
        }
    }
}
