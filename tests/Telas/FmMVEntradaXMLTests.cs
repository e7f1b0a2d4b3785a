/*
 * Tests for the NF-e entry screen (FmMVEntradaXML), all using the same saved XML. Prepara clears
 * old rows, registers supplier TSTN06 under the emitter's CNPJ and links two new products to it
 * through ProdutoTerceiro. It then saves the XML with MVXMLServico.Grava, whose service later
 * finds the XML's id and linked entry by key. Each test opens the screen on that id and raises
 * CmId_Leave to load it. It either reads the item grid or advances through the FmMVFinanceiro and
 * FmMVFechamento steps to record an entry. Cleanup removes any entry made and then calls Remove.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using Servico.Cadastro;
using Servico.Fiscal;
using Tests.Database;
using TortaVio.Movimentacao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// The NF-e entry screen shows a saved XML, sent by a registered supplier to the branch, as a
    /// note with its key and items, when opened on its id, and records it as an entry.
    /// </summary>
    [Collection("Banco")]
    public class FmMVEntradaXMLTests
    {
        /// <summary>
        /// The access key is used in infNFe's Id (prefixed "NFe") and in chNFe, and for every
        /// lookup and deletion of the saved XML.
        /// </summary>
        internal const string Chave = "35240111444777000242550010000056781000056785";

        public FmMVEntradaXMLTests() => Tela.Prepara();

        /// <summary>
        /// Two items whose cProd equals the test product codes: 2 × 5.00 = 10.00 and 3 × 4.00 =
        /// 12.00, giving vNF 22.00. These are the values the entry test expects for quantities and
        /// total.
        /// </summary>
        internal static string Xml() =>
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?><nfeProc versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">" +
            "<NFe><infNFe Id=\"NFe" + Chave + "\" versao=\"4.00\"><ide><cUF>35</cUF><natOp>VENDA</natOp><mod>55</mod><serie>1</serie>" +
            "<nNF>5678</nNF><dhEmi>2024-01-15T10:30:00-03:00</dhEmi><tpNF>1</tpNF><tpAmb>2</tpAmb></ide>" +
            "<emit><CNPJ>11444777000242</CNPJ><xNome>FORNECEDOR LTDA</xNome><enderEmit><xLgr>RUA A</xLgr><nro>100</nro>" +
            "<xBairro>CENTRO</xBairro><cMun>3550308</cMun><xMun>SAO PAULO</xMun><UF>SP</UF><CEP>01001000</CEP><cPais>1058</cPais>" +
            "</enderEmit><IE>123456789</IE><CRT>3</CRT></emit>" +
            "<dest><CNPJ>11222333000181</CNPJ><xNome>TORTAVIO</xNome><enderDest><xLgr>RUA DAS FLORES</xLgr><nro>100</nro><xBairro>CENTRO</xBairro>" +
            "<cMun>3550308</cMun><xMun>SAO PAULO</xMun><UF>SP</UF><CEP>01001000</CEP><cPais>1058</cPais></enderDest><IE>110042490114</IE></dest>" +
            "<det nItem=\"1\"><prod><cProd>TSTN06</cProd><cEAN>SEM GTIN</cEAN><xProd>PRODUTO DO XML</xProd><NCM>22021000</NCM><CFOP>5102</CFOP><uCom>UNID</uCom>" +
            "<qCom>2.0000</qCom><vUnCom>5.00</vUnCom><vProd>10.00</vProd><cEANTrib>SEM GTIN</cEANTrib><uTrib>UNID</uTrib><qTrib>2.0000</qTrib><vUnTrib>5.00</vUnTrib><indTot>1</indTot></prod><imposto><ICMS><ICMS00><orig>0</orig><CST>00</CST>" +
            "<modBC>3</modBC><vBC>10.00</vBC><pICMS>18.00</pICMS><vICMS>1.80</vICMS></ICMS00></ICMS></imposto></det>" +
            "<det nItem=\"2\"><prod><cProd>TSTN15</cProd><cEAN>SEM GTIN</cEAN><xProd>SUCO DO XML</xProd><NCM>22021000</NCM><CFOP>5102</CFOP><uCom>UNID</uCom>" +
            "<qCom>3.0000</qCom><vUnCom>4.00</vUnCom><vProd>12.00</vProd><cEANTrib>SEM GTIN</cEANTrib><uTrib>UNID</uTrib><qTrib>3.0000</qTrib><vUnTrib>4.00</vUnTrib><indTot>1</indTot></prod><imposto><ICMS><ICMS00><orig>0</orig><CST>00</CST>" +
            "<modBC>3</modBC><vBC>12.00</vBC><pICMS>18.00</pICMS><vICMS>2.16</vICMS></ICMS00></ICMS></imposto></det>" +
            "<total><ICMSTot><vBC>22.00</vBC><vICMS>3.96</vICMS><vProd>22.00</vProd><vFrete>0.00</vFrete><vSeg>0.00</vSeg>" +
            "<vDesc>0.00</vDesc><vOutro>0.00</vOutro><vNF>22.00</vNF></ICMSTot></total><transp><modFrete>9</modFrete></transp>" +
            "</infNFe></NFe><protNFe versao=\"4.00\"><infProt><tpAmb>2</tpAmb><chNFe>" + Chave + "</chNFe>" +
            "<dhRecbto>2024-01-15T10:31:00-03:00</dhRecbto><nProt>135240000000002</nProt><cStat>100</cStat>" +
            "<xMotivo>Autorizado o uso da NF-e</xMotivo></infProt></protNFe></nfeProc>";

        /// <summary>
        /// Deletes the saved XML by key, the supplier (whose code happens to match a product code)
        /// and its product links; Prepara also calls it first, so rows left by a failed run do not
        /// block a new one.
        /// </summary>
        static void Limpa() => CadastrosBancoTests.Executa("delete from MVXML where ChaveNFe = @Codigo; delete from Clifor where Codigo = 'TSTN06'; " +
            "delete from ProdutosTerceiros where CodTerceiro = 'TSTN06'", Chave);

        /// <summary>
        /// The XML saved as the program keeps it (MVXMLServico.Grava), from a supplier of the
        /// test's own (found by the emitter's CNPJ) whose two products are linked to ours.
        /// </summary>
        static MVXMLServico Prepara()
        {
            Limpa();
            var fornecedor = CadastrosBancoTests.NovoCliente("TSTN06");
            // The CNPJ matches the emitter's CNPJ in the XML, which is how the supplier is found.
            fornecedor.CNPJ = "11444777000242";
            var clifor = new CliForServico();
            // Incluir returns null on failure, and ExibeErros supplies the message the assertion
            // shows.
            Assert.True(clifor.Incluir(fornecedor) != null, clifor.ExibeErros());
            foreach (var (codigo, nome) in new[] { ("TSTN06", "Produto do XML"), ("TSTN15", "Suco do XML") })
            {
                Tela.Produto(codigo, nome);
                // Incluir returns an empty string on success; each link uses the product's own
                // code as the supplier's code, matching cProd.
                Assert.Equal("", ProdutoTerceiroDAL.Incluir(new ProdutoTerceiro { CodProduto = codigo, CodClifor = "TSTN06", CodProdutoTerceiro = codigo, Unidade = "UNID" }));
            }
            var servico = new MVXMLServico();
            // Grava has to succeed after the supplier and links exist, since the XML's items refer
            // to them.
            Assert.True(servico.Grava(Xml()), servico.ExibeErros());
            return servico;
        }

        /// <summary>
        /// Does not remove an entry note; the tests that record one remove it before calling this.
        /// </summary>
        static void Remove()
        {
            Limpa();
            Tela.RemoveProduto("TSTN06");
            Tela.RemoveProduto("TSTN15");
        }

        [Fact]
        public void Id_MostraANotaDoXml()
        {
            var servico = Prepara();
            try
            {
                // The screen is opened on the id of the XML saved by Prepara, found again by its
                // key.
                using var fm = new FmMVEntradaXML(servico.LerPorChave(Chave).Id);
                Tela.Abre(fm, () => Tela.Evento(fm, "CmId_Leave"));
                Assert.Equal(Chave, Tela.Controle<TextBox>(fm, "CmChave").Text);
                // the supplier's item beside the product it is linked to
                var item = Tela.Controle<DataGridView>(fm, "GridItens").Rows[0];
                // The first row is the TSTN06 item: DescFornec holds the XML's xProd, DescInterna
                // the linked product's name.
                Assert.Equal(("PRODUTO DO XML", "Produto do XML"), (item.Cells["DescFornec"].Value, item.Cells["DescInterna"].Value));
                fm.Close();
            }
            finally
            {
                Remove();
            }
        }

        [Fact]
        public void Id_Avancar_GravaAEntradaLigadaAoXml()
        {
            var servico = Prepara();
            // Stays null unless the entry is read back, so the finally block removes an entry only
            // when one was made.
            MV nota = null;
            try
            {
                using var fm = new FmMVEntradaXML(servico.LerPorChave(Chave).Id);
                // The dictionary answers the wizard steps opened by Avançar: advance in
                // FmMVFinanceiro, then confirm in FmMVFechamento.
                Tela.Abre(fm, () => Tela.Dialogos(() =>
                {
                    Tela.Evento(fm, "CmId_Leave");
                    // entered on the day it was issued (an entry more than a year after it is refused)
                    Tela.Controle<DateTimePicker>(fm, "CmDataEntrada").Value = new DateTime(2024, 1, 15);
                    Tela.Evento(fm, "CmAvancar_Click");
                }, new()
                {
                    ["FmMVFinanceiro"] = d => Tela.Evento(d, "BtAvancar_Click"),
                    ["FmMVFechamento"] = d => Tela.Evento(d, "BtConfirmar_Click"),
                }), "Nota Gravada");
                // the XML is linked to the entry it made
                nota = new MVMVServico().Le(servico.LerPorChave(Chave).IdNota);
                // Fact ENT, number 5678 from nNF, the key, and the value 10 + 12 = 22.
                Assert.Equal(("ENT", 5678, Chave, 22m), (nota.Fato, nota.Numero, nota.ChaveNFE, nota.Valor));
                // Sorted so that the comparison does not depend on the order in which items were
                // stored.
                Assert.Equal(new[] { ("TSTN06", 2m), ("TSTN15", 3m) }, nota.Itens.Select(i => (i.Produto.Codigo, i.Quantidade)).OrderBy(i => i));
                fm.Close();
            }
            finally
            {
                if (nota != null) FmMVSaidaTests.Remove(nota);
                Remove();
            }
        }

        /// <summary>
        /// A unit price more than three times the product's last entry price (5 against 1) is
        /// questioned before the entry is recorded.
        /// </summary>
        [Fact]
        public void Id_Avancar_PrecoMuitoAcimaDaUltimaEntradaAvisa()
        {
            var servico = Prepara();
            // Runs after Prepara so the product exists; only TSTN06 gets the low last entry price,
            // against which its XML unit price of 5 is the one questioned.
            CadastrosBancoTests.Executa("update Produtos set UltPrecoEntrada = 1 where Codigo = @Codigo", "TSTN06");
            try
            {
                using var fm = new FmMVEntradaXML(servico.LerPorChave(Chave).Id);
                Tela.Abre(fm, () => Tela.Dialogos(() =>
                {
                    Tela.Evento(fm, "CmId_Leave");
                    Tela.Controle<DateTimePicker>(fm, "CmDataEntrada").Value = new DateTime(2024, 1, 15);
                    Tela.Evento(fm, "CmAvancar_Click");
                }, new()
                {
                    ["FmMVFinanceiro"] = d => Tela.Evento(d, "BtAvancar_Click"),
                    ["FmMVFechamento"] = d => Tela.Evento(d, "BtConfirmar_Click"),
                }), "alta variação", "Nota Gravada");
                fm.Close();
            }
            finally
            {
                // IdNota is 0 when no entry was linked to the XML, and then there is nothing to
                // remove.
                var id = servico.LerPorChave(Chave).IdNota;
                if (id != 0) FmMVSaidaTests.Remove(new MVMVServico().Le(id));
                Remove();
            }
        }
    }
}
