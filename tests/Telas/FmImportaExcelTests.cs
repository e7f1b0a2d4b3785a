/*
 * Tests of the Excel import screen, each building its own workbook with Planilha, which zips the
 * minimal OOXML parts with every cell stored as an inline string. A test clears the rows it will
 * touch, picks an import option, sets the first row to 2 so the header row is skipped, names the
 * file and raises CmImportar_Click as the user would. It then checks what was saved, what was
 * refused and the messages logged in CmObs. Importa wraps that sequence, removing the rows before
 * and after and deleting the sheet. The Banco collection keeps these tests from running in
 * parallel with the other database tests.
 */
using System;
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
        /// <summary>
        /// xUnit builds a new instance for each test, so the screen environment is prepared again
        /// before every one.
        /// </summary>
        public FmImportaExcelTests() => Tela.Prepara();

        /// <summary>A one-sheet .xlsx of these rows of texts, as Excel saves it; an empty text leaves its cell empty.</summary>
        static void Planilha(string arquivo, params string[][] linhas)
        {
            // The sheet uses the SpreadsheetML main namespace, and every cell is an inline string,
            // so no shared strings part is needed.
            var folha = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            for (int i = 0; i < linhas.Length; i++)
            {
                // Rows are numbered from 1, so the first array (the header) is sheet row 1 and the
                // first data row is row 2, the row the tests give as CmPrimeiraLinha.
                folha.Append($"<row r=\"{i + 1}\">");
                // The reference is the column letters plus the row: j 0 to 25 gives one letter (j
                // 0 is A), and j 26 or more gives two letters, e.g. j 52 gives 'A' + 2 - 1 = B
                // then 'A' + 0 = A, so BA. This covers columns up to ZZ.
                for (int j = 0; j < linhas[i].Length; j++)
                    if (linhas[i][j] != "")
                        folha.Append($"<c r=\"{(j < 26 ? "" : ((char)('A' + j / 26 - 1)).ToString())}{(char)('A' + j % 26)}{i + 1}\" t=\"inlineStr\"><is><t>{linhas[i][j]}</t></is></c>");
                folha.Append("</row>");
            }
            folha.Append("</sheetData></worksheet>");
            // ZipFile.Open in Create mode fails if the file already exists, so a sheet left by an
            // earlier run is deleted first; File.Delete does nothing when there is no file.
            File.Delete(arquivo);
            // Disposing the archive at the end of the method writes its central directory; until
            // then the file is not a readable workbook.
            using var zip = ZipFile.Open(arquivo, ZipArchiveMode.Create);
            // Each entry's writer is disposed before the next entry is created, because an archive
            // in Create mode allows only one open entry at a time.
            void Parte(string nome, string xml)
            {
                using var escrita = new StreamWriter(zip.CreateEntry(nome).Open());
                escrita.Write(xml);
            }
            // The content types declare the default types for rels and xml parts and mark the
            // workbook and the sheet with their SpreadsheetML types.
            Parte("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            // The package relationship points the reader to the workbook part.
            Parte("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            // The workbook lists a single sheet, Plan1, bound to the worksheet through
            // relationship rId1.
            Parte("xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Plan1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
            // This relationship resolves rId1 to worksheets/sheet1.xml, the part written next.
            Parte("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            // The worksheet written last holds the rows built above.
            Parte("xl/worksheets/sheet1.xml", folha.ToString());
        }

        [Fact]
        public void Unidades_ImportaAsLinhasDaPlanilha()
        {
            // A fixed name in the temp folder, recreated by Planilha and deleted in finally.
            string arquivo = Path.Combine(Path.GetTempPath(), "tortavio-unidades.xlsx");
            // A row without a name is refused by the unit's own check; the others are imported.
            Planilha(arquivo, new[] { "Codigo", "Nome" }, new[] { "TSTN", "" }, new[] { "TSTM", "Unidade importada" });
            // Both codes are cleared before the run, so an earlier failure cannot leave TSTM or
            // TSTN behind to change the outcome.
            CadastrosBancoTests.Executa("delete from Unidades where Codigo in (@Codigo, 'TSTN')", "TSTM");
            try
            {
                using var fm = new FmImportaExcel();
                Tela.Abre(fm, () =>
                {
                    // Each option on the screen selects a target table; setting Checked is how the
                    // test picks Unidades.
                    Tela.Controle<RadioButton>(fm, "CmUnidades").Checked = true;
                    Tela.Controle<TextBox>(fm, "CmPrimeiraLinha").Text = "2";
                    Tela.Controle<TextBox>(fm, "CmArquivo").Text = arquivo;
                    Tela.Evento(fm, "CmImportar_Click");
                }, "Importação Feita");
                var unidade = new Unidade { Codigo = "TSTM" };
                // Ler returns an empty text when the record was read.
                Assert.Equal("", UnidadeDAL.Ler(unidade));
                Assert.Equal("Unidade importada", unidade.Nome);
                // TSTN, the row with no name, was not saved.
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
            // The products test has its own file name, so it does not clash with the units sheet.
            string arquivo = Path.Combine(Path.GetTempPath(), "tortavio-produtos.xlsx");
            // TSTP12 with the columns that may be blank left blank: Texto, the two dates, GTIN, NCM and Cest
            var bolo = Produto("TSTP12", "Bolo importado", "UNID", "25");
            // Columns are counted from 1 and the array from 0, so column 24 is index 23, which
            // holds the NCM 22021000, and column 53 is index 52, the Cest 1708400.
            foreach (int coluna in new[] { 24, 36, 38, 39, 43, 53 }) bolo[coluna - 1] = "";
            // With the header in row 1, TSTP11, TSTP12 and TSTP13 land in sheet rows 2, 3 and 4;
            // the message for 4 is checked below.
            Planilha(arquivo, new[] { "Codigo", "Nome" }, Produto("TSTP11", "Torta importada", "UNID", "40"),
                bolo, Produto("TSTP13", "Sem unidade", "XYZ", "10"));
            // Removing the codes first means an earlier failed run cannot leave one behind.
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
                // Each expected value is the one Produto puts in its column, e.g. the price 40 in
                // column 17 and the weight 2 in column 15.
                Assert.Equal(("Torta importada", "UNID", 40m, "1", "1", 20, 2m, 3m), (produto.Nome, produto.Unidade, produto.PrecoVenda1,
                    produto.CodFornecedor, produto.CodMarca, produto.PrazoEntrega, produto.Peso, produto.PesoBruto));
                Assert.Equal(("SEMCOD", "22021000", "1708400", "REV", "Da planilha", 60), (produto.CodTributacao, produto.NCM.Codigo,
                    produto.CodCest, produto.Tipo, produto.Texto, produto.DiasValidade));
                var semNcm = new Produto { Codigo = "TSTP12" };
                Assert.Equal("", ProdutoDAL.Ler(semNcm));
                // The blank NCM and Cest are stored as all-zero codes, not as empty texts.
                Assert.Equal(("00000000", "0000000"), (semNcm.NCM.Codigo, semNcm.CodCest));
                Assert.False(ProdutoDAL.Existe("TSTP13"));
                // The log line is the sheet row, a colon, the product's name and the refusal
                // message, joined with no separator.
                Assert.Contains("4:Sem unidadeUnidade inválida. XYZ", Tela.Controle<RichTextBox>(fm, "CmObs").Text);
                fm.Close();
            }
            finally
            {
                foreach (var codigo in new[] { "TSTP11", "TSTP12", "TSTP13" }) Tela.RemoveProduto(codigo);
                File.Delete(arquivo);
            }
        }

        [Fact]
        public void Produtos_LinhaComColunasOpcionaisEmBrancoImportadaComAsSeguintes()
        {
            // NomeExtra, CodTributacao, CurvaABC, CodServico, NatRecPISCofins and OrgaoFiscalizador left blank
            var simples = Produto("TSTP14", "Simples importado", "UNID", "5");
            // Column 3 is index 2, where Produto puts Extra, and column 22 is index 21, where it
            // puts SEMCOD.
            foreach (int coluna in new[] { 3, 22, 34, 47, 51, 54 }) simples[coluna - 1] = "";
            // No notices are passed, so Importa expects none from this import.
            Importa("CmProdutos", new[] { new[] { "Codigo", "Nome" }, simples, Produto("TSTP15", "Depois importado", "UNID", "6") },
                () => { Tela.RemoveProduto("TSTP14"); Tela.RemoveProduto("TSTP15"); }, fm =>
                {
                    var produto = new Produto { Codigo = "TSTP14" };
                    Assert.Equal("", ProdutoDAL.Ler(produto));
                    // The fields are trimmed, since the saved texts may come back padded.
                    Assert.Equal(("", "", ""), (produto.NomeExtra.Trim(), produto.CurvaABC.Trim(), produto.OrgaoFiscalizador.Trim()));
                    Assert.True(ProdutoDAL.Existe("TSTP15"));
                });
        }

        /// <summary>
        /// Writes the rows to a sheet and imports it into the table of the option, from row 2, as the
        /// user does, expecting the notices; then runs the checks on the screen. The rows of the
        /// test are removed before and after, and the sheet after.
        /// </summary>
        static void Importa(string opcao, string[][] linhas, Action remove, Action<FmImportaExcel> confere, params string[] avisos)
        {
            // The name carries the option, so each option's imports use their own temporary sheet.
            string arquivo = Path.Combine(Path.GetTempPath(), "tortavio-" + opcao + ".xlsx");
            Planilha(arquivo, linhas);
            // The rows are removed before the import, so they start absent whatever an earlier run
            // left.
            remove();
            try
            {
                using var fm = new FmImportaExcel();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<RadioButton>(fm, opcao).Checked = true;
                    Tela.Controle<TextBox>(fm, "CmPrimeiraLinha").Text = "2";
                    Tela.Controle<TextBox>(fm, "CmArquivo").Text = arquivo;
                    Tela.Evento(fm, "CmImportar_Click");
                }, avisos);
                // The checks run while the screen is still open, so they can read controls such as
                // CmObs.
                confere(fm);
                fm.Close();
            }
            finally
            {
                // Removing the rows in finally also cleans up after a failed check.
                remove();
                File.Delete(arquivo);
            }
        }

        [Fact]
        public void Categorias_ImportaAsLinhasBoasAteAUltima()
        {
            // A code with a hyphen is refused by the category's own check and left out without a word.
            Importa("CmCategorias", new[] { new[] { "Codigo", "Nome" }, new[] { "TSTC1", "Categoria importada" }, new[] { "TST-C", "Recusada" },
                new[] { "TSTC2", "Ultima categoria" } },
                () => CadastrosBancoTests.Executa("delete from ProdutosCategorias where Codigo in (@Codigo, 'TST-C', 'TSTC2')", "TSTC1"), fm =>
                {
                    // Consulta returns the saved name, which is compared as an object with the
                    // expected text.
                    Assert.Equal("Categoria importada", CadastrosBancoTests.Consulta("select Nome from ProdutosCategorias where Codigo = @Codigo", "TSTC1"));
                    Assert.True(ProdutoCategoriaDAL.Existe("TSTC2"));
                    Assert.False(ProdutoCategoriaDAL.Existe("TST-C"));
                }, "Importação Feita");
        }

        [Fact]
        public void NCM_ImportaComNaturezaOrigemECCTDoNCMGenerico()
        {
            // A code with dots is refused by the NCM's own check and left out without a word.
            Importa("CmNCM", new[] { new[] { "Codigo", "Nome" }, new[] { "TSTNCM1", "NCM importado" }, new[] { "TST.NCM", "Recusado" },
                new[] { "TSTNCM2", "Ultimo NCM" } },
                () => CadastrosBancoTests.Executa("delete from NCM where Codigo in (@Codigo, 'TST.NCM', 'TSTNCM2')", "TSTNCM1"), fm =>
                {
                    // The generic NCM is read so its values can be compared with those the import
                    // gave the new NCM.
                    var generico = new NCM { Codigo = Generico.NCM };
                    Assert.Equal("", NCMDAL.Ler(generico));
                    var ncm = new NCM { Codigo = "TSTNCM1" };
                    Assert.Equal("", NCMDAL.Ler(ncm));
                    // The imported NCM keeps its own name but takes its nature, origin rate and
                    // CCT from the generic NCM.
                    Assert.Equal(("NCM importado", generico.Natureza, generico.AliquotaImpostoOrigem, generico.CCT.Id),
                        (ncm.Nome, ncm.Natureza, ncm.AliquotaImpostoOrigem, ncm.CCT.Id));
                    Assert.True(NCMDAL.Existe("TSTNCM2"));
                    Assert.False(NCMDAL.Existe("TST.NCM"));
                }, "Importação Feita");
        }

        [Fact]
        public void NCM_LinhaSemNomeDeixadaDeForaEAsOutrasImportadas()
        {
            // A row with a code but no name is left out; the rows around it are still saved.
            Importa("CmNCM", new[] { new[] { "Codigo", "Nome" }, new[] { "TSTNCM3", "NCM com nome" }, new[] { "TSTNCM4", "" },
                new[] { "TSTNCM5", "NCM depois" } },
                () => CadastrosBancoTests.Executa("delete from NCM where Codigo in (@Codigo, 'TSTNCM4', 'TSTNCM5')", "TSTNCM3"), fm =>
                {
                    // The rows before and after the nameless one are both saved.
                    Assert.True(NCMDAL.Existe("TSTNCM3"));
                    Assert.True(NCMDAL.Existe("TSTNCM5"));
                    Assert.False(NCMDAL.Existe("TSTNCM4"));
                }, "Importação Feita");
        }

        [Fact]
        public void Cest_ImportaCodigoDescricaoEDuplaComONCM()
        {
            // A code with dots is refused by the CEST's own check and left out without a word.
            Importa("CmCest", new[] { new[] { "NCM", "Cest", "Descricao" }, new[] { "22021000", "TSTCE1", "Cest importado" },
                new[] { "22021000", "TS.CE", "Recusado" }, new[] { "22021000", "TSTCE2", "Ultimo cest" } },
                () => CadastrosBancoTests.Executa("delete from Cest where Codigo in (@Codigo, 'TS.CE', 'TSTCE2'); " +
                    "delete from CestNCM where Cest in (@Codigo, 'TS.CE', 'TSTCE2')", "TSTCE1"), fm =>
                {
                    // The Cest is read back with its linked NCMs.
                    var cest = new Cest { Codigo = "TSTCE1" };
                    Assert.Equal("", CestDAL.Ler(cest));
                    Assert.Equal("Cest importado", cest.Descricao);
                    // The row's NCM is stored as the Cest's only pair.
                    Assert.Equal(new[] { "22021000" }, cest.NCM.ConvertAll(n => n.Codigo));
                    // The two-argument Existe checks the Cest paired with the given NCM.
                    Assert.True(CestDAL.Existe("TSTCE2", "22021000"));
                    Assert.False(CestDAL.Existe("TS.CE"));
                }, "Importação Feita");
        }

        [Fact]
        public void Cest_MesmoCodigoEmVariasLinhasGuardaADuplaDeCadaNCM()
        {
            // The same Cest code appears with two NCMs; the check confirms that the pair from the
            // second row was stored.
            Importa("CmCest", new[] { new[] { "NCM", "Cest", "Descricao" }, new[] { "22021000", "TSTCE3", "Cest repetido" },
                new[] { "00000000", "TSTCE3", "Cest repetido" } },
                () => CadastrosBancoTests.Executa("delete from Cest where Codigo = @Codigo; delete from CestNCM where Cest = @Codigo", "TSTCE3"),
                fm => Assert.True(CestDAL.Existe("TSTCE3", "00000000")), "Importação Feita");
        }

        /// <summary>A product row in the Produto Norvale layout the README names (columns A to BA).</summary>
        static string[] ProdutoNorvale(string gtin, string nome, string unidade)
        {
            // 53 columns, A to BA; index 52 is BA, since 52 / 26 - 1 = 1 gives B and 52 % 26 = 0
            // gives A.
            var linha = new string[53];
            for (int i = 0; i < linha.Length; i++) linha[i] = "";
            (linha[0], linha[2], linha[4], linha[5], linha[6], linha[9], linha[12], linha[16], linha[25], linha[52]) =
                (gtin, "1", nome, nome, unidade, "22021000", "1", "2", "180", "N");
            // Every column not set above stays an empty text, so Planilha writes no cell for it.
            return linha;
        }

        [Fact]
        public void ProdutoNorvale_ImportaAsLinhasBoasEApontaARecusada()
        {
            // The import numbers its products 0001, 0002 ... on each run.
            Importa("CmProdutosMitra", new[] { new[] { "GTIN" }, ProdutoNorvale("7891000100042", "Biscoito importado", "UNID"),
                ProdutoNorvale("7891000100066", "Sem unidade", "XYZ"), ProdutoNorvale("7891000100073", "Cafe importado", "UNID") },
                () => Array.ForEach(new[] { "0001", "0002", "0003" }, Tela.RemoveProduto), fm =>
                {
                    // The refused row takes no number, so Biscoito gets 0001, Cafe 0002, and 0003
                    // does not exist.
                    var produto = new Produto { Codigo = "0001" };
                    Assert.Equal("", ProdutoDAL.Ler(produto));
                    Assert.Equal(("Biscoito importado", "1", "7891000100042"), (produto.Nome, produto.Categoria.Id, produto.GTIN));
                    Assert.Equal("Cafe importado", CadastrosBancoTests.Consulta("select Nome from Produtos where Codigo = @Codigo", "0002"));
                    Assert.False(ProdutoDAL.Existe("0003"));
                    // The refused row is reported by its sheet row, 3, counting the header as row
                    // 1.
                    Assert.Contains("Linha: 3 - Unidade inválida. XYZ", Tela.Controle<RichTextBox>(fm, "CmObs").Text);
                }, "Importação Feita");
        }

        [Fact]
        public void ProdutoNorvale_GuardaONomeExtraDaColunaFEApontaALinhaSemNome()
        {
            var extra = ProdutoNorvale("7891000100042", "Biscoito importado", "UNID");
            // Index 5 is column F, the extra name; the name itself stays in index 4.
            extra[5] = "Nome extra da planilha";
            // An empty name makes this row, sheet row 3, the one refused.
            var semNome = ProdutoNorvale("7891000100066", "", "UNID");
            semNome[5] = "Sem nome";
            Importa("CmProdutosMitra", new[] { new[] { "GTIN" }, extra, semNome, ProdutoNorvale("7891000100073", "Cafe importado", "UNID") },
                () => Array.ForEach(new[] { "0001", "0002", "0003" }, Tela.RemoveProduto), fm =>
                {
                    var produto = new Produto { Codigo = "0001" };
                    Assert.Equal("", ProdutoDAL.Ler(produto));
                    Assert.Equal(("Biscoito importado", "Nome extra da planilha"), (produto.Nome, produto.NomeExtra));
                    Assert.Equal("Cafe importado", CadastrosBancoTests.Consulta("select Nome from Produtos where Codigo = @Codigo", "0002"));
                    Assert.Contains("Linha: 3 - Nome inválido.", Tela.Controle<RichTextBox>(fm, "CmObs").Text);
                }, "Importação Feita");
        }

        [Fact]
        public void ProdutoNorvale_LinhaSemNomeExtraImportada()
        {
            var linha = ProdutoNorvale("7891000100042", "Biscoito importado", "UNID");
            // With column F blank, the row is still imported.
            linha[5] = "";
            Importa("CmProdutosMitra", new[] { new[] { "GTIN" }, linha }, () => Tela.RemoveProduto("0001"),
                fm => Assert.True(ProdutoDAL.Existe("0001")), "Importação Feita");
        }

        [Fact]
        public void ProdutoNorvale_GuardaOLoteDaColunaBA()
        {
            // Column AP holds the secondary code; the lot flag is column BA.
            var linha = ProdutoNorvale("7891000100042", "Biscoito importado", "UNID");
            (linha[41], linha[52]) = ("7891000100059", "S");
            // Index 41 is column AP ('A' + 1 - 1 = A, 'A' + 15 = P), which holds the secondary
            // code, and index 52 is BA, which holds the lot flag S.
            Importa("CmProdutosMitra", new[] { new[] { "GTIN" }, linha }, () => Tela.RemoveProduto("0001"), fm =>
                {
                    var produto = new Produto { Codigo = "0001" };
                    Assert.Equal("", ProdutoDAL.Ler(produto));
                    // The lot flag is read from column BA and not from AP.
                    Assert.Equal("S", produto.Lote);
                }, "Importação Feita");
        }

        /// <summary>An account row in the Plano layout the README names: Tipo in column 4, Conta in 8, the name in 12.</summary>
        static string[] Conta(string conta, string nome) =>
            new[] { "1", "03", "", "S", "", "", "", conta, "", "", "", nome, "", "", "", "", "", "", "", "", "1" };

        [Fact]
        public void Plano_IgnoraALinhaRecusadaEImportaAteAUltima()
        {
            // The question on the refused row is closed without a No, so the import goes on past it.
            Importa("CmPlano", new[] { new[] { "Seq" }, Conta("9", "CONTA IMPORTADA"), Conta("9.X", "RECUSADA"), Conta("9.1", "ULTIMA CONTA") },
                () => CadastrosBancoTests.Executa("delete from ContContas where Plano = '03' and Codigo in (@Codigo, '9.X', '9.1')", "9"), fm =>
                {
                    // Existe takes the plan, 03 as set in column 2 of Conta, and the account code.
                    Assert.True(global::Persistencia.Contabil.ContContaDAL.Existe("03", "9"));
                    // The last row after the refused one is saved, so the import went past the
                    // refusal.
                    Assert.Equal("ULTIMA CONTA", CadastrosBancoTests.Consulta("select Nome from ContContas where Plano = '03' and Codigo = @Codigo", "9.1"));
                }, "Linha: 3\nCódigo de conta inválido. 9.X", "Importação Feita");
        }
    }
}
