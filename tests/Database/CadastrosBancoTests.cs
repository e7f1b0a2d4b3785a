/*
 * Runs the program's services and data-access classes against a live, seeded database, one xUnit
 * fact per behaviour. Every test follows one pattern: delete its own fixture rows by a test-only
 * code, set up through the DAL or raw SQL via Executa, assert, and delete the same rows again in
 * finally, so a failed run leaves nothing that breaks the next one. The constructor logs in the
 * seeded user before each test, and several tests change static state (Comum.UsuarioLiberacao,
 * Comum.RegraSeguranca, RegraNegocio.Conexao) and put it back in finally. Membership in the
 * "Banco" collection keeps xUnit from running these tests in parallel, which that shared static
 * state requires.
 */
using System;
using System.Linq;
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Chat;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Chat;
using Persistencia.Configuracao;
using Servico.API.V1;
using Servico.Cadastro;
using Xunit;

namespace Tests.Database
{
    /// <summary>
    /// The program's services and data layer against the database that stubs/Database/start.sh
    /// starts (schema and seed of Persistencia/sql), through the SqlClient stand-in.
    /// </summary>
    [Collection("Banco")]
    public class CadastrosBancoTests
    {
        /// <summary>The database that start.sh starts: its port is $TORTAVIO_PGPORT, 55432 by default.</summary>
        internal static readonly string Conexao = "Data Source=localhost," + (Environment.GetEnvironmentVariable("TORTAVIO_PGPORT") ?? "55432") +
            ";Initial Catalog=tortavio;User ID=tortavio;Password=tortavio";

        /// <summary>As Program.Main starts: the shared settings, the connection string, then the
        /// seeded user's login.</summary>
        public CadastrosBancoTests()
        {
            // Both constructors are called only for their effects on shared program state; the
            // results are discarded. xUnit builds a new instance of the class for every fact, so
            // this whole setup, the login included, runs once per test.
            new Comum();
            new RegraNegocio();
            // The program's data layer gets the connection string with MultipleActiveResultSets
            // on, while Executa and Consulta below use the bare Conexao;
            // Permissoes_LeituraQueFalhaNegaTudoSemQuebrarOServico restores exactly this value
            // after pointing it elsewhere.
            RegraNegocio.Conexao = Conexao + ";MultipleActiveResultSets=True;";
            // A failed seeded login stops every test here, before any fixture row is written.
            Assert.NotNull(new UsuarioServico().Login("ADMIN", "admin"));
        }

        /// <summary>Runs fixture SQL of a test (its own rows), with @Codigo.</summary>
        internal static void Executa(string sql, string codigo)
        {
            // Each call opens and disposes its own connection, so a fixture statement never shares
            // a transaction with the code under test and is committed before that code runs.
            using (var conexao = new SqlConnection(Conexao))
            using (var comando = new SqlCommand(sql, conexao))
            {
                conexao.Open();
                // The SQL may hold several statements separated by ';', and all of them see the
                // same @Codigo; statements that don't use it are still sent one dummy value, as in
                // the cleanup calls that pass "".
                comando.Parameters.AddWithValue("@Codigo", codigo);
                comando.ExecuteNonQuery();
            }
        }

        /// <summary>The first value of a query of a test over its own rows, with @Codigo.</summary>
        internal static object Consulta(string sql, string codigo)
        {
            using (var conexao = new SqlConnection(Conexao))
            using (var comando = new SqlCommand(sql, conexao))
            {
                conexao.Open();
                comando.Parameters.AddWithValue("@Codigo", codigo);
                // ExecuteScalar returns the first column of the first row; with no row it yields
                // null, which Convert.ToInt32/ToInt64 turn into 0, so callers that need a number
                // after an empty match wrap max() in coalesce.
                return comando.ExecuteScalar();
            }
        }

        /// <summary>A web API request of a user (code and role) of the company whose database is this one.</summary>
        internal static IHttpContextAccessor Requisicao(string codigo, string funcao)
        {
            // Both API credential statics get one value before the request is built; the services
            // built on this request read them from RegraNegocio, not from the claims.
            RegraNegocio.UsuarioCalteTorAPI = RegraNegocio.SenhaCalteTorAPI = "tortavio";
            // Every listed claim is present with an empty value, so a test can replace one with
            // RemoveClaim and AddClaim, as ProdutosPdv_PosicaoAvanca does for the branch and price
            // table, instead of adding a second claim of the same name.
            var claims = new[] { "EmpresaNome", "EmpresaFilialCodigo", "EmpresaCNPJ", "EmpresaEmail", "EmpresaDataCadastro", "EmpresaStatus",
                "ConfiguracaoCliforCarteira", "ConfiguracaoCliforCategoriaCredito", "ConfiguracaoCliforGrupoPreco", "ConfiguracaoCliforGrupoImposto",
                "ConfiguracaoPedidoOPeracao", "ConfiguracaoPedidoFato", "ConfiguracaoPedidoNatureza", "ConfiguracaoPedidoCentroCusto", "ConfiguracaoPedidoTipo",
                "ConfiguracaoTabelaPrecoPadrao", "ConfiguracaoInativaProdutoSemPreco", "ConfiguracaoProdutosPrecosTabelaPrecos", "ConfiguracaoExportaParaMobile",
                "ConfiguracaoExportaParaEcommerce", "ConfiguracaoExportaParaNFCE" }.Select(nome => new Claim(nome, "")).ToList();
            // The company database claim is the host-and-port part taken from Conexao, then ';'
            // and the catalog name, so the service resolves the same database the tests write to.
            claims.Add(new Claim("EmpresaBancoNome", new SqlConnectionStringBuilder(Conexao).DataSource + ";tortavio"));
            claims.Add(new Claim("UsuarioCodigo", codigo));
            claims.Add(new Claim("UsuarioFuncao", funcao));
            // The identity is built without an authentication type, so it reports IsAuthenticated
            // false; the tests only rely on the claims being readable from HttpContext.User.
            return new HttpContextAccessor { HttpContext = new DefaultHttpContext { User = new ClaimsPrincipal(new ClaimsIdentity(claims)) } };
        }

        [Fact]
        public void ListarCNPJsFiliais_DevolveAFilialDaCarga()
        {
            // The seed holds exactly one branch; Assert.Single fails if a test leaves an extra one
            // behind.
            var filiais = new FilialServico().ListarCNPJsFiliais();

            var filial = Assert.Single(filiais);
            Assert.Equal("11222333000181", filial.Codigo);
            Assert.Equal("Matriz <01>", filial.Nome);
        }

        [Fact]
        public void Login_SenhaErradaRecusada()
        {
            var servico = new UsuarioServico();

            Assert.Null(servico.Login("ADMIN", "outra"));
            Assert.Contains("senha informada não confere", servico.Notificacoes.ExibeErros);
        }

        [Fact]
        public void Filial_LidaPorCodigo()
        {
            var filial = new Filial { Codigo = "01" };

            // The DAL methods report success as an empty string and fill the object passed in, so
            // this both checks the error text and loads the branch.
            Assert.Equal("", FilialDAL.Ler(filial));
            Assert.Equal("TortaVio Comercio Ltda", filial.RazaoFiscal);
            Assert.Equal(100, filial.Endereco.Numero);
            Assert.Equal(new DateTime(2099, 12, 31), filial.DataValidadePercSimples);
        }

        internal static CliFor NovoCliente(string codigo)
        {
            // CodCentralizadora is the client's own code, so each test client stands on its own;
            // the 14-digit CNPJ is what Clifor_GravadoLidoDeVolta later expects to be read back as
            // a legal person.
            var novo = new CliFor
            {
                Codigo = codigo,
                Nome = "Cliente de Teste Ltda",
                NomeReduzido = "Cliente Teste",
                CNPJ = "11444777000161",
                InscricaoEstadual = "ISENTO",
                TipoContribuinte = "2",
                CodCentralizadora = codigo,
                CodTerritorio = "01",
                CodGrupoImposto = "01",
                CodGrupoPreco = "01",
                CodCatCredito = "01",
                CodCarteira = "01",
                Renda = 1234.56m,
                DataNascimento = new DateTime(1980, 5, 17),
            };
            // Vendedor is an object the CliFor already holds, so only its code is set here rather
            // than a new instance.
            novo.Vendedor.Codigo = "01";
            // as FmClifor fills it: the address both in Secundario (checked) and Endereco (written)
            novo.Secundario.TelefonePrincipal = novo.Endereco.Telefone = "1133334444";
            novo.Secundario.Logradouro = novo.Endereco.Logradouro = "Rua do Teste";
            novo.Secundario.Numero = novo.Endereco.Numero = 42;
            novo.Secundario.Bairro = novo.Endereco.Bairro = "Centro";
            novo.Secundario.Cidade = novo.Endereco.Cidade = "Sao Paulo";
            novo.Secundario.Estado = novo.Endereco.Estado = "SP";
            novo.Secundario.Pais = novo.Endereco.Pais = "105";
            novo.Secundario.CEP = novo.Endereco.CEP = "01001000";
            novo.Secundario.CodigoMunicipio = novo.Endereco.CodigoMunicipio = "3550308";
            return novo;
        }

        [Fact]
        public void Clifor_GravadoLidoDeVolta()
        {
            // The delete runs before the try as well as in finally, so leftovers of an interrupted
            // earlier run don't make Incluir fail on a repeated code.
            Executa("delete from Clifor where Codigo = @Codigo", "TST001");
            var servico = new CliForServico();
            try
            {
                // The service returns null when it refuses, so NotNull here means the client
                // passed its checks and was written.
                Assert.NotNull(servico.Incluir(NovoCliente("TST001")));

                var lido = new CliForServico().Ler("TST001");
                Assert.Equal("Cliente de Teste Ltda", lido.Nome);
                Assert.Equal("11444777000161", lido.CNPJ);
                // NovoCliente never sets Pessoa; the test expects "J" to come from the 14-digit
                // CNPJ when it is written or read.
                Assert.Equal("J", lido.Pessoa);
                Assert.Equal(1234.56m, lido.Renda);
                Assert.Equal(new DateTime(1980, 5, 17), lido.DataNascimento);
                Assert.Equal("Rua do Teste", lido.Secundario.Logradouro);
                // The address is checked through Secundario, the side NovoCliente fills for the
                // checks, and the value 42 must survive the round trip as a number.
                Assert.Equal(42, lido.Secundario.Numero);
            }
            finally
            {
                Executa("delete from Clifor where Codigo = @Codigo", "TST001");
            }
        }

        [Fact]
        public void Clifor_ExcluidoLevaSuasImagens()
        {
            // One string removes the images, the client and its log rows; it runs before the test
            // and in finally so every run starts from and leaves no TST004 rows.
            const string remove = "delete from CliforImagens where Clifor = @Codigo; delete from Clifor where Codigo = @Codigo; " +
                "delete from Logg where Tabela = 'Clifor' and Codigo = @Codigo";
            Executa(remove, "TST004");
            try
            {
                var cliente = NovoCliente("TST004");
                Assert.Equal("", CliforDAL.Incluir(cliente));
                // The image row is inserted by raw SQL, outside CliforDAL, so the count below
                // tests that Excluir removes dependent rows it never wrote itself.
                Executa("insert into CliforImagens (Clifor, Imagem) values (@Codigo, 1)", "TST004");

                Assert.Equal("", CliforDAL.Excluir(cliente));
                Assert.Equal(0, Convert.ToInt32(Consulta("select count(*) from CliforImagens where Clifor = @Codigo", "TST004")));
            }
            finally
            {
                Executa(remove, "TST004");
            }
        }

        [Fact]
        public void Clifor_CodigoRepetidoRecusado()
        {
            Executa("delete from Clifor where Codigo = @Codigo", "TST002");
            try
            {
                Assert.Equal("", CliforDAL.Incluir(NovoCliente("TST002")));

                // Assert.Throws matches the exact type, so the DAL must throw a plain Exception,
                // not a subclass, for the repeated code, and the message must name the duplicate.
                var ex = Assert.Throws<Exception>(() => CliforDAL.Incluir(NovoCliente("TST002")));
                Assert.Contains("Já existe clifor", ex.Message);
            }
            finally
            {
                Executa("delete from Clifor where Codigo = @Codigo", "TST002");
            }
        }

        [Fact]
        public void Clifor_SemDatasLidoEListado()
        {
            Executa("delete from Clifor where Codigo = @Codigo", "TST005");
            try
            {
                Assert.Equal("", CliforDAL.Incluir(NovoCliente("TST005")));
                // The three dates are nulled by raw SQL after the insert, because the row written
                // through the DAL always carries dates.
                Executa("update Clifor set Data = null, DataInclusao = null, DataNascimento = null where Codigo = @Codigo", "TST005");

                var lido = new CliFor { Codigo = "TST005" };
                CliforDAL.Ler(lido);
                var filtros = new Modelo.Pesquisa.ParametrosPesquisaClifor();
                // The In filter with a single code limits the listing to this client, so
                // Assert.Single holds however many seeded clients exist.
                filtros.Codigo = new Modelo.Pesquisa.ValorClausulaSQL(new System.Collections.Generic.List<string> { "TST005" }, Modelo._Util.Enums.EnumSQLClausulaOperador.In);
                var listado = Assert.Single(CliforDAL.Listar(filtros));

                // Both the single read and the listing must turn the null birth date into the same
                // fixed default instead of failing on the null.
                Assert.Equal(("Cliente de Teste Ltda", new DateTime(1900, 1, 1)), (lido.Nome, lido.DataNascimento));
                Assert.Equal(new DateTime(1900, 1, 1), listado.DataNascimento);
            }
            finally
            {
                Executa("delete from Clifor where Codigo = @Codigo", "TST005");
            }
        }

        [Fact]
        public void Especie_AtualizacaoQueFalhaNaoGravaNada()
        {
            Executa("delete from Especies where Codigo = @Codigo", "TSE1");
            var nova = new Especie { Codigo = "TSE1", Nome = "Especie de teste" };
            // Only rows that pass Consistir are kept, so the one thing that can make Atualizar
            // fail is the new species added twice below.
            var especies = EspecieDAL.GetTable().Where(x => EspecieDAL.Consistir(x) == "").ToList();
            especies.Add(nova);
            // The same object added twice makes the batch hold a repeated code, which the test
            // expects to abort the whole update.
            especies.Add(nova);
            try
            {
                Assert.Throws<Exception>(() => EspecieDAL.Atualizar(especies));
                // Existe is false after the exception only if the first copy, written before the
                // duplicate was met, was undone with the rest of the batch.
                Assert.False(EspecieDAL.Existe("TSE1"));
            }
            finally
            {
                Executa("delete from Especies where Codigo = @Codigo", "TSE1");
            }
        }

        [Fact]
        public void Produto_GravadoLidoDeVolta()
        {
            // Product, branch stock and code rows are cleared before the insert, so a failed
            // earlier run can't turn this into a repeated-code refusal.
            Executa("delete from Produtos where Codigo = @Codigo", "TSTP01");
            Executa("delete from ProdutosFiliais where Produto = @Codigo", "TSTP01");
            Executa("delete from ProdutosCodigos where Codigo = @Codigo", "TSTP01");
            var novo = new Produto
            {
                Codigo = "TSTP01",
                Nome = "Produto de Teste",
                PrecoVenda1 = 19.9m,
                Peso = 0.25m,
                CodFornecedor = "1",
                CodMarca = "1",
            };
            // Categoria, GrupoPreco and NCM are objects the Produto holds; only their keys are
            // set, pointing to seeded rows.
            novo.Categoria.Id = "1";
            novo.GrupoPreco.Id = "01";
            novo.NCM.Codigo = "22021000";
            novo.Secundario.CodigoSecundario = "TSTP01";
            novo.Secundario.Nome = "Produto de Teste";

            try
            {
                Assert.NotNull(new ProdutoServico().Incluir(novo));

                var lido = new ProdutoServico().Ler("TSTP01");
                Assert.Equal("Produto de Teste", lido.Nome);
                Assert.Equal(19.9m, lido.PrecoVenda1);
                Assert.Equal(0.25m, lido.Peso);
                // Unidade is never set on the new product; the test expects the write or the read
                // to fill in "UNID".
                Assert.Equal("UNID", lido.Unidade);
                // one stock row per branch, written by position (insert ... select from Filiais)
                Assert.Equal("01", Assert.Single(lido.ProdutosFiliais).CodFilial);
            }
            finally
            {
                Tests.Telas.Tela.RemoveProduto("TSTP01");
            }
        }

        [Fact]
        public void Usuario_IncluidoEntraComASenhaDada()
        {
            const string remove = "delete from Usuarios where Codigo = @Codigo; delete from Logg where Tabela = 'Usuario' and Codigo = @Codigo";
            Executa(remove, "TSTU01");
            var novo = new Usuario
            {
                Codigo = "TSTU01",
                Nome = "Usuario de Teste",
                CodRegraSeguranca = "ADM",
                Senha = "teste1",
                DataValidadeSenha = DateTime.Today.AddDays(30),
                Liberacao = "G",
                EMail = "",
                Conexao = "",
                Funcao = "",
                FiliaisRestritasLista = "",
            };
            try
            {
                // Incluir is expected to store the password so that Login with the same plain text
                // accepts it on the next line.
                Assert.Equal("", UsuarioDAL.Incluir(novo));

                Assert.NotNull(new UsuarioServico().Login("TSTU01", "teste1"));
            }
            finally
            {
                Executa(remove, "TSTU01");
            }
        }

        [Fact]
        public void Usuario_BloqueadoNaoEntra()
        {
            const string remove = "delete from Usuarios where Codigo = @Codigo; delete from Logg where Tabela = 'Usuario' and Codigo = @Codigo";
            Executa(remove, "TSTU02");
            // The only difference from Usuario_IncluidoEntraComASenhaDada is Liberacao "B" instead
            // of "G", so the refused login comes from that field alone.
            var novo = new Usuario
            {
                Codigo = "TSTU02",
                Nome = "Usuario Bloqueado",
                CodRegraSeguranca = "ADM",
                Senha = "teste2",
                DataValidadeSenha = DateTime.Today.AddDays(30),
                Liberacao = "B",
                EMail = "",
                Conexao = "",
                Funcao = "",
                FiliaisRestritasLista = "",
            };
            try
            {
                Assert.Equal("", UsuarioDAL.Incluir(novo));

                var servico = new UsuarioServico();
                Assert.Null(servico.Login("TSTU02", "teste2"));
                Assert.Contains("Usuário sem permissão", servico.Notificacoes.ExibeErros);
            }
            finally
            {
                Executa(remove, "TSTU02");
            }
        }

        [Fact]
        public void Operacao_AlteradaGravaOFatorDeComissao()
        {
            const string remove = "delete from Operacoes where Codigo = @Codigo; delete from Logg where Tabela = 'Operacao' and Codigo = @Codigo";
            Executa(remove, "TSTOP1");
            var operacao = new Operacao { Id = "TSTOP1", Nome = "Operacao de Teste", Fato = "SAI", Transacao = "VENDAREV", XComissao = 1, NaturezaOperacao = "Venda", NaturezaFinanceira = "01" };
            try
            {
                Assert.Equal("", OperacaoDAL.Incluir(operacao));
                // The commission factor is changed on the same object that was inserted, then the
                // row is read into a fresh Operacao so the value can only come from the database.
                operacao.XComissao = 2.5m;
                Assert.Equal("", OperacaoDAL.Alterar(operacao));

                var lida = new Operacao { Id = "TSTOP1" };
                Assert.Equal("", OperacaoDAL.Ler(lida));
                Assert.Equal(2.5m, lida.XComissao);
            }
            finally
            {
                Executa(remove, "TSTOP1");
            }
        }

        [Fact]
        public void ParcelamentoExpresso_TaxasSomam100()
        {
            // The seeded cash condition AVDIN is of type "E"; the caller gives the day offsets.
            var cpg = new CondicaoPagamento { Codigo = "AVDIN", ValorDebito = 100m, CondicaoExpressa = new[] { 0, 30, 60 } };
            var parcelas = new System.Collections.Generic.List<Modelo.Financeiro.Conta>();

            Assert.True(RegraCreditoDAL.Calcular(cpg, parcelas));

            // The split of 100 over three instalments gives 33.33 each, 99.99 in all; the 0.01
            // left over goes to the first instalment, giving 33.34, and the rates still add up to
            // exactly 100.
            Assert.Equal(new[] { 33.34m, 33.33m, 33.33m }, parcelas.Select(p => p.Taxa));
            Assert.Equal("", PedidoDAL.ConsistirSomaTaxasParcela(parcelas));
            // Each rate is also checked as the text the screens would pass, through its ToString
            // form.
            Assert.All(parcelas, p => Assert.Equal("", PedidoDAL.ConsistirTaxaParcela(p.Taxa.ToString())));
            Assert.Equal(100m, parcelas.Sum(p => p.Valor));
        }

        [Fact]
        public void ParcelamentoExpresso_PrimeiraParcelaBrutaComASuaParteMaisOResto()
        {
            var cpg = new CondicaoPagamento { Codigo = "AVDIN", ValorDebito = 200m, CondicaoExpressa = new[] { 0, 30, 60 } };
            var parcelas = new System.Collections.Generic.List<Modelo.Financeiro.Conta>();

            Assert.True(RegraCreditoDAL.Calcular(cpg, parcelas));

            // With 200 over three instalments each share is 66.66, 199.98 in all; the first gross
            // value takes its share plus the 0.02 left over, giving 66.68.
            Assert.Equal(new[] { 66.68m, 66.66m, 66.66m }, parcelas.Select(p => p.ValorBruto));
        }

        [Fact]
        public void Parcelamento_NaturezaDoProprioPedidoComOutroIntegradoAoMesmoTempo()
        {
            var pedido = new Pedido();
            pedido.Natureza.Id = "01";
            var outro = new Pedido();
            outro.Natureza.Id = "02";
            Exception falha = null;
            // Integrar for this order runs on the test's own thread before the other thread
            // starts, so the natureza in force here is "01".
            RegraCreditoDAL.Integrar(pedido);
            var requisicao = new System.Threading.Thread(() => { try { RegraCreditoDAL.Integrar(outro); } catch (Exception e) { falha = e; } });
            requisicao.Start();
            // Join makes the other thread's Integrar with natureza "02" finish before Calcular
            // runs, so the assertions below see both calls already made.
            requisicao.Join();
            var parcelas = new System.Collections.Generic.List<Modelo.Financeiro.Conta>();

            Assert.True(RegraCreditoDAL.Calcular(new CondicaoPagamento { Codigo = "AVDIN", ValorDebito = 100m, CondicaoExpressa = new[] { 0, 30 } }, parcelas));

            Assert.Null(falha);
            // Every instalment must carry "01": the other thread's integration must neither fail
            // nor change the natureza seen on this thread.
            Assert.All(parcelas, p => Assert.Equal("01", p.Natureza.Id));
        }

        [Fact]
        public void ApuracaoComissao_PeriodoQueCobreOFimDeOutraRecusado()
        {
            // The cleanup matches rows by start date only, so it removes the inserted period
            // without needing the origin.
            const string remove = "delete from ComissoesApuracoes where DataInicial = '2031-01-01'";
            // The inserted period has origin "V", passed as @Codigo, and status "A"; both range
            // checks below use that same origin.
            Executa(remove + "; insert into ComissoesApuracoes (DataInicial, DataFinal, Origem, Status) values ('2031-01-01', '2031-01-31', @Codigo, 'A')", "V");
            try
            {
                // The tested range starts inside the inserted month and ends after it, so it
                // covers the end of that period and a non-empty message is expected.
                Assert.NotEqual("", global::Persistencia.Comissoes.ComissaoApuracaoDAL.ConsistirCruzamento(new DateTime(2031, 1, 15).ToString(), new DateTime(2031, 2, 15).ToString(), "V"));
            }
            finally
            {
                Executa(remove, "");
            }
        }
        [Fact]
        public void ApuracaoComissao_PeriodoDentroDeOutraRecusado()
        {
            const string remove = "delete from ComissoesApuracoes where DataInicial = '2031-01-01'";
            Executa(remove + "; insert into ComissoesApuracoes (DataInicial, DataFinal, Origem, Status) values ('2031-01-01', '2031-01-31', @Codigo, 'A')", "V");
            try
            {
                // This range lies wholly inside the inserted month; both checks, the one by origin
                // and the one returning the crossed dates, must report it.
                Assert.NotEqual("", global::Persistencia.Comissoes.ComissaoApuracaoDAL.ConsistirCruzamento(new DateTime(2031, 1, 10).ToString(), new DateTime(2031, 1, 20).ToString(), "V"));
                // This second check takes DateTime values and no origin, while the first takes the
                // dates as culture-formatted strings.
                Assert.NotEqual("", global::Persistencia.Comissoes.ComissaoApuracaoDAL.ConsistirCruzamentoApuracaoComRetornoDasDatasCruzadas(new DateTime(2031, 1, 10), new DateTime(2031, 1, 20)));
            }
            finally
            {
                Executa(remove, "");
            }
        }

        [Fact]
        public void NegociacaoCRM_LidaComASuaData()
        {
            // The activity row is created by raw SQL first because the prospect below points to it
            // by Id.
            Executa("delete from CRMAtividades where Id = @Codigo; insert into CRMAtividades (Id, Nome, Categoria) values (@Codigo, 'Teste', '')", "TSTATV");
            var prospect = new CRMProspect { Nome = "Prospect de Teste", Telefone = "1133334444", Contato = "", EMail = "", Ficha = "" };
            prospect.Clifor.Codigo = "0000";
            prospect.Atividade.Id = "TSTATV";
            prospect.Territorio.Codigo = "";
            prospect.Origem.Codigo = "LOJ";
            var negociacao = new CRMNegociacao { Data = new DateTime(2020, 3, 4), Detalhamento = "Primeiro contato" };
            negociacao.Consultor.Codigo = "ADMIN";
            try
            {
                CRMProspectDAL.Incluir(prospect);
                // The prospect's Id is looked up by its name after Incluir, since the test takes
                // no Id from that call.
                negociacao.Prospect.Id = Convert.ToInt32(Consulta("select max(Id) from CRMProspects where Nome = 'Prospect de Teste'", ""));
                CRMNegociacaoDAL.Incluir(negociacao);

                // A fresh object with only the Id makes Ler supply the date, so the test depends
                // on Incluir having set negociacao.Id.
                var lida = new CRMNegociacao { Id = negociacao.Id };
                Assert.Equal("", CRMNegociacaoDAL.Ler(lida));
                Assert.Equal(new DateTime(2020, 3, 4), lida.Data);
            }
            finally
            {
                // Rows are removed child first: follow-ups, then negotiations, prospects and the
                // activity, in the reverse order of what refers to what.
                Executa("delete from CRMFollowUps where Negociacao in (select Id from CRMNegociacoes where Detalhamento = @Codigo)", "Primeiro contato");
                Executa("delete from CRMNegociacoes where Detalhamento = @Codigo", "Primeiro contato");
                Executa("delete from CRMProspects where Nome = @Codigo", "Prospect de Teste");
                Executa("delete from CRMAtividades where Id = @Codigo", "TSTATV");
            }
        }

        [Fact]
        public void CondicoesPagamento_AlteracoesLidasUmaVezEListaVaziaSemCondicao()
        {
            // The seeded condition 3060 (two instalments) changed after the last log number read.
            long inicio = Convert.ToInt64(Consulta("select coalesce(max(Numero), 0) from Logg where Tabela = @Codigo", "CPG"));
            // Logging an ALTE for the seeded condition is what makes it appear in the list read
            // from inicio onward.
            LoggDAL.Incluir("CPG", "3060", "ALTE");
            try
            {
                // ate returns the highest log number read, the position a later call passes back
                // to resume from.
                var lista = CPGDAL.ListaAPartir(inicio, out long ate);
                var cpg = Assert.Single(lista);
                Assert.Equal(("3060", 2), (cpg.Codigo, cpg.Parcelas.Count));
                Assert.True(ate > inicio);

                // the next run starts after it and finds nothing
                Assert.Empty(CPGDAL.ListaAPartir(ate, out long depois));
                Assert.Equal(ate, depois);
                // An unknown code gives an empty list rather than a condition with no data.
                Assert.Empty(CPGDAL.Lista(new System.Collections.Generic.List<string> { "NAOHA" }));
            }
            finally
            {
                // Only log rows numbered after inicio are removed, so the rows that existed before
                // the test stay.
                Executa("delete from Logg where Tabela = @Codigo and Numero > " + inicio, "CPG");
            }
        }

        [Fact]
        public void Permissoes_RegraSemInclusaoNaoInclui()
        {
            // The Logg cleanup uses SQL string concatenation, @Codigo + ' Tabelas', to match the
            // code under which a permission of this rule for the Tabelas functionality is logged.
            const string remove = "delete from Permissoes where Regra = @Codigo; delete from RegrasSeguranca where Codigo = @Codigo; " +
                "delete from Logg where Tabela = 'Permissao' and Codigo = @Codigo + ' Tabelas'";
            Executa(remove, "TSTR");
            // The rule allows altering but not inserting on the Permissoes functionality, which is
            // what the three assertions below check from both sides.
            Executa("insert into RegrasSeguranca (Codigo, Nome, Liberacao, Conexao, Menu) values (@Codigo, 'Consulta', 'G', '', '01'); " +
                "insert into Permissoes (Regra, Funcionalidade, Incluir, Alterar, Excluir, Acessar) values (@Codigo, 'Permissoes', 'N', 'S', 'N', 'S')", "TSTR");
            // as the login of a user of that rule leaves them
            Comum.UsuarioLiberacao = "G";
            Comum.RegraSeguranca = "TSTR";
            try
            {
                var nova = new Permissao { CodRegraSeguranca = "TSTR", CodFuncionalidade = "Tabelas", Incluir = "S", Alterar = "S", Excluir = "S", Acessar = "S" };
                // The refusal comes as an exception with "Operação negada", and VerSeExiste
                // confirms nothing was written despite it.
                Assert.Contains("Operação negada", Assert.Throws<Exception>(() => PermissaoDAL.Incluir(nova)).Message);
                Assert.False(PermissaoDAL.VerSeExiste("TSTR", "Tabelas"));
                Assert.True(PermissaoDAL.PodeOperar("TSTR", "Permissoes", "ALTE"));
            }
            finally
            {
                // T and ADM are put back so later tests in the collection don't run with the
                // restricted rule.
                Comum.UsuarioLiberacao = "T";
                Comum.RegraSeguranca = "ADM";
                Executa(remove, "TSTR");
            }
        }

        [Fact]
        public void ContaVinculada_FornecedorDoExteriorSemCNPJGanhaAProximaConta()
        {
            const string remove = "delete from ContContasVinculadas where Plano = @Codigo; delete from ContContas where Plano = @Codigo; delete from ContPlanos where Codigo = @Codigo; " +
                "delete from Logg where (Tabela = 'ContConta' and Complemento = @Codigo) or Codigo like 'CLIFOR TST81%' or (Tabela = 'Clifor' and Codigo = 'TST81')";
            // The plan holds only the synthetic account 2.1.01 at grade 2, so the linked account
            // created below must be its first child.
            Executa(remove + "; insert into ContPlanos (Codigo) values (@Codigo); insert into ContContas (Plano, Codigo, Nome, Essencia, Tipo, ContaSuperior, Grau, Natureza) " +
                "values (@Codigo, '2.1.01', 'Fornecedores', 'C', 'S', '2.1', 2, '2')", "T81");
            // a supplier abroad: its CPF/CNPJ is blank
            var fornecedor = NovoCliente("TST81");
            Assert.Equal("", CliforDAL.Incluir(fornecedor));
            // The blank CNPJ and state EX are set by raw SQL after the DAL insert, giving a
            // supplier abroad.
            Executa("update Clifor set CNPJ = '', Estado = 'EX' where Codigo = @Codigo", "TST81");
            try
            {
                var vinculo = new Modelo.Contabil.ContVinculo { CodPlano = "T81", CodEspecie = "CLIFOR", CodAgente = "TST81", NomeAgente = "Importadora", CodContaSintetica = "2.1.01", DebCred = "C" };
                global::Persistencia.Contabil.ContVinculoDAL.LerVinculada(vinculo);

                // With no existing child account, the first one created under 2.1.01 is expected
                // to be number 00001, and the link to it is then recorded.
                Assert.Equal("2.1.01.00001", vinculo.CodConta);
                Assert.True(global::Persistencia.Contabil.ContVinculoDAL.Existe("CLIFOR", "T81", "TST81"));
            }
            finally
            {
                CliforDAL.Excluir(fornecedor);
                Executa(remove, "T81");
            }
        }

        [Fact]
        public void Permissoes_LeituraQueFalhaNegaTudoSemQuebrarOServico()
        {
            // a user whose rights are read from the menu, with the database out of reach
            Comum.UsuarioLiberacao = "G";
            // Port 1 on the local host has nothing listening, so every database read by the
            // service fails.
            RegraNegocio.Conexao = "Data Source=localhost,1;Initial Catalog=tortavio;User ID=tortavio;Password=tortavio";
            try
            {
                var servico = new global::Servico.Configuracao.RegraNegocioServico();

                // The service must answer false instead of throwing when the rights can't be read,
                // and put the denial in its notifications.
                Assert.False(servico.PodeAcessar());
                Assert.False(servico.PodeIncluir());
                Assert.Contains("sem permissão para ACESSAR", servico.Notificacoes.ExibeErros);
            }
            finally
            {
                Comum.UsuarioLiberacao = "T";
                RegraNegocio.Conexao = Conexao + ";MultipleActiveResultSets=True;";
            }
        }

        [Fact]
        public void ClientesPdv_AlteradosDoVendedorEPosicaoAvanca()
        {
            long inicio = Convert.ToInt64(Consulta("select coalesce(max(Numero), 0) from Logg where Tabela = @Codigo", "Clifor"));
            // Two clients change: "1" and "0000"; only the second belongs to the requesting seller
            // in the assertion below.
            LoggDAL.Incluir("Clifor", "1", "ALTE");
            LoggDAL.Incluir("Clifor", "0000", "ALTE");
            try
            {
                // The request is of user 0000 with role VENDEDOR; the third argument is null and
                // isn't needed by the listing.
                var servico = new ClientePdvAPIV1Servico(new CliForServico(), Requisicao("0000", "VENDEDOR"), null, new LoggServico());

                var lista = servico.ListarAPartirLogg(inicio, out long ate);

                // Of the two changed clients, only 0000 may be returned to this seller.
                Assert.Equal(new[] { "0000" }, lista.Select(c => c.Codigo));
                Assert.True(ate > inicio);
            }
            finally
            {
                Executa("delete from Logg where Tabela = @Codigo and Numero > " + inicio, "Clifor");
            }
        }

        [Fact]
        public void ProdutosPdv_ExcluidoChegaInativo()
        {
            LoggDAL.Incluir("Produto", "TSTPDV", "INCL", "Produto de teste");
            // inicio is the number of the INCL entry, so reading from it picks up the exclusion
            // logged next.
            long inicio = Convert.ToInt64(Consulta("select max(Numero) from Logg where Codigo = @Codigo", "TSTPDV"));
            LoggDAL.Incluir("Produto", "TSTPDV", "EXCL", "Produto excluido");
            try
            {
                // A product whose latest log entry is an exclusion must still be sent, with Status
                // "I", so the PDV marks it inactive.
                Assert.Equal("I", Assert.Single(ProdutoDAL.ListarPdv(inicio), p => p.Codigo == "TSTPDV").Status);
            }
            finally
            {
                Executa("delete from Logg where Codigo = @Codigo", "TSTPDV");
            }
        }

        [Fact]
        public void ProdutosPdv_PosicaoAvanca()
        {
            long inicio = Convert.ToInt64(Consulta("select coalesce(max(Numero), 0) from Logg where Tabela = @Codigo", "Produto"));
            LoggDAL.Incluir("Produto", "TSTPDV", "EXCL", "Produto excluido");
            try
            {
                var requisicao = Requisicao("0000", "VENDEDOR");
                var identidade = (ClaimsIdentity)requisicao.HttpContext.User.Identity;
                // The branch and default price table claims are swapped for real values, because
                // the PDV product listing works per branch and price table.
                foreach (var (nome, valor) in new[] { ("EmpresaFilialCodigo", "01"), ("ConfiguracaoTabelaPrecoPadrao", "PV1") })
                {
                    identidade.RemoveClaim(identidade.FindFirst(nome));
                    identidade.AddClaim(new Claim(nome, valor));
                }
                var servico = new ProdutoPdvAPIV1Servico(new ProdutoServico(), requisicao, null, new LoggServico());

                Assert.NotNull(servico.ListarAPartirLogg(inicio, out long ate));
                Assert.True(ate > inicio);
            }
            finally
            {
                Executa("delete from Logg where Codigo = @Codigo", "TSTPDV");
            }
        }

        [Fact]
        public void CodigosEstoqueProdutos_SemFiltrosDaFilialEQueVaoParaOCupom()
        {
            Tests.Telas.Tela.Produto("TSTPE1", "Produto do estoque");
            long inicio = Convert.ToInt64(Consulta("select coalesce(max(Numero), 0) from Logg where Tabela = @Codigo", "FmMVSC"));
            LoggDAL.Incluir("FmMVSC", "TSTPE1", "ALTE", "");
            try
            {
                // The same change must be listed with no filter, with the branch filter and with
                // the NFC-e export filter, so none of them may hide a stock change.
                foreach (var filtros in new[] { null, Modelo.Pesquisa.ParametrosPesquisaProduto.FiltrarPorFilial("01"),
                    new Modelo.Pesquisa.ParametrosPesquisaProduto { ExportaParaNFCE = true } })
                {
                    Assert.Contains("TSTPE1", ProdutoDAL.ListarCodigosEstoqueProdutosAPartirLogg(inicio, out long ate, filtros));
                }
            }
            finally
            {
                Executa("delete from Logg where Tabela = @Codigo and Numero > " + inicio, "FmMVSC");
                Tests.Telas.Tela.RemoveProduto("TSTPE1");
            }
        }

        [Fact]
        public void Similares_LigacaoDerivadaComAProporcaoDasOutras()
        {
            foreach (var codigo in new[] { "TSTS1", "TSTS2", "TSTS3" }) Tests.Telas.Tela.Produto(codigo, "Similar " + codigo);
            try
            {
                // TSTS1 links to TSTS2 with proportion 2 and type F, and to TSTS3 with proportion
                // 3 and type A.
                ProdutoSimilarDAL.Incluir(new ProdutoSimilar { CodOriginal = "TSTS1", CodSimilar = "TSTS2", Proporcao = 2, Tipo = "F" });
                ProdutoSimilarDAL.Incluir(new ProdutoSimilar { CodOriginal = "TSTS1", CodSimilar = "TSTS3", Proporcao = 3, Tipo = "A" });

                var produto = new Produto { Codigo = "TSTS2" };
                ProdutoSimilarDAL.GetTable(produto);
                var derivada = Assert.Single(produto.Similares, s => s.CodSimilar == "TSTS3");
                // Seen from TSTS2, the link to TSTS3 is derived through TSTS1: 3 / 2 = 1.5, with
                // type F, the type of the TSTS1–TSTS2 link.
                Assert.Equal((1.5m, "F"), (derivada.Proporcao, derivada.Tipo));
            }
            finally
            {
                foreach (var codigo in new[] { "TSTS1", "TSTS2", "TSTS3" })
                {
                    // Links are removed on both sides before each product, so no similar row is
                    // left pointing to a removed product.
                    Executa("delete from ProdutosSimilares where Produto = @Codigo or ProdutoSimilar = @Codigo", codigo);
                    Tests.Telas.Tela.RemoveProduto(codigo);
                }
            }
        }

        [Fact]
        public void TabelaPreco_PrecoDoClienteEmVigor()
        {
            // Client "1" gets the test table, which holds three prices for one product: the
            // earliest start, one starting far ahead and one in between.
            Executa("insert into TabPrecosClifor (Clifor, TabPreco) values ('1', @Codigo); " +
                "insert into TabPrecosProdutos (Produto, TabPreco, ValidadeInicio, Preco, PrecoMinimo) values ('TSTTP', @Codigo, '2020-01-01', 10, 9); " +
                "insert into TabPrecosProdutos (Produto, TabPreco, ValidadeInicio, Preco, PrecoMinimo) values ('TSTTP', @Codigo, '2099-01-01', 30, 29); " +
                "insert into TabPrecosProdutos (Produto, TabPreco, ValidadeInicio, Preco, PrecoMinimo) values ('TSTTP', @Codigo, '2024-01-01', 20, 19)", "TSTT");
            try
            {
                // On the queried day the far-ahead price isn't in force yet and the middle one is
                // the latest that started, so 20 is expected, not 10 or 30.
                Assert.Equal(20m, TabelaPrecoDAL.GetPreco("1", "TSTTP", new DateTime(2025, 6, 1)).Preco);
            }
            finally
            {
                Executa("delete from TabPrecosClifor where TabPreco = @Codigo; delete from TabPrecosProdutos where TabPreco = @Codigo", "TSTT");
            }
        }
        [Fact]
        public void TabelaPreco_ImpressaoPaginadaSemOrdenacaoComOPrecoEmVigor()
        {
            Tests.Telas.Tela.Produto("TSTTP", "Produto da tabela");
            Executa("insert into TabPrecos (Codigo, Nome, ValidadeInicio, ValidadeFim) values (@Codigo, 'Tabela de teste', '2020-01-01', '2099-12-31'); " +
                "insert into TabPrecosProdutos (Produto, TabPreco, ValidadeInicio, Preco, PrecoMinimo) values ('TSTTP', @Codigo, '2020-01-01', 10, 9); " +
                "insert into TabPrecosProdutos (Produto, TabPreco, ValidadeInicio, Preco, PrecoMinimo) values ('TSTTP', @Codigo, '2024-01-01', 20, 19)", "TSTT");
            var filtros = new Modelo.Pesquisa.ParametrosPesquisaTabelaPrecos { AtivaPaginacao = true, PaginaAtual = 1, ItensPorPagina = 10 };
            filtros.FiltroTabelasPrecos("TSTT");
            try
            {
                // Paginated listing of the table must give one row for the product, priced by the
                // later of its two prices, 20.
                Assert.Equal(20m, Assert.Single(TabelaPrecoDAL.ListarImpressao(filtros, false)).ProdutoPreco);
            }
            finally
            {
                Executa("delete from TabPrecos where Codigo = @Codigo; delete from TabPrecosProdutos where TabPreco = @Codigo", "TSTT");
                Tests.Telas.Tela.RemoveProduto("TSTTP");
            }
        }

        [Fact]
        public void Similares_VistosDoOutroLadoComOsSeusNomes()
        {
            foreach (var codigo in new[] { "TSTS4", "TSTS5" }) Tests.Telas.Tela.Produto(codigo, "Similar " + codigo);
            try
            {
                // The link is written from TSTS4 with no proportion or type given.
                ProdutoSimilarDAL.Incluir(new ProdutoSimilar { CodOriginal = "TSTS4", CodSimilar = "TSTS5" });

                var produto = new Produto { Codigo = "TSTS5" };
                ProdutoSimilarDAL.GetTable(produto);
                var similar = Assert.Single(produto.Similares);
                // Read from the TSTS5 side, the link points back to TSTS4 and carries that
                // product's name, not TSTS5's.
                Assert.Equal(("TSTS4", "Similar TSTS4"), (similar.CodSimilar, similar.NomeSimilar));
            }
            finally
            {
                foreach (var codigo in new[] { "TSTS4", "TSTS5" })
                {
                    Executa("delete from ProdutosSimilares where Produto = @Codigo or ProdutoSimilar = @Codigo", codigo);
                    Tests.Telas.Tela.RemoveProduto(codigo);
                }
            }
        }

        [Fact]
        public void Clientes_DoVendedorSoDentroDosOutrosFiltros()
        {
            // Client "1" is assigned to seller 0000 for this test only; finally sets the column
            // back to null.
            Executa("update Clifor set VendedorLista = @Codigo where Codigo = '1'", "0000");
            try
            {
                var filtros = Modelo.Pesquisa.ParametrosPesquisaClifor.FIltrarPorCodigoVendedor("0000");
                filtros.Codigo = new Modelo.Pesquisa.ValorClausulaSQL(new System.Collections.Generic.List<string> { "0000" }, Modelo._Util.Enums.EnumSQLClausulaOperador.In);

                // Client "1" belongs to the seller but is outside the code filter, so the seller
                // filter must narrow the other filters, not widen them.
                Assert.Equal(new[] { "0000" }, CliforDAL.Listar(filtros).Select(c => c.Codigo));
            }
            finally
            {
                Executa("update Clifor set VendedorLista = null where Codigo = @Codigo", "1");
            }
        }

        [Fact]
        public void CriaCEPCliFor_CriaOCEPComOMunicipioDoCliente()
        {
            // The client row is inserted by raw SQL with a postal code and municipality code,
            // outside CliforDAL.
            Executa("insert into Clifor (Codigo, Nome, CEP, Endereco, Bairro, Cidade, Estado, Pais, CodigoMunicipio) " +
                "values (@Codigo, 'Cliente CEP', '30130000', 'Av Afonso Pena', 'Centro', 'Belo Horizonte', 'MG', 'BRASIL', '3106200')", "TSTCEP");
            try
            {
                // The postal code row is expected to be built from the clients' addresses, with
                // the client's municipality code and city name.
                CEPDAL.CriaCEPCliFor();

                var cep = new CEP { Id = "30130000" };
                Assert.Equal("", CEPDAL.Ler(cep));
                Assert.Equal(("3106200", "Belo Horizonte"), (cep.CodMunicipio, cep.NomeMunicipio));
            }
            finally
            {
                Executa("delete from CEP where CEP = @Codigo", "30130000");
                Executa("delete from Clifor where Codigo = @Codigo", "TSTCEP");
            }
        }
    }
}
