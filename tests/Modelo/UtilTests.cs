/*
 * Pins down the shared Util helpers and a few model conversions, one rule per test. The helpers
 * covered are value conversion from database results, blank tests, input checks that return an
 * empty string on success and a message otherwise, truncation and rounding, building SQL filters,
 * code increments, document check digits, a key/value config file and DBNull mapping. The
 * constructor switches the thread to pt-BR and Dispose restores it. Since xUnit builds one
 * instance per test, every test here runs under pt-BR.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Globalization;
using System.Threading;
using Modelo._Util;
using Modelo._Util.Enums;
using Modelo.API.Bradatro.CalteTorAPI;
using Modelo.API.V1;
using Modelo.Cadastro;
using Modelo.Marmoraria;
using Modelo.Pesquisa;
using Persistencia.Cadastro;
using Xunit;

namespace Tests.ModeloUtil;

// The shared Util rules that the DAL checks, readers and filters rest on, and the model classes'
// own conversions and checks. The program runs in pt-BR, so the culture-dependent cases set it.
public class UtilTests : IDisposable
{
    /// <summary>
    /// A field initializer runs before the constructor body, so this captures the culture in effect
    /// before the switch to pt-BR.
    /// </summary>
    private readonly CultureInfo culturaAnterior = Thread.CurrentThread.CurrentCulture;

    public UtilTests()
    {
        Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
    }

    public void Dispose()
    {
        Thread.CurrentThread.CurrentCulture = culturaAnterior;
    }

    [Fact]
    public void SearchFilterDateRangeCoversWholeDaysAndBlankRangeFiltersNothing()
    {
        // A search screen hands its Inf/Sup dates to ValorClausulaSQL, which the DAL turns into SQL.
        var periodo = new ValorClausulaSQL(new List<DateTime> { new DateTime(2024, 5, 10, 14, 0, 0), new DateTime(2024, 5, 1, 9, 30, 0) });
        Assert.Equal(new List<string> { "20240501", "20240510" }, periodo.Valores);
        Assert.Equal(EnumSQLClausulaOperador.Between, periodo.Clausula);

        // The pair of blank-date defaults yields no values, so the search adds no date condition.
        var semFiltro = new ValorClausulaSQL(new List<DateTime> { Util.PadraoDataEmBrancoInf(), Util.PadraoDataEmBrancoSup() });
        Assert.Empty(semFiltro.Valores);
        Assert.Equal(new DateTime(2024, 5, 10, 23, 59, 59), Util.DataFimDia(new DateTime(2024, 5, 10, 14, 0, 0)));
    }

    [Fact]
    public void DatabaseValuesConvertWithNullsAsBlanks()
    {
        Assert.Equal(0m, Util.ConverteParaDecimal(DBNull.Value));
        // Under pt-BR, "12,5" and "12.5" must both give 12.5, and "1.234,56" must read the dot as
        // a thousands separator, giving 1234.56.
        Assert.Equal(12.5m, Util.ConverteParaDecimal("12,5"));
        Assert.Equal(12.5m, Util.ConverteParaDecimal("12.5"));
        Assert.Equal(1234.56m, Util.ConverteParaDecimal("1.234,56"));
        // The second argument is the number of decimal places: 1.235 to 2 places gives 1.24.
        Assert.Equal(1.24m, Util.ConverteParaDecimal(1.235m, 2));
        // Integer conversion drops the fraction rather than rounding: 7.99 gives 7 and "12,9"
        // gives 12.
        Assert.Equal(7, Util.ConverteParaInteiro(7.99m));
        Assert.Equal(12, Util.ConverteParaInteiro("12,9"));
        Assert.Equal(0, Util.ConverteParaInteiro(""));
        Assert.Equal(0L, Util.ConverteParaInteiro64(null));
        Assert.Equal("", Util.ConverteParaString(DBNull.Value));
        // String conversion trims both ends.
        Assert.Equal("ABC", Util.ConverteParaString(" ABC  "));
        Assert.Equal(Util.PadraoDataEmBrancoInf(), Util.ConverteParaData(""));
        Assert.Equal(new DateTime(2024, 3, 1), Util.ConverteParaData("01/03/2024"));
        // "S" reads as true, while "N" and a database null read as false.
        Assert.True(Util.ConverteParaBool("S"));
        Assert.False(Util.ConverteParaBool("N"));
        Assert.False(Util.ConverteParaBool(DBNull.Value));
    }

    [Fact]
    public void BlankTestCountsNullWhitespaceAndAnyBlankOfSeveral()
    {
        Assert.True(Util.StringVaziaNulaEmBranco((string)null));
        Assert.True(Util.StringVaziaNulaEmBranco("  "));
        Assert.False(Util.StringVaziaNulaEmBranco("x"));
        // With several values, the check is true as soon as any one of them is blank; the number 0
        // does not count as blank.
        Assert.True(Util.StringVaziaNulaEmBranco("placa", ""));
        Assert.False(Util.StringVaziaNulaEmBranco("cnpj", "placa"));
        Assert.False(Util.StringVaziaNulaEmBranco(0));
    }

    [Fact]
    public void ConsistirNumChecksDecimalsRangeAndFormat()
    {
        // The arguments are the text, the decimals allowed, and the minimum and maximum. "12,5"
        // fails with 0 decimals, and "12,555" has more than the 2 allowed.
        Assert.Equal("", Util.ConsistirNum("12", 0, 0, 999999));
        Assert.NotEqual("", Util.ConsistirNum("12,5", 0, 0, 999999));
        Assert.Equal("", Util.ConsistirNum("12,55", 2, 0, 999999));
        Assert.NotEqual("", Util.ConsistirNum("12,555", 2, 0, 999999));
        // Under pt-BR the dot is not a decimal separator, so "12.5" fails even with 2 decimals
        // allowed.
        Assert.NotEqual("", Util.ConsistirNum("12.5", 2, 0, 999999));
        // Zero is below the minimum 0.0001, and 1000 is above the maximum 999, so both fail; -5
        // lies within -10 to 10 and passes.
        Assert.NotEqual("", Util.ConsistirNum("0", 4, 0.0001m, 99999999));
        Assert.NotEqual("", Util.ConsistirNum("1000", 0, 0, 999));
        Assert.Equal("", Util.ConsistirNum("-5", 0, -10, 10));
        // Empty text and text with letters both fail.
        Assert.NotEqual("", Util.ConsistirNum("", 0));
        Assert.NotEqual("", Util.ConsistirNum("12a"));
        // With no limits given, any whole number passes, even a long protocol number.
        Assert.Equal("", Util.ConsistirNum("135240000000001"));
    }

    [Fact]
    public void ProductChecksAcceptNumbersAsTheProgramWritesThem()
    {
        // Values read back from DECIMAL(18,4) keep their scale, and FmProdutos shows "N4": only
        // decimals that matter count, and thousands separators only in their places.
        Assert.Equal("", ProdutoDAL.ConsistirFracao("0,0000"));
        Assert.NotEqual("", ProdutoDAL.ConsistirFracao("1,5"));
        Assert.NotEqual("", ProdutoDAL.ConsistirFracao("9"));
        // "10,000000000000" passes because only zeros follow the comma. "44,50001" has five
        // decimals that matter and fails.
        Assert.Equal("", ProdutoDAL.ConsistirQMaxima("9.999.999,0000"));
        Assert.Equal("", ProdutoDAL.ConsistirQMaxima("10,000000000000"));
        Assert.NotEqual("", ProdutoDAL.ConsistirQMaxima("44,50001"));
        // Dots must sit every three digits ("99.99" fails), and US-style "1,000.5" fails too.
        Assert.NotEqual("", ProdutoDAL.ConsistirQMaxima("99.99,5"));
        Assert.NotEqual("", ProdutoDAL.ConsistirQMaxima("1,000.5"));
    }

    [Fact]
    public void ConsistirAlfaRequiresTextAndAlfaBrancoAcceptsBlank()
    {
        // The second argument is the maximum length: six letters pass and seven fail. A blank
        // value fails the required check but passes the AlfaBranco variant, which still enforces
        // the length.
        Assert.Equal("", Util.ConsistirAlfa("Matriz", 6));
        Assert.NotEqual("", Util.ConsistirAlfa("Matriz1", 6));
        Assert.NotEqual("", Util.ConsistirAlfa(" ", 6));
        Assert.Equal("", Util.ConsistirAlfaBranco("", 6));
        Assert.Equal("", Util.ConsistirAlfaBranco(null, 6));
        Assert.NotEqual("", Util.ConsistirAlfaBranco("Matriz1", 6));
    }

    [Fact]
    public void ConsistirFaixaAcceptsOnlyTheListedCodesInEveryListForm()
    {
        // The pipe list is matched exactly and case-sensitively, so "s" fails against "S|N".
        Assert.Equal("", Util.ConsistirFaixa("N", "S|N"));
        Assert.NotEqual("", Util.ConsistirFaixa("X", "S|N"));
        Assert.NotEqual("", Util.ConsistirFaixa("s", "S|N"));
        // In each list form only the code field counts, never the display name. That field is the
        // first item of Tupla, the Codigo property of an anonymous object, the second item of a
        // value tuple or of the generic Tupla, and the key of a dictionary.
        Assert.Equal("", Util.ConsistirFaixa("P", new[] { new Tupla("P", "Padrão"), new Tupla("O", "Oficina") }));
        Assert.NotEqual("", Util.ConsistirFaixa("Padrão", new[] { new Tupla("P", "Padrão") }));
        Assert.Equal("", Util.ConsistirFaixa("AT", new[] { new { Nome = "Ativada", Codigo = "AT" } }));
        Assert.Equal("", Util.ConsistirFaixa("A", new (string, string)[] { ("Ativo", "A") }));
        Assert.NotEqual("", Util.ConsistirFaixa("Ativo", new (string, string)[] { ("Ativo", "A") }));
        Assert.Equal("", Util.ConsistirFaixa("M", new[] { new Tupla<string, string>("Material", "M") }));
        Assert.Equal("", Util.ConsistirFaixa("IN", new Dictionary<string, string> { { "IN", "Inicial" } }));
        // A null value fails even against a plain string list.
        Assert.NotEqual("", Util.ConsistirFaixa(null, new[] { "A" }));
    }

    [Fact]
    public void ConsistirDataChecksFormatAndWindowAndSkipsBlank()
    {
        Assert.Equal("", Util.ConsistirData("31/12/2023"));
        // 31 February is rejected as a date that does not exist, and a blank date passes.
        Assert.NotEqual("", Util.ConsistirData("31/02/2023"));
        Assert.Equal("", Util.ConsistirData(""));
        string ontem = DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy");
        string anoQueVem = DateTime.Today.AddDays(400).ToString("dd/MM/yyyy");
        // The two numbers limit how many days back and ahead of today a date may be. Yesterday
        // passes, 400 days ahead exceeds 360, and 10 days back exceeds 5.
        Assert.Equal("", Util.ConsistirData(ontem, 7200, 360));
        Assert.NotEqual("", Util.ConsistirData(anoQueVem, 7200, 360));
        Assert.NotEqual("", Util.ConsistirData(DateTime.Today.AddDays(-10).ToString("dd/MM/yyyy"), 5, 5));
    }

    [Fact]
    public void TruncarCutsWithoutRoundingAndCutsText()
    {
        // Truncation moves toward zero, so -1.239 gives -1.23. With no decimals given, 5.9 gives
        // 5, while Arredondar turns 1.235 into 1.24 where Truncar gives 1.23.
        Assert.Equal(1.23m, Util.Truncar(1.239m, 2));
        Assert.Equal(-1.23m, Util.Truncar(-1.239m, 2));
        Assert.Equal(5m, Util.Truncar(5.9m));
        Assert.Equal(1.24m, Util.Arredondar(1.235m, 2));
        // Text is cut to the length given. Shorter text is unchanged, and null gives "".
        Assert.Equal("Client", Util.Truncar("Cliente Shopee", 6));
        Assert.Equal("abc", Util.Truncar("abc", 10));
        Assert.Equal("", Util.Truncar((string)null, 10));
        // Cuts from zero-based index 4 for up to 10 characters, stopping at the end of the text:
        // "abcdefg" gives "efg".
        Assert.Equal("efg", Util.Truncar("abcdefg", 4, 10));
    }

    [Fact]
    public void GetWhereBuildsAndClauseForListsAndRanges()
    {
        // "*" or blank means no filter, so nothing is added to the WHERE clause.
        Assert.Equal("", Util.GetWhere("MV.Filial", "*"));
        Assert.Equal("", Util.GetWhere("MV.Filial", " "));
        // Commas make an in list. A semicolon separates terms, and "03 - 05" becomes a between,
        // the terms joined by or.
        Assert.Equal(" and (MV.Filial in ('01', '02')) ", Util.GetWhere("MV.Filial", "01, 02"));
        Assert.Equal(" and (MV.Filial in ('01') or MV.Filial between '03' and '05') ", Util.GetWhere("MV.Filial", "01; 03 - 05"));
        // A single quote in a value is doubled inside the SQL literal.
        Assert.Equal(" and (Produtos.Codigo in ('A''B')) ", Util.GetWhere("Produtos.Codigo", "A'B"));
    }

    [Fact]
    public void AproximarGivesTheNextCodeKeepingItsWidth()
    {
        // Only the last run of digits is increased, keeping its zero padding: "1.01.00009" gives
        // "1.01.00010". "A99" grows to "A100" when the digits overflow, and an empty code gives
        // "1".
        Assert.Equal("000124", Util.Aproximar("000123"));
        Assert.Equal("1.01.00010", Util.Aproximar("1.01.00009"));
        Assert.Equal("A100", Util.Aproximar("A99"));
        Assert.Equal("1", Util.Aproximar(""));
    }

    [Fact]
    public void DocumentChecksFollowCheckDigitsAndStates()
    {
        Assert.True(Util.IsCnpj("11.222.333/0001-81"));
        Assert.False(Util.IsCnpj("11.222.333/0001-82"));
        // A CNPJ made only of zeros is rejected.
        Assert.False(Util.IsCnpj("00000000000000"));
        Assert.True(Util.IsCpf("529.982.247-25"));
        Assert.False(Util.IsCpf("529.982.247-26"));
        Assert.True(Util.IsEstado("MG"));
        Assert.False(Util.IsEstado("XX"));
        // "ISENTO" is accepted as a state registration for SP; otherwise the last check digit must
        // match.
        Assert.True(Util.IsInscricao("ISENTO", "SP"));
        Assert.True(Util.IsInscricao("110.042.490.114", "SP"));
        Assert.False(Util.IsInscricao("110.042.490.115", "SP"));
    }

    [Fact]
    public void ConfigFileKeepsOneValuePerKeyUntilRemoved()
    {
        // A unique file name per run keeps runs apart; the finally block deletes the file even
        // when an assertion fails.
        string arquivo = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "UtilTests-" + Guid.NewGuid().ToString("N") + ".config");
        try
        {
            Util.ConfigArquivo.GravaValor("Filial", "01", arquivo);
            // Writing the same key again replaces its value rather than adding a second entry.
            Util.ConfigArquivo.GravaValor("Filial", "02", arquivo);
            Util.ConfigArquivo.GravaValor("Caixa", "7", arquivo);
            Assert.Equal("02", Util.ConfigArquivo.BuscaValor("Filial", arquivo));
            // The reverse lookup finds the key for a value. BuscaUltimoValor gives "7", the value
            // of the last key written.
            Assert.Equal("Caixa", Util.ConfigArquivo.BuscaChavePorValor("7", arquivo));
            Assert.Equal("7", Util.ConfigArquivo.BuscaUltimoValor(arquivo));
            Util.ConfigArquivo.RemoveValor("Filial", arquivo);
            // After removal the lookup gives null, not an empty string.
            Assert.Null(Util.ConfigArquivo.BuscaValor("Filial", arquivo));
        }
        finally
        {
            System.IO.File.Delete(arquivo);
        }
    }

    [Fact]
    public void GetDBNullStoresAbsentValuesAsNull()
    {
        // Zero, blank text, the blank-date default and null are stored as DBNull; other values
        // pass through, as 15 does.
        Assert.Equal(DBNull.Value, Util.GetDBNull<int>(0));
        Assert.Equal(15, Util.GetDBNull<int>(15));
        Assert.Equal(DBNull.Value, Util.GetDBNull<string>(" "));
        Assert.Equal(DBNull.Value, Util.GetDBNull<DateTime>(Util.PadraoDataEmBrancoInf()));
        Assert.Equal(DBNull.Value, Util.GetDBNull<DateTime?>(null));
    }

    [Fact]
    public void ConfiguracoesCalteTor_PelaGradeEDeVoltaGuardamOsItensDaListaDePedidos()
    {
        var usuario = new ConfigsEmpresaUsuarioCalteTorAPI { ItensListaPedidos = 8 };
        var grade = new ConfiguracoesEmpresaCalteTorApiGrid(new ConfigsEmpresaCalteTorAPI(), usuario);
        // The per-user list size survives a round trip through the grid object. Building from a
        // null grid gives the default of 5.
        Assert.Equal(8, new ConfigsEmpresaUsuarioCalteTorAPI(grade).ItensListaPedidos);
        Assert.Equal(5, new ConfigsEmpresaUsuarioCalteTorAPI((ConfiguracoesEmpresaCalteTorApiGrid)null).ItensListaPedidos);
    }

    [Fact]
    public void PedidoPdv_LevaADataDoProprioPedido()
    {
        var pedido = new Pedido { Id = 7, DataPedido = new DateTime(2024, 3, 1, 10, 30, 0) };
        // The converted PDV record's Data must equal the order's own date, time included.
        Assert.Equal(pedido.DataPedido, PedidoPdvAPI.Converter(pedido).Data);
    }

    [Fact]
    public void ImpressaoDoItem_PrecoUnitarioComIpiSomaOIpiDeUmaUnidade()
    {
        // The IPI of 36 covers 3 units, so 12 per unit: 100 + 12 = 112 per unit, and 300 + 36 =
        // 336 for the item.
        var item = new PedidoItem { VrUnitCalc = 100, Valor = 300, QPedida = 3 };
        item.Impostos.Add(new MVImposto { CodImposto = "IPI", Valor = 36 });
        var impressao = PedidoItemImpressao.Converte(item);
        Assert.Equal(112m, impressao.VrUnitComIPI);
        Assert.Equal(336m, impressao.ValorComIPI);
    }

    [Fact]
    public void OrdemDeServicoMarmoraria_TodoStatusValidoPassaNaValidacao()
    {
        // Each listed status, with the other required fields filled, must pass full validation of
        // all properties. The status is the failure message, so a failure names the status that
        // broke it.
        foreach (string status in MarmoOS.StatussValidos)
        {
            var os = new MarmoOS { Status = status, StatusNome = status, CodModelo = "01", CodCCusto = "101" };
            Assert.True(Validator.TryValidateObject(os, new ValidationContext(os), null, true), status);
        }
    }
}
