/*
 * These tests build one authorised NF-e processing document as a string and read it through two
 * services. MVXMLServico.ConverteXMLParaMV turns the text into a movement, and MVMVServico parses
 * it into a note whose number, series, key, emission date and branch CNPJ are then queried. The
 * tests check the totals that carry over, which charges become expenses, tolerance of missing
 * optional elements, how the branch is chosen from Comum.ListaFiliaisCNPJ, and due dates by
 * payment type. Shared static state (the Generico defaults and the branch list) is set before use,
 * and the branch list is restored afterwards.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Servico.Cadastro;
using Servico.Fiscal;
using Xunit;

namespace Tests.Servico;

// An NF-e file read through the service layer's own loading code (the NF-e library stand-in
// deserializes it), and the rules the services add on the note read.
public class NotaFiscalXmlTests
{
    /// <summary>
    /// The key appears twice, in the infNFe Id after the "NFe" prefix and in the protocol's chNFe,
    /// so both places agree with what the tests compare.
    /// </summary>
    const string Chave = "35240112345678000190550010000012341000012345";

    /// <summary>
    /// The note has one item: 2 units at 50.00 give vProd 100.00, less 10.00 discount. The vNF of
    /// 95.00 is fixed and matches the default freight (100 − 10 + 5); the parameters only swap the
    /// two CNPJs and the freight value.
    /// </summary>
    static string Xml(string emitente = "12345678000190", string destinatario = "98765432000110", string frete = "5.00") =>
        "<?xml version=\"1.0\" encoding=\"UTF-8\"?><nfeProc versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">" +
        "<NFe><infNFe Id=\"NFe" + Chave + "\" versao=\"4.00\"><ide><cUF>35</cUF><natOp>VENDA</natOp><mod>55</mod><serie>1</serie>" +
        "<nNF>1234</nNF><dhEmi>2024-01-15T10:30:00-03:00</dhEmi><tpNF>1</tpNF><tpAmb>2</tpAmb></ide>" +
        "<emit><CNPJ>" + emitente + "</CNPJ><xNome>EMITENTE LTDA</xNome><xFant>EMIT</xFant><enderEmit><xLgr>RUA A</xLgr><nro>100</nro>" +
        "<xBairro>CENTRO</xBairro><cMun>3550308</cMun><xMun>SAO PAULO</xMun><UF>SP</UF><CEP>01001000</CEP><cPais>1058</cPais>" +
        "<fone>1133334444</fone></enderEmit><IE>123456789</IE><CRT>3</CRT></emit>" +
        "<dest><CNPJ>" + destinatario + "</CNPJ><xNome>DEST SA</xNome><enderDest><xLgr>RUA B</xLgr><nro>2</nro><xBairro>B</xBairro>" +
        "<cMun>3509502</cMun><xMun>CAMPINAS</xMun><UF>SP</UF><CEP>13000000</CEP><cPais>1058</cPais><fone>19</fone></enderDest><IE>987654321</IE></dest>" +
        "<det nItem=\"1\"><prod><cProd>P001</cProd><xProd>PRODUTO</xProd><CFOP>5102</CFOP><uCom>UN</uCom><qCom>2.0000</qCom>" +
        "<vUnCom>50.00</vUnCom><vProd>100.00</vProd><vDesc>10.00</vDesc></prod><imposto><ICMS><ICMS00><orig>0</orig><CST>00</CST>" +
        "<modBC>3</modBC><vBC>90.00</vBC><pICMS>18.00</pICMS><vICMS>16.20</vICMS></ICMS00></ICMS></imposto></det>" +
        "<total><ICMSTot><vBC>90.00</vBC><vICMS>16.20</vICMS><vProd>100.00</vProd><vFrete>" + frete + "</vFrete><vSeg>0.00</vSeg>" +
        "<vDesc>10.00</vDesc><vOutro>0.00</vOutro><vNF>95.00</vNF></ICMSTot></total><transp><modFrete>0</modFrete><vol><qVol>3</qVol>" +
        "<pesoL>10.500</pesoL><pesoB>11.000</pesoB></vol></transp><pag><detPag><tPag>01</tPag><vPag>95.00</vPag></detPag></pag>" +
        "<infAdic><infCpl>OBS</infCpl></infAdic></infNFe></NFe><protNFe versao=\"4.00\"><infProt><tpAmb>2</tpAmb><chNFe>" + Chave +
        "</chNFe><dhRecbto>2024-01-15T10:31:00-03:00</dhRecbto><nProt>135240000000001</nProt><cStat>100</cStat>" +
        "<xMotivo>Autorizado o uso da NF-e</xMotivo></infProt></protNFe></nfeProc>";

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test; ??= fills only a
    /// null value and keeps any value already loaded.
    /// </summary>
    public NotaFiscalXmlTests()
    {
        // Defaults the program loads at start and every new MV copies.
        Generico.Texto ??= "";
        Generico.NaturezaSaida ??= "";
    }

    [Fact]
    public void NoteFileBecomesAMovementWithKeyTotalsAndFreight()
    {
        MV mv = new MVXMLServico().ConverteXMLParaMV(Xml());

        Assert.NotNull(mv);
        // The series comes out as the text of serie, and the key is compared with the same
        // constant the document was built from.
        Assert.Equal((1234, "1", Chave), (mv.Numero, mv.Serie.Codigo, mv.ChaveNFE));
        // Valor follows vNF, VrMercadoria follows vProd and Desconto follows vDesc.
        Assert.Equal((95.00m, 100.00m, 10.00m), (mv.Valor, mv.VrMercadoria, mv.Desconto));
        // Only the charges above zero become expenses: freight here, no insurance or other.
        var despesa = Assert.Single(mv.Despesas);
        Assert.Equal(("FRETE", 5.00m), (despesa.Codigo, despesa.Valor));
        // With freight at 0.00 and vSeg and vOutro already zero, no charge is above zero, so the
        // list is empty.
        Assert.Empty(new MVXMLServico().ConverteXMLParaMV(Xml(frete: "0.00")).Despesas);
    }

    [Fact]
    public void NoteWithoutTradeNamePhonesOrAdditionalInfoStillBecomesAMovement()
    {
        // This strips the trade name, both phone elements and the whole infAdic block; the
        // movement still converts, and Observacao comes out as "" rather than null.
        string xml = Xml().Replace("<xFant>EMIT</xFant>", "").Replace("<fone>1133334444</fone>", "").Replace("<fone>19</fone>", "")
            .Replace("<infAdic><infCpl>OBS</infCpl></infAdic>", "");
        MV mv = new MVXMLServico().ConverteXMLParaMV(xml);

        Assert.NotNull(mv);
        Assert.Equal((1234, Chave, ""), (mv.Numero, mv.ChaveNFE, mv.Observacao));
    }

    [Fact]
    public void BranchOfTheNoteIsTheEmitterWhenBothPartiesAreBranchesAndNoneRefusesIt()
    {
        var servico = new MVMVServico();
        // The parsed NFe object is reused by every Retorna call below.
        var nfe = servico.ConverteConteudoXMLParaZeusNfeProc(Xml()).NFe;
        Assert.Equal((1234, "1", Chave), (servico.RetornaNumeroNFE(nfe), servico.RetornaSerieNFE(nfe), servico.RetornaChaveNFE(nfe)));

        // The branch list is static and shared, so the original is kept and put back in finally
        // even if an assertion fails.
        var anteriores = Comum.ListaFiliaisCNPJ;
        try
        {
            // The recipient is listed first, yet the emitter is returned, so list order does not
            // decide when both parties are branches.
            Comum.ListaFiliaisCNPJ = new List<CodigoNomeModelo> { new CodigoNomeModelo("98765432000110", "B"), new CodigoNomeModelo("12345678000190", "A") };
            Assert.Equal("12345678000190", servico.RetornaCNPJFilialNFE(nfe));

            Comum.ListaFiliaisCNPJ = new List<CodigoNomeModelo> { new CodigoNomeModelo("98765432000110", "B") };
            Assert.Equal("98765432000110", servico.RetornaCNPJFilialNFE(nfe));

            // When neither CNPJ is a branch, the result is null and the reason is kept on the
            // service for ExibeErros.
            Comum.ListaFiliaisCNPJ = new List<CodigoNomeModelo> { new CodigoNomeModelo("11111111000111", "C") };
            Assert.Null(servico.RetornaCNPJFilialNFE(nfe));
            Assert.Contains("não são de nenhuma filial cadastrada", servico.ExibeErros());
        }
        finally
        {
            Comum.ListaFiliaisCNPJ = anteriores;
        }
    }

    [Fact]
    public void CardInstalmentsOfAnEarlierNoteFallDueFromItsEmissionDate()
    {
        var servico = new MVMVServico();
        var emissao = servico.RetornaDataEmissaoNFE(servico.ConverteConteudoXMLParaZeusNfeProc(Xml()).NFe);

        // Only the date part of dhEmi is compared, so the time and offset do not matter.
        Assert.Equal(new DateTime(2024, 1, 15), emissao.Date);
        // A credit card instalment falls due 30 days after emission; a debit card instalment falls
        // due 1 day after.
        Assert.Equal(emissao.AddDays(30), servico.ConsiteDataVencimentoPorTipoPagamento(NFe.Classes.Informacoes.Pagamento.FormaPagamento.fpCartaoCredito, emissao));
        Assert.Equal(emissao.AddDays(1), servico.ConsiteDataVencimentoPorTipoPagamento(NFe.Classes.Informacoes.Pagamento.FormaPagamento.fpCartaoDebito, emissao));
    }
}
