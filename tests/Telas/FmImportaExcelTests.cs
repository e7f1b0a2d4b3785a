using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using Tests.Database;
using TortaVio.Ferramentas;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The Excel import screen reads a workbook's rows into the chosen table and reports them.</summary>
    [Collection("Banco")]
    public class FmImportaExcelTests
    {
        public FmImportaExcelTests() => Tela.Prepara();

        /// <summary>A one-sheet .xlsx of these rows of texts, as Excel saves it; an empty text leaves its cell empty.</summary>
        static void Planilha(string arquivo, params string[][] linhas)
        {
            var folha = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            for (int i = 0; i < linhas.Length; i++)
            {
                folha.Append($"<row r=\"{i + 1}\">");
                for (int j = 0; j < linhas[i].Length; j++)
                    if (linhas[i][j] != "")
                        folha.Append($"<c r=\"{(j < 26 ? "" : ((char)('A' + j / 26 - 1)).ToString())}{(char)('A' + j % 26)}{i + 1}\" t=\"inlineStr\"><is><t>{linhas[i][j]}</t></is></c>");
                folha.Append("</row>");
            }
            folha.Append("</sheetData></worksheet>");
            File.Delete(arquivo);
            using var zip = ZipFile.Open(arquivo, ZipArchiveMode.Create);
            void Parte(string nome, string xml)
            {
                using var escrita = new StreamWriter(zip.CreateEntry(nome).Open());
                escrita.Write(xml);
            }
            Parte("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            Parte("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            Parte("xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Plan1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
            Parte("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            Parte("xl/worksheets/sheet1.xml", folha.ToString());
        }

        [Fact]
        public void Unidades_ImportaAsLinhasDaPlanilha()
        {
            string arquivo = Path.Combine(Path.GetTempPath(), "tortavio-unidades.xlsx");
            // A row without a name is refused by the unit's own check; the others are imported.
            Planilha(arquivo, new[] { "Codigo", "Nome" }, new[] { "TSTN", "" }, new[] { "TSTM", "Unidade importada" });
            CadastrosBancoTests.Executa("delete from Unidades where Codigo in (@Codigo, 'TSTN')", "TSTM");
            try
            {
                using var fm = new FmImportaExcel();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<RadioButton>(fm, "CmUnidades").Checked = true;
                    Tela.Controle<TextBox>(fm, "CmPrimeiraLinha").Text = "2";
                    Tela.Controle<TextBox>(fm, "CmArquivo").Text = arquivo;
                    Tela.Evento(fm, "CmImportar_Click");
                }, "Importação Feita");
                var unidade = new Unidade { Codigo = "TSTM" };
                Assert.Equal("", UnidadeDAL.Ler(unidade));
                Assert.Equal("Unidade importada", unidade.Nome);
                Assert.False(UnidadeDAL.Existe("TSTN"));
                fm.Close();
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from Unidades where Codigo in (@Codigo, 'TSTN')", "TSTM");
                File.Delete(arquivo);
            }
        }

        /// <summary>A product row in the layout the README names, columns 1 to 55.</summary>
        static string[] Produto(string codigo, string nome, string unidade, string preco) => new[]
        {
            codigo, nome, "Extra", unidade, "0", "0", "0", "0", "0", "0",
            "0", "1", "1", "20", "2", "1", preco, "0", "0", "0",
            "1", "SEMCOD", "", "22021000", "0", "M", "S", "N", "N", "N",
            "N", "N", "N", "A", "A", "Da planilha", "0", "", "", "N",
            "0", "3", "SEM GTIN", "", "REV", "", "0", "60", "0", "1",
            "0", "0", "1708400", "0", "N",
        };

        [Fact]
        public void Produtos_ImportaCadaColunaNoSeuCampoEApontaALinhaRecusada()
        {
            string arquivo = Path.Combine(Path.GetTempPath(), "tortavio-produtos.xlsx");
            Planilha(arquivo, new[] { "Codigo", "Nome" }, Produto("TSTP11", "Torta importada", "UNID", "40"),
                Produto("TSTP12", "Bolo importado", "UNID", "25"), Produto("TSTP13", "Sem unidade", "XYZ", "10"));
            foreach (var codigo in new[] { "TSTP11", "TSTP12", "TSTP13" }) Tela.RemoveProduto(codigo);
            try
            {
                using var fm = new FmImportaExcel();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<RadioButton>(fm, "CmProdutos").Checked = true;
                    Tela.Controle<TextBox>(fm, "CmPrimeiraLinha").Text = "2";
                    Tela.Controle<TextBox>(fm, "CmArquivo").Text = arquivo;
                    Tela.Evento(fm, "CmImportar_Click");
                });
                var produto = new Produto { Codigo = "TSTP11" };
                Assert.Equal("", ProdutoDAL.Ler(produto));
                Assert.Equal(("Torta importada", "UNID", 40m, "1", "1", 20, 2m, 3m), (produto.Nome, produto.Unidade, produto.PrecoVenda1,
                    produto.CodFornecedor, produto.CodMarca, produto.PrazoEntrega, produto.Peso, produto.PesoBruto));
                Assert.Equal(("SEMCOD", "22021000", "1708400", "REV", "Da planilha", 60), (produto.CodTributacao, produto.NCM.Codigo,
                    produto.CodCest, produto.Tipo, produto.Texto, produto.DiasValidade));
                Assert.True(ProdutoDAL.Existe("TSTP12"));
                Assert.False(ProdutoDAL.Existe("TSTP13"));
                Assert.Contains("4:Sem unidadeUnidade inválida. XYZ", Tela.Controle<RichTextBox>(fm, "CmObs").Text);
                fm.Close();
            }
            finally
            {
                foreach (var codigo in new[] { "TSTP11", "TSTP12", "TSTP13" }) Tela.RemoveProduto(codigo);
                File.Delete(arquivo);
            }
        }
    }
}
