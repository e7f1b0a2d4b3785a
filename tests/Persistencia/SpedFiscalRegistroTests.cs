/*
 * Checks that EFD records built as FiscalBr objects are stored through the project's SpfReg models
 * and DALs and come back with the same values. Each test first points RegraNegocio.Conexao at the
 * test database. It then inserts one row with Incluir, reads it back by the returned id, and
 * deletes it with Excluir before any assertion, so a failing check does not leave the row in the
 * table. The K200 test goes further and rebuilds the library record from the stored columns to
 * compare the written line.
 */
using System.Globalization;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.Bloco1;
using FiscalBr.EFDFiscal.BlocoD;
using FiscalBr.EFDFiscal.BlocoE;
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
        // The DALs take their connection from this static, so each test sets it itself instead of
        // relying on another test having run first.
        RegraNegocio.Conexao = Tests.Database.CadastrosBancoTests.Conexao;
        var doArquivo = new RegistroK200
        {
            DtEst = new DateTime(2024, 1, 31),
            CodItem = "PROD-001",
            Qtd = 12.5m,
            IndEst = "0",
            CodPart = "",
        };

        // The last of the three numbers after the record is the one read back as LINHA, which the
        // first assertion checks.
        long id = SpfRegK200DAL.Incluir(new SpfRegK200(doArquivo, 1, 77, 5));
        SpfRegK200 lido = SpfRegK200DAL.Ler(id);
        SpfRegK200DAL.Excluir(id);

        Assert.Equal(5, lido.LINHA);
        // The record is rebuilt only from the columns the DAL read, so the line written below
        // reflects what the database kept, not the original object.
        var relido = new RegistroK200
        {
            DtEst = lido.DT_EST,
            CodItem = lido.COD_ITEM,
            Qtd = lido.QTD,
            IndEst = lido.IND_EST,
            CodPart = lido.COD_PART,
        };
        // The line starts with a pipe, so the first split field is empty and the record name is
        // the second.
        string[] campos = EscreverCamposSped.EscreverCampos(relido).Split('|');
        Assert.Equal(new[] { "", "K200", "31012024", "PROD-001" }, campos.Take(4));
        // The quantity is parsed with pt-BR rather than compared as text, so the number of
        // decimals the writer emits does not matter.
        Assert.Equal(12.5m, decimal.Parse(campos[4], new CultureInfo("pt-BR")));
        // The remaining fields are IND_EST, the empty COD_PART and the empty piece after the
        // closing pipe.
        Assert.Equal(new[] { "0", "", "" }, campos.Skip(5));
    }

    // The amounts and the process that an EFD file's 1510, D697 and E112 records carry are the
    // ones the DAL stores.
    [Fact]
    public void Registro1510GravadoGuardaACofins()
    {
        RegraNegocio.Conexao = Tests.Database.CadastrosBancoTests.Conexao;
        long id = SpfReg1510DAL.Incluir(new SpfReg1510(new Registro1510 { NumItem = "1", CodItem = "PROD-001", VlPis = 1.65m, VlCofins = 7.6m }, 1, 77, 5));
        SpfReg1510 lido = SpfReg1510DAL.Ler(id);
        SpfReg1510DAL.Excluir(id);
        Assert.Equal(7.6m, lido.VL_COFIS);
    }

    [Fact]
    public void RegistroD697GravadoGuardaBaseEImpostoDaSt()
    {
        RegraNegocio.Conexao = Tests.Database.CadastrosBancoTests.Conexao;
        long id = SpfRegD697DAL.Incluir(new SpfRegD697(new RegistroD697 { Uf = "SP", VlBcIcmsSt = 100m, VlIcmsSt = 18m }, 1, 77, 5));
        SpfRegD697 lido = SpfRegD697DAL.Ler(id);
        SpfRegD697DAL.Excluir(id);
        // Both amounts are nullable in the model; .Value throws if the DAL dropped one, and the
        // test then fails.
        Assert.Equal((100m, 18m), (lido.VL_BC_ICMS_ST.Value, lido.VL_ICMS_ST.Value));
    }

    [Fact]
    public void RegistroE112GravadoGuardaOProcesso()
    {
        RegraNegocio.Conexao = Tests.Database.CadastrosBancoTests.Conexao;
        long id = SpfRegE112DAL.Incluir(new SpfRegE112(new RegistroE112 { NumDa = "1", NumProc = "123", IndProc = "1", Proc = "Mandado de seguranca", TxtCompl = "" }, 1, 77, 5));
        SpfRegE112 lido = SpfRegE112DAL.Ler(id);
        SpfRegE112DAL.Excluir(id);
        Assert.Equal("Mandado de seguranca", lido.PROCESSO);
    }
}
