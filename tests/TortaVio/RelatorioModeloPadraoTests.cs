/*
 * Runs in the xUnit "Banco" collection, so these tests never run in parallel with other classes in
 * it; each test calls UtilFastReport directly and checks the return value, ExibeErros or the
 * written file.
 */
using System.Collections.Generic;
using Modelo.Configuracao.Enums;
using TortaVio._Util;
using Xunit;

namespace Tests.TortaVio
{
    /// <summary>Printing with the user's default model: when none is set it says why; each order gets its own file.</summary>
    [Collection("Banco")]
    public class RelatorioModeloPadraoTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so this preparation runs before each one.
        /// </summary>
        public RelatorioModeloPadraoTests() => Tests.Telas.Tela.Prepara();

        [Fact]
        public void SemModeloPadrao_GuardaARazao()
        {
            Assert.Null(UtilFastReport.GeraRelatorioModeloPadrao(new List<object> { new object() }, EnumModelumOrigem.ORCAMENTO));
            Assert.Contains("modelo padrão", UtilFastReport.ExibeErros());
        }

        [Fact]
        public void Pdf_DoisPedidosNoMesmoDiaCadaUmNoSeuArquivo()
        {
            var modelo = UtilFastReport.CarregaModeloPadraoConfigurado(EnumModelumOrigem.PEDIDO);
            string primeiro = UtilFastReport.GeraRelatorioModelo(new List<object> { new Modelo.Cadastro.PedidoImpressao { Numero = 71 } }, modelo, EnumGeracaoFastReport.PDF);
            // The second call, for order 72, must not overwrite the file path returned for order
            // 71.
            UtilFastReport.GeraRelatorioModelo(new List<object> { new Modelo.Cadastro.PedidoImpressao { Numero = 72 } }, modelo, EnumGeracaoFastReport.PDF);
            Assert.Contains("Numero: 71", System.IO.File.ReadAllText(primeiro));
        }
    }
}
