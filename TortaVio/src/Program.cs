/*
 * Starts the desktop application by filling the static settings in Comum and RegraNegocio from
 * saved settings and the first command-line argument. It then sets up the grid translations, the
 * thread culture, visual styles and logging, and loads the branch lists and business rules from
 * the database. The connection string and log setup come before these database loads. Finally it
 * either logs in and opens the screen named on the command line, or runs the main form FmAAB.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Servico.Cadastro;
using Servico.Ferramentas.LogMensagens;
using Syncfusion.Licensing;
using TortaVio.Apresentacao;
using TortaVio.Ferramentas;
using Util = Modelo._Util.Util;

namespace TortaVio;

internal static class Program
{
    /// <summary>
    ///  The main entry point for the application.
    /// </summary>
    [STAThread]
    private static void Main(string[] args)
    {
        Comum dadosComum = new();
        RegraNegocio config = new();
        
        Generico objGenerico = new();

        Comum.IPC = "";

        Comum.Versao = "8." + Application.ProductVersion;
        // Only the text before the first comma is kept, and a null BuildDate resource leaves
        // DataCompilacao null.
        Comum.DataCompilacao = Properties.Resources.BuildDate?.Split(',')[0];
        
        // A non-blank setting wins. Otherwise the executing assembly's directory is used with any
        // "file:\" prefix removed, or "" when no directory can be taken.
        Comum.CaminhoAplicacao = !Util.StringVaziaNulaEmBranco(Properties.Settings.Default?.CaminhoAplicacao) ? Properties.Settings.Default?.CaminhoAplicacao : Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)?.Replace(@"file:\", "") ?? "";

        // For this and each URL below, a blank setting keeps the value Comum already holds, and
        // any other value replaces it.
        Comum.UrlApiDFE = Util.StringVaziaNulaEmBranco(Properties.Settings.Default?.UrlApiDFE) ? Comum.UrlApiDFE : Properties.Settings.Default?.UrlApiDFE;

        Comum.UrlApiManifestacao = Util.StringVaziaNulaEmBranco(Properties.Settings.Default?.UrlApiManifestacao) ? Comum.UrlApiManifestacao : Properties.Settings.Default?.UrlApiManifestacao;
        
        Comum.UrlApiBoleto = Util.StringVaziaNulaEmBranco(Properties.Settings.Default?.UrlApiBoleto) ? Comum.UrlApiBoleto : Properties.Settings.Default?.UrlApiBoleto;
        
        Comum.UrlApiCEP = Util.StringVaziaNulaEmBranco(Properties.Settings.Default?.UrlApiCEP) ? Comum.UrlApiCEP : Properties.Settings.Default?.UrlApiCEP;
        
        Comum.UrlApiWEB = Util.StringVaziaNulaEmBranco(Properties.Settings.Default?.UrlApiWeb) ? Comum.UrlApiWEB : Properties.Settings.Default?.UrlApiWeb;

        SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");

        // The grid and its search toolbar both read their Portuguese texts from the same file.
        Zuby.ADGV.AdvancedDataGridView.SetTranslations(Zuby.ADGV.AdvancedDataGridView
            .LoadTranslationsFromFile("adgv-ptBR.json"));
        Zuby.ADGV.AdvancedDataGridViewSearchToolBar.SetTranslations(Zuby.ADGV.AdvancedDataGridViewSearchToolBar
            .LoadTranslationsFromFile("adgv-ptBR.json"));
        // This applies pt-br number and date formatting to the UI thread before any form exists.
        Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-br");

        
        
        // Both calls must come before the first window is created, because
        // SetCompatibleTextRenderingDefault throws once a window exists.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        /*****Pega parâmetros passados por linha de comando*****/
        string commandLine = (args.Length > 0)? args[0] : "";
        // Only args[0] is parsed, and it is "" when no argument is passed. Its connection string,
        // when not blank, overrides the saved one below. Otherwise the trimmed setting or "STRING
        // NAO LOCALIZADA" is used, and MultipleActiveResultSets is appended in every case.
        ParametrosPrograma parametros = new(commandLine);
        /********************************************************/

        /******************************Stings de conexão***************************************/

        RegraNegocio.Conexao = ((!Util.StringVaziaNulaEmBranco(parametros.StringConexao))? parametros.StringConexao : (TortaVio.Properties.Settings.Default.Conexão?.Trim() ?? "STRING NAO LOCALIZADA"))
                               + ";MultipleActiveResultSets=True;";
        //**************************************************************************************/
        
        string caminhoLog = (Properties.Settings.Default?.CaminhoLog ?? ""),
                arquivoLog = (Properties.Settings.Default?.ArquivoLog ?? ""),
                logAlerta = (Properties.Settings.Default?.LogAlerta ?? ""),
                logErro = (Properties.Settings.Default?.LogErro ?? ""),
                logSucesso = (Properties.Settings.Default?.LogSucesso ?? ""),
                gravaLog = (Properties.Settings.Default?.GravaLogBancoDados ?? "") ;
            
        // Any missing log setting becomes "", and logging is configured before the first database
        // access below.
        LogMensagemServico.Configura(caminhoLog, arquivoLog, logErro, logSucesso, logAlerta, gravaLog);
       
        // These queries rely on RegraNegocio.Conexao, so they must stay after the connection
        // string is set.
        FilialServico filialServico = new("FmFiliais");
        Comum.ListaFiliaisCNPJ = filialServico.ListarCNPJsFiliais();
        Comum.ListaCodigoCNPJNomeFiliais = filialServico.ListarCodigoNomeCNPJsFiliais();

        //carrega regras de negócio
        Persistencia.Configuracao.RegraNegocioDAL.Carga();

        // The direct-screen path is taken only when the screen, user and password are all
        // non-blank. If any one is blank, the main form runs instead.
        if (!Util.StringVaziaNulaEmBranco(parametros.Tela) && !Util.StringVaziaNulaEmBranco(parametros.Usuario) &&
            !Util.StringVaziaNulaEmBranco(parametros.Senha))
        {
            CarregaTelaEspecifica(parametros);
        }
        else
        {
            Application.Run(new FmAAB());
        }
    }
    
    /// <summary>
    /// Logs in through UsuarioServico, and only a non-null user leads to creating FmExecucao and
    /// opening the screen by its name. Any exception is shown in a message box with the screen name
    /// and is not rethrown, so Main simply returns afterwards.
    /// </summary>
    static void CarregaTelaEspecifica(ParametrosPrograma parametros)
    {
        try
        {
            UsuarioServico usuarioServico = new("FmIdent");
            
            var usuario = usuarioServico.Login(parametros.Usuario, parametros.Senha);
            
            if (usuario != null)
            {
                FmExecucao fmExecucao = new();

                fmExecucao.InstanciaTelaPeloNome(parametros.Tela);
            }
            else MessageBox.Show("Não foi possível verificar o usuário. - Program");
        }
        catch (Exception ex)
        {
            MessageBox.Show("Erro ao carregar tela " + parametros.Tela + Environment.NewLine + ex.Message);
        }
    }
}
