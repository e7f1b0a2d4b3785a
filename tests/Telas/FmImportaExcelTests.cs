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

        /// <summary>A one-sheet .xlsx whose rows are (code, name), as Excel saves it.</summary>
        static void Planilha(string arquivo, params (string, string)[] linhas)
        {
            var folha = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            for (int i = 0; i < linhas.Length; i++)
                folha.Append($"<row r=\"{i + 1}\"><c r=\"A{i + 1}\" t=\"inlineStr\"><is><t>{linhas[i].Item1}</t></is></c><c r=\"B{i + 1}\" t=\"inlineStr\"><is><t>{linhas[i].Item2}</t></is></c></row>");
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
            Planilha(arquivo, ("Codigo", "Nome"), ("TSTM", "Unidade importada"));
            CadastrosBancoTests.Executa("delete from Unidades where Codigo = @Codigo", "TSTM");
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
                fm.Close();
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from Unidades where Codigo = @Codigo", "TSTM");
                File.Delete(arquivo);
            }
        }
    }
}
