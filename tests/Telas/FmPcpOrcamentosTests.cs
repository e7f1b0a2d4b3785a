/*
 * Drives the production quote screen FmPcpOrcamentos, and PcpOrcamentoDAL on its own, against the
 * test database. Tests seed rows with SQL through CadastrosBancoTests.Executa, or save quotes with
 * PcpOrcamentoDAL.Incluir. They then open the screen, type into controls looked up by name and
 * raise handlers by name. Results are checked in the grids and fields, in the quotes read back
 * through the DAL, in the notes table and in the report text. Each test deletes what it made in a
 * finally block, and Remove, Limpa and RemoveAutorizacao delete dependent rows before the rows
 * they refer to.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Data.SqlClient;
using System.Windows.Forms;
using Modelo.Producao;
using Persistencia.Producao;
using Syncfusion.WinForms.DataGrid;
using Tests.Database;
using TortaVio.Producao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The production quote screen: a quote typed in, saved, changed and printed; a saved quote shown again.</summary>
    [Collection("Banco")]
    public class FmPcpOrcamentosTests
    {
        public FmPcpOrcamentosTests() => Tela.Prepara();

        /// <summary>The quotes of the test's product, with their items and notes.</summary>
        static void Remove(string produto) => CadastrosBancoTests.Executa(
            "delete from PcpOrcamentosApontamentos where Orcamento in (select Numero from PcpOrcamentos where Produto = @Codigo); " +
            "delete from PcpOrcamentosInsumos where Orcamento in (select Numero from PcpOrcamentos where Produto = @Codigo); " +
            "delete from PcpOrcamentos where Produto = @Codigo", produto);

        /// <summary>
        /// Deletes the payment condition and layout with code TSTM03. It runs before seeding, so
        /// rows left by an earlier failed run do not break the inserts, and again in the cleanup.
        /// </summary>
        static void Limpa() => CadastrosBancoTests.Executa("delete from CPG where Codigo = @Codigo; delete from ModelosLayoutes where Codigo = @Codigo", "TSTM03");

        [Fact]
        public void Numero_MostraOOrcamentoEOsItens()
        {
            var produto = Tela.Produto("TSTM03", "Produto do orcamento");
            Limpa();
            // Seeds a payment condition and a layout of origin ORCAMENTO, both with code TSTM03,
            // which the quote below refers to as its condition and model.
            CadastrosBancoTests.Executa("insert into CPG (Codigo, Nome, Tipo, PercNegociacao, PercEntrada, NumPrestacoes, DiaVencimento, TaxaCredito, XComissao, Status, ValorMinimo) values (@Codigo, 'Condicao do teste', 'V', 0, 0, 1, 0, 0, 1, 'A', 0); " +
                "insert into ModelosLayoutes (Codigo, Nome, Origem) values (@Codigo, 'Layout do teste', 'ORCAMENTO')", "TSTM03");
            // Valor 12 is the quantity 2 × unit price 6.
            var orcamento = new PcpOrcamento { CodFilial = "01", ProdutoNome = produto.Nome, Quantidade = 2, CodCCusto = "01", CodVendedor = "01",
                Descricao = "Orcamento de teste", VrUnitario = 6, Valor = 12 };
            orcamento.Produto.Codigo = produto.Codigo;
            orcamento.Cliente.Codigo = "1";
            orcamento.Condicao.Codigo = "TSTM03";
            orcamento.Modelo.Codigo = "TSTM03";
            var item = new PcpOrcamentoItem { ProdutoNome = "Insumo do orcamento", Quantidade = 4, QuantidadeOriginal = 4, VrUnitario = 1.5m };
            item.Produto.Codigo = produto.Codigo;
            orcamento.Itens.Add(item);
            // Incluir fills orcamento.Id, which the screen is then given.
            PcpOrcamentoDAL.Incluir(orcamento);
            try
            {
                using var fm = new FmPcpOrcamentos();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = orcamento.Id.ToString();
                    // The quote is loaded only when CmId_Leave is raised, not when the text is
                    // set.
                    Tela.Evento(fm, "CmId_Leave");
                });
                Assert.Equal("Orcamento de teste", Tela.Controle<TextBox>(fm, "CmDescricao").Text);
                Assert.Equal("Produto do orcamento", Tela.Controle<Control>(fm, "CmProdutoNome").Text);
                var itens = Tela.Controle<SfDataGrid>(fm, "GridItens");
                // The grid must hold exactly the one saved item, with its quantity of 4.
                Assert.Equal(4m, ((PcpOrcamentoItem)itens.View.Records.Single().Data).Quantidade);
                fm.Close();
            }
            finally
            {
                Remove(produto.Codigo);
                Limpa();
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>
        /// Adds one item through the screen. It types the code, raises the leave handler so the
        /// product is looked up, then sets the quantity and a fixed price of 2 and presses the edit
        /// button. Called again with the same code, it changes that item rather than adding a new
        /// one, as the total below shows.
        /// </summary>
        static void Item(Form fm, string codigo, string quantidade)
        {
            Tela.Controle<TextBox>(fm, "CmCodigoItem").Text = codigo;
            Tela.Evento(fm, "CmCodigoItem_Leave");
            Tela.Controle<TextBox>(fm, "CmQuantidadeItem").Text = quantidade;
            Tela.Controle<TextBox>(fm, "CmPrecoItem").Text = "2";
            Tela.Evento(fm, "CmEditarItem_Click");
        }

        /// <summary>
        /// Opens its own connection and returns the quote's notes ordered by date, so the first
        /// note in the list is the earliest one.
        /// </summary>
        static List<string> Notas(int orcamento)
        {
            var notas = new List<string>();
            using var conexao = new SqlConnection(CadastrosBancoTests.Conexao);
            using var comando = new SqlCommand("select Observacao from PcpOrcamentosApontamentos where Orcamento = @Numero order by Data", conexao);
            comando.Parameters.AddWithValue("@Numero", orcamento);
            conexao.Open();
            using var leitor = comando.ExecuteReader();
            while (leitor.Read()) notas.Add(leitor.GetString(0));
            return notas;
        }

        [Fact]
        public void Gravar_IncluiAlteraEImprimeOMesmoOrcamento()
        {
            var produto = Tela.Produto("TSTM31", "Bolo do orcamento");
            var insumo = Tela.Produto("TSTM32", "Insumo do orcamento");
            try
            {
                using var fm = new FmPcpOrcamentos();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmCliente").Focus();
                    Tela.Controle<TextBox>(fm, "CmCliente").Text = "1";
                    Tela.Controle<TextBox>(fm, "CmProduto").Text = produto.Codigo;
                    // Leaving the product field loads the product before the rest of the header is
                    // typed.
                    Tela.Evento(fm, "CmProduto_Leave");
                    Tela.Controle<TextBox>(fm, "CmQuantidade").Text = "2";
                    Tela.Controle<TextBox>(fm, "CmDescricao").Text = "Orcamento TSTM31";
                    Tela.Controle<ComboBox>(fm, "CmModelo").SelectedValue = "ORCAMENTO";
                    Item(fm, produto.Codigo, "3");
                    Item(fm, insumo.Codigo, "5");
                    Tela.Controle<TextBox>(fm, "CmDesconto").Text = "2";
                    // The first save inserts the quote, and the expected message is "Incluído".
                    Tela.Evento(fm, "CmGravar_Click");
                }, "Incluído");
                // After the insert, the screen writes the new number into CmId; that number is the
                // key for every check that follows.
                var orcamento = new PcpOrcamento { Id = int.Parse(Tela.Controle<TextBox>(fm, "CmId").Text) };
                // The form still holds the saved quote, so this second save is an alteration, and
                // its message must name the quote's number.
                Tela.Abre(fm, () =>
                {
                    Item(fm, insumo.Codigo, "6");
                    Tela.Evento(fm, "CmGravar_Click");
                }, "Alterado " + orcamento.Id);

                Assert.Equal("", PcpOrcamentoDAL.Ler(orcamento));
                // After the edit, the items are 3 × 2 + 6 × 2 = 18, less the discount of 2, giving
                // 16. If the second call had added a new line instead, the total would be 6 + 10 +
                // 12 − 2 = 26.
                Assert.Equal(16m, orcamento.Valor);
                // One note per save, in date order: the inclusion, then the edit.
                Assert.Equal(new[] { "Inclusão do orçamento.", "Edição do orçamento." }, Notas(orcamento.Id));
                // Exactly one quote carries this description, so the second save did not insert a
                // copy.
                Assert.Single(PcpOrcamentoDAL.GetCombo().Tables[0].Rows.Cast<DataRow>(), r => r["Nome"].ToString() == "Orcamento TSTM31");

                string relatorio = null;
                // While printing runs, this timer fires every 100 ms on the UI thread. Once a
                // window titled "Relatório" is open, it copies that window's first control's text
                // and closes the window, so the print call does not wait on it.
                var fecha = new System.Windows.Forms.Timer { Interval = 100 };
                fecha.Tick += (s, e) =>
                {
                    var janela = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Relatório");
                    if (janela == null) return;
                    relatorio = janela.Controls[0].Text;
                    janela.Close();
                };
                fecha.Start();
                Tela.Abre(fm, () => Tela.Evento(fm, "CmImprimir_Click"));
                // Stops the timer before the assertions, so it no longer looks for report windows
                // after printing.
                fecha.Stop();
                Assert.Contains("@Titulo: Orçamento", relatorio);
                // The report carries its fields as "Name: value" lines, so the input's code must
                // appear under Codigo.
                Assert.Contains("Codigo: " + insumo.Codigo, relatorio);
                // the client of the seed, with its address
                Assert.Contains("DestinatarioNome: Geral", relatorio);
                Assert.Contains("DestinatarioLogradouro: Rua das Flores", relatorio);
                fm.Close();
            }
            finally
            {
                // The quotes are removed before the products they refer to.
                Remove(produto.Codigo);
                Tela.RemoveProduto(produto.Codigo);
                Tela.RemoveProduto(insumo.Codigo);
            }
        }

        /// <summary>The orders, work orders and engineering of the test's product, and its inputs' requisitions.</summary>
        static void RemoveAutorizacao(string produto) => CadastrosBancoTests.Executa(
            "delete from PcpOSInsumos where SeqFase in (select Seq from PcpOSFases where OS in (select Numero from PcpOS where Produto = @Codigo)); " +
            "delete from PcpOSFases where OS in (select Numero from PcpOS where Produto = @Codigo); delete from PcpOS where Produto = @Codigo; " +
            "delete from PedidosInternos where Pedido in (select Pedido from PedidosItens where Produto like @Codigo + '%'); " +
            "delete from PedidosClifor where Pedido in (select Pedido from PedidosItens where Produto like @Codigo + '%'); " +
            "delete from PedidosParcelas where Pedido in (select Pedido from PedidosItens where Produto like @Codigo + '%'); " +
            "delete from PedidosApontamentos where Pedido in (select Pedido from PedidosItens where Produto like @Codigo + '%'); " +
            "delete from Pedidos where Numero in (select Pedido from PedidosItens where Produto like @Codigo + '%'); " +
            "delete from PedidosItens where Produto like @Codigo + '%'; " +
            "delete from PcpEngenhariasInsumos where Produto = @Codigo; delete from PcpEngenhariasFases where Produto = @Codigo; delete from PcpEngenharias where Produto = @Codigo", produto);

        [Fact]
        public void Autorizar_GravaPedidoRequisicaoEOSDoOrcamento()
        {
            // The inputs' codes TSTM41 and TSTM42 start with the product's code TSTM4, so the
            // "like @Codigo + '%'" filters in the seed and in RemoveAutorizacao reach all three
            // products.
            var produto = Tela.Produto("TSTM4", "Bolo autorizado");
            Tela.Produto("TSTM41", "Farinha autorizada");
            Tela.Produto("TSTM42", "Acucar autorizado");
            // Sets cost 3 in Produtos and ProdutosFiliais for all three products. It then seeds an
            // engineering for TSTM4 with one phase F1 producing 10 units, using 5 of TSTM41 and 3
            // of TSTM42.
            CadastrosBancoTests.Executa("update Produtos set CustoMedio = 3 where Codigo like @Codigo + '%'; update ProdutosFiliais set CustoMedio = 3 where Produto like @Codigo + '%'; " +
                "insert into PcpEngenharias (Produto, Batelada, Quantitativo, Modelo) values (@Codigo, 1, 10, ''); " +
                "insert into PcpEngenhariasFases (CCusto, Produto, Codigo, Nome, Descricao, ProdutoGerado, Quantidade, Destino, FatorAjuste) values ('01', @Codigo, 'F1', 'Mistura', 'Mistura', @Codigo, 10, 'E', 1); " +
                "insert into PcpEngenhariasInsumos (CCusto, Produto, Fase, ProdutoUsado, Ordem, Quantidade, FlagQVariavel, Origem, IndicePerda) values " +
                "('01', @Codigo, 'F1', @Codigo + '1', '1', 5, 'V', 'E', 0), ('01', @Codigo, 'F1', @Codigo + '2', '2', 3, 'V', 'E', 0)", produto.Codigo);
            // 20 units at 2 gives 40. The items below ask for 10 of TSTM41 and 6 of TSTM42.
            var orcamento = new PcpOrcamento { CodFilial = "01", ProdutoNome = produto.Nome, Quantidade = 20, CodCCusto = "01", CodVendedor = "01", Descricao = "Orcamento autorizado", VrUnitario = 2, Valor = 40 };
            orcamento.Produto.Codigo = produto.Codigo;
            orcamento.Cliente.Codigo = "1";
            orcamento.Condicao.Codigo = "AVDIN";
            orcamento.Modelo.Codigo = "ORCAMENTO";
            foreach (var (codigo, quantidade) in new[] { ("TSTM41", 10m), ("TSTM42", 6m) })
            {
                var item = new PcpOrcamentoItem { ProdutoNome = codigo, Quantidade = quantidade, QuantidadeOriginal = quantidade, VrUnitario = 2 };
                item.Produto.Codigo = codigo;
                orcamento.Itens.Add(item);
            }
            try
            {
                // The save is inside the try block, so the cleanup still runs if it fails partway.
                PcpOrcamentoDAL.Incluir(orcamento);
                using var fm = new FmPcpOrcamentos();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = orcamento.Id.ToString();
                    Tela.Evento(fm, "CmId_Leave");
                    // Authorizing the loaded quote is expected to create an order and a work
                    // order, whose numbers are stored on the quote.
                    Tela.Evento(fm, "CmAutorizar_Click");
                });
                // The quote is read into a fresh object, so the checks see what was stored rather
                // than the object the test built.
                var lido = new PcpOrcamento { Id = orcamento.Id };
                Assert.Equal("", PcpOrcamentoDAL.Ler(lido));
                Assert.Equal(lido.Pedido.Id.ToString(), Tela.Controle<Control>(fm, "TbPedido").Text);
                Assert.Equal(lido.OS.Id.ToString(), Tela.Controle<Control>(fm, "TbOS").Text);
                var pedido = new Modelo.Cadastro.Pedido { Id = lido.Pedido.Id };
                Assert.Equal("", global::Persistencia.Cadastro.PedidoDAL.Ler(pedido));
                // The order is an outgoing (SAI) order for client 1, with one item: the quote's
                // product and its 20 units. Trim drops any padding the stored codes come back
                // with.
                Assert.Equal(("SAI", "1", produto.Codigo, 20m), (pedido.Fato, pedido.Agente.Codigo.Trim(), pedido.Itens.Single().Produto.Codigo.Trim(), pedido.Itens.Single().QPedida));
                Assert.Equal((produto.Codigo, 20m), (lido.OS.Produto.Codigo.Trim(), lido.OS.Quantidade));
                // The work order's one phase lists both inputs with the quote's item quantities.
                // The "0.##" format drops trailing zeros, so 10.0000 compares as "10".
                Assert.Equal(new[] { "TSTM41 10", "TSTM42 6" }, lido.OS.Fases.Single().Insumos.Select(i => i.Produto.Codigo.Trim() + " " + i.QuantidadeConsumidaPrevista.ToString("0.##")));
                fm.Close();
                // the work order's Requisições tab lists the requisition of the inputs, tied to its phase
                using var os = new FmPcpOS();
                Tela.Abre(os, () =>
                {
                    Tela.Controle<TextBox>(os, "CmId").Text = lido.OS.Id.ToString();
                    Tela.Evento(os, "CmNumero_Leave");
                });
                var requisicoes = Tela.Controle<SfDataGrid>(os, "GridRequisicoes").View.Records.Select(r => (PcpOsRequisicoesGrid)r.Data).ToList();
                // Each requisition row is tied to phase F1 and carries the same 10 and 6.
                Assert.Equal(new[] { "F1 TSTM41 10", "F1 TSTM42 6" }, requisicoes.Select(r => r.FaseId + " " + r.ProdutoCodigo + " " + r.ProdutoQuantidade.ToString("0.##")));
                // No requisition reuses the sales order's number, so the requisitions are kept
                // apart from the order the authorization created.
                Assert.All(requisicoes, r => Assert.NotEqual(pedido.Id.ToString(), r.PedidoId));
                os.Close();
            }
            finally
            {
                // Quotes go first, then the orders, work orders and engineering that point at the
                // products, and the products last.
                Remove(produto.Codigo);
                RemoveAutorizacao(produto.Codigo);
                foreach (var codigo in new[] { "TSTM4", "TSTM41", "TSTM42" }) Tela.RemoveProduto(codigo);
            }
        }

        [Fact]
        public void GravarSolicitacoes_VoltamComOOrcamentoLidoESemDuplicar()
        {
            var produto = Tela.Produto("TSTM5", "Bolo das compras");
            Tela.Produto("TSTM51", "Insumo em falta");
            var orcamento = new PcpOrcamento { CodFilial = "01", ProdutoNome = produto.Nome, Quantidade = 1, CodCCusto = "01", CodVendedor = "01", Descricao = "Compras", VrUnitario = 2, Valor = 8 };
            orcamento.Produto.Codigo = produto.Codigo;
            orcamento.Cliente.Codigo = "1";
            orcamento.Condicao.Codigo = "AVDIN";
            orcamento.Modelo.Codigo = "ORCAMENTO";
            var item = new PcpOrcamentoItem { ProdutoNome = "Insumo em falta", Quantidade = 4, QuantidadeOriginal = 4, VrUnitario = 2 };
            item.Produto.Codigo = "TSTM51";
            orcamento.Itens.Add(item);
            try
            {
                PcpOrcamentoDAL.Incluir(orcamento);
                // Loads the saved quote on whichever form it is given, so both forms below start
                // from the same stored quote.
                void Le(Form fm)
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = orcamento.Id.ToString();
                    Tela.Evento(fm, "CmId_Leave");
                }
                // The first form calculates and saves the purchase requests for the quote's
                // missing input.
                using (var fm = new FmPcpOrcamentos())
                {
                    Tela.Abre(fm, () =>
                    {
                        Le(fm);
                        Tela.Evento(fm, "BtCalcularSolicitacoes_Click");
                        Tela.Evento(fm, "BtGravarSolicitacoes_Click");
                    });
                    fm.Close();
                }
                // A fresh form repeats both steps on the same quote, which would insert a second
                // request if saving did not match the existing one.
                using (var fm = new FmPcpOrcamentos())
                {
                    Tela.Abre(fm, () =>
                    {
                        Le(fm);
                        Tela.Evento(fm, "BtCalcularSolicitacoes_Click");
                        Tela.Evento(fm, "BtGravarSolicitacoes_Click");
                    });
                    // The requests grid, filled after the quote is read, holds exactly one
                    // request: TSTM51, 4 units.
                    var solicitacao = (Modelo.Comercial.CompraSolicitacao)Tela.Controle<SfDataGrid>(fm, "GridSolicitacoes").View.Records.Single().Data;
                    Assert.Equal(("TSTM51", 4m), (solicitacao.ProdutoCod.Trim(), solicitacao.Quantidade));
                    fm.Close();
                }
                // The database holds exactly one request with origin ORC and the quote's number as
                // text, so the second save did not duplicate it.
                Assert.Equal(1, System.Convert.ToInt32(CadastrosBancoTests.Consulta("select count(*) from ComprasSolicitacoes where Origem = 'ORC' and IdOrigem = @Codigo", orcamento.Id.ToString())));
            }
            finally
            {
                // Requests are deleted before the quote they point at.
                CadastrosBancoTests.Executa("delete from ComprasSolicitacoes where Origem = 'ORC' and IdOrigem = @Codigo", orcamento.Id.ToString());
                Remove(produto.Codigo);
                Tela.RemoveProduto(produto.Codigo);
                Tela.RemoveProduto("TSTM51");
            }
        }

        [Fact]
        public void BuscarInsumos_ComposicaoPelaQuantidadeDoOrcamento()
        {
            var produto = Tela.Produto("TSTM6", "Torta da composicao");
            Tela.Produto("TSTM61", "Componente da torta");
            // The composition uses 2 of TSTM61 for each batch of 1 unit.
            produto.Componentes.Add(new Modelo.Cadastro.ProdutoComposicao { CodComponente = "TSTM61", Quantidade = 2, Batelada = 1 });
            try
            {
                // AtualizacaoComponentes stores the composition and returns an empty string on
                // success.
                Assert.Equal("", global::Persistencia.Cadastro.ProdutoDAL.AtualizacaoComponentes(produto));
                using var fm = new FmPcpOrcamentos();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmCliente").Focus();
                    Tela.Controle<TextBox>(fm, "CmProduto").Text = produto.Codigo;
                    Tela.Controle<TextBox>(fm, "CmQuantidade").Text = "10";
                    Tela.Evento(fm, "CmBuscarInsumos_Click");
                });
                var item = (PcpOrcamentoItem)Tela.Controle<SfDataGrid>(fm, "GridItens").View.Records.Single().Data;
                // 2 per unit × a quote quantity of 10 = 20 units of the single component.
                Assert.Equal(("TSTM61", 20m), (item.Produto.Codigo.Trim(), item.Quantidade));
                fm.Close();
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from ProdutosComposicoes where Produto = @Codigo", produto.Codigo);
                Tela.RemoveProduto(produto.Codigo);
                Tela.RemoveProduto("TSTM61");
            }
        }

        [Fact]
        public void BuscarInsumos_QuantidadeInvalidaNaoApagaOsItens()
        {
            var produto = Tela.Produto("TSTM47", "Bolo da quantidade");
            var orcamento = new PcpOrcamento { CodFilial = "01", ProdutoNome = produto.Nome, Quantidade = 1, CodCCusto = "01", CodVendedor = "01", Descricao = "Quantidade", VrUnitario = 6, Valor = 6 };
            orcamento.Produto.Codigo = produto.Codigo;
            orcamento.Cliente.Codigo = "1";
            orcamento.Condicao.Codigo = "AVDIN";
            orcamento.Modelo.Codigo = "ORCAMENTO";
            var item = new PcpOrcamentoItem { ProdutoNome = produto.Nome, Quantidade = 3, QuantidadeOriginal = 3, VrUnitario = 2, Valor = 6 };
            item.Produto.Codigo = produto.Codigo;
            orcamento.Itens.Add(item);
            try
            {
                PcpOrcamentoDAL.Incluir(orcamento);
                using var fm = new FmPcpOrcamentos();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = orcamento.Id.ToString();
                    Tela.Evento(fm, "CmId_Leave");
                    // "x" is not a number; pressing Buscar insumos with it must leave the saved
                    // item of 3 units in place.
                    Tela.Controle<TextBox>(fm, "CmQuantidade").Text = "x";
                    Tela.Evento(fm, "CmBuscarInsumos_Click");
                    // A valid quantity is typed back in, so the save goes through as an alteration
                    // and its result can be read back.
                    Tela.Controle<TextBox>(fm, "CmQuantidade").Text = "1";
                    Tela.Evento(fm, "CmGravar_Click");
                }, "Alterado " + orcamento.Id);
                var lido = new PcpOrcamento { Id = orcamento.Id };
                PcpOrcamentoDAL.Ler(lido);
                Assert.Equal(3m, lido.Itens.Single().Quantidade);
                fm.Close();
            }
            finally
            {
                Remove(produto.Codigo);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void Imprimir_LayoutSemModeloDizPorQue()
        {
            // Layout of type F with no form model behind it; printing with it must fail with the
            // message "Não existe o modelo de formulário".
            CadastrosBancoTests.Executa("insert into ModelosLayoutes (Codigo, Nome, Origem, Tipo) values (@Codigo, 'Layout sem modelo', 'ORCAMENTO', 'F')", "TSTM33");
            try
            {
                using var fm = new FmPcpOrcamentos();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<ComboBox>(fm, "CmModelo").SelectedValue = "TSTM33";
                    Tela.Evento(fm, "CmImprimir_Click");
                }, "Não existe o modelo de formulário");
                fm.Close();
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from ModelosLayoutes where Codigo = @Codigo", "TSTM33");
            }
        }

        [Fact]
        public void Alterar_DescontoMaiorQueOValorGravaZero()
        {
            var produto = Tela.Produto("TSTM34", "Produto do desconto");
            var orcamento = new PcpOrcamento { CodFilial = "01", ProdutoNome = produto.Nome, Quantidade = 1, CodCCusto = "01", CodVendedor = "01", Descricao = "Desconto", VrUnitario = 12 };
            orcamento.Produto.Codigo = produto.Codigo;
            orcamento.Cliente.Codigo = "1";
            orcamento.Condicao.Codigo = "AVDIN";
            orcamento.Modelo.Codigo = "ORCAMENTO";
            try
            {
                PcpOrcamentoDAL.Incluir(orcamento);
                // The alteration goes through the DAL directly: a value of 12 with a discount of
                // 20.
                orcamento.Valor = 12;
                orcamento.Desconto = 20;
                Assert.Equal("", PcpOrcamentoDAL.Alterar(orcamento));
                var lido = new PcpOrcamento { Id = orcamento.Id };
                PcpOrcamentoDAL.Ler(lido);
                // 12 − 20 = −8, which is stored as 0 rather than a negative value.
                Assert.Equal(0m, lido.Valor);
            }
            finally
            {
                Remove(produto.Codigo);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void Ler_ItemDeServicoSomaEmVrServico()
        {
            var produto = Tela.Produto("TSTM37", "Servico do orcamento");
            // Natureza 'S' makes the product a service, so its item should count as a service.
            CadastrosBancoTests.Executa("update Produtos set Natureza = 'S' where Codigo = @Codigo", produto.Codigo);
            var orcamento = new PcpOrcamento { CodFilial = "01", ProdutoNome = produto.Nome, Quantidade = 1, CodCCusto = "01", CodVendedor = "01", Descricao = "Servico", VrUnitario = 6 };
            orcamento.Produto.Codigo = produto.Codigo;
            orcamento.Cliente.Codigo = "1";
            orcamento.Condicao.Codigo = "AVDIN";
            orcamento.Modelo.Codigo = "ORCAMENTO";
            var item = new PcpOrcamentoItem { ProdutoNome = produto.Nome, Quantidade = 3, QuantidadeOriginal = 3, VrUnitario = 2 };
            item.Produto.Codigo = produto.Codigo;
            orcamento.Itens.Add(item);
            try
            {
                PcpOrcamentoDAL.Incluir(orcamento);
                var lido = new PcpOrcamento { Id = orcamento.Id };
                PcpOrcamentoDAL.Ler(lido);
                // The item is 3 × 2 = 6, all of it in VrServico and none in VrPecas, once the
                // quote is read back.
                Assert.Equal((0m, 6m), (lido.VrPecas, lido.VrServico));
            }
            finally
            {
                Remove(produto.Codigo);
                Tela.RemoveProduto(produto.Codigo);
            }
        }
    }
}
