/*
 * Tests of the outgoing order screen FmPedidosSaida and its items screen FmPedidosItens, run
 * against the test database. Grava seeds order 990401 with one line and Limpa removes it again in
 * each test's finally. Conduz and Funcao answer the dialogs a step opens by their titles, and Item
 * types a line the way the user does. The last test saves a new order of client 1, then copies,
 * cancels and prints it. Pedidos finds that order and its copy by number, and Remove deletes them
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using Syncfusion.WinForms.DataGrid;
using Tests.Database;
using TortaVio.Pedidos;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// The outgoing order screen shows a saved order, with its items, when its number is entered;
    /// its next step (the items screen) opens on that order with the same items; an order typed on
    /// it is saved, copied, cancelled and printed through its dialogs. The items step follows the
    /// business rules the program's start loads.
    /// </summary>
    [Collection("Banco")]
    public class FmPedidosSaidaTests
    {
        /// <summary>
        /// The seeded order's number. Limpa's SQL repeats it as a literal, and the seeded item's
        /// Seq 9904011 is this number followed by a 1.
        /// </summary>
        const int Numero = 990401;

        /// <summary>
        /// xUnit builds a new instance for each test, so the login and program state that
        /// Tela.Prepara sets up are in place before every test.
        /// </summary>
        public FmPedidosSaidaTests() => Tela.Prepara();

        static void Limpa() => CadastrosBancoTests.Executa("delete from PedidosItens where Pedido = 990401; delete from PedidosClifor where Pedido = 990401; " +
            "delete from Pedidos where Numero = 990401", "");

        /// <summary>
        /// Saves a product of the test's own and order 990401 for client '1'. The order has one
        /// line: 4 units at 10, so its value is 40.
        /// </summary>
        static Produto Grava()
        {
            var produto = Tela.Produto("TSTM07", "Produto do pedido");
            // Clears rows a previous run may have left, so the inserts below do not collide with
            // them.
            Limpa();
            CadastrosBancoTests.Executa("insert into Pedidos (Numero, Tipo, Status, Fato, Liberacao, Data, LiberacaoData, DataPrevEntrega, CCusto, Filial, " +
                "NumeroExterno, Valor, Desconto, Deducoes, DespesaDentro, DespesaFora, DespesaComercial, Razao, Qualidade) values " +
                "(990401, 'N', 'A', 'SAI', 'S', getdate(), getdate(), getdate(), '01', '01', 0, 40, 0, 0, 0, 0, 0, 1, 0); " +
                "insert into PedidosClifor (Pedido, Clifor, Numero, TaxaEntrega) values (990401, '1', 0, 0); " +
                "insert into PedidosItens (Seq, Pedido, Item, Produto, Nome, Unidade, QPedida, QReal, QExpedida, QCancelada, QFaturada, PrecoUnit, " +
                "PrecoUnitTab, PrecoUnitTabMin, PrecoUnitTabMax, Valor, Desconto, DescontoParteValor, DescontoPartePerc, DescontoCred, VrNeutralizado, " +
                "Proporcao, Custo, CustoMedio, CustoVenda, Qualidade, NumeroExterno, Ordem, LiberacaoData, DataPrevEntrega, Tipo, Status) values " +
                "(9904011, 990401, 1, @Codigo, 'Produto do pedido', 'UNID', 4, 4, 0, 0, 0, 10, 10, 10, 10, 40, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, " +
                "getdate(), getdate(), 'N', 'A')", produto.Codigo);
            // The product is returned so that the test's finally can remove it with
            // Tela.RemoveProduto.
            return produto;
        }

        [Fact]
        public void Numero_MostraOPedidoEOsItens()
        {
            var produto = Grava();
            try
            {
                // The using disposes the form even when an assertion fails before fm.Close is
                // reached.
                using var fm = new FmPedidosSaida();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = Numero.ToString();
                    // Setting Text does not raise the box's Leave, so the handler that loads the
                    // order is invoked directly.
                    Tela.Evento(fm, "CmPedido_Leave");
                });
                // TbCliente shows the client code '1' that Grava put in PedidosClifor.
                Assert.Equal("1", Tela.Controle<TextBox>(fm, "TbCliente").Text);
                var itens = Tela.Controle<SfDataGrid>(fm, "CmItensSync");
                // Single fails if the grid holds anything other than the one seeded line, and the
                // line's ordered quantity must be the seeded 4.
                Assert.Equal(4m, ((PedidoItem)itens.View.Records.Single().Data).QPedida);
                fm.Close();
            }
            finally
            {
                // Cleanup runs even when an assertion failed, so the next test starts from the
                // same rows.
                Limpa();
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>A closed order is shown with Avançar and Excluir off; a new order (0) typed after
        /// it can be advanced again.</summary>
        [Fact]
        public void Numero_PedidoFechadoNaoAvancaEONovoAvanca()
        {
            var produto = Grava();
            // Status 'F' makes the seeded order a closed one; the number travels as the @Codigo
            // parameter.
            CadastrosBancoTests.Executa("update Pedidos set Status = 'F' where Numero = @Codigo", Numero.ToString());
            try
            {
                using var fm = new FmPedidosSaida();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = Numero.ToString();
                    Tela.Evento(fm, "CmPedido_Leave");
                    // Both buttons are read inside the step, while the screen still shows the
                    // closed order.
                    Assert.Equal((false, false), (Tela.Controle<Button>(fm, "CmAvancar").Enabled, Tela.Controle<Button>(fm, "CmExcluir").Enabled));
                    // Number 0 starts a new order. Leaving the box again must turn Avançar back on
                    // after the closed order had turned it off.
                    Tela.Controle<TextBox>(fm, "CmId").Text = "0";
                    Tela.Evento(fm, "CmPedido_Leave");
                    Assert.True(Tela.Controle<Button>(fm, "CmAvancar").Enabled);
                });
                fm.Close();
            }
            finally
            {
                Limpa();
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void Itens_MostraOsItensDoPedido()
        {
            var produto = Grava();
            try
            {
                var pedido = new Pedido { Id = Numero };
                // PedidoDAL.Ler returns an empty string when the read succeeds; any text is the
                // error, and it shows in the assertion message.
                Assert.Equal("", PedidoDAL.Ler(pedido));
                using var fm = new FmPedidosItens(pedido);
                Tela.Abre(fm);
                var itens = Tela.Controle<SfDataGrid>(fm, "CmItensSync");
                // Trim is used because the stored name may come back padded with spaces.
                Assert.Equal("Produto do pedido", ((PedidoItem)itens.View.Records.Single().Data).Produto.Nome.Trim());
                fm.Close();
            }
            finally
            {
                Limpa();
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>
        /// A line typed and then edited with more cancelled than ordered is refused, and the order
        /// keeps the line as it was.
        /// </summary>
        [Fact]
        public void Itens_EdicaoRecusada_PedidoFicaComALinhaComoEra()
        {
            var produto = Grava();
            try
            {
                var pedido = new Pedido { Id = Numero };
                Assert.Equal("", PedidoDAL.Ler(pedido));
                using var fm = new FmPedidosItens(pedido);
                Tela.Abre(fm, () =>
                {
                    Item(fm, produto.Codigo, "3");
                    Tela.Controle<TextBox>(fm, "TbItem").Text = "2";
                    Tela.Evento(fm, "CmItem_Leave");
                    // Cancelling 9 of the 3 ordered is more than the line holds, so CmEditar_Click
                    // must refuse it.
                    Tela.Controle<TextBox>(fm, "CmQCancelada").Text = "9";
                    Tela.Evento(fm, "CmEditar_Click");
                });
                var linha = pedido.Itens.Last();
                // Item 2, nothing cancelled and value 3 × 2 = 6 show that the refused edit left
                // the line unchanged.
                Assert.Equal((2, 0m, 6m), (linha.Item, linha.QCancelada, linha.Valor));
                fm.Close();
            }
            finally
            {
                Limpa();
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>
        /// The program's start loads the business rules of RegrasNegocios: with ProdutoSaldoPedido 'B', the
        /// items step makes a line the stock does not cover a back order.
        /// </summary>
        [Fact]
        public void Inicio_CarregaAsRegras_LinhaSemSaldoViraBackOrder()
        {
            var produto = Grava();
            // Main reloads the business rules into this static setting, so its value is kept here
            // and put back in finally for the tests that run later.
            var aceitacao = Modelo.Configuracao.RegraNegocio.PedAceitacao;
            // The rule value 'B' is passed as the @Codigo parameter.
            CadastrosBancoTests.Executa("insert into RegrasNegocios (Codigo, Valor) values ('ProdutoSaldoPedido', @Codigo)", "B");
            // the screen the start opens is closed once shown
            var fecha = new System.Windows.Forms.Timer { Interval = 200 };
            // Every tick closes any FmPedidosSaida that Main opened, so the call to Main returns.
            fecha.Tick += (s, e) => Application.OpenForms.OfType<FmPedidosSaida>().ToList().ForEach(f => f.Close());
            try
            {
                fecha.Start();
                // Main sets pt-br on this thread; NaCultura gives the test's culture back
                Tela.NaCultura(() => typeof(FmPedidosSaida).Assembly.GetType("TortaVio.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { new[] { "Tela=FmPedidosSaida;Usuario=ADMIN;Senha=admin;" + CadastrosBancoTests.Conexao } }));
                // The timer stops at once so that it cannot close screens opened later in this
                // test.
                fecha.Stop();

                var pedido = new Pedido { Id = Numero };
                Assert.Equal("", PedidoDAL.Ler(pedido));
                using var fm = new FmPedidosItens(pedido);
                // The only notice allowed is the back-order one. Any other dialog fails the step.
                Tela.Abre(fm, () => Item(fm, produto.Codigo, "3"), "Item classificado como Back Order.");
                // Tipo 'B' on the new line is what the rule loaded by Main caused.
                Assert.Equal("B", pedido.Itens.Last().Tipo);
                fm.Close();
            }
            finally
            {
                fecha.Stop();
                CadastrosBancoTests.Executa("delete from RegrasNegocios where Codigo = 'ProdutoSaldoPedido'", "");
                // This puts back the value kept before Main ran.
                Modelo.Configuracao.RegraNegocio.PedAceitacao = aceitacao;
                Limpa();
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>The orders of client 1 numbered after the given one.</summary>
        static List<int> Pedidos(int depois)
        {
            // This reads the numbers of client '1' orders above depois, in ascending order,
            // straight from the database.
            var numeros = new List<int>();
            using var conexao = new SqlConnection(CadastrosBancoTests.Conexao);
            using var comando = new SqlCommand("select Pedido from PedidosClifor where Clifor = '1' and Pedido > @Numero order by Pedido", conexao);
            comando.Parameters.AddWithValue("@Numero", depois);
            conexao.Open();
            using var leitor = comando.ExecuteReader();
            while (leitor.Read()) numeros.Add(leitor.GetInt32(0));
            return numeros;
        }

        /// <summary>
        /// This deletes each listed order with its item taxes and its log rows, then the current
        /// user's recent FmPedidosItens entries. It deletes nothing by date, so it is safe to call
        /// on the orders found after the starting number.
        /// </summary>
        internal static void Remove(IEnumerable<int> pedidos)
        {
            foreach (int numero in pedidos)
            {
                // the items' taxes (of the seeded tax rule), which deleting the order keeps
                CadastrosBancoTests.Executa("delete from PedidosImpostos where Item in (select Seq from PedidosItens where Pedido = @Codigo)", numero.ToString());
                // The order itself is deleted through the DAL, as the program deletes it.
                PedidoDAL.Excluir(new Pedido { Id = numero });
                // Log rows of table 'Pedido' carry the order number in Codigo.
                CadastrosBancoTests.Executa("delete from Logg where Tabela = 'Pedido' and Codigo = @Codigo", numero.ToString());
            }
            CadastrosBancoTests.Executa("delete from Recentes where Usuario = @Codigo and Funcionalidade = 'FmPedidosItens'", Comum.CodUsuario);
        }

        /// <summary>
        /// While a step runs, does each dialog's part once, as a user would, when the dialog shows
        /// (found by its title). A dialog shown again, its input refused, is left with Voltar. A
        /// timer does not tick again inside its own tick, so a dialog opened by a part needs its own.
        /// </summary>
        static System.Windows.Forms.Timer Conduz(params (string titulo, Action<Form> passo)[] passos)
        {
            // feitos holds the titles whose part has already run. A later tick that finds a window
            // with the same title treats it as the dialog shown again.
            var feitos = new HashSet<string>();
            // correndo holds the titles whose part is still running, so that window is skipped
            // instead of being answered with Voltar.
            var correndo = new HashSet<string>();
            var relogio = new System.Windows.Forms.Timer { Interval = 100 };
            relogio.Tick += (s, e) =>
            {
                // Only visible windows count, taken from the end of Application.OpenForms first,
                // so the dialog opened last is found before the screens beneath it.
                foreach (Form janela in Application.OpenForms.Cast<Form>().Where(f => f.Visible).Reverse().ToList())
                {
                    // Titles match by prefix, so a dialog whose title continues after the given
                    // text, for example with an order number, is still found. When nothing
                    // matches, FirstOrDefault gives a tuple whose passo is null.
                    var (titulo, passo) = passos.FirstOrDefault(p => janela.Text.StartsWith(p.titulo));
                    if (passo == null || correndo.Contains(titulo)) continue;
                    // HashSet.Add returns false for a title already done. The items screen's
                    // Voltar handler is named CmVoltar_Click, while the other dialogs use
                    // BtVoltar_Click.
                    if (!feitos.Add(titulo))
                        Tela.Evento(janela, janela is FmPedidosItens ? "CmVoltar_Click" : "BtVoltar_Click");
                    else
                    {
                        correndo.Add(titulo);
                        passo(janela);
                        correndo.Remove(titulo);
                    }
                    // At most one window is handled per tick. What the part did to the other
                    // windows is seen again on the next tick.
                    return;
                }
            };
            relogio.Start();
            // The caller must Stop the returned timer, or it keeps answering dialogs in later
            // steps and tests.
            return relogio;
        }

        static void Item(Form itens, string codigo, string quantidade)
        {
            // Entering and leaving the item box starts a new line before the product is typed.
            Tela.Evento(itens, "CmItem_Enter");
            Tela.Evento(itens, "CmItem_Leave");
            // Each value is typed first, and then the Leave handler that reads it is invoked
            // directly.
            Tela.Controle<TextBox>(itens, "TbProduto").Text = codigo;
            Tela.Evento(itens, "CmProduto_Leave");
            Tela.Controle<TextBox>(itens, "CmQuantidade").Text = quantidade;
            Tela.Evento(itens, "CmQuantidade_Leave");
            // Tabbing onto "Incluir Item" adds the line.
            Tela.Evento(itens, "CmEditar_Enter");
        }

        /// <summary>Runs one of the screen's functions (Funções), with its dialog done by passo.</summary>
        static void Funcao(FmPedidosSaida fm, string funcao, string titulo, Action<Form> passo, string aviso)
        {
            // This timer answers the function's dialog while the selection below runs the
            // function.
            var relogio = Conduz((titulo, passo));
            try
            {
                // Choosing the value in the Funções box is what runs the function. Tela.Abre shows
                // the already open screen again, and only the notice aviso may come up.
                Tela.Abre(fm, () => Tela.Controle<ComboBox>(fm, "CmFuncoes").SelectedValue = funcao, aviso);
            }
            finally
            {
                // The timer is stopped even when the function fails, so it does not act on later
                // dialogs.
                relogio.Stop();
            }
        }

        [Fact]
        public void Avancar_GravaOPedidoDigitado_QueSeCopiaCancelaEEmite()
        {
            var agua = Tela.Produto("TSTM71", "Agua do pedido");
            var refri = Tela.Produto("TSTM72", "Refrigerante do pedido");
            // This is the highest client '1' order number before the test, or 0 when there is
            // none. Orders numbered above it are the ones this test created.
            int antes = Pedidos(0).DefaultIfEmpty(0).Max();
            var cultura = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The program runs in pt-BR (Program.Main); the instalments grid reads its dates so.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
            // The items screen, then Financeiro, then Fechamento open one after another from
            // Avançar, and this one timer handles each of them once.
            var passos = Conduz(
                ("Itens de Pedidos", itens =>
                {
                    // Two lines at the price of 2: 10 × 2 + 3 × 2 = 26, which is the order value
                    // checked below.
                    Item(itens, agua.Codigo, "10");
                    Item(itens, refri.Codigo, "3");
                    Tela.Evento(itens, "CmAvancar_Click");
                }),
                ("Financeiro", financeiro => Tela.Evento(financeiro, "BtAvancar_Click")),
                ("Fechamento", fechamento =>
                {
                    // The CIF/FOB value is set before Confirmar, which writes the order and raises
                    // the 'Pedido Gravado.' notice.
                    Tela.Controle<ComboBox>(fechamento, "CmCifFob").SelectedValue = "9";
                    Tela.Evento(fechamento, "BtConfirmar_Click");
                }));
            try
            {
                using var fm = new FmPedidosSaida();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = "0";
                    Tela.Controle<TextBox>(fm, "TbCliente").Text = "1";
                    Tela.Controle<TextBox>(fm, "CmTransportadoraInicial").Text = "0000";
                    Tela.Controle<ComboBox>(fm, "CmCPGInicial").SelectedValue = "3060";
                    Tela.Evento(fm, "CmAvancar_Click");
                }, "Pedido Gravado.");
                // The timer is stopped here and again in finally, in case an assertion above
                // throws first.
                passos.Stop();

                // Single fails if the step saved no order or more than one for client '1'.
                var pedido = new Pedido { Id = Assert.Single(Pedidos(antes)) };
                Assert.StartsWith("Pedido Gravado: " + pedido.Id, Tela.Controle<TextBox>(fm, "TbUltimoPedido").Text);
                Assert.Equal("", PedidoDAL.Ler(pedido));
                // The lines are sorted by item number, and product codes are trimmed before they
                // are compared with the codes that were typed.
                Assert.Equal(new[] { (agua.Codigo, 10m), (refri.Codigo, 3m) }, pedido.Itens.OrderBy(i => i.Item).Select(i => (i.Produto.Codigo.Trim(), i.QPedida)));
                Assert.Equal(26m, pedido.Valor);
                // The payment condition chosen on the screen splits the 26 into two instalments of
                // 13.
                Assert.Equal(new[] { 13m, 13m }, pedido.Parcelas.Select(p => p.Valor));
                Assert.Equal(("S", "R"), (pedido.Liberacao, pedido.Destinacao));

                // Copiar copies the order whose number is typed into the copy dialog. The dialog
                // is closed inside the part, so the timer does not answer it again with Voltar.
                Funcao(fm, "Copiar", "Pedidos - Cópia", copia =>
                {
                    Tela.Controle<TextBox>(copia, "CmPedido").Text = pedido.Id.ToString();
                    Tela.Evento(copia, "BtConfirmar_Click");
                    copia.Close();
                }, "copiado no pedido");
                // The copy is the only client '1' order numbered after the original.
                var copiado = new Pedido { Id = Pedidos(pedido.Id).Single() };
                Assert.Equal("", PedidoDAL.Ler(copiado));
                // The copy keeps the value and both lines, and it is open ('A').
                Assert.Equal((26m, "A", 2), (copiado.Valor, copiado.Status, copiado.Itens.Count));

                Funcao(fm, "Cancelar", "Cancelamento de Pedidos", cancelamento =>
                {
                    Tela.Controle<TextBox>(cancelamento, "CmPedido").Text = copiado.Id.ToString();
                    Tela.Controle<TextBox>(cancelamento, "CmMotivo").Text = "Cliente desistiu";
                    Tela.Evento(cancelamento, "BtConfirmar_Click");
                }, "cancelado");
                // A fresh Pedido object is read, so nothing of the copy's earlier read is kept.
                copiado = new Pedido { Id = copiado.Id };
                PedidoDAL.Ler(copiado);
                Assert.Equal("F", copiado.Status);
                // Cancelling sets every line's cancelled quantity to its ordered quantity.
                Assert.All(copiado.Itens, i => Assert.Equal(i.QPedida, i.QCancelada));

                // Emitir prints the order shown on the screen, through the FastReport stand-in's window, with
                // the default order model the seed holds for ADMIN (Modelos Seleção, Padrão).
                string relatorio = null;
                // The print dialog opens the report window from its own part. A timer does not
                // tick inside its own tick, so the report window gets a second timer.
                var relogio = Conduz(("Emissão de Pedido", emissao =>
                {
                    Tela.Evento(emissao, "BtExibir_Click");
                    emissao.Close();
                }));
                var janela = Conduz(("Relatório", exibicao =>
                {
                    // The report text is kept in a captured local so that it can be asserted after
                    // the screen step returns.
                    relatorio = exibicao.Controls[0].Text;
                    exibicao.Close();
                }));
                // Loading the order onto the screen first makes Emitir print that order.
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = pedido.Id.ToString();
                    Tela.Evento(fm, "CmPedido_Leave");
                    Tela.Controle<ComboBox>(fm, "CmFuncoes").SelectedValue = "Emitir";
                });
                // Both timers are stopped before the assertions, so they do not act on windows
                // that a failed assertion might leave open.
                relogio.Stop();
                janela.Stop();
                Assert.Contains("Numero: " + pedido.Id, relatorio);
                Assert.Contains("Codigo: " + refri.Codigo, relatorio);
                fm.Close();
            }
            finally
            {
                passos.Stop();
                System.Threading.Thread.CurrentThread.CurrentCulture = cultura;
                // Everything numbered above the starting number is removed, which includes the
                // copy and any order a failed step left behind.
                Remove(Pedidos(antes));
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(refri.Codigo);
            }
        }
    }
}
