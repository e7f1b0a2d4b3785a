using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Tests.Database;
using TortaVio.Movimentacao;
using Xunit;

namespace Tests.TortaVio
{
    /// <summary>
    /// The instalments dialog of the note: what it hands back in nota.Parcelas, through its own
    /// code, against the database stand-in (a payment condition of its own).
    /// </summary>
    [Collection("Banco")]
    public class FmMVFinanceiroTests : IDisposable
    {
        private const string Cpg = "TSTFIN1";

        public FmMVFinanceiroTests()
        {
            new CadastrosBancoTests();
            new Generico();
            // An express condition: the whole value due on the base date.
            CadastrosBancoTests.Executa("delete from CPGParcelas where Codigo = @Codigo; delete from CPG where Codigo = @Codigo; " +
                "insert into CPG (Codigo, Nome, Tipo, PercNegociacao, PercEntrada, NumPrestacoes, DiaVencimento, TaxaCredito, XComissao, Status, ValorMinimo) " +
                "values (@Codigo, 'A vista', 'E', '0', '0', '1', '1', '0', 1, 'A', '0')", Cpg);
        }

        public void Dispose() =>
            CadastrosBancoTests.Executa("delete from CPGParcelas where Codigo = @Codigo; delete from CPG where Codigo = @Codigo", Cpg);

        [Fact]
        public void Parcelas_CalculadasEditadasEConferidasPeloValorDaNota()
        {
            MV nota = new MV { Valor = 301m };
            using (FmMVFinanceiro fm = new FmMVFinanceiro(nota))
            {
                Assert.True(fm.Calcular(Cpg, new DateTime(2026, 1, 5)));

                var parcela = Assert.Single(nota.Parcelas);
                Assert.Equal(new DateTime(2026, 1, 5), parcela.DataVencimento);
                Assert.Equal(301m, parcela.Valor);
                Assert.Equal(Cpg, nota.CPGEscolhida);

                // A due date typed in the grid comes back in the instalment.
                DataGridView grade = (DataGridView)fm.Controls["GridParcelas"];
                grade.Rows[0].Cells["Vencimento"].Value = new DateTime(2026, 2, 10).ToString("d");
                Assert.Equal("", fm.LerGrade());
                Assert.Equal(new DateTime(2026, 2, 10), nota.Parcelas[0].DataVencimento);

                // Instalments that no longer add up to the note's value are refused.
                grade.Rows[0].Cells["Valor"].Value = 300m.ToString();
                Assert.NotEqual("", fm.LerGrade());

                // A condition that is not registered gives no instalments.
                Assert.False(fm.Calcular("NAOEXISTE", new DateTime(2026, 1, 5)));
            }
        }
    }
}
