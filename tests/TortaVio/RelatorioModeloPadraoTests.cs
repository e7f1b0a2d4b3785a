using System.Collections.Generic;
using Modelo.Configuracao.Enums;
using TortaVio._Util;
using Xunit;

namespace Tests.TortaVio
{
    /// <summary>Printing with the user's default model when none is set says why.</summary>
    [Collection("Banco")]
    public class RelatorioModeloPadraoTests
    {
        public RelatorioModeloPadraoTests() => Tests.Telas.Tela.Prepara();

        [Fact]
        public void SemModeloPadrao_GuardaARazao()
        {
            Assert.Null(UtilFastReport.GeraRelatorioModeloPadrao(new List<object> { new object() }, EnumModelumOrigem.ORCAMENTO));
            Assert.Contains("modelo padrão", UtilFastReport.ExibeErros());
        }
    }
}
