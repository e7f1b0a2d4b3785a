/*
 * Static WinForms helpers shared across the screens: message boxes (error and warning text also
 * goes to the clipboard), file open and save dialogs, F1 lookup dialogs, window sizing, picture
 * loading with a placeholder fallback, grid and combo box setup, conversions to DataTable, range
 * checks on paired lower and upper controls, a loading screen and a Windows service wrapper. Each
 * lookup opens a modal search, then reads the chosen code from the static
 * Modelo.Cadastro.Comum.PesquisaColuna1 through RetornaCodigoSelecionado, which clears it, so the
 * code must be read right after the dialog closes. The list variants then append that code to the
 * field with InsereSeparadorValorCampoFiltro. The range helpers find both controls anywhere on a
 * form by names built from PrefComponente, the field name and PrefInf or PrefSup, then rewrite
 * them in order. ServicoWin keeps Erro, Mensagem and Status, and each operation resets them before
 * recording its own result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Drawing;
using System.Globalization;
using Syncfusion.WinForms.DataGrid;
using System.ComponentModel;
using System.Threading;
using System.ServiceProcess;
using System.Diagnostics;
using static Modelo._Util.Util;

using System.Linq.Expressions;
using System.Reflection;
using System.Data;


namespace TortaVio._Util
{
    /// <summary>
    /// All of its methods are static. The only state they touch lives elsewhere, such as the shared
    /// search slot in Modelo.Cadastro.Comum and the controls passed in by the caller.
    /// </summary>
    public static class UtilTortaVio
    {
        #region Y_Alertas

        /// <summary>
        /// Blank, null or whitespace messages show nothing and leave the clipboard alone. Otherwise
        /// the text goes to the clipboard first. If that call fails, the exception raised by
        /// AreaTransferencia escapes and the box is never shown.
        /// </summary>
        public static void ExibeErro(string msg, string titulo = "Erro!")
        {
            if (StringVaziaNulaEmBranco(msg)) return;
            AreaTransferencia(msg);
            MessageBox.Show(msg, titulo, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows only ex.Message, so inner exceptions and the stack trace are not included. A null
        /// ex throws when Message is read, before anything is shown.
        /// </summary>
        public static void ExibeErro(Exception ex, string titulo = "Erro!")
        {
            ExibeErro(ex.Message, titulo);
        }

        /// <summary>
        /// A null list is treated as empty, which joins to an empty string, and the string overload
        /// then returns without a dialog. Example: ["Nome vazio", "CPF inválido"] becomes two lines
        /// in one box.
        /// </summary>
        public static void ExibeErro(List<string> listaMensagens, string titulo = "Erro!")
        {
            string msg = string.Join(Environment.NewLine, listaMensagens ?? new List<string>());
            ExibeErro(msg, titulo);
        }

        /// <summary>
        /// Same flow as ExibeErro: skip blank text, copy to the clipboard, then show a warning box.
        /// A clipboard failure throws before the box appears.
        /// </summary>
        public static void ExibeAlerta(string msg, string titulo = "Atenção!")
        {
            if (StringVaziaNulaEmBranco(msg)) return;
            AreaTransferencia(msg);
            MessageBox.Show(msg, titulo, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Joins the messages one per line. A null or empty list ends in no dialog at all.
        /// </summary>
        public static void ExibeAlerta(List<string> listaMensagens, string titulo = "Atenção!")
        {
            string msg = string.Join(Environment.NewLine, listaMensagens ?? new List<string>());
            ExibeAlerta(msg, titulo);
        }

        /// <summary>
        /// Unlike the error and warning helpers, the success, information and plain message helpers
        /// do not copy the text to the clipboard.
        /// </summary>
        public static void ExibeSucesso(string msg, string titulo = "Sucesso!")
        {
            if (StringVaziaNulaEmBranco(msg)) return;
            MessageBox.Show(msg, titulo, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ExibeInformacao(string msg, string titulo = "Informação!")
        {
            if (StringVaziaNulaEmBranco(msg)) return;
            MessageBox.Show(msg, titulo, MessageBoxButtons.OK, MessageBoxIcon.Question);
        }

        public static void ExibeMensagem(string msg, string titulo = "Mensagem!")
        {
            if (StringVaziaNulaEmBranco(msg)) return;
            MessageBox.Show(msg, titulo, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// There is no blank-text guard here, so an empty msg still opens a box. The caller gets
        /// the DialogResult back.
        /// </summary>
        public static DialogResult ExibeMensagemPersonalizada(string msg, string titulo = "Mensagem", MessageBoxIcon icone = MessageBoxIcon.Information)
        {
            return MessageBox.Show(msg, titulo, MessageBoxButtons.OK, icone);
        }

        /// <summary>
        /// Returns the button pressed. With the default YesNo buttons that is DialogResult.Yes or
        /// DialogResult.No, and callers compare against those values.
        /// </summary>
        public static DialogResult Confirmacao(string mensagem, string titulo = "Confirme", MessageBoxButtons botoes = MessageBoxButtons.YesNo)
        {
            var resultado = MessageBox.Show(mensagem, titulo, botoes);
            return resultado;
        }

        /// <summary>
        /// Uses the Visual Basic InputBox, which returns an empty string when the user cancels. The
        /// null check still guarantees that callers never get null, so a cancel and an empty entry
        /// look the same.
        /// </summary>
        public static string ExibeCampoInputText(string msg, string titulo = "Mensagem", string textoCampo = "")
        {
            string resposta = Microsoft.VisualBasic.Interaction.InputBox(msg, titulo, textoCampo);

            if (resposta == null) return "";
            return resposta;
        }

        /// <summary>
        /// Called by the error and warning helpers before their box is shown. Any clipboard
        /// exception is rethrown as a plain Exception whose text holds the message and the cause's
        /// text, so the caller does not see the cause's exception type.
        /// </summary>
        public static void AreaTransferencia(string mensagem)
        {
            if (StringVaziaNulaEmBranco(mensagem)) return;

            try
            {
                Clipboard.SetText(mensagem);
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao enviar mensagem '{mensagem}' para a AREA DE TRANSFERENCIA.{Environment.NewLine}{ex.Message}");
            }
        }
        #endregion Y_Alertas

        #region Y_Arquivos

        /// <summary>
        /// Returns dialogo.FileNames, which is an array even for a single selection (one element),
        /// or null when the user cancels. The filter uses the pipe-separated description and
        /// pattern pairs that OpenFileDialog expects.
        /// </summary>
        public static string[] SelecionaArquivo(string filtro = "JPG|*.jpg", string caminhoInicial = "c:\\", bool selecaoMultipla = false)
        {
            OpenFileDialog dialogo = new OpenFileDialog();
            dialogo.InitialDirectory = caminhoInicial;
            dialogo.Title = selecaoMultipla ? "Selecione um ou mais arquivos" : "Selecione";
            dialogo.Multiselect = selecaoMultipla;
            dialogo.Filter = filtro;

            // ShowDialog blocks until the user closes the dialog. Any result other than OK, such
            // as Cancel, ends in null.
            DialogResult resultado = dialogo.ShowDialog();
            if (resultado == DialogResult.OK) return dialogo.FileNames;

            return null;
        }

        /// <summary>
        /// Thin wrapper that only changes the default filter. Here selecaoMultipla comes first,
        /// unlike in SelecionaArquivo, so positional arguments differ between the two.
        /// </summary>
        public static string[] SelecionaImagemLocal(bool selecaoMultipla = false, string filtro = "JPG|*.jpg|JPEG|*.jpeg|GIF|*.gif|PNG|*.png", string caminhoInicial = "c:\\")
        {
            return SelecionaArquivo(filtro, caminhoInicial, selecaoMultipla);
        }

        /// <summary>
        /// Same wrapper as SelecionaImagemLocal, with a certificate-file filter as the default.
        /// </summary>
        public static string[] SelecionaCertificadoLocal(bool selecaoMultipla = false, string filtro = "PFX|*.pfx|CERT|*.cert|CRT|*.crt", string caminhoInicial = "c:\\")
        {
            return SelecionaArquivo(filtro, caminhoInicial, selecaoMultipla);
        }

        /// <summary>
        /// Compresses the given files in memory through
        /// Modelo._Util.Util.Arquivo.CompactaImagensNaMemoria, then offers the bytes in a save
        /// dialog filtered to zip. A null result from compression returns null without showing the
        /// dialog. Otherwise the method returns the chosen path, or null on cancel.
        /// </summary>
        public static string GravaArquivosImagensCompactadosAbreTelaGravacao(List<Modelo.Configuracao.ArquivoEmString> arquivosCompactar, string nomeArquivo)
        {
            byte[] conteudo = Modelo._Util.Util.Arquivo.CompactaImagensNaMemoria(arquivosCompactar);
            if (conteudo == null) return null;

            return AbreTelaGravacaoArquivo(conteudo, "arquivo compactado (*.zip)|*.zip|All files (*.*)|*.*", nomeArquivo);
        }

        /// <summary>
        /// Writes the bytes only after the user confirms, and File.WriteAllBytes replaces an
        /// existing file at that path. Returns the full chosen path, or null when cancelled, so
        /// callers can tell whether anything was saved.
        /// </summary>
        public static string AbreTelaGravacaoArquivo(byte[] conteudoArquivo, string extensaoArquivo = "Informe a extensão (*.*)|*.*", string nomeArquivo = "")
        {
            SaveFileDialog dialogo = new SaveFileDialog();
            dialogo.Filter = extensaoArquivo;
            dialogo.FileName = nomeArquivo;

            if (dialogo.ShowDialog() == DialogResult.OK)
            {
                File.WriteAllBytes(dialogo.FileName, conteudoArquivo);
                return dialogo.FileName;
            }

            return null;
        }

        /// <summary>
        /// Reads the whole source file into memory and reuses its name and extension for the
        /// dialog. Example: a path ending in relatorio.pdf suggests relatorio.pdf with the filter
        /// "Arquivo .pdf|*.pdf|(*.*)|*.*". A file without an extension gives the pattern "*". A
        /// missing file throws from File.ReadAllBytes before any dialog opens.
        /// </summary>
        public static string AbreTelaGravacaoArquivo(string caminhoArquivo)
        {
            string extensao = Path.GetExtension(caminhoArquivo);
            string nome = Path.GetFileName(caminhoArquivo);
            byte[] conteudo = File.ReadAllBytes(caminhoArquivo);

            return AbreTelaGravacaoArquivo(conteudo, $"Arquivo {extensao}|*{extensao}|(*.*)|*.*", nome);
        }

        #endregion Y_Arquivos

        #region Y_PESQUISAS_FORM

        #region Y_Carrega Select Pesquisa
        /// <summary>
        /// Common exit of the lookup helpers, called right after their dialog closes. It returns
        /// whatever is in the static Modelo.Cadastro.Comum.PesquisaColuna1, or valorAtualCampo when
        /// the slot is blank, trimmed and never null. Examples: slot " 12 " returns "12"; an empty
        /// slot with fallback "7 " returns "7"; an empty slot with a null fallback returns "".
        /// </summary>
        private static string RetornaCodigoSelecionado(string valorAtualCampo = "")
        {
            string resultado = StringVaziaNulaEmBranco(Modelo.Cadastro.Comum.PesquisaColuna1) ? valorAtualCampo : Modelo.Cadastro.Comum.PesquisaColuna1;
            // The slot is cleared before returning, so the next lookup starts from an empty slot
            // unless something writes it again.
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            return resultado?.Trim() ?? "";
        }


        #endregion Y_Carrega Select Pesquisa

        #region Y_CliFor
        /// <summary>
        /// F1 opens the modal client/supplier search and returns true, so the caller knows the key
        /// was handled. Any other key returns false without opening anything. Nothing is read back
        /// here, unlike the AbrePesquisaRetorna helpers.
        /// </summary>
        public static bool AbrePesquisaCliFor(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                // The using block disposes the form once ShowDialog returns, because a form shown
                // modally is not disposed when it closes.
                using (TortaVio.Pesquisa.FmCliforPesq f = new TortaVio.Pesquisa.FmCliforPesq())
                {
                    f.ShowDialog();
                }
                return true;
            }
            return false;
        }
        #endregion Y_CliFor

        #region Y_CPG
        /// <summary>
        /// Same F1 pattern as AbrePesquisaCliFor, with FmCPGPesq: true when the search was shown,
        /// false for any other key.
        /// </summary>
        public static bool AbrePesquisaCPG(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmCPGPesq f = new TortaVio.Pesquisa.FmCPGPesq())
                {
                    f.ShowDialog();
                }
                return true;
            }
            return false;
        }
        #endregion Y_CPG

        #region Y_Transportadoras
        /// <summary>
        /// Same F1 pattern, with the carrier search FmTransportadorasPesq.
        /// </summary>
        public static bool AbrePesquisaTransportadora(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmTransportadorasPesq f = new TortaVio.Pesquisa.FmTransportadorasPesq())
                {
                    f.ShowDialog();
                }
                return true;
            }
            return false;
        }
        #endregion Y_Transportadoras

        #region Y_Categoria Credito
        /// <summary>
        /// On F1, runs a SQL-backed generic search: a Pesquisadora with Origem "Q" carries the
        /// query text and the title to FmPesquisar. RetornaCodigoSelecionado is then called without
        /// a fallback, so a cancel returns "" rather than the current field value. Other keys
        /// return valorAtualCampo unchanged.
        /// </summary>
        public static string AbrePesquisaCodigoCategoriaCredito(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                string query = "SELECT Codigo,\r\n       Nome,\r\n       Status,\r\n       Limite,\r\n       AtrasoMaximo,\r\n       PrazoMaximo,\r\n       PrazoMinimo,\r\n       PercDescMax,\r\n       PercDescMin,\r\n       VrDescMax,\r\n       Classe,\r\n       LimiteMensal\r\nFROM CatCredito\r\nORDER BY Nome";
                Modelo.Configuracao.Pesquisadora obj = new Modelo.Configuracao.Pesquisadora();
                obj.Origem = "Q";
                obj.Query = query;
                obj.Titulo = "Categorias de Crédito";
                TortaVio.Pesquisa.FmPesquisar f = new TortaVio.Pesquisa.FmPesquisar(obj);
                f.ShowDialog();

                return RetornaCodigoSelecionado();
            }

            return valorAtualCampo;

        }
        #endregion Y_Categoria Credito


        #region Y_GRUPO PRECOS
        /// <summary>
        /// Same flow as the credit-category lookup, over PrecosGrupos (Codigo, Nome). A cancel
        /// returns "" and other keys keep valorAtualCampo.
        /// </summary>
        public static string AbrePesquisaCodigoGrupoPrecos(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                string query = "SELECT Codigo,\r\n       Nome\r\nFROM PrecosGrupos\r\nORDER BY Nome";
                Modelo.Configuracao.Pesquisadora obj = new Modelo.Configuracao.Pesquisadora();
                obj.Origem = "Q";
                obj.Query = query;
                obj.Titulo = "Grupos de preços";
                TortaVio.Pesquisa.FmPesquisar f = new TortaVio.Pesquisa.FmPesquisar(obj);
                f.ShowDialog();

                return RetornaCodigoSelecionado();
            }

            return valorAtualCampo;

        }
        #endregion Y_GRUPO PRECOS

        #region Y_GRUPO IMPOSTOS
        /// <summary>
        /// Same query-driven flow over ImpostosGrupos, ordered by Nome.
        /// </summary>
        public static string AbrePesquisaCodigoGruposImpostos(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                string query = "SELECT Codigo,\r\n       Nome\r\nFROM ImpostosGrupos\r\nORDER BY Nome";
                Modelo.Configuracao.Pesquisadora obj = new Modelo.Configuracao.Pesquisadora();
                obj.Origem = "Q";
                obj.Query = query;
                obj.Titulo = "Grupos de Impostos";
                TortaVio.Pesquisa.FmPesquisar f = new TortaVio.Pesquisa.FmPesquisar(obj);
                f.ShowDialog();

                return RetornaCodigoSelecionado();
            }

            return valorAtualCampo;

        }
        #endregion Y_GRUPO IMPOSTOS

        #region Y_Vendedor
        /// <summary>
        /// F1 shows FmVendedoresPesq and reports the key as handled. Nothing is read back from the
        /// dialog.
        /// </summary>
        public static bool AbrePesquisaVendedor(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmVendedoresPesq f = new TortaVio.Pesquisa.FmVendedoresPesq())
                {
                    f.ShowDialog();
                }
                return true;
            }
            return false;
        }
        #endregion Y_Vendedor

        #region Y_Pesquisa Operadores
        /// <summary>
        /// F1 shows FmOperacoesPesq, from the Configuracao namespace, and returns true. Other keys
        /// return false.
        /// </summary>
        public static bool AbrePesquisaOperacoe(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Configuracao.FmOperacoesPesq f = new TortaVio.Configuracao.FmOperacoesPesq())
                {
                    f.ShowDialog();
                }
                return true;
            }
            return false;
        }
        #endregion Y_Pesquisa Operadores

        #region Y_Centro Custo
        /// <summary>
        /// F1 shows FmCCustosPesq and returns true. No code is returned.
        /// </summary>
        public static bool AbrePesquisaCentroCusto(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmCCustosPesq f = new TortaVio.Pesquisa.FmCCustosPesq())
                {
                    f.ShowDialog();
                }
                return true;
            }
            return false;
        }
        #endregion Y_Centro Custo

        #region Y_Natureza
        /// <summary>
        /// F1 shows FmNaturezasPesq and returns true.
        /// </summary>
        public static bool AbrePesquisaNatureza(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmNaturezasPesq f = new TortaVio.Pesquisa.FmNaturezasPesq())
                {
                    f.ShowDialog();
                }
                return true;
            }
            return false;
        }
        #endregion Y_Natureza

        #region Y_SERIE_CTE
        /// <summary>
        /// F1 opens FmSeriesPesq and returns the selected code, or "" when nothing was left in the
        /// shared slot. Any other key returns null, so callers can tell "not handled" (null) from
        /// "handled, nothing picked" ("").
        /// </summary>
        public static string AbrePesquisaCodigoSerie(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmSeriesPesq f = new TortaVio.Pesquisa.FmSeriesPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_SERIE_CTE

        #region Y_PRODUTO
        /// <summary>
        /// FmProdutosPesq is built with false, and that flag is read inside the form. This method
        /// returns null for other keys and a code or "" after F1.
        /// </summary>
        public static string AbrePesquisaCodigoProduto(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmProdutosPesq f = new TortaVio.Pesquisa.FmProdutosPesq(false))
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_PRODUTO

        #region Y_CategoriaProduto
        /// <summary>
        /// Generic query lookup over produtosCategorias. Other keys give null instead of the
        /// field's value.
        /// </summary>
        public static string AbrePesquisaCodigoCategoriaProdutos(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                string query = "select\r\n    codigo,\r\n    nome\r\nfrom \r\n    produtosCategorias\r\norder by nome";
                Modelo.Configuracao.Pesquisadora obj = new Modelo.Configuracao.Pesquisadora();
                obj.Origem = "Q";
                obj.Query = query;
                obj.Titulo = "Categorias Produtos";
                TortaVio.Pesquisa.FmPesquisar f = new TortaVio.Pesquisa.FmPesquisar(obj);
                f.ShowDialog();

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_CategoriaProduto



        #region Y_MARCA
        /// <summary>
        /// Same generic query flow over produtosMarcas. Returns null for other keys and a code or
        /// "" after F1.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoMarcaProdutos(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                string query = "select\r\n    codigo,\r\n    nome\r\nfrom \r\n    produtosMarcas\r\norder by nome";
                Modelo.Configuracao.Pesquisadora obj = new Modelo.Configuracao.Pesquisadora();
                obj.Origem = "Q";
                obj.Query = query;
                obj.Titulo = "Categorias de Crédito";
                TortaVio.Pesquisa.FmPesquisar f = new TortaVio.Pesquisa.FmPesquisar(obj);
                f.ShowDialog();

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_MARCA

        #region Y_FORNECEDOR
        /// <summary>
        /// Reuses the client/supplier search. executaPesquisaAuto must be set before ShowDialog,
        /// because ShowDialog blocks until the form closes.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoFornecedor(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmCliforPesq f = new TortaVio.Pesquisa.FmCliforPesq())
                {
                    f.executaPesquisaAuto = true;
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_FORNECEDOR

        #region Y_FILIAIS
        /// <summary>
        /// F1 shows FmFiliaisPesq and returns true. Other keys return false.
        /// </summary>
        public static bool AbrePesquisaFilial(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmFiliaisPesq f = new TortaVio.Pesquisa.FmFiliaisPesq())
                {
                    f.ShowDialog();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the grid from an in-memory list: ConverteListaParaTable turns
        /// Modelo.Cadastro.MV.ListaEspeciesNotas into a DataTable with one column per public
        /// property, and Origem "T" hands that table to FmPesquisar instead of a query.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoEspecieNota(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                DataTable dt = ConverteListaParaTable(Modelo.Cadastro.MV.ListaEspeciesNotas);

                Modelo.Configuracao.Pesquisadora obj = new()
                {
                    Origem = "T",
                    Tabela = dt,
                    Titulo = "Espécies de Notas"
                };

                using (TortaVio.Pesquisa.FmPesquisar f = new TortaVio.Pesquisa.FmPesquisar(obj))
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }



        /// <summary>
        /// Passes valorAtualCampo as the fallback, so a cancelled search keeps the field's current
        /// text, trimmed. Other keys return it unchanged.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoFilial(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                using (TortaVio.Pesquisa.FmFiliaisPesq f = new TortaVio.Pesquisa.FmFiliaisPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado(valorAtualCampo);
            }
            return valorAtualCampo;
        }

        /// <summary>
        /// Multi-value field: the picked code is appended to what is already typed. Example: field
        /// "1, 2" and pick "3" gives "1, 2, 3". When nothing is picked, the fallback is the field's
        /// own text, and InsereSeparadorValorCampoFiltro returns the field unchanged when the two
        /// are equal.
        /// </summary>
        public static string AbrePesquisaRetornaListaCodigosFiliais(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                using (TortaVio.Pesquisa.FmFiliaisPesq f = new TortaVio.Pesquisa.FmFiliaisPesq())
                {
                    f.ShowDialog();
                }

                string novoValor = RetornaCodigoSelecionado(valorAtualCampo);
                return InsereSeparadorValorCampoFiltro(valorAtualCampo, novoValor);
            }
            return valorAtualCampo;
        }
        #endregion Y_FILIAIS

        #region Y_Clifor
        /// <summary>
        /// Generic query lookup over CliforPerfis, whose key column is Id rather than Codigo.
        /// Whatever ends up in the shared slot is returned.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoPerfilClifor(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                string query = "select \r\n    Id, \r\n    Nome\r\nfrom \r\n    CliforPerfis\r\norder by nome";
                Modelo.Configuracao.Pesquisadora obj = new Modelo.Configuracao.Pesquisadora();
                obj.Origem = "Q";
                obj.Query = query;
                obj.Titulo = "Perfis de Clifor";
                using (TortaVio.Pesquisa.FmPesquisar formulario = new TortaVio.Pesquisa.FmPesquisar(obj))
                {
                    formulario.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        /// <summary>
        /// Single client/supplier code with fallback: a cancel keeps the current text and other
        /// keys return it as is.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoClifor(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmCliforPesq f = new TortaVio.Pesquisa.FmCliforPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado(valorAtualCampo);
            }
            return valorAtualCampo;
        }

        /// <summary>
        /// List variant of the client/supplier lookup, with the same append rule as the branch
        /// list.
        /// </summary>
        public static string AbrePesquisaRetornaListaCodigosClifors(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmCliforPesq f = new TortaVio.Pesquisa.FmCliforPesq())
                {
                    f.ShowDialog();
                }

                string novoValor = RetornaCodigoSelecionado(valorAtualCampo);
                return InsereSeparadorValorCampoFiltro(valorAtualCampo, novoValor);
            }
            return valorAtualCampo;
        }
        #endregion Y_Clifor

        #region Y_PRODUTOS
        /// <summary>
        /// Product list lookup: appends the picked product code to the codes already in the field.
        /// </summary>
        public static string AbrePesquisaRetornaListaCodigosProdutos(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                using (TortaVio.Pesquisa.FmProdutosPesq f = new TortaVio.Pesquisa.FmProdutosPesq(false))
                {
                    f.ShowDialog();
                }

                string novoValor = RetornaCodigoSelecionado(valorAtualCampo);
                return InsereSeparadorValorCampoFiltro(valorAtualCampo, novoValor);
            }
            return valorAtualCampo;
        }

        /// <summary>
        /// Single product code with fallback. It uses the same FmProdutosPesq(false) form as the
        /// list variant.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoProduto(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                using (TortaVio.Pesquisa.FmProdutosPesq f = new TortaVio.Pesquisa.FmProdutosPesq(false))
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado(valorAtualCampo);
            }
            return valorAtualCampo;
        }

        /// <summary>
        /// The list-backed table is declared with using, so it is disposed when this block ends,
        /// after the dialog has closed and the code has been read.
        /// </summary>
        public static string AbrePesquisaRetornaTipoProduto(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                using DataTable dt = ConverteListaParaTable(Modelo.Cadastro.Produto.ListaTipos);

                Modelo.Configuracao.Pesquisadora obj = new()
                {
                    Origem = "T",
                    Tabela = dt,
                    Titulo = "Tipos de Produtos"
                };

                using (TortaVio.Pesquisa.FmPesquisar f = new TortaVio.Pesquisa.FmPesquisar(obj))
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_PRODUTOS

        #region Y_NCM
        /// <summary>
        /// F1 opens FmNCMPesq. Returns the picked code or "" after F1, and null for other keys.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoNCM(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmNCMPesq f = new TortaVio.Pesquisa.FmNCMPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_NCM

        #region Y_CST
        /// <summary>
        /// Same pattern with FmCSTPesq: null for other keys, code or "" after F1.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoCST(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmCSTPesq f = new TortaVio.Pesquisa.FmCSTPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_CST

        #region Y_CONTA
        /// <summary>
        /// Uses FmContContasPesq from the Contabil namespace. Returns null for other keys.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoConta(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Contabil.FmContContasPesq f = new TortaVio.Contabil.FmContContasPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_Conta

        #region Y_PLANO
        /// <summary>
        /// Uses FmContPlanosPesq from the Contabil namespace. Same return rules as the account
        /// lookup.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoPlano(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Contabil.FmContPlanosPesq f = new TortaVio.Contabil.FmContPlanosPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_PLANO

        #region Y_TRANSPORTADORA
        /// <summary>
        /// Returns the carrier code from FmTransportadorasPesq, unlike AbrePesquisaTransportadora,
        /// which only reports that F1 was handled.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoTransportadora(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmTransportadorasPesq f = new TortaVio.Pesquisa.FmTransportadorasPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_TRANSPORTADORA

        #region Y_CFOP
        /// <summary>
        /// Uses FmCFOPPesq: null for other keys, code or "" after F1.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoCFOP(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmCFOPPesq f = new TortaVio.Pesquisa.FmCFOPPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_CFOP

        #region Y_Caixa
        /// <summary>
        /// Uses FmCaixaContasPesq with the same return rules.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoCaixa(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmCaixaContasPesq f = new TortaVio.Pesquisa.FmCaixaContasPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_Caixa

        #region Y_ESpecie
        /// <summary>
        /// Uses FmEspeciesPesq, which is a different source from the list-backed
        /// AbrePesquisaRetornaCodigoEspecieNota.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoEspecie(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmEspeciesPesq f = new TortaVio.Pesquisa.FmEspeciesPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_ESpecie

        #region Y_NATUREZA
        /// <summary>
        /// Returns a code from FmNaturezasPesq, unlike AbrePesquisaNatureza, which only returns
        /// true.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoNatureza(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmNaturezasPesq f = new TortaVio.Pesquisa.FmNaturezasPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_EspecieNATUREZA

        #region Y_CENTROCUSTOS
        /// <summary>
        /// Returns a code from FmCCustosPesq. Other keys give null.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoCentroCustos(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmCCustosPesq f = new TortaVio.Pesquisa.FmCCustosPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_CENTROCUSTOS

        #region Y_CPG
        /// <summary>
        /// Single-code variant with fallback: a cancelled search keeps the field's trimmed text.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoCPG(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmCPGPesq f = new TortaVio.Pesquisa.FmCPGPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado(valorAtualCampo);
            }
            return valorAtualCampo;
        }

        /// <summary>
        /// List variant: the picked code is appended after the existing codes with the separator
        /// that InsereSeparadorValorCampoFiltro chooses.
        /// </summary>
        public static string AbrePesquisaRetornaListaCodigosCPGs(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                using (TortaVio.Pesquisa.FmCPGPesq f = new TortaVio.Pesquisa.FmCPGPesq())
                {
                    f.ShowDialog();
                }

                string novoValor = RetornaCodigoSelecionado(valorAtualCampo);
                return InsereSeparadorValorCampoFiltro(valorAtualCampo, novoValor);
            }
            return valorAtualCampo;
        }
        #endregion Y_CPG

        #region Y_USUARIO
        /// <summary>
        /// Uses FmUsuariosPesq from the Configuracao namespace. Returns null for other keys.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoOperador(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Configuracao.FmUsuariosPesq f = new TortaVio.Configuracao.FmUsuariosPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_USUARIO

        #region Y_Pedidos
        /// <summary>
        /// Single order code with fallback to the current field text.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoPedido(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                using (TortaVio.Pedidos.FmPedidosPesq f = new TortaVio.Pedidos.FmPedidosPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado(valorAtualCampo);
            }
            return valorAtualCampo;
        }

        /// <summary>
        /// Order list variant: appends the chosen order code to the codes already typed.
        /// </summary>
        public static string AbrePesquisaRetornaListaCodigosPedidos(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                using (TortaVio.Pedidos.FmPedidosPesq f = new TortaVio.Pedidos.FmPedidosPesq())
                {
                    f.ShowDialog();
                }

                string novoValor = RetornaCodigoSelecionado(valorAtualCampo);
                return InsereSeparadorValorCampoFiltro(valorAtualCampo, novoValor);
            }
            return valorAtualCampo;
        }
        #endregion Y_Pedidos

        #region Y_Nota
        /// <summary>
        /// FmMVPesq receives a new, empty Modelo.Cadastro.Selecao and false, so the search starts
        /// from that blank selection.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoNota(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Movimentacao.FmMVPesq f = new TortaVio.Movimentacao.FmMVPesq(new Modelo.Cadastro.Selecao(), false))
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_Nota

        #region Y_TERRITORIOS

        /// <summary>
        /// Single territory code with fallback to the current field text.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoTerritorio(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmTerritoriosPesq f = new TortaVio.Pesquisa.FmTerritoriosPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado(valorAtualCampo);
            }
            return valorAtualCampo;
        }

        /// <summary>
        /// Territory list variant with the same append rule.
        /// </summary>
        public static string AbrePesquisaRetornaListaCodigosTerritorios(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                using (TortaVio.Pesquisa.FmTerritoriosPesq f = new TortaVio.Pesquisa.FmTerritoriosPesq())
                {
                    f.ShowDialog();
                }

                string novoValor = RetornaCodigoSelecionado(valorAtualCampo);
                return InsereSeparadorValorCampoFiltro(valorAtualCampo, novoValor);
            }
            return valorAtualCampo;
        }

        #endregion Y_TERRITORIOS

        #region Y_TELEMARKETING
        /// <summary>
        /// Query lookup over Origens (Codigo, Nome). It passes valorAtualCampo as the fallback, so
        /// a cancel keeps the field.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoOrigem(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                string query = "select \r\n    Codigo, \r\n    Nome\r\nfrom \r\n    Origens\r\norder by Nome";
                Modelo.Configuracao.Pesquisadora obj = new Modelo.Configuracao.Pesquisadora();
                obj.Origem = "Q";
                obj.Query = query;
                obj.Titulo = "Origens de Pedidos";
                using (TortaVio.Pesquisa.FmPesquisar formulario = new TortaVio.Pesquisa.FmPesquisar(obj))
                {
                    formulario.ShowDialog();
                }

                return RetornaCodigoSelecionado(valorAtualCampo);
            }
            return valorAtualCampo;
        }

        /// <summary>
        /// Same query as the single-origin lookup. The picked code is appended to the list in the
        /// field.
        /// </summary>
        public static string AbrePesquisaRetornaListaCodigosOrigens(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                string query = "select \r\n    Codigo, \r\n    Nome\r\nfrom \r\n    Origens\r\norder by Nome";
                Modelo.Configuracao.Pesquisadora obj = new Modelo.Configuracao.Pesquisadora();
                obj.Origem = "Q";
                obj.Query = query;
                obj.Titulo = "Origens de Pedidos";
                using (TortaVio.Pesquisa.FmPesquisar formulario = new TortaVio.Pesquisa.FmPesquisar(obj))
                {
                    formulario.ShowDialog();
                }

                string novoValor = RetornaCodigoSelecionado(valorAtualCampo);
                return InsereSeparadorValorCampoFiltro(valorAtualCampo, novoValor);
            }
            return valorAtualCampo;
        }

        #endregion Y_TELEMARKETING

        #region Y_VENDEDOR
        /// <summary>
        /// Single seller code with fallback, unlike AbrePesquisaVendedor, which returns only a
        /// bool.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoVendedor(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmVendedoresPesq f = new TortaVio.Pesquisa.FmVendedoresPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado(valorAtualCampo);
            }
            return valorAtualCampo;
        }

        /// <summary>
        /// Seller list variant: appends the chosen code to the existing ones.
        /// </summary>
        public static string AbrePesquisaRetornaListaCodigosVendedores(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                using (TortaVio.Pesquisa.FmVendedoresPesq f = new TortaVio.Pesquisa.FmVendedoresPesq())
                {
                    f.ShowDialog();
                }

                string novoValor = RetornaCodigoSelecionado(valorAtualCampo);
                return InsereSeparadorValorCampoFiltro(valorAtualCampo, novoValor);
            }
            return valorAtualCampo;
        }
        #endregion Y_VENDEDOR

        #region Y_CARTEIRA
        /// <summary>
        /// Single wallet code with fallback to the current text.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoCarteira(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmCarteirasPesq f = new TortaVio.Pesquisa.FmCarteirasPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado(valorAtualCampo);
            }
            return valorAtualCampo;
        }

        /// <summary>
        /// List variant over FmCarteirasPesq, with the same append rule.
        /// </summary>
        public static string AbrePesquisaRetornaListaCodigosCarteira(KeyEventArgs e, string valorAtualCampo = "")
        {
            if (e.KeyCode == Keys.F1)
            {
                using (TortaVio.Pesquisa.FmCarteirasPesq f = new TortaVio.Pesquisa.FmCarteirasPesq())
                {
                    f.ShowDialog();
                }

                string novoValor = RetornaCodigoSelecionado(valorAtualCampo);
                return InsereSeparadorValorCampoFiltro(valorAtualCampo, novoValor);
            }
            return valorAtualCampo;
        }
        #endregion Y_CARTEIRA

        #region Y_EQUIPE VENDA
        /// <summary>
        /// Query lookup over Equipes keyed by Id, built with an object initializer. Returns null
        /// for other keys.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoEquipeVenda(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                string query = "select \r\n    Id, \r\n    Nome\r\nfrom \r\n    Equipes\r\norder by nome";
                Modelo.Configuracao.Pesquisadora obj = new()
                {
                    Origem = "Q",
                    Query = query,
                    Titulo = "Equipes de Vendas"
                };

                using (TortaVio.Pesquisa.FmPesquisar formulario = new TortaVio.Pesquisa.FmPesquisar(obj))
                {
                    formulario.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_EQUIPE VENDA

        #region Y_OPER
        /// <summary>
        /// Returns the operation code from FmOperacoesPesq, unlike AbrePesquisaOperacoe, which
        /// returns only a bool.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoOperacao(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Configuracao.FmOperacoesPesq f = new TortaVio.Configuracao.FmOperacoesPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_OPER

        #region CPAGAR
        /// <summary>
        /// Uses FmCPagarPesq from the Financeiro namespace. Returns null for other keys.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoContasPagar(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Financeiro.FmCPagarPesq f = new TortaVio.Financeiro.FmCPagarPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion CPAGAR

        #region CRECEBER
        /// <summary>
        /// Uses FmCReceberPesq from the Financeiro namespace, with the same return rules.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoContasReceber(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Financeiro.FmCReceberPesq f = new TortaVio.Financeiro.FmCReceberPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion CRECEBER

        #region Tabela Preço
        /// <summary>
        /// Uses FmTabelasPrecosPesq from the Comercial namespace.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoTabelaPreco(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Comercial.FmTabelasPrecosPesq f = new TortaVio.Comercial.FmTabelasPrecosPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Tabela Preço

        #region Carga
        /// <summary>
        /// Uses FmCargasPesq from the Comercial namespace: null for other keys, code or "" after
        /// F1.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoCarga(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Comercial.FmCargasPesq f = new TortaVio.Comercial.FmCargasPesq())
                {
                    f.ShowDialog();
                }
                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Carga

        # region Y_TEXTOS
        /// <summary>
        /// Uses FmTextosPesq with the same return rules.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoTexto(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Pesquisa.FmTextosPesq f = new TortaVio.Pesquisa.FmTextosPesq())
                {
                    f.ShowDialog();
                }
                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_TEXTOS

        # region Y_ROTAS
        /// <summary>
        /// Query lookup over Rotas (Codigo, Nome).
        /// </summary>
        public static string AbrePesquisaRetornaCodigoRota(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                string query = "select \r\n    Codigo, \r\n    Nome\r\nfrom \r\n    Rotas\r\norder by nome";
                Modelo.Configuracao.Pesquisadora obj = new Modelo.Configuracao.Pesquisadora();
                obj.Origem = "Q";
                obj.Query = query;
                obj.Titulo = "Rotas";
                using (TortaVio.Pesquisa.FmPesquisar formulario = new TortaVio.Pesquisa.FmPesquisar(obj))
                {
                    formulario.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_ROTAS

        # region Y_FORMAS DE ENTREGA
        /// <summary>
        /// Query lookup over FormasEntregas, keyed by Id.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoFormaEntrega(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                string query = "select \r\n    Id, \r\n    Nome\r\nfrom \r\n    FormasEntregas\r\norder by nome";
                Modelo.Configuracao.Pesquisadora obj = new Modelo.Configuracao.Pesquisadora();
                obj.Origem = "Q";
                obj.Query = query;
                obj.Titulo = "Rotas";
                using (TortaVio.Pesquisa.FmPesquisar formulario = new TortaVio.Pesquisa.FmPesquisar(obj))
                {
                    formulario.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return null;
        }
        #endregion Y_FORMAS DE ENTREGA

        #region Modelo Produção
        /// <summary>
        /// textoComponente is returned for keys other than F1. After F1 the result comes only from
        /// the shared slot, so a cancel gives "". The table comes from
        /// PcpCQFormularioDAL.GetComboCriterios, and a null DataSet is replaced by an empty
        /// DataTable, so the search opens empty instead of throwing.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoModeloProducao(string textoComponente, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Modelo.Configuracao.Pesquisadora obj = new()
                {
                    Origem = "T",
                    Tabela = Persistencia.Producao.PcpCQFormularioDAL.GetComboCriterios()?.Tables[0] ?? new DataTable(),
                    Titulo = "Modelos Produção"
                };
                using (TortaVio.Pesquisa.FmPesquisar formulario = new TortaVio.Pesquisa.FmPesquisar(obj))
                {
                    formulario.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return textoComponente;
        }
        #endregion Modelo Produção

        #region OS Produção
        /// <summary>
        /// Same F1 rules as the model lookup: textoComponente for other keys, the shared-slot code
        /// or "" after F1.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoOS(string textoComponente, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {

                using (TortaVio.Producao.FmPcpOSPesq f = new TortaVio.Producao.FmPcpOSPesq())
                {
                    f.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return textoComponente;
        }
        #endregion Os Produção

        #region Fases Engenharia
        /// <summary>
        /// Unlike the model lookup, there is no null guard here. GetDSFases must return a DataSet
        /// with at least one table, or Tables[0] throws before the dialog opens.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoFaseProducao(string textoComponente, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Modelo.Configuracao.Pesquisadora obj = new()
                {
                    Origem = "T",
                    Tabela = Persistencia.Producao.PcpEngenhariaDAL.GetDSFases().Tables[0],
                    Titulo = "Fases da Engenharia"
                };
                using (TortaVio.Pesquisa.FmPesquisar formulario = new TortaVio.Pesquisa.FmPesquisar(obj))
                {
                    formulario.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return textoComponente;
        }
        #endregion Fases Engenharia

        #region Y_Produto Engenharia
        /// <summary>
        /// Same shape as the phase lookup, with the table from GetDSProdutos. The same non-null
        /// DataSet requirement applies.
        /// </summary>
        public static string AbrePesquisaRetornaCodigoProdutoEngenharia(string textoComponente, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Modelo.Configuracao.Pesquisadora obj = new()
                {
                    Origem = "T",
                    Tabela = Persistencia.Producao.PcpEngenhariaDAL.GetDSProdutos().Tables[0],
                    Titulo = "Produtos com Engenharia"
                };
                using (TortaVio.Pesquisa.FmPesquisar formulario = new TortaVio.Pesquisa.FmPesquisar(obj))
                {
                    formulario.ShowDialog();
                }

                return RetornaCodigoSelecionado();
            }
            return textoComponente;
        }
        #endregion Y_Produto Engenharia

        #endregion Y_PESQUISAS_FORM

        /// <summary>
        /// Appends valorInserir to a filter field that may already hold several codes. Nothing
        /// changes when the new value is blank or equals the current text. Otherwise the separator
        /// follows what is already typed: text with a comma that is not at the end gets ", ",
        /// otherwise text with a hyphen that is not at the end gets " - ", and anything else gets
        /// ", ". Examples: ("1, 2", "3") gives "1, 2, 3"; ("10-20", "30") gives "10-20 - 30"; ("7",
        /// "8") gives "7, 8".
        /// </summary>
        public static string InsereSeparadorValorCampoFiltro(string valorAtualCampo, string valorInserir)
        {
            if (StringVaziaNulaEmBranco(valorInserir) || valorAtualCampo == valorInserir) return valorAtualCampo;

            // A lone "*" counts as empty, so ("*", "5") gives "5". valorAtualCampo must not be
            // null once a new value is to be inserted, because Trim is called on it.
            if (valorAtualCampo.Trim() == "*") valorAtualCampo = "";

            valorAtualCampo = valorAtualCampo.Trim();
            string separador = "";


            // An empty current value gets no separator, so the result is the new value alone.
            if (!StringVaziaNulaEmBranco(valorAtualCampo))
            {
                if (valorAtualCampo.Contains(";") && !valorAtualCampo.EndsWith(";")) separador = "; ";
                if (valorAtualCampo.Contains(",") && !valorAtualCampo.EndsWith(",")) separador = ", ";
                else if (valorAtualCampo.Contains("-") && !valorAtualCampo.EndsWith("-")) separador = " - ";
                else separador = ", ";

            }


            return valorAtualCampo + separador + valorInserir;
        }

        #region Y_Telas_Formulario

        #region dimensionamento/personalizacao

        /// <summary>
        /// Fixed dialog look: centered on screen, normal state, no minimize or maximize buttons and
        /// a border the user cannot resize. It must run before the form is shown, because
        /// StartPosition only takes effect at that point.
        /// </summary>
        public static void TelaPadraoCentralizada(Form tela)
        {
            tela.StartPosition = FormStartPosition.CenterScreen;
            tela.WindowState = FormWindowState.Normal;
            tela.MinimizeBox = false;
            tela.MaximizeBox = false;
            tela.FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        /// <summary>
        /// Sets the form to maximized, then picks the border: none when exibeBordas is false,
        /// otherwise FixedDialog, which cannot be resized by dragging.
        /// </summary>
        public static void TelaMaximizadaComBarraTarefas(Form tela, bool exibeBordas = true)
        {
            tela.WindowState = FormWindowState.Maximized;

            if (!exibeBordas)
                tela.FormBorderStyle = FormBorderStyle.None;
            else
                tela.FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        /// <summary>
        /// Instead of maximizing, sizes the form to the primary screen's working area, which
        /// excludes the taskbar, and places it at 0,0. It uses the primary screen whichever screen
        /// the form is on.
        /// </summary>
        public static void TelaFullScren(Form tela, bool exibeBordas = true)
        {
            tela.Left = tela.Top = 0;
            tela.Width = Screen.PrimaryScreen.WorkingArea.Width;
            tela.Height = Screen.PrimaryScreen.WorkingArea.Height;

            if (!exibeBordas)
                tela.FormBorderStyle = FormBorderStyle.None;
            else
                tela.FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        #endregion dimensionamento/personalizacao



        #endregion Y_Telas_Formulario


        #region Y_PictureBox

        /// <summary>
        /// Downloads the image synchronously on the calling thread, so the UI waits until the
        /// response arrives. A blank url, or one starting with "/", shows the placeholder. Any
        /// exception during the request or the decoding also falls back to the placeholder, so a
        /// bad url shows the gallery image instead of raising an error.
        /// </summary>
        public static void CarregaImagemURLPictureBox(PictureBox componente, string url, PictureBoxSizeMode modoExibicao = PictureBoxSizeMode.StretchImage)
        {
            if (StringVaziaNulaEmBranco(url) || url.StartsWith("/"))
            {
                CarregaImagemLocalPictureBox(componente, null, PictureBoxSizeMode.StretchImage);
                return;
            }

            try
            {
                // WebRequest.Create picks the request type from the url scheme. The cast to
                // HttpWebRequest throws for other schemes, inside the try, which leads to the
                // placeholder.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Referer = url;
                request.UserAgent = "Other";
                using WebResponse respo = request.GetResponse();
                using Stream st = respo.GetResponseStream();
                // SizeMode is set only on success. The fallback paths always use StretchImage,
                // whatever modoExibicao was asked for.
                componente.SizeMode = modoExibicao;
                componente.Image = Image.FromStream(st);

            }
            catch (Exception)
            {
                CarregaImagemLocalPictureBox(componente, null, PictureBoxSizeMode.StretchImage);
            }
        }

        /// <summary>
        /// A null path shows the embedded gallery placeholder. Otherwise the file is opened
        /// read-only, decoded, and copied into a new Bitmap before the stream and the source image
        /// are disposed, so the file is not left locked. A missing or unreadable file falls back to
        /// the placeholder by calling this method again with null.
        /// </summary>
        public static void CarregaImagemLocalPictureBox(PictureBox componente, string? caminhoLocal, PictureBoxSizeMode modoExibicao = PictureBoxSizeMode.StretchImage)
        {
            componente.SizeMode = modoExibicao;

            if (caminhoLocal is null)
            {
                componente.Image = Properties.Resources.icons8_galeria_de_imagens_96;
                return;
            }

            try
            {
                using FileStream fs = new(caminhoLocal, FileMode.Open, FileAccess.Read);
                using Image origem = Image.FromStream(fs);
                // This copy is an independent Bitmap. The origem image is disposed at the end of
                // the block, so the PictureBox must not show origem itself.
                Image imagem = new Bitmap(origem);
                componente.Image = imagem;
            }
            catch (Exception)
            {
                CarregaImagemLocalPictureBox(componente, null, PictureBoxSizeMode.StretchImage);
            }
        }

        /// <summary>
        /// Decodes Base64 into bytes and then into an Image. Null shows the placeholder. Malformed
        /// Base64 (FormatException) and bytes that are not an image both reach the catch and also
        /// show the placeholder. An empty string is not null, so it goes through decoding.
        /// </summary>
        public static void CarregaImagemBase64PictureBox(PictureBox componente, string? imagemBase64, PictureBoxSizeMode modoExibicao = PictureBoxSizeMode.StretchImage)
        {
            componente.SizeMode = modoExibicao;

            if (imagemBase64 is null)
            {
                componente.Image = Properties.Resources.icons8_galeria_de_imagens_96;
                return;
            }

            try
            {
                // The MemoryStream is left open, because an Image created by FromStream needs its
                // stream for as long as the image lives.
                Image imagem = Image.FromStream(new MemoryStream(Convert.FromBase64String(imagemBase64)));
                componente.Image = imagem;
            }
            catch (Exception)
            {
                CarregaImagemLocalPictureBox(componente, null, PictureBoxSizeMode.StretchImage);
            }
        }

        /// <summary>
        /// Shows an existing Image and, when a panel is given, pads the PictureBox to center the
        /// image. A null image shows the placeholder. An exception while assigning or centering
        /// also ends in the placeholder.
        /// </summary>
        public static void CarregaImagemPictureBox(PictureBox componente, Image? imagem, Panel? painel = null, PictureBoxSizeMode modoExibicao = PictureBoxSizeMode.StretchImage)
        {
            componente.SizeMode = modoExibicao;

            if (imagem == null)
            {
                componente.Image = Properties.Resources.icons8_galeria_de_imagens_96;
                return;
            }

            try
            {
                componente.Image = imagem;
                if (painel != null) CentralizaImagemExibicaoModelo(componente, painel);
            }
            catch (Exception)
            {
                CarregaImagemLocalPictureBox(componente, null, PictureBoxSizeMode.StretchImage);
            }
        }

        /// <summary>
        /// Centers by padding: left padding is half the horizontal room (panel width minus image
        /// width) and top padding is half the vertical room (PictureBox height minus image height).
        /// Example: a panel 300 wide, an image 200x100 and a PictureBox 150 high give left 50 and
        /// top 25. pictureBox.Image must not be null, because only the box and the panel are
        /// null-checked.
        /// </summary>
        public static void CentralizaImagemExibicaoModelo(PictureBox pictureBox, Panel painel)
        {
            if (pictureBox == null || painel == null) return;

            int pictureTop;
            int pictureLeft;

            pictureLeft = painel.Width - pictureBox.Image.Width;
            int imgCanvasWidth = pictureLeft;

            pictureTop = pictureBox.Height - pictureBox.Image.Height;
            int imageCanvasHeight = pictureTop;

            pictureTop = imgCanvasWidth / 2;
            pictureLeft = imageCanvasHeight / 2;
            // Padding takes left, top, right, bottom, so pictureTop (derived from the widths)
            // lands on the left and pictureLeft (derived from the heights) lands on the top.
            pictureBox.Padding = new Padding(pictureTop, pictureLeft, 0, 0);
        }


        #endregion Y_PictureBox

        #region DataGridView

        #region Alinhamento

        /// <summary>
        /// Converte o alinhamento do config.json para alinhamento do grid.
        /// </summary>
        /// <param name="alinhamento"></param>
        /// <returns></returns>
        public static DataGridViewContentAlignment ConverteAlinhamentoStringEmAlinhamentoGrid(string alinhamento)
        {
            // Only an exact upper-case "C", "E" or "D" is matched. Blank, lower-case or unknown
            // codes all fall back to MiddleCenter, so an unexpected config value never throws.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(alinhamento)) return DataGridViewContentAlignment.MiddleCenter;

            switch (alinhamento)
            {
                case "C":
                    return DataGridViewContentAlignment.MiddleCenter;

                case "E":
                    return DataGridViewContentAlignment.MiddleLeft;

                case "D":
                    return DataGridViewContentAlignment.MiddleRight;

                default:
                    return DataGridViewContentAlignment.MiddleCenter;
            }
        }
        #endregion Alinhamento

        #region Colunas

        /// <summary>
        /// Removes any existing "Editar" column first, so repeated calls keep a single button
        /// column. The new image column always goes in at index 0.
        /// </summary>
        public static void AdicionaColunaGridBotaoEditar(Zuby.ADGV.AdvancedDataGridView grid)
        {
            if (grid.Columns.Contains("Editar")) grid.Columns.Remove("Editar");

            var col = new DataGridViewImageColumn
            {
                HeaderText = "Editar",
                Name = "Editar",
                Image = Properties.Resources.Alterar,
                ImageLayout = DataGridViewImageCellLayout.Zoom,
                Width = 40
            };
            grid.Columns.Insert(0, col);
        }

        /// <summary>
        /// Same as the AdvancedDataGridView overload, but with a position chosen by the caller.
        /// posicao must be between 0 and the column count after removal, or Insert throws.
        /// </summary>
        public static void AdicionaColunaGridBotaoEditar(DataGridView grid, int posicao = 0)
        {
            if (grid.Columns.Contains("Editar")) grid.Columns.Remove("Editar");

            var col = new DataGridViewImageColumn
            {
                HeaderText = "Editar",
                Name = "Editar",
                Image = Properties.Resources.Alterar,
                ImageLayout = DataGridViewImageCellLayout.Zoom,
                Width = 40
            };
            grid.Columns.Insert(posicao, col);
        }




        /// <summary>
        /// The column Name is "Visualizar" while its HeaderText is "Ver", so code that looks up
        /// this column must use "Visualizar". Any previous column with that name is replaced.
        /// </summary>
        public static void AdicionaColunaGridBotaoVisualizar(DataGridView grid, int posicao = 0)
        {
            if (grid.Columns.Contains("Visualizar")) grid.Columns.Remove("Visualizar");

            var col = new DataGridViewImageColumn
            {
                HeaderText = "Ver",
                Name = "Visualizar",
                Image = Properties.Resources.Pesquisar,
                ImageLayout = DataGridViewImageCellLayout.Zoom,
                Width = 40
            };
            grid.Columns.Insert(posicao, col);
        }

        /// <summary>
        /// RowPostPaint handler: after each row is drawn, it paints the 1-based row number centered
        /// in the row header. Example: RowIndex 0 shows "1". The text is clipped to
        /// RowHeadersWidth, so wide numbers need a wider header. sender must be a DataGridView.
        /// </summary>
        public static void AdicionaColunaContadorItensGrid(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView gridView = sender as DataGridView;

            //Parte detro do evento RowPostPaint

            string rowIndex = (e.RowIndex + 1).ToString();
            // Both axes are centered, so the number sits in the middle of the header cell.
            var centerFormat = new StringFormat()
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };
            var headerBounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, gridView.RowHeadersWidth, e.RowBounds.Height);
            e.Graphics.DrawString(rowIndex, gridView.Font, SystemBrushes.ControlText, headerBounds, centerFormat);
        }

        #endregion Colunas

        #region Ajusta colunas
        /// <summary>
        /// Sizes every column to its content once, then keeps AllCells mode so sizes follow data
        /// changes. The wide text columns Texto and Obs and the icon column Ico get fixed widths
        /// when present.
        /// </summary>
        public static void AjustaColunasGridAuto(Zuby.ADGV.AdvancedDataGridView grid)
        {
            grid.AutoResizeColumns();
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            if (grid.Columns.Contains("Texto")) grid.Columns["Texto"].Width = 400;
            if (grid.Columns.Contains("Obs")) grid.Columns["Obs"].Width = 400;
            if (grid.Columns.Contains("Ico")) grid.Columns["Ico"].Width = 10;
        }

        /// <summary>
        /// Same sizing rules as the AdvancedDataGridView overload, for a plain DataGridView.
        /// </summary>
        public static void AjustaColunasGridAuto(DataGridView grid)
        {
            grid.AutoResizeColumns();
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            if (grid.Columns.Contains("Texto")) grid.Columns["Texto"].Width = 400;
            if (grid.Columns.Contains("Obs")) grid.Columns["Obs"].Width = 400;
            if (grid.Columns.Contains("Ico")) grid.Columns["Ico"].Width = 10;
        }

        /// <summary>
        /// SmartAll calculation with AllCells mode sizes columns from their cell contents, and the
        /// user may still resize and reorder columns. Columns are looked up by MappingName before
        /// being indexed, so missing ones are skipped instead of throwing.
        /// </summary>
        public static void AjustaColunasGridAuto(SfDataGrid grid)
        {
            grid.AutoSizeController.AutoSizeCalculationMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeCalculationMode.SmartAll;
            grid.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            grid.AllowResizingColumns = true;
            grid.AllowDraggingColumns = true;


            if (grid.Columns.FirstOrDefault(x => x.MappingName == "Texto") != null)
                grid.Columns["Texto"].Width = 400;
            if (grid.Columns.FirstOrDefault(x => x.MappingName == "Obs") != null)
                grid.Columns["Obs"].Width = 400;
            if (grid.Columns.FirstOrDefault(x => x.MappingName == "Ico") != null)
                grid.Columns["Ico"].Width = 10;
        }

        #endregion Ajusta colunas




        #endregion DataGridView

        #region Y_DateTime_Picker
        public static void FormataCampoDateTimerPicker(DateTimePicker dtp)
        {
        }
        #endregion  Y_

        #region Y_TextBox

        /// <summary>
        /// Evento de Digitação - Somente números e 1 . (ponto) para moeda 
        /// Evento de KeyPress deve conter esta função
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void ChecaDigitacaoCampoDecimal(object sender, KeyPressEventArgs e)
        {
            // Rejects any key that is not a control key such as backspace, not a digit and not
            // '.', so minus signs and commas cannot be typed.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) &&
                (e.KeyChar != '.'))
            {
                e.Handled = true;
            }
            // only allow one decimal point
            if (e.KeyChar == '.'
                && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                // Second rule: a '.' is rejected when the text already has one. Example: text
                // "12.5" rejects another '.', while "125" accepts it. The check looks at the whole
                // text, not the selection, so a selected '.' cannot be overtyped with a new '.'.
                // sender must be a TextBox.
                e.Handled = true;
            }
        }

        /// <summary>
        /// FindString finds the first item whose text starts with valor, ignoring case. On a match
        /// it selects that item and returns its index; otherwise it returns -1 and leaves the
        /// current selection alone.
        /// </summary>
        public static int ChecaValorDigitadoComboAutoComplete(string valor, ComboBox componente)
        {
            int posicao = componente.FindString(valor);

            if (posicao == -1) return -1;

            componente.SelectedIndex = posicao;
            return posicao;
        }

        /// <summary>
        /// Evento de saída do campo. Faz a checagem para ver se só contém números.
        /// Evento de Leave deve conter esta função
        /// </summary>
        /// <param name="textBox"></param>
        /// <param name="e"></param>
        public static void ChecaSaidaCampoDecimal(object textBox, EventArgs e)
        {
            // textBox must be a TextBox, or the cast throws. For text that StringSomenteNumeros
            // rejects, it clears the box, puts the focus back and throws, so the exception leaves
            // the Leave handler and the caller decides how it is reported.
            TextBox limpaTB = (TextBox)textBox;

            if (!StringSomenteNumeros(limpaTB.Text))
            {
                limpaTB.Text = "";
                limpaTB.Focus();
                throw new Exception("Por favor, digite somente números!");

            }
        }

        #endregion Y_TextBox

        #region Y_DataGrid
        /// <summary>
        /// Grows an unbound grid as the user types. When the current cell is on the last row, a
        /// blank row is added and editing starts on the "Produto" cell of the current row (index
        /// linha), not on the added one. The grid needs a current cell, a Produto column and no
        /// DataSource, because Rows.Add is not allowed on a bound grid.
        /// </summary>
        public static void ControlaLinhasGridDinamico(DataGridView grid)
        {
            int linha = grid.CurrentCell.RowIndex;
            // Example: with 3 rows and current row index 2, 2 + 1 == 3, so this is the last row.
            bool ultimaLinha = linha + 1 == grid.Rows.Count;

            if (ultimaLinha)
            {
                grid.Rows.Add(new[] { "" });
                grid.Rows[linha].Selected = true;
                grid.Rows[linha].Cells["Produto"].Selected = true;
                grid.BeginEdit(true);
                grid.CurrentCell = grid.Rows[linha].Cells["Produto"];
            }

        }

        /// <summary>
        /// Sets only the background of the alternating rows. The other rows keep the default style.
        /// </summary>
        public static void AlternaCorLinhasGrid(DataGridView grid)
        {
            grid.AlternatingRowsDefaultCellStyle.BackColor = Color.WhiteSmoke;
        }

        /// <summary>
        /// Adds a QueryRowStyle handler on every call, so calling it twice attaches two identical
        /// handlers. Data rows with an even RowIndex get Beige and odd ones get White. Headers and
        /// other row types are left untouched.
        /// </summary>
        public static void AlternaCorLinhasGrid(SfDataGrid grid)
        {
            grid.QueryRowStyle += new Syncfusion.WinForms.DataGrid.Events.QueryRowStyleEventHandler((object o, Syncfusion.WinForms.DataGrid.Events.QueryRowStyleEventArgs e) =>
            {
                if (e.RowType == Syncfusion.WinForms.DataGrid.Enums.RowType.DefaultRow)
                {
                    if (e.RowIndex % 2 == 0)
                        e.Style.BackColor = Color.Beige;
                    else
                        e.Style.BackColor = Color.White;
                }
            });
        }

        /// <summary>
        /// A plain layout panel on a tab page, group box or form: its controls in rows, in the
        /// order they are added. With a height, it docks at the given side instead of filling.
        /// </summary>
        public static FlowLayoutPanel Painel(Control pai, DockStyle lado = DockStyle.Fill, int altura = 0)
        {
            // The panel is added to pai here, so callers only need to fill it. A height of 0 or
            // less keeps the panel's default height.
            FlowLayoutPanel painel = new FlowLayoutPanel { Dock = lado, AutoScroll = true };
            if (altura > 0) painel.Height = altura;
            pai.Controls.Add(painel);
            return painel;
        }

        /// <summary>
        /// A caption and the field it names, side by side at fixed widths, so every pair takes the
        /// same room and the rows of a layout panel line up.
        /// </summary>
        public static void Campo(Control painel, Label rotulo, string texto, Control campo)
        {
            // The caption is fixed at 130x23 and right-aligned, and the field at width 170, so
            // each caption ends right next to its field.
            rotulo.AutoSize = false;
            rotulo.Size = new Size(130, 23);
            rotulo.TextAlign = ContentAlignment.MiddleRight;
            rotulo.Text = texto;
            campo.Width = 170;
            // A Label used as the field shows its read-only text left-aligned against the caption.
            if (campo is Label valor) valor.TextAlign = ContentAlignment.MiddleLeft;
            painel.Controls.Add(rotulo);
            painel.Controls.Add(campo);
        }

        /// <summary>
        /// Cell event handler: when the cell entered is read-only, it sends a Right arrow key so
        /// focus moves on. Consecutive read-only cells are skipped one at a time, because each
        /// entry fires the event again. SendKeys targets the active window, so this only works
        /// while the grid's form has focus.
        /// </summary>
        public static void EvGridPulaReadOnly(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            bool readOnly = dgv[e.ColumnIndex, e.RowIndex].ReadOnly;
            if (readOnly)
                SendKeys.Send("{Right}");
        }

        /// <summary>
        /// Same behavior as EvGridPulaReadOnly, for callers that already hold the grid.
        /// </summary>
        public static void GridPulaReadOnly(DataGridView grid, DataGridViewCellEventArgs e)
        {
            bool readOnly = grid[e.ColumnIndex, e.RowIndex].ReadOnly;

            if (readOnly)
                SendKeys.Send("{Right}");
        }

        /// <summary>
        /// Permite ao UserControl de datagridview que tem como conteiner o tabcontrol, pular para o proximo componente com 
        /// a tecla Seta para a Direira (END)
        /// Habilitar no tabControl a propriedade de ControlKeyCode.
        /// </summary>
        public static void HabilitaPularCamposDataDateTimePicker()
        {
            // The key goes to whichever control has focus when Windows processes it.
            SendKeys.Send("{Right}");
        }

        /// <summary>
        /// Evento KEYPRESS do componente datetime
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void EvHabilitaPularCamposDataDateTimePicker(object sender, EventArgs e)
        {
            // Event-handler form of HabilitaPularCamposDataDateTimePicker. Its arguments are not
            // used.
            SendKeys.Send("{Right}");
        }

        /// <summary>
        /// Para o campo com a data, o foco vai para variavel dia. Assim pode utilizar as teclas para setar o valor 
        /// no componente.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void FocaDiaDataDateTimePicker(object sender, EventArgs e)
        {
            SendKeys.Send("{HOME}");
        }



        #endregion Y_DataGrid

        #region Y_Validações de Componentes

        /// <summary>
        /// ValidateChildren raises Validating on the form's child controls. Its result is
        /// discarded, so this only runs the validation handlers and any ErrorProvider messages they
        /// set.
        /// </summary>
        public static void ValidaComponentesTela(Form tela)
        {
            if (tela == null) return;
            tela.ValidateChildren();
        }

        /// <summary>
        /// Reads back the errors that validation left on cmErro. A UserControl counts by its own
        /// error, and every control with children counts by the errors of its direct children.
        /// GetError returns an empty string when there is no error, so any text marks the screen
        /// invalid.
        /// </summary>
        public static bool ValidaComponentesTela(Control.ControlCollection componentes, ErrorProvider cmErro)
        {
            bool isValido = true;

            foreach (var item in componentes)
            {
                var ctr = (Control)item;

                if (ctr is UserControl)
                {
                    if (cmErro.GetError(ctr).Length > 0 && cmErro.GetError(ctr) != "")
                        isValido = false;
                }

                if (ctr.Controls.Count > 0)
                {
                    foreach (var veriItem in ctr.Controls)
                    {
                        if (cmErro.GetError((Control)veriItem).Length > 0 && cmErro.GetError((Control)veriItem) != "")
                            isValido = false;
                    }
                }
            }

            return isValido;
        }

        /// <summary>
        /// Returns false at once for a null form. Otherwise it runs ValidateChildren first so the
        /// handlers fill cmErro, then scans the controls like the two-argument overload.
        /// </summary>
        public static bool ValidaComponentesTela(Form tela, Control.ControlCollection componentes, ErrorProvider cmErro)
        {
            bool isValido = true;

            if (tela == null) return false;

            tela.ValidateChildren();

            foreach (var item in componentes)
            {
                var ctr = (Control)item;

                if (ctr is UserControl)
                {
                    if (cmErro.GetError(ctr).Length > 0 && cmErro.GetError(ctr) != "")
                        isValido = false;
                }

                if (ctr.Controls.Count > 0)
                {
                    foreach (var veriItem in ctr.Controls)
                    {
                        if (cmErro.GetError((Control)veriItem).Length > 0 && cmErro.GetError((Control)veriItem) != "")
                            isValido = false;
                    }
                }
            }

            return isValido;
        }
        #endregion Y_Validações de Componentes

        #region Y_Conversões

        /// <summary>
        /// Builds columns from each grid column's Name, ValueType and HeaderText (as Caption), then
        /// copies cell values row by row. The same object array is reused for every row, and
        /// Rows.Add copies its values into a new DataRow. Any failure is rethrown with a prefix and
        /// only the inner message.
        /// </summary>
        public static DataTable ConverteGridParaTable(DataGridView dataGrid)
        {
            try
            {
                DataTable dtGridViewTable = new DataTable();
                foreach (DataGridViewColumn column in dataGrid.Columns)
                {
                    dtGridViewTable.Columns.Add(column.Name, column.ValueType);
                    dtGridViewTable.Columns[column.Name].Caption = column.HeaderText;
                }

                object[] row = new object[dataGrid.Columns.Count];
                foreach (DataGridViewRow itemRow in dataGrid.Rows)
                {
                    for (int i = 0; i < itemRow.Cells.Count; i++)
                    {
                        row[i] = itemRow.Cells[i].Value;
                    }
                    dtGridViewTable.Rows.Add(row);
                }
                return dtGridViewTable;
            }
            catch (Exception e)
            {
                throw new Exception("UtilTortaVio _ Falha em Converte Grip para table. " + e.Message);
            }
        }

        /// <summary>
        /// Exports what an SfDataGrid shows: visible columns in grid order and rows from
        /// View.Records, the grid's current view. Each column is typed from the bound objects'
        /// property named by MappingName. One-level dotted paths such as "Cliente.Nome" are
        /// resolved through the parent property. cabecalhosColunas maps each column name to its
        /// header text. The table is named GeraSlug(nome, 45), and its Locale defaults to pt-BR.
        /// </summary>
        public static DataTable ConverteGridParaTable(SfDataGrid dgv, string nome, out Dictionary<string, string> cabecalhosColunas, CultureInfo regiao = null)
        {
            DataTable dt = new();
            cabecalhosColunas = new Dictionary<string, string>();

            dt.TableName = GeraSlug(nome, 45);

            // pega a fonte de dados
            var records = dgv.View.Records;

            // cria as colunas relacionadas com as colunas visíveis do SfDataGrid
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(records[0].Data);

            foreach (var col in dgv.Columns)
            {
                // adiciona somente as colunas visíveis
                if (!col.Visible)
                    continue;

                // obtem o mapeamento da coluna - o nome do campo do modelo
                string mapping = col.MappingName;
                string titAC = col.HeaderText;

                // obtem o tipo do campo
                PropertyDescriptor field = null;

                // Dotted mapping: looks up the first segment on the record type, then the second
                // among that property's child properties, so only two segments are used. Each step
                // falls back to a property named with the full dotted text.
                if (mapping.Contains("."))
                {
                    // procura a propriedade dentro da propriedade
                    PropertyDescriptor parent = props.Find(mapping.Split('.')[0], true) ?? props.Find(mapping, true);
                    field = parent.GetChildProperties().Find(mapping.Split('.')[1], true) ?? props.Find(mapping, true);
                }
                else
                    field = props.Find(mapping, true);

                // adiciona a coluna se não for oculto
                if (field == null)
                {
                    // With no matching property, the column is left out of both the table and the
                    // header dictionary.
                    continue;
                }

                // DataColumn cannot hold Nullable<T>, so int? becomes int and so on. Null values
                // are stored as DBNull.
                var tipo = Nullable.GetUnderlyingType(field.PropertyType) ?? field.PropertyType;

                DataColumn dataCol = new DataColumn();
                dataCol.ColumnName = mapping;
                dataCol.DataType = tipo;
                dt.Columns.Add(dataCol);

                //Alimenta o dicionario com os cabecalhos
                cabecalhosColunas.Add(mapping, titAC);
            }

            // loop nas linhas e cria a matriz de strings, contendo os dados de cada campo
            // a ordem dos campos segue a definida no grid (suporta orders alterados pelo usuário)
            foreach (var record in records)
            {
                // Records with no data object are skipped, so the table can have fewer rows than
                // the view.
                if (record.Data == null)
                {
                    continue;
                }

                // incluí uma nova linha
                var row = dt.NewRow();

                // loop nos campos
                foreach (DataColumn col in dt.Columns)
                {
                    string propriedade = col.ColumnName;

                    PropertyDescriptor parentField = null;

                    // Dotted column: reads the first-level object by reflection. When that object
                    // is null, the cell falls back to a property with the full dotted name, or to
                    // DBNull when there is none.
                    if (propriedade.Contains("."))
                    {
                        // Procura o nome do objeto da coleção
                        var objeto = record.Data.GetType()?.GetProperty(propriedade.Split('.')[0])?.GetValue(record.Data);
                        if (objeto != null)
                        {
                            // Procura o nome da propriedade do objeto
                            PropertyInfo objPropriedade = objeto.GetType().GetProperty(propriedade.Split('.')[1]);
                            var value = objPropriedade.GetValue(objeto, null);
                            row[propriedade] = value;
                            continue;
                        }
                        else
                        {
                            parentField = props.Find(propriedade, true);
                            row[propriedade] =
                                parentField?.GetValue(record.Data) ?? DBNull.Value;
                            continue;
                        }
                    }
                    else
                    {
                        parentField = props.Find(propriedade, true);
                        row[propriedade] =
                            parentField.GetValue(record.Data) ?? DBNull.Value;
                        continue;
                    }


                }
                dt.Rows.Add(row);
            }

            // dt.Locale sets the culture the table uses for its culture-sensitive string
            // comparisons, such as sorting and filtering.
            regiao = regiao == null ? new CultureInfo("pt-BR") : regiao;
            dt.Locale = regiao;

            return dt;
        }
        /// <summary>
        /// Same conversion as the DataGridView overload, from separate column and row collections
        /// and without the wrapping exception. Each row must have no more cells than there are
        /// columns, or the index into row goes out of range.
        /// </summary>
        public static DataTable ConverteGridParaTable(DataGridViewColumnCollection columns, DataGridViewRowCollection rows)
        {
            DataTable dtGridViewTable = new DataTable();
            foreach (DataGridViewColumn column in columns)
            {
                dtGridViewTable.Columns.Add(column.Name, column.ValueType);
                dtGridViewTable.Columns[column.Name].Caption = column.HeaderText;
            }

            object[] row = new object[columns.Count];
            foreach (DataGridViewRow itemRow in rows)
            {
                for (int i = 0; i < itemRow.Cells.Count; i++)
                {
                    row[i] = itemRow.Cells[i].Value;
                }
                dtGridViewTable.Rows.Add(row);
            }

            return dtGridViewTable;
        }

        /// <summary>
        /// Reflects over the public properties of T, not those of runtime subclasses. It makes one
        /// column per property with Nullable unwrapped, then one row per item with null values
        /// stored as DBNull. An empty list gives a table with columns and no rows. A null list
        /// throws in the foreach.
        /// </summary>
        public static DataTable ConverteListaParaTable<T>(List<T> data)
        {

            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(T));

            DataTable table = new DataTable();
            foreach (PropertyDescriptor prop in properties)
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);

            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in properties)
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                table.Rows.Add(row);
            }

            return table;
        }


        public static void EvGridConverteTextosMaiuscula(object componente, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridView dg = (DataGridView)componente;
            // Handler for the grid's editing-control event: a text cell's editing TextBox switches
            // to upper-case casing, so typed letters appear in capitals. Combo, check and other
            // editing controls are left alone.
            if (dg.EditingControl.GetType() == typeof(DataGridViewTextBoxEditingControl))
            {
                ((TextBox)((DataGridViewTextBoxEditingControl)dg.EditingControl)).CharacterCasing = CharacterCasing.Upper;
            }
        }
        #endregion Y_Conversões

        #region Checagem de informações de Campos Inf e Sup de componentes


        public static void EvChecaCamposInfSup(Form formulario, object componente, EventArgs e)
        {
            string tipoCampo = "";
            string campo = "";
            string nomeExibicao = "";
            string valor = "";

            //variaveis de controle de tipos de componentes
            if (componente.GetType() == typeof(TextBox))
            {
                var campoVerificar = (TextBox)componente;
                campo = TrataNomeComponente(campoVerificar.Name);
                nomeExibicao = TrataNomeExibicaoComponente(campoVerificar.AccessibleName, campo);
                tipoCampo = "texto";
                valor = campoVerificar.Text;

                //Para campos vazios, nem chama a checagem.
                if (StringVaziaNulaEmBranco(valor)) return;

            }
            else if (componente.GetType() == typeof(DateTimePicker))
            {
                var campoVerificar = (DateTimePicker)componente;
                campo = campoVerificar.Name;
                // A name with neither "Inf" nor "Sup" leaves sinalParaAplicarReset false, so the
                // check always runs for it.
                bool sinalParaAplicarReset = false;

                //para campos Inf/Sup Data
                if (campo.IndexOf("Inf") > -1)
                    sinalParaAplicarReset = Modelo._Util.Util.ChecaDataInfEmBranco(campoVerificar.Value);
                else if (campo.IndexOf("Sup") > -1)
                    sinalParaAplicarReset = Modelo._Util.Util.ChecaDataSupEmBranco(campoVerificar.Value);

                campo = TrataNomeComponente(campo);
                nomeExibicao = TrataNomeExibicaoComponente(campoVerificar.AccessibleName, campo);
                tipoCampo = "data";

                // A value equal to that side's blank default (per ChecaDataInfEmBranco or
                // ChecaDataSupEmBranco) skips the pair check entirely.
                if (sinalParaAplicarReset) return;
                // In "verificar" mode the two pickers are normalized and "" is returned. The
                // returned text is not used here.
                ChecaCamposInfSupDateTime(formulario, campo, "", "verificar");
            }
            else
                ExibeErro("Função checaValoresInfSup não suporta o tipo de campo " + componente.GetType().Name, "Erro!");
        }

        /// <summary>
        /// Busca a chave do item selecionado.
        /// </summary>
        /// <param name="cm">Objeto ComboBox</param>
        public static string ChecaValorDigitadoComboBox(ComboBox cm, string nome)
        {
            // Prefix search ignoring case, like ChecaValorDigitadoComboAutoComplete. No match
            // shows a warning naming the value and the combo's current text, then returns "". A
            // match selects the item and returns its SelectedValue as text, or null when the combo
            // has no selected value.
            int pos = cm.FindString(nome);

            if (pos == -1)
            {
                UtilTortaVio.ExibeAlerta("O valor " + nome + " não existe no campo " + cm.Text, "Valor não encontrado");
                return "";
            }

            cm.SelectedIndex = pos;
            return cm.SelectedValue?.ToString();
        }

        /// <summary>
        /// Normalizes a text range pair found by name (PrefComponente + nomeCampo + PrefInf or
        /// PrefSup). A control with each name must exist: Find(...)[0] throws on no match, and the
        /// null check only catches a control that is not a TextBox. With a non-blank valorEditando
        /// it fills a blank side from the other and sorts the two. With a blank one it keeps both
        /// as typed, trimmed. Both boxes are rewritten and the pair is returned.
        /// </summary>
        public static List<string> ChecaCamposInfSupTexto(Form formulario, string nomeCampo, string valorEditando = "")
        {
            var campoInformacaoIniciaL = Modelo._Util.Util.PrefComponente() + nomeCampo + Modelo._Util.Util.PrefInf();
            var campoInformacaoFinaL = Modelo._Util.Util.PrefComponente() + nomeCampo + Modelo._Util.Util.PrefSup();

            string campoInformacaoInicialVerificar = "",
                   campoInformacaoFinalVerificar = "";

            List<string> lista = new List<string>();

            bool temInicioBranco = false, temFimBranco = false;
            //Não pode checar, pois pode ser apenas uma criticação                          
            bool checar = StringVaziaNulaEmBranco(valorEditando);

            // Find with searchAllChildren true searches nested containers, so the pair can sit
            // inside panels or tab pages.
            TextBox cmInfoInicial = formulario.Controls.Find(campoInformacaoIniciaL, true)[0] as TextBox;
            TextBox cmInfoFinal = formulario.Controls.Find(campoInformacaoFinaL, true)[0] as TextBox;

            if (cmInfoInicial == null || cmInfoFinal == null)
                throw new Exception("Erro ao referenciar o componente Texto nome " + campoInformacaoIniciaL + " ou " + campoInformacaoFinaL);

            temFimBranco = StringVaziaNulaEmBranco(cmInfoFinal.Text);
            temInicioBranco = StringVaziaNulaEmBranco(cmInfoInicial.Text);
            checar = StringVaziaNulaEmBranco(valorEditando);

            campoInformacaoInicialVerificar = temInicioBranco ? "" : cmInfoInicial.Text.Trim();
            campoInformacaoFinalVerificar = temFimBranco ? "" : cmInfoFinal.Text.Trim();

            // Examples with valorEditando set: Inf "B" and Sup blank gives ["B","B"]; Inf "Z" and
            // Sup "A" gives ["A","Z"] and swaps the boxes. The sort uses string order, so "10"
            // comes before "9".
            if (!checar)
            {

                if (!temInicioBranco & temFimBranco)
                {
                    campoInformacaoFinalVerificar = campoInformacaoInicialVerificar;
                }
                else if (temInicioBranco && !temFimBranco)
                {
                    campoInformacaoInicialVerificar = campoInformacaoFinalVerificar;
                }

                lista.AddRange(new List<string> { campoInformacaoInicialVerificar, campoInformacaoFinalVerificar });
                lista = lista.OrderBy(x => x).ToList();

                campoInformacaoInicialVerificar = lista[0];
                campoInformacaoFinalVerificar = lista[1];
            }
            else
            {
                lista.AddRange(new List<string> { campoInformacaoInicialVerificar, campoInformacaoFinalVerificar });
            }

            //Insere os valores verificados nos componentens para serem pesquisados
            cmInfoInicial.Text = campoInformacaoInicialVerificar;
            cmInfoFinal.Text = campoInformacaoFinalVerificar;

            return lista;
        }

        /// <summary>
        /// Same flow as the text version, but it reads and writes SelectedValue. When both sides
        /// end up blank, an empty list is returned instead of two empty strings, so callers can
        /// test Count == 0.
        /// </summary>
        public static List<string> ChecaCamposInfSupComboBox(Form formulario, string nomeCampo, string valorEditando = "")
        {
            List<string> lista = new List<string>();

            var campoInformacaoIniciaL = Modelo._Util.Util.PrefComponente() + nomeCampo + Modelo._Util.Util.PrefInf();
            var campoInformacaoFinaL = Modelo._Util.Util.PrefComponente() + nomeCampo + Modelo._Util.Util.PrefSup();

            string campoInformacaoInicialVerificar = "",
                   campoInformacaoFinalVerificar = "";

            bool temInicioBranco = false, temFimBranco = false;
            //Não pode checar, pois pode ser apenas uma criticação                          
            bool checar = StringVaziaNulaEmBranco(valorEditando);

            ComboBox cmInfoInicial = formulario.Controls.Find(campoInformacaoIniciaL, true)[0] as ComboBox;
            ComboBox cmInfoFinal = formulario.Controls.Find(campoInformacaoFinaL, true)[0] as ComboBox;

            if (cmInfoInicial == null || cmInfoFinal == null)
                throw new Exception("Erro ao referenciar o componente Texto nome " + campoInformacaoIniciaL + " ou " + campoInformacaoFinaL);

            temFimBranco = StringVaziaNulaEmBranco(cmInfoFinal.SelectedValue?.ToString());
            temInicioBranco = StringVaziaNulaEmBranco(cmInfoInicial.SelectedValue?.ToString());
            checar = StringVaziaNulaEmBranco(valorEditando);

            // SelectedValue?.ToString() with ?? "" turns a combo with no selection into an empty
            // side.
            campoInformacaoInicialVerificar = temInicioBranco ? "" : cmInfoInicial.SelectedValue?.ToString()?.Trim() ?? "";
            campoInformacaoFinalVerificar = temFimBranco ? "" : cmInfoFinal.SelectedValue?.ToString()?.Trim() ?? "";

            if (!checar)
            {

                if (!temInicioBranco & temFimBranco)
                {
                    campoInformacaoFinalVerificar = campoInformacaoInicialVerificar;
                }
                else if (temInicioBranco && !temFimBranco)
                {
                    campoInformacaoInicialVerificar = campoInformacaoFinalVerificar;
                }

                lista.AddRange(new List<string> { campoInformacaoInicialVerificar, campoInformacaoFinalVerificar });
                lista = lista.OrderBy(x => x).ToList();

                campoInformacaoInicialVerificar = lista[0];
                campoInformacaoFinalVerificar = lista[1];
            }
            else
            {
                lista.AddRange(new List<string> { campoInformacaoInicialVerificar, campoInformacaoFinalVerificar });
            }

            //Insere os valores verificados nos componentens para serem pesquisados
            cmInfoInicial.SelectedValue = campoInformacaoInicialVerificar;
            cmInfoFinal.SelectedValue = campoInformacaoFinalVerificar;

            if (StringVaziaNulaEmBranco(campoInformacaoInicialVerificar) && StringVaziaNulaEmBranco(campoInformacaoFinalVerificar))
                lista = new List<string>();

            return lista;
        }

        /// <summary>
        /// DateTime range pair. checar is true when valorEditando counts as the blank lower date
        /// (per ChecaDataInfEmBranco), and the pair is then returned as read. Otherwise a blank
        /// upper date becomes the end of the day five years from now, and a blank lower date copies
        /// the upper one. The two dates are then put in ascending order and written back.
        /// </summary>
        public static List<DateTime> ChecaCamposInfSupDateTime(Form formulario, string nomeCampo, DateTime valorEditando)
        {
            List<DateTime> lista = new List<DateTime>();

            var campoInformacaoIniciaL = Modelo._Util.Util.PrefComponente() + nomeCampo + Modelo._Util.Util.PrefInf();
            var campoInformacaoFinaL = Modelo._Util.Util.PrefComponente() + nomeCampo + Modelo._Util.Util.PrefSup();

            string campoInformacaoInicialVerificar = "",
                campoInformacaoFinalVerificar = "";

            // These defaults are overwritten with the pickers' values before use.
            DateTime dtInicial = Modelo._Util.Util.PadraoDataEmBrancoInf();
            DateTime dtFinal = Modelo._Util.Util.PadraoDataEmBrancoSup();

            bool temInicioBranco, temFimBranco;
            //Não pode checar, pois pode ser apenas uma criticação                                 
            bool checar = Modelo._Util.Util.ChecaDataInfEmBranco(valorEditando);

            DateTimePicker cmInfoInicial = formulario.Controls.Find(campoInformacaoIniciaL, true)[0] as DateTimePicker;
            DateTimePicker cmInfoFinal = formulario.Controls.Find(campoInformacaoFinaL, true)[0] as DateTimePicker;

            if (cmInfoInicial == null || cmInfoFinal == null)
                throw new Exception("Erro ao referenciar o componente Texto nome " + campoInformacaoIniciaL + " ou " + campoInformacaoFinaL);

            temInicioBranco = Modelo._Util.Util.ChecaDataInfEmBranco(cmInfoInicial.Value);
            temFimBranco = Modelo._Util.Util.ChecaDataSupEmBranco(cmInfoFinal.Value);

            dtInicial = cmInfoInicial.Value;
            dtFinal = cmInfoFinal.Value;


            if (!checar)
            {

                if (!temInicioBranco & temFimBranco)
                {
                    // Example: lower date set and upper blank gives an upper date of DataFimDia
                    // applied to now plus five years.
                    dtFinal = Modelo._Util.Util.DataFimDia(DateTime.Now.AddYears(5));
                }
                else if (temInicioBranco && !temFimBranco)
                {
                    dtInicial = dtFinal;
                }

                lista.AddRange(new List<DateTime> { dtInicial, dtFinal });
                lista = lista.OrderBy(x => x).ToList();

                dtInicial = lista[0];
                dtFinal = lista[1];
            }
            else
            {
                lista.AddRange(new List<DateTime> { dtInicial, dtFinal });
            }

            //Insere os valores verificados nos componentens para serem pesquisados
            cmInfoInicial.Value = dtInicial;
            cmInfoFinal.Value = dtFinal;

            return lista;
        }

        /// <summary>
        /// Normalizes a date range pair. Only when modo is exactly "gerarString" does it return a
        /// SQL between clause; any other modo, the default text included, returns "" after
        /// adjusting the pickers. A tabela "o" becomes the prefix "o.". Example in gerarString
        /// mode: tabela "o" and nomeCampo "Emissao" give "o.Emissao between '&lt;inicio&gt;' and
        /// '&lt;fim&gt;' ", with both dates in FormatoCurtoDataBr. Both sides blank give "".
        /// </summary>
        public static string ChecaCamposInfSupDateTime(Form formulario, string nomeCampo, string tabela = "", string modo = "gerarString | verificar")
        {
            tabela = "" == tabela ? "" : tabela + ".";

            var campoInformacaoIniciaL = Modelo._Util.Util.PrefComponente() + nomeCampo + Modelo._Util.Util.PrefInf();
            var campoInformacaoFinaL = Modelo._Util.Util.PrefComponente() + nomeCampo + Modelo._Util.Util.PrefSup();

            string inicio = "";
            string fim = "";

            bool temInicioEmBranco = false, temFimEmBranco = false;
            // Both pickers must exist, because Find(...)[0] throws on no match and there is no
            // null check before .Value.
            DateTimePicker cmInfoInicial = formulario.Controls.Find(campoInformacaoIniciaL, true)[0] as DateTimePicker;
            DateTimePicker cmInfoFinal = formulario.Controls.Find(campoInformacaoFinaL, true)[0] as DateTimePicker;

            temInicioEmBranco = Modelo._Util.Util.ChecaDataInfEmBranco(cmInfoInicial.Value);
            temFimEmBranco = Modelo._Util.Util.ChecaDataSupEmBranco(cmInfoFinal.Value);

            //Caso já venha valor, eles serão mantidos
            inicio = temInicioEmBranco ? "" : cmInfoInicial.Value.ToString(Modelo._Util.Util.FormatoCurtoDataBr());
            fim = temFimEmBranco ? "" : cmInfoFinal.Value.ToString(Modelo._Util.Util.FormatoCurtoDataBr());

            //Avalia se o textbox está mesmo em branco, caso contrário o valor será mantido.

            if (temInicioEmBranco & temFimEmBranco)
            //Caso o campo esteja em branco, a função retornará uma string vazia "". 
            {
                inicio = "";
                fim = "";
            }
            else if (!temInicioEmBranco & temFimEmBranco)
            {
                // Upper side blank: it takes the lower date when that date lies in the future, and
                // the current time otherwise, so the range never ends before it starts.
                DateTime dtAtual = DateTime.Now;

                if (cmInfoInicial.Value > dtAtual)
                {
                    cmInfoFinal.Value = cmInfoInicial.Value;
                    fim = inicio;
                }
                else
                {
                    cmInfoFinal.Value = dtAtual;
                    fim = dtAtual.ToString(Modelo._Util.Util.FormatoCurtoDataBr());
                }


            }
            else if (temInicioEmBranco && !temFimEmBranco)
            {
                // Lower side blank: the picker is checked and set to the blank-lower default, and
                // inicio uses that default's string form, so the clause covers everything up to
                // fim.
                cmInfoInicial.Checked = true;
                cmInfoInicial.Value = Modelo._Util.Util.PadraoDataEmBrancoInf();
                inicio = Modelo._Util.Util.PadraoDataEmBrancoInfStr();
            }
            else if (!temInicioEmBranco && !temFimEmBranco)
            {
                //verifica se a datas estão trocadas e inverte
                if (cmInfoInicial.Value > cmInfoFinal.Value)
                {
                    // Both set but reversed: the picker values and the strings are swapped
                    // together, so the controls and the returned text agree.
                    DateTime dtInicialTemp = cmInfoFinal.Value;
                    string sInicialTemp = fim;

                    cmInfoFinal.Value = cmInfoInicial.Value;
                    fim = inicio;

                    cmInfoInicial.Value = dtInicialTemp;
                    inicio = sInicialTemp;
                }
            }

            FormataCampoDateTimerPicker(cmInfoInicial);
            FormataCampoDateTimerPicker(cmInfoFinal);

            // All three non-empty cases build the same clause. They differ only in how inicio and
            // fim were filled above.
            if ("gerarString" == modo)
            {
                if (temInicioEmBranco & temFimEmBranco)
                {
                    return "";
                }
                else if (!temInicioEmBranco & temFimEmBranco)
                {
                    //select * from orcamentos where [dataEmissao] between '[data inicio]' and  '[data fim]'
                    return tabela + nomeCampo + " between '" + inicio + "' and '" + fim + "' ";
                }
                else if (temInicioEmBranco && !temFimEmBranco)
                {
                    //select * from orcamentos where [dataEmissao] between '[data inicio]' and '[data fim]'
                    return tabela + nomeCampo + " between '" + inicio + "' and '" + fim + "' ";
                }
                else if (!temInicioEmBranco && !temFimEmBranco)
                {
                    //select * from orcamentos where [dataEmissao] between '[data inicio]' and '[data fim]'
                    return tabela + nomeCampo + " between '" + inicio + "' and '" + fim + "' ";
                }
            }
            return "";
        }


        #endregion Checagem de informações de Campos Inf e Sup de componentes

        #region Y_ComboBox

        #region insere valor em combobox

        public static void InsereValoresComboBox(Form formulario, DataSet ds, string nomeCampo)
        {
            // Adds a blank first row through InsereValorEmBrancoDS to the first table of the
            // DataSet, then binds it to the named combo.
            DataTable dt = Persistencia._Util.UtilPersistencia.InsereValorEmBrancoDS(ds.Tables[0]);
            InsereValoresComboBox(formulario, dt, nomeCampo);
        }

        public static void InsereValoresComboBox(Form formulario, DataTable dt, string nomeCampo)
        {
            // The combo is looked up by exact name anywhere on the form. A missing or non-ComboBox
            // control leaves obj null, and the next line throws. A new BindingContext gives this
            // combo its own position, so sharing a table with another combo does not make them
            // select together. The table must have Nome and Codigo columns.
            ComboBox obj = formulario.Controls.Find(nomeCampo, true).FirstOrDefault() as ComboBox;

            obj.DataSource = dt;
            obj.BindingContext = new BindingContext();
            obj.DisplayMember = "Nome";
            obj.ValueMember = "Codigo";
        }

        public static void InsereValoresComboBoxInfSup(Form formulario, DataSet ds, string nomeGeralCampo, bool autoComplete = false)
        {
            // The blank row is added to the DataSet's first table before both range combos are
            // bound to it.
            DataTable dt = Persistencia._Util.UtilPersistencia.InsereValorEmBrancoDS(ds.Tables[0]);
            InsereValoresComboBoxInfSup(formulario, dt, nomeGeralCampo, autoComplete);
        }

        public static void InsereValoresComboBoxInfSup(Form formulario, DataTable dt, string nomeGeralCampo, bool autoComplete = false)
        {
            // Binds both range combos to the same table. Each gets its own BindingContext, without
            // which picking a row in one would move the other. Both accept typed text (DropDown)
            // and get a drop-down width fitted to their items. autoComplete adds
            // suggest-and-append from the list items.
            string campoInfo = Modelo._Util.Util.PrefComponente() + nomeGeralCampo + Modelo._Util.Util.PrefInf();
            string campoSup = Modelo._Util.Util.PrefComponente() + nomeGeralCampo + Modelo._Util.Util.PrefSup();

            ComboBox cbCampoInfo = formulario.Controls.Find(campoInfo, true).FirstOrDefault() as ComboBox;
            ComboBox cbCampoSup = formulario.Controls.Find(campoSup, true).FirstOrDefault() as ComboBox;

            cbCampoInfo.DropDownStyle = ComboBoxStyle.DropDown;
            cbCampoSup.DropDownStyle = ComboBoxStyle.DropDown;

            cbCampoInfo.DataSource = dt;
            cbCampoSup.DataSource = dt;

            cbCampoInfo.BindingContext = new BindingContext();
            cbCampoSup.BindingContext = new BindingContext();

            cbCampoInfo.DisplayMember = "Nome";
            cbCampoInfo.ValueMember = "Codigo";

            cbCampoSup.DisplayMember = "Nome";
            cbCampoSup.ValueMember = "Codigo";

            AjustaLarguraComboboxAuto(cbCampoInfo);
            AjustaLarguraComboboxAuto(cbCampoSup);

            if (autoComplete)
            {
                cbCampoInfo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                cbCampoInfo.AutoCompleteSource = AutoCompleteSource.ListItems;

                cbCampoSup.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                cbCampoSup.AutoCompleteSource = AutoCompleteSource.ListItems;
            }

        }

        /// <summary>
        /// Measures each item's text with a temporary Label's PreferredWidth and sets the drop-down
        /// to the widest item plus 30 pixels. Example: items measuring 80, 140 and 95 give 170.
        /// With no items the width is 30.
        /// </summary>
        public static void AjustaLarguraComboboxAuto(ComboBox combobox)
        {
            //Funcao para ajustar a largura do desplegavel do combobox mediante o conteudo
            int width = 0;
            int newWidth;
            Label lbl = new Label();
            foreach (var item in combobox.Items)
            {
                lbl.Text = item.ToString();
                newWidth = lbl.PreferredWidth;

                if (newWidth > width)
                {
                    width = newWidth;
                }
            }
            lbl.Dispose();
            combobox.DropDownWidth = width + 30;
        }


        public static void InsereValoresComboBoxInfSup<T>(Form formulario, List<T> lista, string nomeGeralCampo, bool autoComplete = false)
        {
            // Generic list version of the range binding. The same list object is the DataSource
            // for both combos, kept apart by separate BindingContexts. T needs Nome and Codigo
            // properties unless the combos' members are changed afterwards.
            string campoInfo = Modelo._Util.Util.PrefComponente() + nomeGeralCampo + Modelo._Util.Util.PrefInf();
            string campoSup = Modelo._Util.Util.PrefComponente() + nomeGeralCampo + Modelo._Util.Util.PrefSup();

            ComboBox cbCampoInfo = formulario.Controls.Find(campoInfo, true).FirstOrDefault() as ComboBox;
            ComboBox cbCampoSup = formulario.Controls.Find(campoSup, true).FirstOrDefault() as ComboBox;

            cbCampoInfo.DropDownStyle = ComboBoxStyle.DropDown;
            cbCampoSup.DropDownStyle = ComboBoxStyle.DropDown;

            cbCampoInfo.DataSource = lista;
            cbCampoSup.DataSource = lista;

            cbCampoInfo.BindingContext = new BindingContext();
            cbCampoSup.BindingContext = new BindingContext();

            cbCampoInfo.DisplayMember = "Nome";
            cbCampoInfo.ValueMember = "Codigo";

            cbCampoSup.DisplayMember = "Nome";
            cbCampoSup.ValueMember = "Codigo";

            AjustaLarguraComboboxAuto(cbCampoInfo);
            AjustaLarguraComboboxAuto(cbCampoSup);

            if (autoComplete)
            {
                cbCampoInfo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                cbCampoInfo.AutoCompleteSource = AutoCompleteSource.ListItems;

                cbCampoSup.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                cbCampoSup.AutoCompleteSource = AutoCompleteSource.ListItems;
            }
        }

        public static void InsereValoresComboBox<T>(ComboBox combobox, List<T> lista, string valorSelecionado = null, int indiceSelecionado = -1, bool insereValorBranco = true, string DisplayMember = "Nome", string ValueMember = "Codigo")
        {
            // Converts the list through Persistencia's ConverteListaParaTable, not the one in this
            // class, and delegates to the DataTable overload, so the blank row and preselection
            // rules are the same.
            DataTable dt = Persistencia._Util.UtilPersistencia.ConverteListaParaTable(lista);

            InsereValoresComboBox(combobox, dt, valorSelecionado, indiceSelecionado, insereValorBranco, DisplayMember, ValueMember);

        }
        public static void InsereValoresComboBox(ComboBox combobox, DataTable dt, string valorSelecionado = null, int indiceSelecionado = -1, bool insereValorBranco = true, string DisplayMember = "Nome", string ValueMember = "Codigo")
        {
            // Resets the combo before rebinding. DataSource is cleared first, because Items.Clear
            // throws while a data source is set. With insereValorBranco the table gets a blank
            // row. Preselection: valorSelecionado wins over indiceSelecionado, and with neither
            // nothing is forced.
            combobox.DataSource = null;
            combobox.Items.Clear();
            combobox.DropDownStyle = ComboBoxStyle.DropDown;

            combobox.BindingContext = new BindingContext();
            combobox.DisplayMember = DisplayMember;
            combobox.ValueMember = ValueMember;

            combobox.DataSource = insereValorBranco ? Persistencia._Util.UtilPersistencia.InsereValorEmBrancoDS(dt) : dt;

            //Em caso de não predefinir, saí da função.
            if (!insereValorBranco && valorSelecionado == null && -1 == indiceSelecionado) return;

            if (valorSelecionado != null) combobox.SelectedValue = valorSelecionado;
            else if (-1 != indiceSelecionado) combobox.SelectedIndex = indiceSelecionado;
        }



        public static void InsereValoresComboBox<T>(ComboBox combobox, List<T> itens, string valorSelecionado = null, string DisplayMember = "Nome", string ValueMember = "Codigo")
        {
            // Binds the list directly, with no blank entry and no DataTable copy, selects
            // valorSelecionado when it is not blank, then fits the drop-down width.
            combobox.DataSource = null;
            combobox.Items.Clear();
            combobox.DropDownStyle = ComboBoxStyle.DropDown;

            combobox.BindingContext = new BindingContext();
            combobox.DisplayMember = DisplayMember;
            combobox.ValueMember = ValueMember;
            combobox.DataSource = itens;

            if (!StringVaziaNulaEmBranco(valorSelecionado)) combobox.SelectedValue = valorSelecionado;

            AjustaLarguraComboboxAuto(combobox);
        }

        public static void InsereValoresComboBoxAutocomplete<T>(ComboBox combobox, List<T> itens, string valorSelecionado = null, string displayMember = "Nome", string valueMember = "Codigo")
        {
            // Calls the list overload above and then turns on suggest-and-append from the list
            // items.
            InsereValoresComboBox<T>(combobox, itens, valorSelecionado, displayMember, valueMember);

            combobox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            combobox.AutoCompleteSource = AutoCompleteSource.ListItems;
        }


        public static void InsereValoresComboBoxAutocomplete(ComboBox combobox, DataTable dt, bool autoComplete = true, string valorSelecionado = null, int indiceSelecionado = -1, bool insereValorBranco = true, string DisplayMember = "Nome", string ValueMember = "Codigo")
        {
            // DataTable version with optional autocomplete. The other parameters follow
            // InsereValoresComboBox.
            InsereValoresComboBox(combobox, dt, valorSelecionado, indiceSelecionado, insereValorBranco, DisplayMember, ValueMember);

            if (autoComplete)
            {
                combobox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                combobox.AutoCompleteSource = AutoCompleteSource.ListItems;
            }
        }

        public static void InsereValoresComboBoxAutocomplete<T>(ComboBox combobox, List<T> lista, bool autoComplete, string valorSelecionado = null, int indiceSelecionado = -1, bool insereValorBranco = true, string DisplayMember = "Nome", string ValueMember = "Codigo")
        {
            // Uses this class's ConverteListaParaTable, so column types come from T's properties,
            // then runs the same binding and autocomplete steps as the DataTable version.
            DataTable dt = ConverteListaParaTable(lista);

            InsereValoresComboBox(combobox, dt, valorSelecionado, indiceSelecionado, insereValorBranco, DisplayMember, ValueMember);

            if (autoComplete)
            {
                combobox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                combobox.AutoCompleteSource = AutoCompleteSource.ListItems;
            }
        }

        #endregion insere valor em combobox

        #endregion Y_ComboBox

        #region Y_Grid
        public static void LimpaResultadosGrid(BindingSource bs, Zuby.ADGV.AdvancedDataGridView grid)
        {
            // A null BindingSource returns before the grid is touched. Otherwise the source's
            // filter is removed, a bound grid is unbound, a manually filled grid loses its rows
            // and columns, and the grid's own filter and sort are reset last.
            if (bs == null) return;

            bs.RemoveFilter();

            if (grid.DataSource != null) grid.DataSource = null;

            //Quando a grid é populada manualmente, precisa ser limpada diferente.
            else
            {
                grid.Rows.Clear();
                grid.Columns.Clear();
            }

            grid.CleanFilterAndSort();
        }

        public static void LimpaResultadosGrid(SfDataGrid grid)
        {
            // Clears filters, grouping and selection before removing the columns. The data source
            // itself stays assigned.
            grid.ClearFilters();
            grid.ClearGrouping();
            grid.ClearSelection();
            grid.Columns.Clear();
        }

        public static void LimpaResultadosGrid(DataGridView grid)
        {
            // A bound grid is only unbound. A grid filled by hand has its rows and columns removed
            // instead.
            if (grid.DataSource != null) grid.DataSource = null;

            //Quando a grid é populada manualmente, precisa ser limpada diferente.
            else
            {
                grid.Rows.Clear();
                grid.Columns.Clear();
            }
        }
        #endregion Y_Grid

        #region ATRIBUTOS COMPONENTES

        /// <summary>
        /// Remove os prefixos de nomeação dos componentes. Exemplo cmTexto, giLt e paPanel.
        /// </summary>
        /// <param name="nome"></param>
        /// <returns></returns>
        public static string TrataNomeComponente(string nome)
        {
            // Replace removes every occurrence of each prefix anywhere in the name, not only at
            // the start. The component prefix is removed first, then Inf, then Sup.
            return nome
                .Replace(Modelo._Util.Util.PrefComponente(), "")
                .Replace(Modelo._Util.Util.PrefInf(), "")
                .Replace(Modelo._Util.Util.PrefSup(), "");
        }

        /// <summary>
        /// Caso não exista um nome de exibição para um determinado componente, será usado o nome do componente. 
        /// </summary>
        /// <param name="nomeExibicao"></param>
        /// <param name="nome"></param>
        /// <returns></returns>
        public static string TrataNomeExibicaoComponente(string nomeExibicao, string nome)
        {
            // Prefers the AccessibleName. When it is blank, the component name without prefixes is
            // shown.
            return !StringVaziaNulaEmBranco(nomeExibicao) ? nomeExibicao : TrataNomeComponente(nome);
        }

        #endregion

        #region Conversões

        /// <summary>
        /// Método para converte um list view em data table
        /// </summary>
        /// <param name="listView"></param>
        /// <returns></returns>
        public static DataTable ListViewToDataTable(ListView listView)
        {
            // Every column is added by header text only, so all columns are strings. Two headers
            // with the same text make Columns.Add throw.
            DataTable dt = new DataTable();

            // Cria as colunas do DataTable com base nas colunas do ListView
            foreach (ColumnHeader column in listView.Columns)
                dt.Columns.Add(column.Text);

            // Preenche o DataTable com os dados do ListView
            foreach (ListViewItem item in listView.Items)
            {
                DataRow row = dt.NewRow();
                // Column 0 takes the item text. Later columns take the subitem at the same index,
                // or "" when the item has fewer subitems than there are columns.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    // O primeiro elemento de cada ListViewItem é o texto principal, os demais são subitens
                    if (i == 0)
                        row[i] = item.Text;
                    else
                        if (i < item.SubItems.Count) row[i] = item.SubItems[i].Text; else row[i] = "";
                }
                dt.Rows.Add(row);
            }

            return dt;
        }

        #endregion

        #region Y_ACESSORIOS

        /// <summary>
        /// Carregamento de uma tel com execução do m4etodo passado como paramentro. Fecha a tela assim que o método passado terminar.
        /// </summary>
        /// <param name="metodoExecutar">Método para executar as rotinas que serão precessadas com a tela de carregando.</param>
        /// <param name="mensagem">Mensagem de para exibir o serviço que esta carregando. Ex: Carregando Resultado da Pesquisa.</param>
        public static void Carregando(Action metodoExecutar, string mensagem = null)
        {
            using ManualResetEventSlim telaExibida = new(false);
            // The loading screen runs its own modal loop on a separate thread while metodoExecutar
            // runs on the caller's thread. The Shown event sets telaExibida, and the finally block
            // waits on it, so closing is tried only after the form exists. This also holds when
            // metodoExecutar throws; the exception then propagates after the screen is closed.
            new Thread(() =>
            {
                var tela = new Ferramentas.FmCarregando(mensagem);
                tela.Shown += (s, e) => telaExibida.Set();
                tela.ShowDialog();
            }).Start();
            try
            {
                metodoExecutar();
            }
            finally
            {
                // Blocks until the loading form has been shown, because a lookup before that could
                // find no form in OpenForms and leave the screen open.
                telaExibida.Wait();

                var fm = new Ferramentas.FmCarregando(mensagem);
                // The screen belongs to the other thread, so it is found by name in
                // Application.OpenForms and closed through Invoke on its own thread. It is looked
                // up only after the form has been shown.
                fm = (Ferramentas.FmCarregando)Application.OpenForms["FmCarregando"];
                // Invoke runs Close on the form's own thread and waits for it. If no form named
                // FmCarregando is open, fm is null and nothing happens.
                fm?.Invoke(new ThreadStart(delegate
                {
                    fm.Close();
                }));
            }

        }

        /// <summary>
        /// Carregamento de uma tel com execução do m4etodo passado como paramentro. Fecha a tela assim que o método passado terminar.
        /// </summary>
        /// <param name="metodoExecutar">Método para executar as rotinas que serão precessadas com a tela de carregando.</param>
        public static void Carregando2(Action metodoExecutar)
        {
            // Starts FmCarregando2 on its own thread, runs metodoExecutar on the caller's thread,
            // then finds the form by name and closes it through Invoke.
            new Thread(() => new Ferramentas.FmCarregando2().ShowDialog()).Start();
            metodoExecutar();

            var fm2 = new Ferramentas.FmCarregando2();
            fm2 = (Ferramentas.FmCarregando2)Application.OpenForms["FmCarregando2"];
            fm2?.Invoke(new ThreadStart(delegate
            {
                fm2?.Close();
            }));
        }

        public static void PadronizaFonteComponentesTela(Control.ControlCollection ctrls, int amount = 0, bool amountInPercent = true)
        {
            // Resizes every control's font recursively. amount is a percentage by default, or
            // points when amountInPercent is false, and 0 does nothing. Example: size 9 with
            // amount 10 gives 9.9; with amount -80 it would be 1.8, which is raised to the 4-point
            // floor. The new Font carries only family and size, so bold or italic becomes regular.
            if (amount == 0) return;

            foreach (Control ctrl in ctrls)
            {
                // Children are scaled before their parent, and each control is scaled from its own
                // current size, so repeated calls compound.
                if (ctrl.Controls != null) PadronizaFonteComponentesTela(ctrl.Controls, amount, amountInPercent);

                if (ctrl != null)
                {
                    float tamanhoAtual = ctrl.Font.Size;
                    float novoTamanho = amountInPercent ? tamanhoAtual + tamanhoAtual * (amount / 100f) : tamanhoAtual + amount;
                    if (novoTamanho < 4f) novoTamanho = 4f;

                    string nomeFonte = ctrl.Font.FontFamily.Name;
                    ctrl.Font = new Font(nomeFonte, novoTamanho);
                }
            }
        }


        #endregion
        #region Serviço

        /// <summary>
        /// Wraps one Windows service by name. Each operation except InstalaRemove first checks that
        /// the service exists, then clears Erro and Mensagem and records its outcome in Erro,
        /// Mensagem and Status for the caller to read. The bool result says whether the operation
        /// succeeded. Progress is written through Modelo._Util.Util.Log with the service name.
        /// </summary>
        public class ServicoWin
        {
            private ServiceController Servico { get; set; }
            public string NomeServico { get; private set; }
            public ServiceControllerStatus Status { get; private set; }
            public bool Erro { get; private set; }
            public string Mensagem { get; private set; }
            /// <summary>
            /// Message set by ServicoNaoInstalado when the service is missing.
            /// </summary>
            private readonly string msgNaoInstalado = "Serviço não instalado ou não localizado.";

            /// <summary>
            /// Inicia a verificação do serviço
            /// </summary>
            /// <param name="nomeServico"></param>
            public ServicoWin(string nomeServico)
            {
                // The constructor runs the existence check at once. A missing service sets Erro
                // and a message naming it; otherwise StatusServico fills Status and Mensagem.
                LimpaErros();
                NomeServico = nomeServico;
                if (!Instalado())
                {
                    Erro = true;
                    Mensagem = "O serviço " + nomeServico + " não existe ou não foi instalado";
                }
                else StatusServico();

            }

            /// <summary>
            /// Verifica se o serviço está instalado na máquina.
            /// </summary>
            /// <returns></returns>
            public bool Instalado()
            {
                // Clears Erro and Mensagem as a side effect, so calling this after another
                // operation wipes that operation's error text.
                LimpaErros();

                new Modelo._Util.Util.Log("Verificando se o serviço " + NomeServico + " está instalado.", NomeServico);

                // Compares ServiceName exactly and case-sensitively against every installed
                // service, so display names do not match.
                bool existe = ServiceController.GetServices().Any(serviceController => serviceController.ServiceName.Equals(NomeServico));

                new Modelo._Util.Util.Log($"O serviço {NomeServico} {(existe ? "está" : "não está")} instalado.", NomeServico);
                return existe;
            }

            /// <summary>
            /// Faz a verifificação do status de execução do serviço.
            /// </summary>
            /// <returns></returns>
            public bool StatusServico()
            {
                // ServicoNaoInstalado returns true when the service is installed. false here means
                // the service is missing, with Mensagem set to msgNaoInstalado.
                if (!ServicoNaoInstalado()) return false;

                LimpaErros();
                new Modelo._Util.Util.Log("Verificando o status do serviço " + NomeServico, NomeServico);

                try
                {
                    using ServiceController serv = new ServiceController(NomeServico);

                    Status = serv.Status;
                    Erro = false;
                    // On success Mensagem holds the service name and its status in words, from
                    // StatusServicoStr.
                    Mensagem = string.Format("Serviço {0} : {1}", NomeServico, StatusServicoStr(Status));
                    new Modelo._Util.Util.Log(Mensagem, NomeServico);
                    return true;
                }
                catch (Exception ex)
                {
                    string msg = "Ocorreu um erro na preparação do método para verificar o status do serviço " + NomeServico + ".";
                    Erro = true;
                    Mensagem = msg + " ERRO: " + ex.Message;
                    // 0 matches none of the named ServiceControllerStatus values, which start at
                    // 1, so StatusServicoStr shows its fallback text for it.
                    Status = 0;
                    new Modelo._Util.Util.Log(ex, msg, NomeServico, true);
                    return false;
                }
            }

            /// <summary>
            /// Inicia o serviço.
            /// </summary>
            /// <returns></returns>
            public bool Inicia()
            {
                if (!ServicoNaoInstalado()) return false;

                LimpaErros();
                new Modelo._Util.Util.Log("Iniciando o serviço " + NomeServico, NomeServico);

                try
                {
                    using ServiceController serv = new ServiceController(NomeServico);
                    // Only a Stopped service is started. WaitForStatus without a timeout blocks
                    // the caller until the service reports Running.
                    if (serv.Status == ServiceControllerStatus.Stopped)
                    {
                        try
                        {
                            serv.Start();
                            serv.WaitForStatus(ServiceControllerStatus.Running);
                            Mensagem = "Serviço " + NomeServico + " iniciado com sucesso!";
                            Status = serv.Status;
                            new Modelo._Util.Util.Log(Mensagem, NomeServico);
                            return true;
                        }
                        catch (InvalidOperationException ex)
                        {
                            // This catch covers InvalidOperationException from Start or from the
                            // wait. The outer catch handles errors from creating or querying the
                            // controller.
                            string msg = "Não foi possível iniciar o serviço " + NomeServico + ".";
                            Erro = true;
                            Mensagem = msg + " ERRO: " + ex.Message;
                            Status = serv.Status;
                            new Modelo._Util.Util.Log(ex, msg, NomeServico, true);
                            return false;
                        }
                    }
                    else if (serv.Status == ServiceControllerStatus.Running)
                        Mensagem = "O serviço " + NomeServico + " já se encontra em execução!";
                    else if (serv.Status == ServiceControllerStatus.StartPending)
                        Mensagem = "O serviço " + NomeServico + " está sendo iniciado. Por favor, aguarde!";
                    else
                        Mensagem = "Não foi possível iniciar o serviço " + NomeServico + ". Status atual do serviço: " + StatusServicoStr(serv.Status);

                    // Running, StartPending or any other state: nothing is started and the call
                    // returns false with Erro set, even when the service is already running.
                    Erro = true;
                    Status = serv.Status;
                    new Modelo._Util.Util.Log(Mensagem, NomeServico, true);
                    return false;
                }
                catch (Exception ex)
                {
                    string msg = "Ocorreu um erro na preparação do método para iniciar o serviço  " + NomeServico + ".";
                    Erro = true;
                    Mensagem = msg + " ERRO: " + ex.Message;
                    Status = 0;
                    new Modelo._Util.Util.Log(ex, msg, NomeServico, true);
                    return false;
                }
            }


            /// <summary>
            /// Finaliza o serviço.
            /// </summary>
            /// <returns></returns>
            public bool Finaliza()
            {
                if (!ServicoNaoInstalado()) return false;

                LimpaErros();
                new Modelo._Util.Util.Log("Finalizando o servico " + NomeServico, NomeServico);

                try
                {
                    using ServiceController serv = new ServiceController(NomeServico);
                    // Mirrors Inicia: only a Running service is stopped, and WaitForStatus blocks
                    // until it reports Stopped. A service that is already stopped also returns
                    // false with Erro set.
                    if (serv.Status == ServiceControllerStatus.Running)
                    {
                        try
                        {
                            serv.Stop();
                            serv.WaitForStatus(ServiceControllerStatus.Stopped);
                            Mensagem = "Serviço " + NomeServico + " finalizado com sucesso!";
                            Status = serv.Status;
                            new Modelo._Util.Util.Log(Mensagem, NomeServico);
                            return true;
                        }
                        catch (InvalidOperationException ex)
                        {
                            string msg = "Não foi possível finalizar o serviço " + NomeServico + ".";
                            Erro = true;
                            Mensagem = msg + " ERRO: " + ex.Message;
                            Status = serv.Status;
                            new Modelo._Util.Util.Log(ex, msg, NomeServico, true);
                            return false;
                        }
                    }
                    else if (serv.Status == ServiceControllerStatus.Stopped)
                        Mensagem = "O serviço " + NomeServico + " já se encontra finalizado!";
                    else if (serv.Status == ServiceControllerStatus.StopPending)
                        Mensagem = "O serviço " + NomeServico + " está sendo finalizado. Por favor, aguarde!";
                    else
                        Mensagem = "Não foi possível iniciar o serviço " + NomeServico + ". Status atual do serviço: " + StatusServicoStr(serv.Status);

                    Erro = true;
                    Status = serv.Status;
                    new Modelo._Util.Util.Log(Mensagem, NomeServico);
                    return false;
                }
                catch (Exception ex)
                {
                    string msg = "Ocorreu um erro na preparação do método para finalizar o serviço " + NomeServico + ".";
                    Erro = true;
                    Mensagem = msg + "ERRO: " + ex.Message;
                    Status = 0;
                    new Modelo._Util.Util.Log(ex, msg, NomeServico, true);
                    return false;
                }
            }

            /// <summary>
            /// Reinicia o serviço.
            /// </summary>
            /// <returns></returns>
            public bool Reinicia()
            {
                if (!ServicoNaoInstalado()) return false;

                LimpaErros();
                new Modelo._Util.Util.Log("Reiniciando o serviço " + NomeServico, NomeServico);

                try
                {
                    using ServiceController serv = new ServiceController(NomeServico);
                    try
                    {
                        // Stops the service unless it is already Stopped and waits, then starts it
                        // and waits for Running. A failure in either step keeps the current Status
                        // and records the error message.
                        if (serv.Status != ServiceControllerStatus.Stopped)
                        {
                            serv.Stop();
                            serv.WaitForStatus(ServiceControllerStatus.Stopped);
                        }
                        serv.Start();
                        serv.WaitForStatus(ServiceControllerStatus.Running);
                        Mensagem = "Serviço " + NomeServico + " reiniciado com sucesso!";
                        Status = serv.Status;
                        new Modelo._Util.Util.Log(Mensagem, NomeServico);
                        return true;
                    }
                    catch (InvalidOperationException ex)
                    {
                        string msg = "Não foi possível reiniciar o serviço  " + NomeServico + ".";
                        Erro = true;
                        Mensagem = msg + " ERRO: " + ex.Message;
                        Status = serv.Status;
                        new Modelo._Util.Util.Log(ex, msg, NomeServico, true);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    string msg = "Ocorreu um erro na preparação do método para reiniciar o serviço " + NomeServico + ".";
                    Erro = true;
                    Mensagem = msg + " ERRO: " + ex.Message;
                    Status = 0;
                    new Modelo._Util.Util.Log(ex, msg, NomeServico, true);
                    return false;
                }
            }

            /// <summary>
            /// Instala / Remove o serviço. Para isso o arquivo EXE. do serviço deve estar no mesmo local do sistema.
            /// </summary>
            /// <param name="remover">
            /// Se true, executa a remoção do serviço;
            /// Se false executa a instalação.
            /// </param>
            /// <returns></returns>
            public bool InstalaRemove(bool remover)
            {
                LimpaErros();
                // Two wordings of the same choice: parametroForaCMD for messages, parametroNoCMD
                // for the InstallUtil switch (/i to install, /u to remove).
                string parametroForaCMD = !remover ? "instalar" : "remover";
                new Modelo._Util.Util.Log("Iniciando processo para " + parametroForaCMD + " o serviço " + NomeServico, NomeServico);

                try
                {
                    using Process processo = new Process();
                    string parametroNoCMD = remover ? "/u" : "/i";
                    ProcessStartInfo pro = new ProcessStartInfo();
                    pro.UseShellExecute = false;
                    pro.WorkingDirectory = @"C:\Windows\System32";
                    pro.FileName = @"C:\Windows\System32\cmd.exe";
                    pro.Verb = "runas";
                    // Runs cmd /C with InstallUtil on the service executable, expected as
                    // NomeServico + ".exe" in the folder given by CaminhoAplicacao. The path is
                    // quoted, so folders with spaces are passed as one argument.
                    pro.Arguments = @"/C %windir%\Microsoft.NET\Framework\v4.0.30319\InstallUtil " + parametroNoCMD + " \"" + Modelo._Util.Util.CaminhoAplicacao() + @"\" + NomeServico + ".exe\" \n";
                    processo.StartInfo = pro;
                    processo.Start();
                    // Blocks until cmd exits. The exit code is not read; success is judged
                    // afterwards by checking the installed services.
                    processo.WaitForExit();

                    new Modelo._Util.Util.Log($"Processo para {parametroForaCMD} o serviço {NomeServico} finalizado. Aguarde o processo para checar a existencia do serviço.", NomeServico);

                    bool existe = Instalado();
                    // Fails when a removal left the service present or an install did not create
                    // it.
                    if ((remover && existe) || (!remover && !existe))
                    {
                        Erro = true;
                        Mensagem = "Erro ao " + parametroForaCMD + " o serviço " + NomeServico;
                        new Modelo._Util.Util.Log(Mensagem, NomeServico, true);
                        return false;
                    }

                    parametroForaCMD = !remover ? "instalado" : "removido";

                    if (!remover)
                    {
                        // After an install the status is read. If that read fails, the method
                        // still returns true, with Erro set and a message that keeps the status
                        // error.
                        bool sts = StatusServico();
                        if (sts)
                        {
                            Erro = false;
                            Mensagem = $"Serviço {NomeServico} {parametroForaCMD} com sucesso!";
                            new Modelo._Util.Util.Log(Mensagem, NomeServico);
                        }
                        else
                        {
                            Erro = true;
                            // errosts keeps StatusServico's message before Mensagem is
                            // overwritten.
                            string errosts = Mensagem;
                            Mensagem = $"Serviço {NomeServico} {parametroForaCMD} com sucesso; mas houve erro(s) ao consultar seu status. ERRO: {errosts}.";
                            Status = 0;
                            new Modelo._Util.Util.Log(Mensagem, NomeServico, true);
                        }
                    }
                    else
                    {
                        Erro = false;
                        Mensagem = $"Serviço {NomeServico} {parametroForaCMD} com sucesso!";
                        // After a removal there is no service to query, so Status is set to 0.
                        Status = 0;
                        new Modelo._Util.Util.Log(Mensagem, NomeServico);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    string msg = $"Ocorreu um erro na preparação do método para {(!remover ? "instalar" : "remover")} o serviço {NomeServico}.";
                    Erro = true;
                    Mensagem = msg + " ERRO: " + ex.Message;
                    Status = 0;
                    new Modelo._Util.Util.Log(ex, msg, NomeServico, true);
                    return false;
                }
            }

            private bool ServicoNaoInstalado()
            {
                // Returns true when the service is installed. On false it leaves msgNaoInstalado
                // in Mensagem for the caller.
                if (!Instalado())
                {
                    Mensagem = msgNaoInstalado;
                    return false;
                }
                return true;
            }

            private void LimpaErros()
            {
                // Resets the two outcome fields. Each operation calls it before doing its work.
                Erro = false;
                Mensagem = "";
            }
            public string StatusServicoStr(ServiceControllerStatus status)
            {
                // Maps Running, Stopped, Paused, StopPending and StartPending to Portuguese words.
                // ContinuePending, PausePending and 0 fall through to "Alterando Execução".
                if (status == ServiceControllerStatus.Running)
                    return "Executando";

                if (status == ServiceControllerStatus.Stopped)
                    return "Parado";

                if (status == ServiceControllerStatus.Paused)
                    return "Pausado";

                if (status == ServiceControllerStatus.StopPending)
                    return "Finalizando";

                if (status == ServiceControllerStatus.StartPending)
                    return "Iniciando";

                return "Alterando Execução";
            }
        }

        /// <summary>
        /// Read-only carrier of a service outcome: an error flag, a message and a status, set
        /// through the constructor.
        /// </summary>
        public class MensagemServicoWin
        {
            public bool Erro { get; private set; }
            public string Mensagem { get; private set; }
            public string StatusStr { get; private set; }
            public ServiceControllerStatus Status { get; private set; }

            public MensagemServicoWin(bool erro, string mensagem, ServiceControllerStatus status)
            {
                Erro = erro;
                Mensagem = mensagem;
                Status = status;
            }
        }

        #endregion Serviço
    }

}
