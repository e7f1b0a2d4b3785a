/*
 * Reads and writes of the data-access classes are run against the shared test database, and each
 * result is checked against rows the test writes itself. Each test seeds its rows through
 * CadastrosBancoTests.Executa, with the code passed as @Codigo, and then calls the DAL under test.
 * It removes the same rows in a finally block, so a failed assertion does not leave them behind
 * for the next run. Several tests delete before inserting so that leftovers of an interrupted run
 * do not collide with the new rows. The constructor sets the static connection and user that every
 * DAL call reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modelo.Cadastro;
using Modelo.Comissao;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Modelo.Pesquisa;
using Persistencia;
using Persistencia.Cadastro;
using Persistencia.Calnelio.SpedFiscal;
using Persistencia.Cofiguracao;
using Persistencia.Financeiro;
using Xunit;

namespace Tests.Database
{
    /// <summary>
    /// Data-layer reads and writes whose T-SQL the stand-in adapts: [dbo].[name], CONVERT,
    /// SCOPE_IDENTITY(), OUTPUT INSERTED, ISNULL, DATEADD/DATEDIFF, CONVERT(..., 103), (NOLOCK).
    /// </summary>
    [Collection("Banco")]
    public class ConsultasBancoTests
    {
        /// <summary>
        /// Captured once per test, since xunit builds a new instance for each one; rows dated with
        /// getdate() are compared against it, so a test that runs across midnight would compare
        /// against the wrong day.
        /// </summary>
        readonly DateTime hoje = DateTime.Today;

        /// <summary>
        /// The two constructed objects are discarded: only their construction runs before the
        /// static connection and user are assigned. MultipleActiveResultSets is appended to the
        /// shared connection string so that a reader can stay open while another command runs on
        /// the same connection.
        /// </summary>
        public ConsultasBancoTests()
        {
            new Comum();
            new RegraNegocio();
            RegraNegocio.Conexao = CadastrosBancoTests.Conexao + ";MultipleActiveResultSets=True;";
            Comum.CodUsuario = "ADMIN";
        }

        [Fact]
        public void RegistroSped_IncluidoDevolveIdELidoPorEle()
        {
            // The same object is inserted twice, so both rows carry identical data and differ only
            // in their generated ids.
            var reg = new SpfReg0600 { ID_PAI = 7, LINHA = 3, HASH = 99, REG = "0600", DT_ALT = new DateTime(2024, 2, 29), COD_CCUS = "CC1", CCUS = "Vendas" };

            long id = SpfReg0600DAL.Incluir(reg);
            long outro = SpfReg0600DAL.Incluir(reg);
            try
            {
                // The second insert must return the next identity after the first, for example 41
                // then 42, which shows that Incluir returns the id of the row it just wrote rather
                // than some other row's.
                Assert.Equal(id + 1, outro);
                var lido = SpfReg0600DAL.Ler(id);
                Assert.Equal(id, lido.ID);
                Assert.Equal(7, lido.ID_PAI);
                // Compared after Trim, so padding in the stored value does not affect the check.
                Assert.Equal("CC1", lido.COD_CCUS.Trim());
                // The date must come back with the same day it was stored with.
                Assert.Equal(new DateTime(2024, 2, 29), lido.DT_ALT);
            }
            finally
            {
                SpfReg0600DAL.Excluir(id);
                SpfReg0600DAL.Excluir(outro);
            }
        }

        [Fact]
        public void Imagem_IncluidaGanhaIdEConteudoVolta()
        {
            var imagem = new Imagem { Origem = "LOGO", Nome = "logo", Descricao = "Logomarca", Conteudo = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==" };

            // An empty string is the success result of Incluir, which also writes the generated id
            // back into the object.
            Assert.Equal("", ImagemDAL.Incluir(imagem));
            try
            {
                Assert.True(imagem.Id > 0);
                // The content is read back by the new id and must match the string that was
                // written, character for character.
                Assert.Equal(imagem.Conteudo, ImagemDAL.Ler(imagem.Id).Conteudo);
            }
            finally
            {
                ImagemDAL.Excluir(imagem.Id);
            }
        }

        [Fact]
        public void CodigoDoFornecedor_DaOCodigoDoProduto()
        {
            // Deletes the third-party codes before the product they point to, then recreates both,
            // so the lookup always finds exactly this one mapping.
            CadastrosBancoTests.Executa("delete from ProdutosTerceiros where CodProduto = @Codigo", "TSTT01");
            CadastrosBancoTests.Executa("delete from Produtos where Codigo = @Codigo", "TSTT01");
            CadastrosBancoTests.Executa("insert into Produtos (Codigo, Nome) values (@Codigo, 'Produto de terceiro')", "TSTT01");
            CadastrosBancoTests.Executa("insert into ProdutosTerceiros (CodProduto, CodTerceiro, CodProdutoTerceiro) values (@Codigo, '1', 'FORN-77')", "TSTT01");

            try
            {
                // The supplier code FORN-77 under supplier '1' resolves to the product code.
                Assert.Equal("TSTT01", ProdutoDAL.LerPorCodTerceiro("FORN-77", "1"));
                // The same supplier code under another supplier has no mapping, and the result is
                // an empty string rather than null.
                Assert.Equal("", ProdutoDAL.LerPorCodTerceiro("FORN-77", "2"));
            }
            finally
            {
                Tests.Telas.Tela.RemoveProduto("TSTT01");
            }
        }

        [Fact]
        public void LotesVencidos_SoOsQueVencemNosProximos10Dias()
        {
            CadastrosBancoTests.Executa("delete from ProdutosLotes where Produto = @Codigo", "TSTL01");
            CadastrosBancoTests.Executa("delete from Produtos where Codigo = @Codigo", "TSTL01");
            CadastrosBancoTests.Executa("insert into Produtos (Codigo, Nome, Fracao) values (@Codigo, 'Lote de teste', 1)", "TSTL01");
            // Two lots expire 5 and 30 days from now; with a 10-day window only the first one
            // counts as expiring.
            foreach (var (lote, dias) in new[] { ("L5", 5), ("L30", 30) })
                CadastrosBancoTests.Executa(
                    "insert into ProdutosLotes (Produto, Lote, Descricao, OrdemUso, VaiParaNFe, LoteFabricante, DataFabricacao, DataValidade, " +
                    " FatorCorrecao, Entradas, Saidas, QLiberada, QQuarentena, QBloqueada) " +
                    "values (@Codigo, '" + lote + "', '', '1', 'S', '', getdate(), dateadd(day, " + dias + ", getdate()), 1, 1, 0, 1, 0, 0)", "TSTL01");

            try
            {
                // Filtered to this product, because lots of other products in the database can
                // also fall inside the window.
                var vencidos = ProdutoLoteDAL.GetTableVencidos().Where(x => x.CodProduto == "TSTL01").ToList();

                Assert.Equal("L5", Assert.Single(vencidos).CodLote);
                // Only the date part is compared, since the expiry date was written with getdate()
                // and carries the time of the insert.
                Assert.Equal(hoje.AddDays(5), vencidos[0].DataValidade.Date);
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from ProdutosLotes where Produto = @Codigo; delete from Produtos where Codigo = @Codigo", "TSTL01");
            }
        }

        /// <summary>An open receivable of TST003, due days ago, as the fixture of the credit tests.</summary>
        static void ContaEmAberto(int diasAtraso)
        {
            // Clears any earlier fixture first, so the insert of account 900001 and of client
            // TST003 cannot fail as a duplicate.
            RemoveContaEmAberto();
            Assert.Equal("", CliforDAL.Incluir(CadastrosBancoTests.NovoCliente("TST003")));
            // The species is inserted only when it is absent, so repeated runs leave a single BOL
            // row.
            CadastrosBancoTests.Executa("insert into Especies (Codigo, Nome) select 'BOL', 'Boleto' where not exists (select 1 from Especies where Codigo = 'BOL')", "");
            // Receivable 900001 of 150.75 was issued 40 days ago and falls due diasAtraso days
            // ago; Situacao 'A' keeps it open. For example, with diasAtraso = 12 the due date is
            // today minus 12 days.
            CadastrosBancoTests.Executa(
                "insert into Contas (Numero, Clifor, Essencia, Situacao, Motivo, Posicao, Valor, DataEmissao, DataVencimento, Especie, Vendedor, Carteira, Natureza, Texto, SeqNota) " +
                "values (900001, @Codigo, 'R', 'A', 'A', '', 150.75, dateadd(day, -40, getdate()), dateadd(day, -" + diasAtraso + ", getdate()), 'BOL', '01', '01', '', '', 0)", "TST003");
        }

        /// <summary>
        /// Deletes the client's accounts before the client itself.
        /// </summary>
        static void RemoveContaEmAberto() =>
            CadastrosBancoTests.Executa("delete from Contas where Clifor = @Codigo; delete from Clifor where Codigo = @Codigo", "TST003");

        [Fact]
        public void AnaliseCredito_AtrasoEmDiasDoVencimentoAberto()
        {
            // With one open receivable overdue by 12 days, the analysis gives a delay of 12, and
            // both the total debt and the overdue debt equal its 150.75.
            ContaEmAberto(12);
            var clifor = new CliFor { Codigo = "TST003" };
            try
            {
                Assert.Equal("", CliforDAL.AnaliseCredito(clifor));

                Assert.Equal(12, clifor.Atraso);
                Assert.Equal(150.75m, clifor.Debito);
                Assert.Equal(150.75m, clifor.DebitoAtraso);
            }
            finally
            {
                RemoveContaEmAberto();
            }
        }

        [Fact]
        public void FichaFinanceira_DatasComoDiaMesAno()
        {
            ContaEmAberto(3);
            try
            {
                // Exactly one row is expected, the single account of the fixture.
                var linha = Assert.Single(CliforDAL.GetFicha("TST003").Tables[0].Rows.Cast<System.Data.DataRow>());

                // The due date comes back as text in day/month/year form, compared after Trim; an
                // unpaid account has an empty payment date.
                Assert.Equal(hoje.AddDays(-3).ToString("dd/MM/yyyy"), linha["DataVenc"].ToString().Trim());
                Assert.Equal("", linha["DataPag"].ToString().Trim());
                Assert.Equal(3, Convert.ToInt32(linha["Atraso"]));
                // A receivable ('R' in Essencia) is shown as "Rec".
                Assert.Equal("Rec", linha["RP"]);
            }
            finally
            {
                RemoveContaEmAberto();
            }
        }

        [Fact]
        public void FichaFinanceira_AtrasoDoTituloPagoDepoisDoVencimento()
        {
            ContaEmAberto(8);
            // Marks the account as paid 3 days ago. Its due date was 8 days ago, so the delay is
            // measured up to the payment date: 8 − 3 = 5, not the 8 days counted up to today.
            CadastrosBancoTests.Executa("update Contas set Situacao = 'F', Motivo = 'P', DataPagamento = dateadd(day, -3, getdate()) where Clifor = @Codigo", "TST003");
            try
            {
                var linha = Assert.Single(CliforDAL.GetFicha("TST003").Tables[0].Rows.Cast<System.Data.DataRow>());

                Assert.Equal(5, Convert.ToInt32(linha["Atraso"]));
            }
            finally
            {
                RemoveContaEmAberto();
            }
        }

        [Fact]
        public void ContratoCNABV6_LidoPelaCarteira()
        {
            // One delete string serves both the setup, ahead of the inserts, and the cleanup.
            const string remove = "delete from MODELOSBOLETOSLASER where Modelo = @Codigo; delete from Carteiras where Codigo = 'T38'";
            CadastrosBancoTests.Executa(remove + "; insert into Carteiras (Codigo, Nome, Status, ModeloDefault) values ('T38', 'Banco T38', 'A', @Codigo); " +
                "insert into MODELOSBOLETOSLASER (Modelo, Banco, AGENCIACEDENTE, DIGITOAGENCIA, CONTACOBRANCA, DIGITOCONTA, CODIGOCEDENTE, DIGITOCODIGO, CARTEIRA6, CIP) " +
                "values (@Codigo, '341', '1234', '5', '67890', '1', '111', '2', '109', '000')", "MT38");
            try
            {
                // The contract code starts empty and only the wallet is given; LerV6 must find the
                // boleto model through the wallet's ModeloDefault.
                var contrato = new CNABContrato { Codigo = "", CodCarteira = "T38" };

                // LerV6 returns true when it finds a contract, and fills in its code MT38 and the
                // branch 1234 from AGENCIACEDENTE.
                Assert.True(CNABContratoDAL.LerV6(contrato));
                Assert.Equal("MT38", contrato.Codigo);
                Assert.Equal("1234", contrato.Agencia);
            }
            finally
            {
                CadastrosBancoTests.Executa(remove, "MT38");
            }
        }

        [Fact]
        public void PainelContaCorrente_FechadaComRecebidoMaiorQueRemetido()
        {
            // Cleanup order is cash entries, account, the two link tables and finally the client.
            const string remove = "delete from CaixaLancamentos where Numero in (903901, 903902); delete from Contas where Numero = 903903; " +
                "delete from ContasCorrentesCaixas where Clifor = @Codigo; delete from ContasCorrentesContas where Clifor = @Codigo; delete from Clifor where Codigo = @Codigo";
            // The client gets a deposit of 300 and a withdrawal of 100 in the cash, linked through
            // ContasCorrentesCaixas, and an account of 200 linked through ContasCorrentesContas.
            CadastrosBancoTests.Executa(remove + "; insert into Clifor (Codigo, Nome) values (@Codigo, 'Conta corrente'); " +
                "insert into CaixaLancamentos (Numero, Fato, Valor) values (903901, 'DEP', 300), (903902, 'SAQ', 100); " +
                "insert into ContasCorrentesCaixas (Clifor, LancamentoCaixa) values (@Codigo, 903901), (@Codigo, 903902); " +
                "insert into Contas (Numero, Clifor, Valor) values (903903, @Codigo, 200); insert into ContasCorrentesContas (Clifor, Conta) values (@Codigo, 903903)", "TST039");
            try
            {
                // Asks only for closed current accounts, so TST039 must fall in that group.
                var fechadas = new ContaCorrenteSelecao { StatusAberto = "N", StatusFechado = "S" };
                ContaCorrenteDAL.GetPainel(fechadas);

                // TST039 must appear exactly once among the closed accounts, with nothing left to
                // apply.
                Assert.Equal(0m, Assert.Single(fechadas.contas, c => c.Id == "TST039").SaldoAAplicar);
            }
            finally
            {
                CadastrosBancoTests.Executa(remove, "TST039");
            }
        }

        [Fact]
        public void AplicadoPedido_ContaDeNotaComDoisItensDoPedidoContaUmaVez()
        {
            // Account 903904 belongs to note 903905, whose two items come from two items of the
            // same order 903910.
            const string remove = "delete from Contas where Numero = 903904; delete from MVItens where SeqNota = 903905; delete from PedidosItens where Pedido = 903910; " +
                "delete from ContasCorrentesContas where Clifor = @Codigo; delete from Clifor where Codigo = @Codigo";
            CadastrosBancoTests.Executa(remove + "; insert into Clifor (Codigo, Nome) values (@Codigo, 'Conta corrente'); insert into Contas (Numero, Clifor, Valor, VrPago, SeqNota) values (903904, @Codigo, 50, 50, 903905); " +
                "insert into ContasCorrentesContas (Clifor, Conta) values (@Codigo, 903904); insert into PedidosItens (Seq, Pedido) values (903908, 903910), (903909, 903910); " +
                "insert into MVItens (Seq, SeqNota, PedidoItem) values (903906, 903905, 903908), (903907, 903905, 903909)", "TST039");
            try
            {
                // The account's 50 paid must be counted once, giving 50; a join that counted it
                // once for each note item would give 100.
                Assert.Equal(50m, ContaCorrenteDAL.GetAplicadoPedido("TST039", 903910));
            }
            finally
            {
                CadastrosBancoTests.Executa(remove, "TST039");
            }
        }

        [Fact]
        public void ListagemContas_SoAsAbertasPedidas()
        {
            const string remove = "delete from Contas where Numero in (904001, 904002)";
            // Account 904001 is open (Situacao 'A') and 904002 is settled as paid ('L', 'P'), both
            // of client "0000".
            CadastrosBancoTests.Executa(remove + "; insert into Contas (Numero, Clifor, Essencia, Situacao, Motivo, Valor, Especie, Natureza, Carteira, CCusto) values " +
                "(904001, @Codigo, 'R', 'A', 'A', 10, '01', '01', '000', '101'), (904002, @Codigo, 'R', 'L', 'P', 20, '01', '01', '000', '101')", "0000");
            try
            {
                // The numbers are passed as a comma-separated list, and every kind of settled
                // account is switched off, so only the open one may come back.
                var abertas = ContaDAL.ContaListagem(new ParametrosPesquisaContas { Numero = "904001,904002", StatusLiquidadaPaga = false, StatusLiquidadaRenegociada = false, StatusLiquidadaCancelada = false });

                Assert.Equal(904001, Assert.Single(abertas).Numero);
            }
            finally
            {
                CadastrosBancoTests.Executa(remove, "");
            }
        }

        /// <summary>
        /// Deletes items and transfers before their order, the product codes before the product,
        /// and finally branch T9.
        /// </summary>
        const string RemovePedido = "delete from PedidosItens where Pedido = 906701; delete from PedidosTransferencias where Pedido = 906701; delete from Pedidos where Numero = 906701; " +
            "delete from ProdutosCodigos where Codigo = @Codigo; delete from Produtos where Codigo = @Codigo; delete from Filiais where Codigo = 'T9'";

        /// <summary>Order 906701 of the fact from branch 01, sent to branch T9 (DESTINO), with an open item and one cancelled in full.</summary>
        static void InserePedido(string fato)
        {
            // Order 906701, with the given fact, is placed by branch 01 and sent to branch T9,
            // named DESTINO. Item 1 has 10 ordered and none cancelled; item 2 has all 10
            // cancelled.
            CadastrosBancoTests.Executa(RemovePedido + "; insert into Filiais (Codigo, Nome) values ('T9', 'DESTINO'); " +
                "insert into Produtos (Codigo, Nome) values (@Codigo, 'Transferido'); insert into ProdutosCodigos (Codigo, CodigoPrincipal) values (@Codigo, @Codigo); " +
                "insert into Pedidos (Numero, Fato, Filial, Status, Tipo, Destinacao, Data) values (906701, '" + fato + "', '01', 'A', 'N', 'R', getdate()); " +
                "insert into PedidosTransferencias (Pedido, Filial) values (906701, 'T9'); " +
                "insert into PedidosItens (Pedido, Item, Produto, QPedida, QCancelada, Status, Valor) values (906701, 1, @Codigo, 10, 0, 'A', 100), (906701, 2, @Codigo, 10, 10, 'A', 100)", "TST067");
        }

        [Fact]
        public void ListagensDePedidos_TransferenciaComONomeDaFilialDestino()
        {
            InserePedido("STF");
            try
            {
                // Only transfer orders of the product are asked for, so the one order found must
                // be named after its destination branch.
                var parametros = new ParametrosPesquisaPedidoLS { Produto = "TST067", FatoSAI = false, FatoSTF = true };
                Assert.Equal("DESTINO", Assert.Single(PedidoDAL.ListagemGrid(parametros)).DestinatarioNome);
                Assert.Equal("DESTINO", Assert.Single(PedidoDAL.Listagem(parametros)).DestinatarioNome);
                var comissao = new ParametrosPesquisaComissaoSimplificadaPedidos { Produto = "TST067", FatoSAI = false, FatoENT = false };
                // The commission listing returns one row per item, both of them here, and each
                // must carry the destination name.
                Assert.Equal(new[] { "DESTINO", "DESTINO" }, PedidoDAL.ComissaoSimplificada(comissao, new List<ComissaoVendedorSimplificada>()).Select(p => p.DestinatarioNome));
                // NumeroMaior 906702 sits just above the seeded order; the single row is then
                // picked by number, because other orders can also be listed.
                var grade = new ParametrosPesquisaPedidoGrid { NumeroMaior = new ValorClausulaSQL(906702) };
                Assert.Equal("DESTINO", Assert.Single(PedidoDAL.GridImpressao(grade), p => p.Numero == "906701").DestinatarioNome);
            }
            finally
            {
                CadastrosBancoTests.Executa(RemovePedido, "TST067");
            }
        }

        [Fact]
        public void ListagensDePedidos_FiltroQueFalhaNaoListaSemFiltro()
        {
            // An emission range whose end is the last day a DateTime can hold.
            var semFim = new List<DateTime> { hoje, new DateTime(9999, 12, 31) };

            // Each of the three listings must raise exactly Exception, not a derived type, instead
            // of running with the date filter left out.
            Assert.Throws<Exception>(() => PedidoDAL.ListagemGrid(new ParametrosPesquisaPedidoLS { DataEmissao = semFim }));
            Assert.Throws<Exception>(() => PedidoDAL.Listagem(new ParametrosPesquisaPedidoLS { DataEmissao = semFim }));
            Assert.Throws<Exception>(() => PedidoDAL.ComissaoSimplificada(new ParametrosPesquisaComissaoSimplificadaPedidos { DataEmissao = semFim }, new List<ComissaoVendedorSimplificada>()));
        }

        [Fact]
        public void ComissaoPedidos_StatusDoItemCanceladoNuloDeixaOCanceladoDeFora()
        {
            InserePedido("SAI");
            try
            {
                // With a null status for cancelled items, the fully cancelled item 2 is left out.
                var parametros = new ParametrosPesquisaComissaoSimplificadaPedidos { Produto = "TST067", StatusItemCancelado = null };

                // Only item 1 remains, shown by its ItemOrdem.
                Assert.Equal(1, Assert.Single(PedidoDAL.ComissaoSimplificada(parametros, new List<ComissaoVendedorSimplificada>())).ItemOrdem);
            }
            finally
            {
                CadastrosBancoTests.Executa(RemovePedido, "TST067");
            }
        }

        [Fact]
        public void CargaGrupo_LeOsGrupos()
        {
            // CargaGrupo reads its connection from the Persistencia settings, so the test points
            // that setting at the test database.
            global::Persistencia.Properties.Settings.Default.Conexão = CadastrosBancoTests.Conexao;
            CadastrosBancoTests.Executa("delete from tblGrupo where Nome = @Codigo", "Grupo de teste");
            // Observacao is stored as null so the test can check how a null is read back.
            CadastrosBancoTests.Executa("insert into tblGrupo (IdGrupo, Nome, Observacao) values (77, @Codigo, null)", "Grupo de teste");

            try
            {
                var grupo = new BancoDados().CargaGrupo().Single(x => x.IdGrupo == 77);

                Assert.Equal("Grupo de teste", grupo.Nome);
                // The null comes back as an empty string.
                Assert.Equal("", grupo.Observacao);
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from tblGrupo where Nome = @Codigo", "Grupo de teste");
            }
        }

        [Fact]
        public void SolicitacoesDeCompra_QuantidadeSolicitadaContaAsLiberadas()
        {
            const string remove = "delete from ComprasSolicitacoes where Produto = @Codigo";
            // Requests of 3 ('S'), 2 ('P') and 7 ('N') for cost center 101.
            CadastrosBancoTests.Executa(remove + "; insert into ComprasSolicitacoes (Produto, CCusto, Quantidade, Liberacao) values (@Codigo, '101', 3, 'S'), (@Codigo, '101', 2, 'P'), (@Codigo, '101', 7, 'N')", "TSTCS");
            try
            {
                // Both overloads must give 5 = 3 + 2: the released and pending requests count, and
                // the one marked 'N' does not; with a single cost center the totals match.
                Assert.Equal((5m, 5m), (global::Persistencia.Comercial.CompraSolicitacaoDAL.GetSolicitada("TSTCS"), global::Persistencia.Comercial.CompraSolicitacaoDAL.GetSolicitada("TSTCS", "101")));
            }
            finally
            {
                CadastrosBancoTests.Executa(remove, "TSTCS");
            }
        }
    }
}
