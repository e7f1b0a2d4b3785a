using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Servico.Cadastro;
using Syncfusion.WinForms.DataGrid;
using Tests.Database;
using TortaVio.Movimentacao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// The express sale screen shows a saved order, with its customer and items, when its number is
    /// entered, and finishes a sale of the products typed in as an order (F6 Pedido) or a note (F9 NFe).
    /// </summary>
    [Collection("Banco")]
    public class FmExpressoTests
    {
        public FmExpressoTests() => Tela.Prepara();

        static void Limpa() => CadastrosBancoTests.Executa("delete from PedidosItens where Pedido = 990501; delete from PedidosClifor where Pedido = 990501; " +
            "delete from Pedidos where Numero = 990501", "");

        [Fact]
        public void Pedido_MostraOClienteEOsItens()
        {
            var produto = Tela.Produto("TSTN05", "Produto expresso");
            Limpa();
            CadastrosBancoTests.Executa("insert into Pedidos (Numero, Tipo, Status, Fato, Liberacao, Data, LiberacaoData, DataPrevEntrega, CCusto, Filial, " +
                "NumeroExterno, Valor, Desconto, Deducoes, DespesaDentro, DespesaFora, DespesaComercial, Razao, Qualidade) values " +
                "(990501, 'N', 'A', 'SAI', 'S', getdate(), getdate(), getdate(), '01', '01', 0, 20, 0, 0, 0, 0, 0, 1, 0); " +
                "insert into PedidosClifor (Pedido, Clifor, Numero, TaxaEntrega) values (990501, '1', 0, 0); " +
                "insert into PedidosItens (Seq, Pedido, Item, Produto, Nome, Unidade, QPedida, QReal, QExpedida, QCancelada, QFaturada, PrecoUnit, " +
                "PrecoUnitTab, PrecoUnitTabMin, PrecoUnitTabMax, Valor, Desconto, DescontoParteValor, DescontoPartePerc, DescontoCred, VrNeutralizado, " +
                "Proporcao, Custo, CustoMedio, CustoVenda, Qualidade, NumeroExterno, Ordem, LiberacaoData, DataPrevEntrega, Tipo, Status) values " +
                "(9905011, 990501, 1, @Codigo, 'Produto expresso', 'UNID', 2, 2, 0, 0, 0, 10, 10, 10, 10, 20, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, " +
                "getdate(), getdate(), 'N', 'A')", produto.Codigo);
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "TbPedido").Text = "990501";
                    Tela.Evento(fm, "CmPedido_Leave");
                });
                Assert.Equal("1", Tela.Controle<TextBox>(fm, "TbCliente").Text);
                var itens = Tela.Controle<SfDataGrid>(fm, "GridItens");
                Assert.Equal(2m, ((PedidoItem)itens.View.Records.Single().Data).QPedida);
                fm.Close();
            }
            finally
            {
                Limpa();
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>One item typed in: item number, product, quantity, then Incluir Item.</summary>
        static void Item(FmExpresso fm, int item, string produto, string quantidade)
        {
            Tela.Controle<TextBox>(fm, "CmItem").Text = item.ToString();
            Tela.Evento(fm, "CmItem_Leave");
            Tela.Controle<TextBox>(fm, "CmProduto").Text = produto;
            Tela.Evento(fm, "CmProduto_Leave");
            Tela.Controle<TextBox>(fm, "CmQuantidade").Text = quantidade;
            Tela.Evento(fm, "BtEditar_Click");
        }

        /// <summary>A client of the test's own, with no open order of other tests.</summary>
        static void Cliente(string codigo)
        {
            CadastrosBancoTests.Executa("delete from Clifor where Codigo = @Codigo", codigo);
            var cliente = CadastrosBancoTests.NovoCliente(codigo);
            cliente.CNPJ = "11444777000404";
            var clifor = new CliForServico();
            Assert.True(clifor.Incluir(cliente) != null, clifor.ExibeErros());
        }

        /// <summary>
        /// A sale typed in: the client, its route, 3 of one product and 1 of another, the payment
        /// condition picked from the list as the user does; then the closing key's handler.
        /// </summary>
        static void Venda(FmExpresso fm, string cliente, string agua, string suco, string condicao, string fechar)
        {
            Tela.Controle<TextBox>(fm, "TbCliente").Text = cliente;
            Tela.Evento(fm, "CmCliente_Leave");
            // the delivery route, which the client's address does not give (an order checks it)
            Tela.Controle<ComboBox>(fm, "CbRota").SelectedValue = "01";
            Item(fm, 1, agua, "3");
            Item(fm, 2, suco, "1");
            Condicao(fm, condicao);
            if (fechar != null) Tela.Evento(fm, fechar);
        }

        /// <summary>The payment condition picked from the list as the user does.</summary>
        static void Condicao(FmExpresso fm, string condicao)
        {
            var lista = Tela.Controle<ComboBox>(fm, "CbCondicao");
            lista.SelectedIndex = ((System.Data.DataTable)lista.DataSource).Rows.IndexOf(
                ((System.Data.DataTable)lista.DataSource).Select("Codigo = '" + condicao + "'").Single());
            Tela.Evento(fm, "CmNegociacao_SelectedIndexChanged");
        }

        /// <summary>The order the test's client last made, removed with its rows.</summary>
        static void RemovePedido(string cliente)
        {
            if (CadastrosBancoTests.Consulta("select max(Pedido) from PedidosClifor where Clifor = @Codigo", cliente) is int numero)
                FmPedidosSaidaTests.Remove(new[] { numero });
        }

        static Pedido PedidoDoCliente(string cliente)
        {
            var pedido = new Pedido { Id = (int)CadastrosBancoTests.Consulta("select max(Pedido) from PedidosClifor where Clifor = @Codigo", cliente) };
            Assert.Equal("", global::Persistencia.Cadastro.PedidoDAL.Ler(pedido));
            return pedido;
        }

        /// <summary>
        /// A sale of two products of the test's own (codes 0 and 1) to a client of its own (code 2),
        /// closed by fechar with the notice it shows; confere checks the order saved, which is removed
        /// after with the rest.
        /// </summary>
        static void PedidoDeDoisProdutos(string[] codigos, System.Action<FmExpresso> fechar, string aviso, System.Action<Pedido> confere)
        {
            var agua = Tela.Produto(codigos[0], "Agua do pedido expresso");
            var suco = Tela.Produto(codigos[1], "Suco do pedido expresso");
            Cliente(codigos[2]);
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () => Tela.NaCultura(() =>
                {
                    Venda(fm, codigos[2], agua.Codigo, suco.Codigo, "3060", null);
                    fechar(fm);
                }), aviso);
                confere(PedidoDoCliente(codigos[2]));
                fm.Close();
            }
            finally
            {
                RemovePedido(codigos[2]);
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(suco.Codigo);
                CadastrosBancoTests.Executa("delete from Clifor where Codigo = @Codigo", codigos[2]);
            }
        }

        /// <summary>The F7 key closes the sale as the F7 Orçamento button does: a quote, its items too.</summary>
        [Fact]
        public void TeclaF7_DoisProdutos_OrcamentoGravado() =>
            PedidoDeDoisProdutos(new[] { "TSTN25", "TSTN26", "TSTN27" }, fm => fm.GetType().GetMethod("fm_KeyDown", System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance).Invoke(fm, new object[] { fm, new KeyEventArgs(Keys.F7) }), "Tipo: Orçamento", pedido =>
            {
                Assert.Equal(("C", 8m), (pedido.TipoPedido, pedido.Valor));
                Assert.All(pedido.Itens, i => Assert.Equal("C", i.Tipo));
            });

        /// <summary>
        /// A kit incorporated into the items (Kit tab) gives each component its price, value, whole
        /// CFOP and CCT, as a typed item gets them: F6 then saves the order with the components' total.
        /// </summary>
        [Fact]
        public void IncorporarKit_F6_PedidoComOsValoresDosComponentes()
        {
            var agua = Tela.Produto("TSTN28", "Agua do kit");
            var suco = Tela.Produto("TSTN29", "Suco do kit");
            var kit = Tela.Produto("TSTN30", "Kit de bebidas");
            kit.Componentes.Add(new ProdutoComposicao { CodProduto = kit.Codigo, CodComponente = agua.Codigo, Quantidade = 3 });
            kit.Componentes.Add(new ProdutoComposicao { CodProduto = kit.Codigo, CodComponente = suco.Codigo, Quantidade = 1 });
            global::Persistencia.Cadastro.ProdutoDAL.AtualizacaoComponentes(kit);
            Cliente("TSTN31");
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () => Tela.NaCultura(() =>
                {
                    // as after a finished sale: the next order keeps the screen's branch
                    Tela.Evento(fm, "CmLimpar_Click");
                    Tela.Controle<TextBox>(fm, "TbCliente").Text = "TSTN31";
                    Tela.Evento(fm, "CmCliente_Leave");
                    Tela.Controle<ComboBox>(fm, "CbRota").SelectedValue = "01";
                    Tela.Controle<TextBox>(fm, "CmProduto").Text = kit.Codigo;
                    Tela.Evento(fm, "BtIncorporar_Click");
                    Condicao(fm, "3060");
                    Tela.Evento(fm, "CmFecharPedido_Click");
                }), "Pedido Gravado");
                var pedido = PedidoDoCliente("TSTN31");
                Assert.Equal(8m, pedido.Valor);
                Assert.Equal(new[] { ("TSTN28", 6m, "5102", "000001"), ("TSTN29", 2m, "5102", "000001") },
                    pedido.Itens.Select(i => (i.Produto.Codigo.Trim(), i.Valor, i.CFOP.Codigo, i.CCT.Id)).OrderBy(i => i));
                fm.Close();
            }
            finally
            {
                RemovePedido("TSTN31");
                CadastrosBancoTests.Executa("delete from ProdutosComposicoes where Produto = @Codigo", kit.Codigo);
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(suco.Codigo);
                Tela.RemoveProduto(kit.Codigo);
                CadastrosBancoTests.Executa("delete from Clifor where Codigo = @Codigo", "TSTN31");
            }
        }

        /// <summary>A kit typed in the product field shows in the Kit tab each component's own balance and price, not the kit's.</summary>
        [Fact]
        public void Kit_NoCampoProduto_CadaComponenteComSeuSaldoEPreco()
        {
            var agua = Tela.Produto("TSTN33", "Agua do kit digitado");
            var suco = Tela.Produto("TSTN34", "Suco do kit digitado");
            var kit = Tela.Produto("TSTN35", "Kit digitado");
            kit.Componentes.Add(new ProdutoComposicao { CodProduto = kit.Codigo, CodComponente = agua.Codigo, Quantidade = 3 });
            kit.Componentes.Add(new ProdutoComposicao { CodProduto = kit.Codigo, CodComponente = suco.Codigo, Quantidade = 1 });
            global::Persistencia.Cadastro.ProdutoDAL.AtualizacaoComponentes(kit);
            CadastrosBancoTests.Executa("update Produtos set Saldo = 7, PrecoVenda1 = 10 where Codigo = @Codigo; update Produtos set Saldo = 5 where Codigo = 'TSTN33'", kit.Codigo);
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () => Tela.NaCultura(() =>
                {
                    Tela.Controle<TextBox>(fm, "CmItem").Text = "1";
                    Tela.Evento(fm, "CmItem_Leave");
                    Tela.Controle<TextBox>(fm, "CmProduto").Text = kit.Codigo;
                    Tela.Evento(fm, "CmProduto_Leave");
                }));
                var componentes = (System.Collections.Generic.List<ProdutoComposicao>)Tela.Controle<SfDataGrid>(fm, "GrKit").DataSource;
                Assert.Equal(new[] { ("TSTN33", 5m, 6m), ("TSTN34", 0m, 2m) },
                    componentes.Select(c => (c.CodComponente.Trim(), c.Saldo, c.Valor)).OrderBy(c => c));
                fm.Close();
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from ProdutosComposicoes where Produto = @Codigo", kit.Codigo);
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(suco.Codigo);
                Tela.RemoveProduto(kit.Codigo);
            }
        }

        /// <summary>The seeded manager GER1 is enabled with its password only.</summary>
        [Fact]
        public void Gerente_SenhaErradaRecusadaECertaHabilita()
        {
            using var fm = new FmExpresso();
            var botao = Tela.Controle<Button>(fm, "BtGerente");
            Tela.Abre(fm, () =>
            {
                Tela.Controle<TextBox>(fm, "CmOperador").Text = "GER1";
                Tela.Controle<TextBox>(fm, "CmSenha").Text = "errada";
                Tela.Evento(fm, "BtGerente_Click");
            });
            Assert.Equal("Habilitar Senha de Gerente", botao.Text);
            Tela.Abre(fm, () =>
            {
                Tela.Controle<TextBox>(fm, "CmSenha").Text = "gerente";
                Tela.Evento(fm, "BtGerente_Click");
            });
            Assert.Equal("Desabilitar Senha de Gerente", botao.Text);
            fm.Close();
        }

        [Fact]
        public void VendaExpressa_DoisProdutos_PedidoGravadoComOFreteDaFormaDeEntrega() =>
            PedidoDeDoisProdutos(new[] { "TSTN17", "TSTN18", "TSTN19" }, fm => Tela.Evento(fm, "CmFecharPedido_Click"), "Pedido Gravado", pedido =>
            {
                // the first origin of the list, and the freight terms of the delivery method (Balcão, 9)
                Assert.Equal(("SAI", 8m, 2, "LOJ", "9"), (pedido.Fato, pedido.Valor, pedido.Parcelas.Count, pedido.Origem, pedido.CifFob));
                Assert.Equal(new[] { ("TSTN17", 3m), ("TSTN18", 1m) }, pedido.Itens.Select(i => (i.Produto.Codigo.Trim(), i.QPedida)).OrderBy(i => i));
            });

        /// <summary>
        /// An item typed again with a quantity the stock does not cover (acceptance rule N) is
        /// refused, and the sale keeps the item as it was.
        /// </summary>
        [Fact]
        public void EditarItem_Recusado_VendaFicaComOItemComoEra()
        {
            var agua = Tela.Produto("TSTQ06", "Agua da edicao expressa");
            var aceitacao = Modelo.Configuracao.RegraNegocio.PedAceitacao;
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () => Tela.NaCultura(() =>
                {
                    Tela.Controle<TextBox>(fm, "TbCliente").Text = "1";
                    Tela.Evento(fm, "CmCliente_Leave");
                    Item(fm, 1, agua.Codigo, "3");
                    Modelo.Configuracao.RegraNegocio.PedAceitacao = "N";
                    Item(fm, 1, agua.Codigo, "5");
                }));
                var item = (PedidoItem)Tela.Controle<SfDataGrid>(fm, "GridItens").View.Records.Single().Data;
                Assert.Equal((3m, 6m), (item.QPedida, item.Valor));
                fm.Close();
            }
            finally
            {
                Modelo.Configuracao.RegraNegocio.PedAceitacao = aceitacao;
                Tela.RemoveProduto(agua.Codigo);
            }
        }

        /// <summary>
        /// A client code not registered, typed and closed (F6 Pedido, F9 NFe) before leaving the field,
        /// stops the sale with the read's message: no order or note is recorded for it.
        /// </summary>
        [Fact]
        public void ClienteInexistente_PedidoENotaRecusados()
        {
            var agua = Tela.Produto("TSTQ02", "Agua sem cliente");
            var suco = Tela.Produto("TSTQ03", "Suco sem cliente");
            Cliente("TSTQ04");
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () => Tela.NaCultura(() =>
                {
                    Venda(fm, "TSTQ04", agua.Codigo, suco.Codigo, "3060", null);
                    Tela.Controle<TextBox>(fm, "TbCliente").Text = "TSTQ05";
                    Tela.Evento(fm, "CmFecharPedido_Click");
                    Tela.Evento(fm, "CmFecharNota_Click");
                }), "Não existe o clifor", "Não existe o clifor");
                Assert.Null(FmMVSaidaTests.NotaDoProduto("TSTQ02"));
                Assert.IsNotType<int>(CadastrosBancoTests.Consulta("select max(Pedido) from PedidosClifor where Clifor = @Codigo", "TSTQ05"));
                fm.Close();
            }
            finally
            {
                RemovePedido("TSTQ05");
                var gravada = FmMVSaidaTests.NotaDoProduto("TSTQ02");
                if (gravada != null) FmMVSaidaTests.Remove(gravada);
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(suco.Codigo);
                CadastrosBancoTests.Executa("delete from Clifor where Codigo = @Codigo", "TSTQ04");
            }
        }

        [Fact]
        public void VendaExpressa_DoisProdutos_NotaGravadaComOEstoqueBaixado()
        {
            var agua = Tela.Produto("TSTN13", "Agua expressa");
            var suco = Tela.Produto("TSTN14", "Suco expresso");
            Cliente("TSTN16");
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () => Tela.NaCultura(() => Venda(fm, "TSTN16", agua.Codigo, suco.Codigo, "3060", "CmFecharNota_Click")), "Nota Gravada");
                var gravada = FmMVSaidaTests.NotaDoProduto("TSTN13");
                Assert.Equal(("SAI", 8m, 2), (gravada.Fato, gravada.Valor, gravada.Parcelas.Count));
                // each with the CFOP of the sales rule, matched while the items were typed
                Assert.Equal(new[] { ("TSTN13", "5102"), ("TSTN14", "5102") }, gravada.Itens.Select(i => (i.Produto.Codigo, i.CFOP.Codigo)).OrderBy(c => c));
                // and the ICMS, PIS and COFINS of the seeded tax rules, which the note's XML and its pre-validation need
                Assert.All(gravada.Itens, i => Assert.Equal(new[] { ("COFINS", "07", 0m), ("ICMS", "00", 18m), ("PIS", "07", 0m) },
                    i.Impostos.Select(t => (t.CodImposto.Trim(), t.CodCST.Trim(), t.Aliquota)).OrderBy(t => t.Item1)));
                Assert.Equal((-3m, -1m), (global::Persistencia.Cadastro.ProdutoDAL.GetDisponivel("G", "TSTN13", "01", "01"),
                    global::Persistencia.Cadastro.ProdutoDAL.GetDisponivel("G", "TSTN14", "01", "01")));
                fm.Close();
            }
            finally
            {
                var gravada = FmMVSaidaTests.NotaDoProduto("TSTN13");
                if (gravada != null) FmMVSaidaTests.Remove(gravada);
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(suco.Codigo);
                CadastrosBancoTests.Executa("delete from Clifor where Codigo = @Codigo", "TSTN16");
            }
        }

        /// <summary>
        /// The quick sale refuses an express condition (type E, AVDIN in the seed), whose days it
        /// has no field for: the note is not recorded without its instalments.
        /// </summary>
        [Fact]
        public void VendaExpressa_CondicaoExpressa_NotaNaoGravada()
        {
            var agua = Tela.Produto("TSTN20", "Agua a vista");
            var suco = Tela.Produto("TSTN21", "Suco a vista");
            Cliente("TSTN22");
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () => Tela.NaCultura(() => Venda(fm, "TSTN22", agua.Codigo, suco.Codigo, "AVDIN", "CmFecharNota_Click")),
                    "não é um condição de pagamento válida neste contexto");
                Assert.Null(FmMVSaidaTests.NotaDoProduto("TSTN20"));
                fm.Close();
            }
            finally
            {
                var gravada = FmMVSaidaTests.NotaDoProduto("TSTN20");
                if (gravada != null) FmMVSaidaTests.Remove(gravada);
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(suco.Codigo);
                CadastrosBancoTests.Executa("delete from Clifor where Codigo = @Codigo", "TSTN22");
            }
        }

        [Fact]
        public void Produto_SemImagemDepoisDeUmComImagem_NaoMostraImagem()
        {
            var comImagem = Tela.Produto("TSTI01", "Produto com imagem");
            var semImagem = Tela.Produto("TSTI02", "Produto sem imagem");
            var imagem = new Modelo.Configuracao.Imagem { Origem = "PRODUTO", Nome = "Imagem do teste", Descricao = "" };
            using (var desenho = new System.Drawing.Bitmap(4, 3))
            using (var arquivo = new System.IO.MemoryStream())
            {
                desenho.Save(arquivo, System.Drawing.Imaging.ImageFormat.Png);
                imagem.Conteudo = System.Convert.ToBase64String(arquivo.ToArray());
            }
            global::Persistencia.Cofiguracao.ImagemDAL.Incluir(imagem);
            CadastrosBancoTests.Executa("insert into ProdutosImagens (Produto, FlagPrincipal, Imagem, FlagECommerce, Ordem) values (@Codigo, 'S', " + imagem.Id + ", 'N', 1)", comImagem.Codigo);
            try
            {
                using var fm = new FmExpresso();
                var figura = Tela.Controle<PictureBox>(fm, "ImProdutoMenor");
                Tela.Abre(fm, () => Tela.NaCultura(() =>
                {
                    Item(fm, 1, comImagem.Codigo, "1");
                    Assert.NotNull(figura.Image);
                    Item(fm, 2, semImagem.Codigo, "1");
                }));
                Assert.Null(figura.Image);
                fm.Close();
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from ProdutosImagens where Produto = @Codigo; delete from Imagens where Id = " + imagem.Id, comImagem.Codigo);
                Tela.RemoveProduto(comImagem.Codigo);
                Tela.RemoveProduto(semImagem.Codigo);
            }
        }

        /// <summary>
        /// After F5 Limpar (as after each finished sale) the next sale's items still take the CFOP
        /// of the sales rule within the state: the client's state is compared with the branch's.
        /// </summary>
        [Fact]
        public void Limpar_ProximaVenda_ItemComOCFOPDaRegra()
        {
            var agua = Tela.Produto("TSTN23", "Agua da proxima venda");
            Cliente("TSTN24");
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () => Tela.NaCultura(() =>
                {
                    Tela.Evento(fm, "CmLimpar_Click");
                    Tela.Controle<TextBox>(fm, "TbCliente").Text = "TSTN24";
                    Tela.Evento(fm, "CmCliente_Leave");
                    Item(fm, 1, agua.Codigo, "2");
                }));
                var item = (PedidoItem)Tela.Controle<SfDataGrid>(fm, "GridItens").View.Records.Single().Data;
                Assert.Equal(("TSTN23", "5102"), (item.Produto.Codigo, item.CFOP.Codigo));
                fm.Close();
            }
            finally
            {
                Tela.RemoveProduto(agua.Codigo);
                CadastrosBancoTests.Executa("delete from Clifor where Codigo = @Codigo", "TSTN24");
            }
        }
    }
}
