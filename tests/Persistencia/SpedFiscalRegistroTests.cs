using System.Globalization;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoK;
using Modelo.Configuracao;
using Persistencia.Calnelio.SpedFiscal;
using Xunit;

namespace Tests.Persistencia;

// A K200 record (stock at the end of the period) read from an EFD file goes into the database
// through the project's SpfRegK200 model and DAL; the row the DAL reads back writes the same
// |K200|...| line.
[Collection("Banco")]
public class SpedFiscalRegistroTests
{
    [Fact]
    public void RegistroK200GravadoPeloDalVoltaNaMesmaLinhaSped()
    {
        RegraNegocio.Conexao = Tests.Database.CadastrosBancoTests.Conexao;
        var doArquivo = new RegistroK200
        {
            DtEst = new DateTime(2024, 1, 31),
            CodItem = "PROD-001",
            Qtd = 12.5m,
            IndEst = "0",
            CodPart = "",
        };

        long id = SpfRegK200DAL.Incluir(new SpfRegK200(doArquivo, 1, 77, 5));
        SpfRegK200 lido = SpfRegK200DAL.Ler(id);
        SpfRegK200DAL.Excluir(id);

        Assert.Equal(5, lido.LINHA);
        var relido = new RegistroK200
        {
            DtEst = lido.DT_EST,
            CodItem = lido.COD_ITEM,
            Qtd = lido.QTD,
            IndEst = lido.IND_EST,
            CodPart = lido.COD_PART,
        };
        string[] campos = EscreverCamposSped.EscreverCampos(relido).Split('|');
        Assert.Equal(new[] { "", "K200", "31012024", "PROD-001" }, campos.Take(4));
        Assert.Equal(12.5m, decimal.Parse(campos[4], new CultureInfo("pt-BR")));
        Assert.Equal(new[] { "0", "", "" }, campos.Skip(5));
    }
}
