using Modelo.Cadastro;
using Servico.Cadastro;
using Xunit;

namespace Tests.Servico;

// The price band an order item must keep, which the order and NeoGrid import jobs check.
public class PedidoServicoTests
{
    static PedidoItem Item(decimal quantidade, decimal valor) =>
        new PedidoItem { QReal = quantidade, Valor = valor, PrecoUnitTabelaMin = 10m, PrecoUnitTabelaMax = 20m };

    [Fact]
    public void UnitPriceOutsideTheTableBandWithFivePercentToleranceIsRefused()
    {
        var servico = new PedidoServico("FmPedidos");

        // 10 units for 95.00 is 9.50 a unit, the floor of 10.00 less 5 %; 210.00 is 21.00, the ceiling plus 5 %.
        Assert.True(servico.ConsisteFaixaPrecoItem(Item(10, 95.00m)));
        Assert.True(servico.ConsisteFaixaPrecoItem(Item(10, 210.00m)));

        Assert.False(servico.ConsisteFaixaPrecoItem(Item(10, 94.90m)));
        Assert.Contains("fora do intervalo de tolerância", servico.Notificacoes.ExibeErros);
        Assert.False(servico.ConsisteFaixaPrecoItem(Item(10, 210.10m)));

        // Without a real quantity there is no unit price to check.
        Assert.True(servico.ConsisteFaixaPrecoItem(Item(0, 1m)));
    }
}
