using System.Windows.Forms;
using Tests.Database;
using TortaVio.Comercial;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The contracts screen shows a saved contract when its Id is entered.</summary>
    [Collection("Banco")]
    public class FmContratosTests
    {
        public FmContratosTests() => Tela.Prepara();

        static void Limpa() => CadastrosBancoTests.Executa("delete from Contratos where Id = 990301", "");

        [Fact]
        public void Id_MostraOContratoGravado()
        {
            Limpa();
            CadastrosBancoTests.Executa("insert into Contratos (Id, Filial, Clifor, CCusto, DiaFaturamento, UltimoFaturamento, CPG, Status, Tipo, Natureza, " +
                "Texto, Numero, Data, DataVigenciaInicial, DataVigenciaFinal, Valor, ValorImplantacao, Parcelas, ValorParcela, Objeto) values " +
                "(990301, '01', '1', '01', 10, '2026-01-01', '', 'A', '01', '01', 'Contrato de teste', 7, '2026-01-01', '2026-01-01', '2026-12-31', " +
                "1200, 0, 12, 100, 'Objeto do teste')", "");
            try
            {
                using var fm = new FmContratos();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "TbId").Text = "990301";
                    Tela.Evento(fm, "CmId_Leave");
                });
                Assert.Equal("1", Tela.Controle<TextBox>(fm, "CmCliente").Text);
                Assert.Equal("Geral", Tela.Controle<Control>(fm, "CmClienteNome").Text.Trim());
                Assert.Equal("Contrato de teste", Tela.Controle<TextBox>(fm, "CmTexto").Text);
                fm.Close();
            }
            finally
            {
                Limpa();
            }
        }
    }
}
