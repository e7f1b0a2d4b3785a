/*
 * Checks, against the seeded database, the rules that fill in an item of a note or order: its
 * CFOP, taxes and price table, the tax computation, the NCM and CST reads, the entry CFOP combo,
 * points without a gift setup, a production refused for lack of rights, overlapping voiding ranges
 * and a count's lot adjustment. Most tests build a note for branch 01 with customer "1" read
 * through Cliente, set the operation and nature, and pass one item to a DAL Integrar call that
 * writes its result into that item. Tests that change tables put them back in a finally block.
 */
using System.Linq;
using Modelo.Cadastro;
using Modelo.Comercial;
using Persistencia.Cadastro;
using Persistencia.Comercial;
using Persistencia.Configuracao;
using Xunit;

namespace Tests.Database
{
    /// <summary>
    /// The rules an item of a note or an order rests on, against the seeded database: its CFOP rule,
    /// its taxes, the tax classification of its NCM, a CST's fiscal rule, the CFOPs an entry offers,
    /// the customer's points read when a sale starts, the voiding of a range of note numbers and a count's lot adjustment.
    /// </summary>
    [Collection("Banco")]
    public class MovimentacaoBancoTests
    {
        /// <summary>
        /// Only the side effects of the two constructors are used; the instances themselves are
        /// discarded.
        /// </summary>
        public MovimentacaoBancoTests()
        {
            new CadastrosBancoTests();
            new Generico();
        }

        /// <summary>
        /// Reads customer "1" from the database and wraps it in a new Agente, so each note gets its
        /// own.
        /// </summary>
        static Agente Cliente()
        {
            var cliente = new CliFor { Codigo = "1" };
            CliforDAL.Ler(cliente);
            return new Agente(cliente);
        }

        [Fact]
        public void RegraCFOP_DaSaidaNoEstado_OuNenhumaComCodigoVazio()
        {
            // A sale of branch 01 under operation VENDA and nature 01 for NCM 22021000 must get
            // CFOP 5102.
            var nota = new MV { Fato = "SAI", TipoNota = "N", Agente = Cliente() };
            nota.Filial.Codigo = "01";
            FilialDAL.Ler(nota.Filial);
            nota.Operacao.Id = "VENDA";
            nota.Natureza.Id = "01";
            var item = new MVItem();
            item.Produto.NCM.Codigo = "22021000";
            RegraCFOPDAL.Integrar(nota, item);
            Assert.Equal("5102", item.CFOP.Codigo);

            // no rule for the fact: the item keeps an empty code the screens can show
            nota.Fato = "DEV";
            item = new MVItem();
            RegraCFOPDAL.Integrar(nota, item);
            Assert.Equal("", item.CFOP.Codigo);

            // An order that has a customer and the branch but no operation set gets no CFOP
            // either.
            var pedido = new Pedido { Agente = Cliente(), Filial = nota.Filial };
            var pedidoItem = new PedidoItem();
            RegraCFOPDAL.Integrar(pedido, pedidoItem);
            Assert.Equal("", pedidoItem.CFOP.Codigo);
        }

        [Fact]
        public void RegraImposto_ICMSDebitoNaVendaCreditoNaCompraNenhumNoServicoENaProducao()
        {
            // Builds a note for the fact and operation and integrates an item of value 10 with
            // destination R. It returns the ICMS and ISS taxes as code plus credit/debit flag,
            // joined by spaces, for example "ICMSD".
            string Impostos(string fato, string operacao)
            {
                var nota = new MV { Fato = fato, TipoNota = "N", Agente = Cliente() };
                nota.Filial.Codigo = "01";
                FilialDAL.Ler(nota.Filial);
                nota.Operacao.Id = operacao;
                nota.Natureza.Id = "01";
                var item = new MVItem { Valor = 10m };
                item.Produto.NCM.Codigo = "22021000";
                item.CFOP.Destinacao = "R";
                RegraImpostoDAL.Integrar(nota, item);
                return string.Join(" ", item.Impostos.Where(i => i.CodImposto is "ICMS" or "ISS").Select(i => i.CodImposto + i.FlagCredDeb));
            }
            // A sale gives ICMS debit, a purchase ICMS credit, a service sale ISS debit, and
            // production in or internal consumption out give neither tax, so an empty string.
            Assert.Equal(("ICMSD", "ICMSC", "ISSD", "", ""), (Impostos("SAI", "VENDA"), Impostos("ENT", "COMPRA"), Impostos("SAI", "VendaServ"),
                Impostos("EIN", "Producao"), Impostos("SIN", "ConsumoInd")));
        }

        [Fact]
        public void RegraPreco_DeUmGrupoDePrecosNaoValeParaProdutoDeOutroGrupo()
        {
            // A price rule restricted by its group list to group ATAC, based on PVD2, with every
            // other list left open with '*'.
            CadastrosBancoTests.Executa("insert into RegrasPrecos (Codigo, Ordem, Nome, PrecoBase, XCorrecao, XMinimo, XMinimoBloqueio, XMaximo, Decimais, Margem, Validade, " +
                "FatoLista, AgenteLista, TipoNotaLista, GrPrecoAgenteLista, NCMLista, UsuarioLista, DestinacaoLista, FilialLista, EstadoOrigemLista, EstadoDestinoLista, OperacaoLista, " +
                "CategoriaLista, ProdutoLista, NaturezaLista, VendedorLista, TerritorioLista, GrupoPrecoLista, TipoProdutoLista, FornecedorProdutoLista, CodTributacaoLista, GrupoImpostosAgenteLista) " +
                "values (@Codigo, 1, 'Atacado', 'PVD2', 1, 0.001, 0.001, 999, 2, 0, '2099-12-31', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', '*', 'ATAC', '*', '*', '*', '*')", "TSTRP1");
            try
            {
                var nota = new MV { Fato = "SAI", TipoNota = "N", Agente = Cliente() };
                nota.Filial.Codigo = "01";
                FilialDAL.Ler(nota.Filial);
                nota.Operacao.Id = "VENDA";
                nota.Natureza.Id = "01";
                var item = new MVItem();
                item.Produto.Codigo = "TSTRP1";
                // The product belongs to group VAREJO, so the ATAC rule must not apply to it.
                item.Produto.GrupoPreco.Id = "VAREJO";
                item.Produto.PrecoVenda1 = 10m;
                item.Produto.PrecoVenda2 = 8m;
                RegraPrecoDAL.Integrar(nota, item);
                // No price table is chosen, and the unit price stays the first sale price, 10,
                // instead of the second, 8, that PVD2 would use.
                Assert.Equal(("", 10m), (item.CodTabelaPreco, item.PrecoUnitTabela));
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from RegrasPrecos where Codigo = @Codigo", "TSTRP1");
            }
        }

        [Fact]
        public void RegraImposto_CBSComReducaoDe60PorCentoPagaOs40PorCentoRestantesDaAliquota()
        {
            // A rate of 8.8 reduced by 60% leaves 8.8 × 0.4 = 3.52, and on 1000 that gives 35.2.
            var regra = new Modelo.Configuracao.RegraImposto { Valor = 1000m };
            regra.Impostos.Add(new MVImposto { CodImposto = "CBS", Aliquota = 8.8m, PercReducao = 60m });
            RegraImpostoDAL.Calcular(regra);
            Assert.Equal((3.52m, 35.2m), (regra.Impostos[0].Aliquota, regra.Impostos[0].Valor));
        }

        [Fact]
        public void RegraImposto_ImportacaoComII_ReduzABaseDoICMSUmaSoVez()
        {
            // ICMS 18% with a 50% reduction, alongside II at 10%.
            var regra = new Modelo.Configuracao.RegraImposto { Valor = 1000m };
            regra.Impostos.Add(new MVImposto { CodImposto = "ICMS", Aliquota = 18m, PercReducao = 50m });
            regra.Impostos.Add(new MVImposto { CodImposto = "II", Aliquota = 10m });
            RegraImpostoDAL.Calcular(regra);
            // The base is 1000 × 50% = 500, reduced once despite the II, and the ICMS is 500 × 18%
            // = 90.
            Assert.Equal((500m, 90m), (regra.Impostos[0].VrBase, regra.Impostos[0].Valor));
        }

        [Fact]
        public void Ler_NCMComOCCTESeuCSTRT_CSTComSuaRegraFiscal()
        {
            var ncm = new NCM { Codigo = "22021000" };
            // Ler returns an empty string when it finds the NCM, and fills its CCT and that CCT's
            // CSTRT.
            Assert.Equal("", NCMDAL.Ler(ncm));
            Assert.Equal(("000001", "000"), (ncm.CCT.Id, ncm.CCT.CSTRT.Id));

            // An outgoing PIS CST 07 read with its fiscal rule.
            var cst = new CST { CodImposto = "PIS", EntSai = "S", Codigo = "07" };
            CSTDAL.Ler(cst);
            Assert.Equal("LF11", cst.RegraFiscal.Codigo);
        }

        [Fact]
        public void CFOPsDeEntrada_SemFlagDentroOsDoEstadoEOsDeFora()
        {
            // The entry CFOPs are sorted before the comparison, since the combo's order is not
            // asserted.
            var todos = CFOPDAL.GetCombo("ENT", "").Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => r["Codigo"].ToString());
            Assert.Equal(new[] { "1102", "2102" }, todos.OrderBy(c => c));
            // With the flag "S", only the in-state CFOP 1102 remains.
            var dentro = CFOPDAL.GetCombo("ENT", "S").Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => r["Codigo"].ToString());
            Assert.Equal(new[] { "1102" }, dentro);
        }

        [Fact]
        public void Pontos_SemConfiguracaoDoProgramaDeBrindes()
        {
            // Keeps the current setup so it can be written back after all setup rows are deleted.
            var configuracao = new BrindeConfiguracao();
            BrindeDAL.LerConfiguracao(configuracao);
            CadastrosBancoTests.Executa("delete from BrindesConfiguracoes", "");
            try
            {
                var pontuacao = new BrindePontuacao { CodClifor = "1" };
                BrindeDAL.GetPontos(pontuacao);
                // With no setup, the balance of customer "1" must be 0.
                Assert.Equal(0, pontuacao.PontosSaldo);
            }
            finally
            {
                BrindeDAL.EditarConfiguracao(configuracao);
            }
        }

        [Fact]
        public void Producao_SemDireitoDeIncluirNadaGrava()
        {
            // a user whose menu has no movement screen
            Comum.UsuarioLiberacao = "G";
            try
            {
                // The service is built with nulls except for a request for user "0000" as
                // VENDEDOR.
                var servico = new global::Servico.API.V1.MvAPIV1Servico(null, null, null, null, null, null, CadastrosBancoTests.Requisicao("0000", "VENDEDOR"), null, null);
                var producao = new Modelo.API.V1.Cadastro.MVInternaAPI { CodigoProdutoProducao = "TSTP01", QuantidadeProdutoProducao = 1, Origem = "TST" };
                producao.Itens.Add(new Modelo.API.V1.Cadastro.MVInternaItemAPI { Codigo = "TSTP02", Quantidade = 1 });

                // GravarProducao returns false, and the notifications carry the missing permission
                // to INCLUIR.
                Assert.False(servico.GravarProducao(producao, out _));
                Assert.Contains("sem permissão para INCLUIR", servico.Notificacoes.ExibeErros);
            }
            finally
            {
                // Puts the release level back to "T" for the other tests.
                Comum.UsuarioLiberacao = "T";
            }
        }

        [Fact]
        public void Inutilizacao_DeUmaFaixa_RecusaOutraQueCobreSoSuaParteDeCima()
        {
            MVInutilizacao Faixa(int ini, int fin) => new() { Filial = "01", Serie = "1", NumeroIni = ini, NumeroFin = fin, Modelo = "55",
                Justificativa = "Numeracao pulada na emissao", Operacao = "SAIDA" };
            // Clears branch 01's voided numbers in 990501–990510, before the test and after it.
            const string remove = "delete from MVInutilizacoes where Filial = @Codigo and Numero between 990501 and 990510";
            CadastrosBancoTests.Executa(remove, "01");
            try
            {
                MVInutilizacaoDAL.Incluir(Faixa(990501, 990505));
                // The range 990504–990510 overlaps the saved 990501–990505 at 990504 and 990505,
                // so it must throw exactly Exception with "Já existe".
                var erro = Assert.Throws<System.Exception>(() => MVInutilizacaoDAL.Incluir(Faixa(990504, 990510)));
                Assert.Contains("Já existe", erro.Message);
            }
            finally
            {
                CadastrosBancoTests.Executa(remove, "01");
            }
        }

        [Fact]
        public void AjusteDeLote_CadaLoteFicaComASuaContagem()
        {
            // Cleanup order is series BAL, the two test operations, then natures 1701 and 5101.
            const string remove = "delete from Series where Codigo = 'BAL'; delete from Operacoes where Codigo in ('TSTAE', 'TSTAS'); delete from Naturezas where Id in ('1701', '5101')";
            CadastrosBancoTests.Executa(remove + "; insert into Series (Codigo, Especie, Federal, Estadual, Municipal, Propria, Terceiro, FiliaisRestritasLista) values ('BAL', 'NFE', 'N', 'N', 'N', 'S', 'N', ''); " +
                "insert into Operacoes (Codigo, Nome, Fato, Transacao, XComissao, NaturezaOperacao, NaturezaFinanceira) values ('TSTAE', 'Acerto', 'EIN', 'ACERTOENTRADA', 0, 'Acerto', '01'), ('TSTAS', 'Acerto', 'SIN', 'ACERTOSAIDA', 0, 'Acerto', '01'); " +
                "insert into Naturezas (Id, Nome, Tipo, Grupo) values ('1701', 'Acerto', 'ROP', ''), ('5101', 'Acerto', 'ROP', '')", "");
            Tests.Telas.Tela.ProdutoComLotes("TSTBL", "Lotes do balanco");
            // The product gets a stock of 10 at cost 2, with 5 entries on each lot.
            CadastrosBancoTests.Executa("update Produtos set Estocavel = 'S', Saldo = 10, CustoMedio = 2 where Codigo = @Codigo; update ProdutosLotes set Entradas = 5 where Produto = @Codigo", "TSTBL");
            var balanco = new Balanco();
            balanco.OperacaoEntrada.Id = "TSTAE";
            balanco.OperacaoSaida.Id = "TSTAS";
            OperacaoDAL.Ler(balanco.OperacaoEntrada);
            OperacaoDAL.Ler(balanco.OperacaoSaida);
            balanco.CFOPEntrada.Codigo = "1102";
            balanco.CFOPSaida.Codigo = "5102";
            // L1 is counted at 4 against 5 on record and L2 at 6 against 5, so one lot goes down
            // by 1 and the other up by 1.
            balanco.Itens.Add(new ContagemItem { CodProduto = "TSTBL", CodLote = "L1", SaldoNaColeta = 5, Contagem = 4 });
            balanco.Itens.Add(new ContagemItem { CodProduto = "TSTBL", CodLote = "L2", SaldoNaColeta = 5, Contagem = 6 });
            try
            {
                BalancoDAL.AplicacaoLote(balanco);

                // The lots are read back as "lot balance" pairs in lot order; each lot must end
                // with its own count, 4 and 6.
                Assert.Equal("L1 4.0000, L2 6.0000", CadastrosBancoTests.Consulta("select string_agg(Lote || ' ' || Saldo, ', ' order by Lote) from ProdutosLotes where Produto = @Codigo", "TSTBL"));
            }
            finally
            {
                Tests.Telas.Tela.RemoveMovimentos("TSTBL");
                Tests.Telas.Tela.RemoveLotes("TSTBL");
                Tests.Telas.Tela.RemoveProduto("TSTBL");
                CadastrosBancoTests.Executa(remove, "");
            }
        }
    }
}
