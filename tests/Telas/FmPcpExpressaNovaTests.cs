using TortaVio.Producao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The new quick production screen, fed from a saved work order, shows the order's product and inputs, costed, and produces it.</summary>
    [Collection("Banco")]
    public class FmPcpExpressaNovaTests
    {
        public FmPcpExpressaNovaTests() => Tela.Prepara();

        [Fact]
        public void OrigemOS_ProduzAOrdemComOCustoDosInsumos() => FmPcpExpressaTests.ProduzDaOS(() => new FmPcpExpressaNova(), "TSTM09");

        [Fact]
        public void OrigemComposicao_CustaOInsumoPelaQuantidade() => FmPcpExpressaTests.CustaAComposicao(() => new FmPcpExpressaNova(), "TSTM43", "TSTM44");
    }
}
