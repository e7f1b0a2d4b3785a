using System;
using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Servico.Cadastro;
using Tests.Database;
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
        public CadastroTelasTests()
        {
            new CadastrosBancoTests();
            new Generico();
        }

        private static CliFor ClienteComAnotacao(string codigo)
        {
            CadastrosBancoTests.Executa("delete from CliforAnotacoes where Clifor = @Codigo; delete from Variantes where Clifor = @Codigo; delete from Clifor where Codigo = @Codigo", codigo);
            CadastrosBancoTests.Executa("delete from VariantesTipos where Codigo = @Codigo; insert into VariantesTipos (Codigo, Nome) values (@Codigo, 'Entrega do teste')", "TSTL");
            CliFor cliente = CadastrosBancoTests.NovoCliente(codigo);
            // its CEP is known, so leaving or closing the screen looks nothing up outside
            cliente.Secundario.CEP = cliente.Endereco.CEP = "01001099";
            CadastrosBancoTests.Executa("delete from CEP where CEP = @Codigo; insert into CEP (CEP, Logradouro, Cidade, Bairro, UF, Pais, CodMunicipio) " +
                "values (@Codigo, 'Rua do Teste', 'Sao Paulo', 'Centro', 'SP', '105', '3550308')", "01001099");
            cliente.Enderecos.Add(new CliforEndereco { Id = "1", Tipo = "TSTL", Nome = "Deposito", Logradouro = "Rua da Entrega", Numero = 7, Bairro = "Centro", Cidade = "Sao Paulo", Estado = "SP" });
            cliente.Anotacoes.Add(new CliForAnotacao { Data = new DateTime(2026, 3, 2), Observacao = "Ligar na segunda" });
            var servico = new CliForServico();
            Assert.True(servico.Incluir(cliente) != null, servico.Notificacoes.ExibeErros);
            return cliente;
        }

        private static T Controle<T>(Form fm, string nome) where T : Control => (T)fm.Controls.Find(nome, true)[0];

        /// <summary>Types the id and leaves the box, as the user does.</summary>
        private static void InformaId(Form fm, string caixa, string codigo, string proximo)
        {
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
            using (FmClifor fm = new FmClifor())
            {
                fm.Show();
                Application.DoEvents();
                InformaId(fm, "TbId", "TSTL01", "TbNome");

                Assert.Equal("Cliente de Teste Ltda", Controle<TextBox>(fm, "TbNome").Text);
                ListViewItem endereco = Assert.Single(Controle<ListView>(fm, "CmSecundarios").Items.Cast<ListViewItem>());
                Assert.Equal("Deposito", endereco.SubItems[1].Text);
                Assert.StartsWith("Rua da Entrega 7", endereco.SubItems[5].Text);
                ListViewItem anotacao = Assert.Single(Controle<ListView>(fm, "CmAnotacoes").Items.Cast<ListViewItem>());
                Assert.Equal("02/03/2026", anotacao.SubItems[1].Text);
                Assert.Equal("Ligar na segunda", anotacao.SubItems[2].Text);
                fm.Close();
            }
        }

        [Fact]
        public void FmCliforCredito_MostraAsAnotacoesNaGradeEditavel()
        {
            ClienteComAnotacao("TSTL02");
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

        [Fact]
        public void FmProdutos_SimuladorBuscaOsAcrescimosDaRegraDeQualidade()
        {
            const string codigo = "TSTL03";
            CadastrosBancoTests.Executa("delete from Produtos where Codigo = @Codigo; delete from ProdutosFiliais where Produto = @Codigo; " +
                "delete from ProdutosCodigos where Codigo = @Codigo; delete from RegrasQualidade where Codigo = @Codigo", codigo);
            var novo = new Produto { Codigo = codigo, Nome = "Produto do Simulador", PrecoVenda1 = 2m, CodFornecedor = "1", CodMarca = "1" };
            novo.Categoria.Id = "1";
            novo.GrupoPreco.Id = "01";
            novo.NCM.Codigo = "22021000";
            novo.Secundario.CodigoSecundario = codigo;
            novo.Secundario.Nome = novo.Nome;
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

                    Assert.Equal(10m, decimal.Parse(Controle<TextBox>(fm, "CmDespesa1").Text));
                    Assert.Equal(15m, decimal.Parse(Controle<TextBox>(fm, "CmDespesa4").Text));
                    Assert.Equal(25m, decimal.Parse(Controle<TextBox>(fm, "CmDespesaTotal").Text));
                    // no cost yet, so the base cost is 1: 1 * 100 / 75, and price 2 leaves (2 - 1 - 0.5) / 2
                    Assert.Equal(1.3333m, decimal.Parse(Controle<TextBox>(fm, "CmPMZ").Text));
                    Assert.Equal(25m, decimal.Parse(Controle<TextBox>(fm, "CmMargem1").Text));
                    fm.Close();
                }
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from RegrasQualidade where Codigo = @Codigo", codigo);
            }
        }
    }
}
