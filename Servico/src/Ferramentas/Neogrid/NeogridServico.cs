/*
 * Reads order text files left in the Neogrid input folder, splits each file into orders, parses
 * each into a PedidoNeogrid and turns it into a sales order (Modelo.Cadastro.Pedido) filled from
 * the register and from business-rule settings, then inserts or updates it through PedidoServico,
 * keyed by external order number and client CNPJ. The constructor loads two layers of settings
 * into instance fields: register defaults, and Neogrid rules with per-centralizer entries. The
 * Retorna* methods prefer a centralizer or Neogrid rule value and fall back to the register
 * defaults when it is blank. Problems are recorded as errors or information in the notifications
 * of the base class instead of being thrown, so callers read those notifications alongside the
 * null or false results. After an order is written, ImportaPedido deletes its source file from the
 * input folder.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Neogrid;
using Persistencia.Configuracao;
using Servico.Base;
using Servico.Cadastro;
using ServicoTortaVioNeogrid.PadraoNeogrid;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Servico.Ferramentas.Neogrid
{
    /// <summary>
    /// The permission checks used throughout (PodeAcessar, PodeIncluir, PodeAlterar) and the
    /// notification methods AdicionaErro, AdicionaInformacao and LimpaErros are not defined here
    /// and are reached through ServicoPermissoesBase, to which the constructor passes the screen
    /// name.
    /// </summary>
    public class NeogridServico : ServicoPermissoesBase
    {
        private Process aplicacaoNeogrid = null;

        /// <summary>
        /// Paths are fixed once, when the type is first used, from the application path: for an
        /// application folder A the tool lives in A\Ferramentas\Neogrid, and incoming order files
        /// are read from, and deleted from, A\Ferramentas\Neogrid\documents\in.
        /// </summary>
        public static readonly string caminhoNeogrid = Modelo._Util.Util.CaminhoAplicacao() + "\\Ferramentas\\Neogrid";
        /// <summary>
        /// ExecutaProgramaNeogrid runs this name inside caminhoNeogrid, while
        /// caminhoCompletoProgramaNeogrid repeats the same file name as a literal, so renaming the
        /// batch file means changing both.
        /// </summary>
        public static readonly string nomeExecutavelNeogrid = "ngclient.bat";
        public static readonly string caminhoCompletoProgramaNeogrid = caminhoNeogrid + "\\ngclient.bat";
        public static readonly string caminhoEntradaArquivosNeogrid = caminhoNeogrid + "\\documents\\in";

        public readonly bool validaCondicaoPagamento = false;
        /// <summary>
        /// Replaced as a whole by CarregaConfiguracoes and read by the Retorna* methods on every
        /// conversion; those methods search Clientes directly, so the list must not be null when an
        /// order is converted.
        /// </summary>
        public ConfiguracaoNeogrid configuracoes = new ConfiguracaoNeogrid();

        /// <summary>
        /// Fallback codes filled by CarregaDefaults from the register defaults; each stays an empty
        /// string when its rule is missing or has no value, and they are used only when the Neogrid
        /// or centralizer setting is blank.
        /// </summary>
        private string codigoOperacaoDefault = "";
        private string codigoFatoDefault = "";
        private string codigoNaturezaDefault = "";
        private string codigoCCustoDefault = "";
        private string tipoPedidoDefault = "";
        private string codigoCPGDefault = "";
        private string codigoTransportadoraDefault = "";
        private string codigoVendedorDefault = "";
        /// <summary>
        /// True only when the register rule PedidoVendaLiberacao has exactly the value "S"; it is
        /// the blocking flag for clients whose centralizer has no entry of its own.
        /// </summary>
        private bool bloqueiaPedidoDefault = false;

        /// <summary>
        /// The constructor loads both settings layers immediately, so an instance is ready to
        /// convert orders as soon as it is built.
        /// </summary>
        public NeogridServico(string tela = "Neogrid") : base(tela, true, true, true)
        {
            Inicializa();
        }

        /// <summary>
        /// Defaults are loaded before the Neogrid settings; calling this again reloads both, for
        /// instance after the settings were saved through GravaConfiguracao or the centralizer
        /// methods.
        /// </summary>
        public void Inicializa()
        {
            CarregaDefaults();
            CarregaConfiguracoes();
        }


        #region Defaults e Configurações

        /// <summary>
        /// Returns false without touching the fields when access is denied, leaving the fallbacks
        /// at their empty initial values; any exception is recorded and also gives false.
        /// </summary>
        public bool CarregaDefaults()
        {
            string nomeO = "CarregaDefaults";

            try
            {
                if (!PodeAcessar())
                    return false;

                PedidoServico servico = new PedidoServico(NomeServico);
                List<RegraNegocio> defaultsCadastro = servico.CarregaDefaultsCadastro();

                // Each code takes the first rule with that exact Codigo; a missing rule and a null
                // Valor both end as "", which the Retorna* methods then hand on as the code to
                // load when the Neogrid setting is also blank.
                codigoOperacaoDefault = defaultsCadastro.FirstOrDefault(x => x.Codigo == "InicialOperacaoSaida")?.Valor ?? "";
                // The fato and order type defaults are fixed values here rather than register
                // rules; codigoFatoDefault is what ConvertePedidoNeogridEmPedidoTag puts in Fato
                // and passes to the operation lookup.
                codigoFatoDefault = "SAI";
                codigoNaturezaDefault = defaultsCadastro.FirstOrDefault(x => x.Codigo == "InicialNaturezaSaida")?.Valor ?? "";
                codigoCCustoDefault = defaultsCadastro.FirstOrDefault(x => x.Codigo == "InicialCCusto")?.Valor ?? "";
                tipoPedidoDefault = "N";
                codigoCPGDefault = defaultsCadastro.FirstOrDefault(x => x.Codigo == "InicialCPG")?.Valor ?? "";
                codigoTransportadoraDefault = defaultsCadastro.FirstOrDefault(x => x.Codigo == "InicialTransportadora")?.Valor ?? "";
                codigoVendedorDefault = defaultsCadastro.FirstOrDefault(x => x.Codigo == "InicialVendedor")?.Valor ?? "";
                // String equality is case-sensitive and null-safe, so a value of "s", a value of
                // "F" and a missing rule all give false.
                bloqueiaPedidoDefault = "S" == defaultsCadastro.FirstOrDefault(x => x.Codigo == "PedidoVendaLiberacao")?.Valor;

                return true;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return false;
            }
        }

        /// <summary>
        /// Returns the same object it stores in the configuracoes field; on an exception it records
        /// the error and returns null.
        /// </summary>
        public ConfiguracaoNeogrid CarregaConfiguracoes()
        {
            string nomeO = "CarregaConfiguracoes";
            LimpaErros();
            try
            {
                // These six codes must match the six written by GravaConfiguracao, otherwise saved
                // values would not be read back.
                List<string> codigosRegrasEmpresa = new List<string>()
                {
                    "NeogridOpVenda",
                    "NeogridOpBonif",
                    "NeogridCCustoVenda",
                    "NeogridCCustoBonif",
                    "NeogridNatVenda",
                    "NeogridNatBonif"
                };

                List<RegraNegocio> regrasEmpresa = RegraNegocioDAL.ListaRegras(codigosRegrasEmpresa);

                //preencher codigoOperacaoVenda, codigoOperacaoBonificacao, codigoCentroCustoVenda, codigoCentroCustoBonificacao, codigoNaturezaVenda, codigoNaturezaBonificacao
                configuracoes = new ConfiguracaoNeogrid();
                configuracoes.CodigoOperacaoVenda = regrasEmpresa.FirstOrDefault(x => x.Codigo == "NeogridOpVenda")?.Valor ?? "";
                configuracoes.CodigoOperacaoBonificacao = regrasEmpresa.FirstOrDefault(x => x.Codigo == "NeogridOpBonif")?.Valor ?? "";
                configuracoes.CodigoCentroCustoVenda = regrasEmpresa.FirstOrDefault(x => x.Codigo == "NeogridCCustoVenda")?.Valor ?? "";
                configuracoes.CodigoCentroCustoBonificacao = regrasEmpresa.FirstOrDefault(x => x.Codigo == "NeogridCCustoBonif")?.Valor ?? "";
                configuracoes.CodigoNaturezaVenda = regrasEmpresa.FirstOrDefault(x => x.Codigo == "NeogridNatVenda")?.Valor ?? "";
                configuracoes.CodigoNaturezaBonificacao = regrasEmpresa.FirstOrDefault(x => x.Codigo == "NeogridNatBonif")?.Valor ?? "";

                //busca lista de centralizadoras cadastradas com dados específicos
                configuracoes.Clientes = NeogridDAL.ListarCentralizadoras() ?? new List<ConfiguracaoNeogridCliente>();

                return configuracoes;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        /// <summary>
        /// The parameter hides the field of the same name, so saving does not change the settings
        /// this instance uses; only the six Neogrid rules are written, while the Clientes list is
        /// saved entry by entry through GravaConfiguracaoCentralizadora.
        /// </summary>
        public bool GravaConfiguracao(ConfiguracaoNeogrid configuracoes)
        {
            string nomeO = "GravaConfiguracao";
            LimpaErros();
            try
            {
                List<RegraNegocio> regras = new List<RegraNegocio>()
                {
                    RegraNegocio.AdicionaCodigoValor("NeogridOpVenda", configuracoes.CodigoOperacaoVenda),
                    RegraNegocio.AdicionaCodigoValor("NeogridOpBonif", configuracoes.CodigoOperacaoBonificacao),
                    RegraNegocio.AdicionaCodigoValor("NeogridCCustoVenda", configuracoes.CodigoCentroCustoVenda),
                    RegraNegocio.AdicionaCodigoValor("NeogridCCustoBonif", configuracoes.CodigoCentroCustoBonificacao),
                    RegraNegocio.AdicionaCodigoValor("NeogridNatVenda", configuracoes.CodigoNaturezaVenda),
                    RegraNegocio.AdicionaCodigoValor("NeogridNatBonif", configuracoes.CodigoNaturezaBonificacao)
                };

                // The data layer reports failure as message text; null, empty or blank text means
                // the rules were written.
                string erroGravaConfiguracaoEmpresa = RegraNegocioDAL.Alterar(regras);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(erroGravaConfiguracaoEmpresa))
                {
                    AdicionaErro(erroGravaConfiguracaoEmpresa, nomeO);
                    return false;
                }
                
                return true;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return false;
            }
        }

        /// <summary>
        /// An exception is recorded and returns false, the same answer as a centralizer that does
        /// not exist, so callers must look at the errors to tell the two apart.
        /// </summary>
        public bool ExisteConfiguracaoCentralizadora(string centralizadoraCodigo)
        {
            string nomeO = "ExisteConfiguracaoCentralizadora";

            try
            {
                return NeogridDAL.ExisteCentralizadora(centralizadoraCodigo);
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return false;
            }
        }

        /// <summary>
        /// Saves one centralizer entry through the data layer; the loaded configuracoes.Clientes
        /// list is not updated, so conversions keep the old values until CarregaConfiguracoes runs
        /// again.
        /// </summary>
        public bool GravaConfiguracaoCentralizadora(ConfiguracaoNeogridCliente configuracoesClienteEditando)
        {
            string nomeO = "GravaConfiguracaoCentralizadora";

            try
            {
                return NeogridDAL.GravarCentralizadora(configuracoesClienteEditando);
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return false;
            }
        }

        /// <summary>
        /// As with saving, false may come from the data layer or from a recorded exception, and the
        /// in-memory Clientes list keeps the removed entry until the settings are reloaded.
        /// </summary>
        public bool RemoveConfiguracaoCentralizadora(string centralizadoraCodigo)
        {
            string nomeO = "RemoveConfiguracaoCentralizadora";

            try
            {
                return NeogridDAL.RemoverCentralizadora(centralizadoraCodigo);
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return false;
            }
        }
        #endregion Defaults e Configurações


        #region Importação de pedidos

        /// <summary>
        /// Consulta a pasta de entrada da Neogrid, lê os arquivos encontrados e importa os pedidos contidos neles.
        /// </summary>
        public void ConsultaImportaArquivos()
        {
            string nomeO = "ConsultaImportaArquivos";
            // Both insert and update permissions are required because each order may become
            // either, depending on whether its external number already exists.
            if (!PodeIncluir(nomeO) || !PodeAlterar(nomeO))
                return;

            try
            {
                // An empty folder, or a listing that failed, is reported as information with the
                // current date and time rather than as an error.
                List<FileInfo> arquivos = ListaArquivosImportacao();
                if (arquivos == null || arquivos.Count == 0)
                {
                    AdicionaInformacao("Consulta não retornou resultados. " + Modelo._Util.Util.DataHoraAtualStr("/", ":", " "));
                    return;
                }

                //processa arquivos e importa os pedidos
                for (int i = 0; i < arquivos.Count; i++)
                {
                    FileInfo arquivo = arquivos[i];
                    //lê pedidos no arquivo
                    string[] txtPedidos = RetornaPedidosArquivoNeogrid(arquivo);
                    // A file that could not be read is skipped; its error was already recorded by
                    // RetornaPedidosArquivoNeogrid, and the remaining files are still processed.
                    if (txtPedidos == null)
                        continue;

                    // All order texts of the file are already in memory, so deleting the file
                    // after its first imported order does not stop the rest of that file from
                    // being processed.
                    for (int j = 0; j < txtPedidos.Length; j++)
                    {
                        string txtPedido = txtPedidos[j];
                        // j is the zero-based position of the order in the file; the conversion
                        // numbers it from one, so the third text block of a file is reported as
                        // order 3.
                        PedidoNeogrid pedido = ConvertTXTEmPedidoNeogrid(txtPedido, arquivo.Name, j);
                        // Orders that fail to parse are skipped; the result of ImportaPedido below
                        // is not used, since successes, failures and file removals are all
                        // reported through the notifications.
                        if (pedido == null)
                            continue;

                        //importa pedido
                        ImportaPedido(pedido);
                    }
                }
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
            }
        }

        /// <summary>
        /// Verifica os arquivos dentro do servidor e lista o conteúdo destes arquivos
        /// </summary>
        /// <returns>Lista com os pedidos encontrados nos arquivos da pasta de entrada da Neogrid</returns>
        public List<Modelo.Cadastro.Pedido> ListaPedidos()
        {
            // Builds the same orders an import would, through ConvertePedidoNeogridEmPedidoTag,
            // but never calls GravaPedidoBancoDados or removes files, so the list can be shown
            // first and then passed to ImportaPedidos(List<Pedido>).
            string nomeO = "ListaPedidos";
            LimpaErros();
            if (!PodeAcessar())
                return null;

            try
            {
                //pedidos obtidos na Neogrid
                List<Modelo.Cadastro.Pedido> listaPedidos = new List<Modelo.Cadastro.Pedido>();

                List<FileInfo> arquivos = ListaArquivosImportacao();
                if (arquivos == null || arquivos.Count == 0)
                {
                    AdicionaInformacao("Consulta não retornou resultados. " + Modelo._Util.Util.DataHoraAtualStr("/", ":", " "));
                    // An empty folder gives null, not an empty list, so callers get the same
                    // result for nothing to import and for a failure and must check the errors to
                    // tell them apart.
                    return null;
                }

                for (int i = 0; i < arquivos.Count; i++)
                {
                    FileInfo arquivo = arquivos[i];
                    //lê pedidos no arquivo
                    string[] txtPedidos = RetornaPedidosArquivoNeogrid(arquivo);
                    if (txtPedidos == null)
                        continue;

                    for (int j = 0; j < txtPedidos.Length; j++)
                    {
                        string txtPedido = txtPedidos[j];
                        PedidoNeogrid pedidoNeogrid = ConvertTXTEmPedidoNeogrid(txtPedido, arquivo.Name, j);
                        if (pedidoNeogrid == null)
                            continue;

                        //converte neogrid em pedido tag
                        Modelo.Cadastro.Pedido pedidoTag = ConvertePedidoNeogridEmPedidoTag(pedidoNeogrid);
                        // Orders whose conversion failed are left out of the list; the reason
                        // stays in the error list.
                        if (pedidoTag != null)
                            listaPedidos.Add(pedidoTag);
                    }
                }

                return listaPedidos;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        /// <summary>
        /// Verifica os arquivos dentro do servidor e lista o conteúdo destes arquivos
        /// </summary>
        /// <returns>Lista com os pedidos encontrados nos arquivos da pasta de entrada da Neogrid</returns>
        public List<PedidoNeogrid> ListaPedidosNeogrid()
        {
            // Only parses the files, with no register lookups, so none of the client, branch or
            // item loading happens here; the list can be passed to
            // ImportaPedidos(List<PedidoNeogrid>), which converts each order and removes its file.
            // As in ListaPedidos, an empty folder gives null.
            string nomeO = "ListaPedidosNeogrid";
            LimpaErros();
            if (!PodeAcessar())
                return null;

            try
            {
                //pedidos obtidos na Neogrid
                List<PedidoNeogrid> listaPedidos = new List<PedidoNeogrid>();

                List<FileInfo> arquivos = ListaArquivosImportacao();
                if (arquivos == null || arquivos.Count == 0)
                {
                    AdicionaInformacao("Consulta não retornou resultados. " + Modelo._Util.Util.DataHoraAtualStr("/", ":", " "));
                    return null;
                }

                for (int i = 0; i < arquivos.Count; i++)
                {
                    FileInfo arquivo = arquivos[i];
                    //lê pedidos no arquivo
                    string[] txtPedidos = RetornaPedidosArquivoNeogrid(arquivo);
                    if (txtPedidos == null)
                        continue;

                    for (int j = 0; j < txtPedidos.Length; j++)
                    {
                        string txtPedido = txtPedidos[j];
                        PedidoNeogrid pedidoNeogrid = ConvertTXTEmPedidoNeogrid(txtPedido, arquivo.Name, j);
                        if (pedidoNeogrid == null)
                            continue;

                        listaPedidos.Add(pedidoNeogrid);
                    }
                }

                return listaPedidos;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        /// <summary>
        /// Importa a lista de pedidos que foram selecionados para importar.
        /// </summary>
        public bool ImportaPedidos(List<Modelo.Cadastro.Pedido> listaPedidos)
        {
            string nomeO = "ImportaPedidos";
            LimpaErros();
            // Orders in this list are already converted, so they are only written; this overload
            // does not remove their source files.
            if (!PodeIncluir() || !PodeAlterar())
                return false;

            try
            {
                int totalErros = 0;
                for (int i = 0; i < listaPedidos.Count; i++)
                {
                    // GravaPedidoBancoDados returns true on success, so erroImportacao holds
                    // success and the false case is what gets counted.
                    bool erroImportacao = GravaPedidoBancoDados(listaPedidos[i]);
                    if (!erroImportacao)
                        totalErros++;
                }

                // True only when every order was written; an empty list also gives true, since
                // nothing is counted.
                return (totalErros > 0 ? false : true);
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return true;
            }
        }

        /// <summary>
        /// Importa a lista de pedidos que foram selecionados para importar.
        /// </summary>
        public bool ImportaPedidos(List<PedidoNeogrid> listaPedidos)
        {
            string nomeO = "ImportaPedidos";
            LimpaErros();
            if (!PodeIncluir() || !PodeAlterar())
                return false;

            try
            {
                int totalErros = 0;
                for (int i = 0; i < listaPedidos.Count; i++)
                {
                    // Here each order goes through ImportaPedido, which converts it with the
                    // current settings, writes it and removes its file on success.
                    bool erroImportacao = ImportaPedido(listaPedidos[i]);
                    if (!erroImportacao)
                        totalErros++;
                }

                return (totalErros > 0 ? false : true);
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return true;
            }
        }

        /// <summary>
        /// Returns true only when the order was converted and written; a null order or a failed
        /// conversion gives false and leaves the file in place.
        /// </summary>
        private bool ImportaPedido(PedidoNeogrid pedidoNeogrid)
        {
            string nomeO = "ImportaPedido";

            if (pedidoNeogrid == null)
            {
                AdicionaErro("Erro ao importar pedido: PedidoNeogrid nulo.");
                return false;
            }

            try
            {
                Modelo.Cadastro.Pedido pedidoTag = ConvertePedidoNeogridEmPedidoTag(pedidoNeogrid);
                if (pedidoTag == null)
                    return false;

                bool erroImportacao = GravaPedidoBancoDados(pedidoTag);

                //remove arquivo depois da validacao e importacao do pedido.
                if (erroImportacao)
                {
                    try
                    {
                        // The path is rebuilt from the input folder and the order's file name; if
                        // removal fails the error is recorded but the method still returns true,
                        // because the order itself was written.
                        Modelo._Util.Util.Arquivo.Remove(caminhoEntradaArquivosNeogrid + "\\" + pedidoNeogrid.NomeArquivo);
                        AdicionaInformacao("Arquivo " + pedidoNeogrid.NomeArquivo + " removido da pasta de entrada.");
                    }
                    catch (Exception)
                    {
                        AdicionaErro($"Erro ao remover arquivo {pedidoNeogrid.NomeArquivo} referente ao pedido Neo {pedidoNeogrid.NumeroPedido} - nº interno {pedidoTag.Id}");
                    }
                }

                return erroImportacao;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return true;
            }
        }

        /// <summary>
        /// Grava o pedido no banco de dados, alterando-o caso já exista pedido externo com o mesmo número.
        /// </summary>
        private bool GravaPedidoBancoDados(Modelo.Cadastro.Pedido pedidoTag)
        {
            // Each call builds its own PedidoServico, so the errors checked below belong to this
            // order only.
            string nomeO = "GravaPedidoBancoDados";

            if (!PodeIncluir() || !PodeAlterar())
                return false;

            try
            {
                PedidoServico servico = new PedidoServico(NomeServico);

                // Gravar dados do pedido
                long id = servico.ExistePedidoExterno(pedidoTag.NumeroExterno, pedidoTag.Agente.CNPJ);
                if (id != 0)
                {
                    pedidoTag.Id = (int)id;
                    servico.Alterar(pedidoTag);
                }
                else
                    servico.Incluir(pedidoTag);

                // Errors of the insert or update are raised in the inner service, so they are
                // copied into this instance's notifications together with the external number
                // before returning false.
                if (servico.Notificacoes.TemErros())
                {
                    AdicionaErro("Erro ao importar pedido " + pedidoTag.NumeroExterno + Environment.NewLine + servico.Notificacoes.ExibeErros);
                    return false;
                }

                AdicionaInformacao($"Pedido importado com sucesso! ID: {pedidoTag.Id}{Environment.NewLine}Numero pedido cliente: {pedidoTag.NumeroExterno}.");
                return true;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return false;
            }
        }
        #endregion Importação de pedidos

        /// <summary>
        /// cc is the zero-based position of the text in its file; passing cc + 1 makes the order
        /// number start at one in both the parsed order and the error message below.
        /// </summary>
        public PedidoNeogrid ConvertTXTEmPedidoNeogrid(string pedidoTXT, string nomeArquivoTXT, int cc)
        {
            string nomeO = "ConvertTXTEmPedidoNeogrid";
            if (!PodeAcessar(nomeO))
                return null;

            try
            {
                PedidoNeogrid PedidoNeogrid = new PedidoNeogrid(pedidoTXT, nomeArquivoTXT, (cc + 1).ToString());
                // Parse problems are reported by the PedidoNeogrid object itself; they are copied
                // here with the file name and the one-based order number, and the order is
                // dropped.
                if (PedidoNeogrid.TemErros())
                {
                    AdicionaErro($"Ocorreu um ou mais erros ao converter pedido {nomeArquivoTXT} - pedido {cc + 1}.{Environment.NewLine}{PedidoNeogrid.ExibeMensagem()}");
                    return null;
                }

                return PedidoNeogrid;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        /// <summary>
        /// Header fields are filled first, each lookup returning null on failure; then, when no new
        /// error was recorded, every item is completed and the credit rule and installments are
        /// loaded last, so a null result means the reason is in the errors.
        /// </summary>
        public Modelo.Cadastro.Pedido ConvertePedidoNeogridEmPedidoTag(PedidoNeogrid pedidoNeogrid)
        {
            string nomeO = "ConvertePedidoNeogridEmPedidoTag";
            if (!PodeAcessar(nomeO))
                return null;

            try
            {
                int errosAnteriores = Notificacoes.ListaErros.Count;
                // This converts PedidoNeogrid to Pedido, so the order text is already mapped into
                // the sales order here. Every field set below overrides that mapping.
                Modelo.Cadastro.Pedido pedidoTag = (Modelo.Cadastro.Pedido)pedidoNeogrid;
                //info pedido
                pedidoTag.Crud = "INCL";
                // A TipoPedido of "002" takes the bonus cost centre from the Neogrid settings, any
                // other value takes the sales one, and a blank setting falls back to the
                // register's InicialCCusto.
                pedidoTag.CodCCusto = RetornaCodigoCentroCusto(pedidoNeogrid.Cabecalho.TipoPedido);
                pedidoTag.Fato = codigoFatoDefault;

                // Client, branch, operation and nature end the conversion at once when missing,
                // since later steps read them; each lookup has already recorded its own error.
                Modelo.Cadastro.CliFor Cliente = CarregaCliforBanco(pedidoNeogrid.Cabecalho.CNPJCliente);
                if (Cliente == null)
                    return null;
                // Agente carries the CNPJ that GravaPedidoBancoDados later uses to find an earlier
                // import of the same order.
                pedidoTag.Agente = new Agente(Cliente);

                pedidoTag.Filial = CarregaFilialBanco(pedidoNeogrid.Cabecalho.CNPJFilial);
                if (pedidoTag.Filial == null)
                    return null;

                // The operation code depends on whether the order is a bonus or a sale and is
                // loaded together with the fato code set above.
                pedidoTag.Operacao = ConsisteCarregaOperacaoBanco(pedidoNeogrid.Cabecalho.TipoPedido, codigoFatoDefault);
                if (pedidoTag.Operacao == null)
                    return null;

                // Only a message function of exactly "9" gives a normal order "N"; every other
                // value, including "16", gives "C".
                pedidoTag.TipoPedido = ConsisteRetornaCodigoNormalOuColeta(pedidoNeogrid.Cabecalho.FuncaoMensagem);
                // The nature follows the same bonus or sale split as the operation and cost
                // centre.
                pedidoTag.Natureza = ConsisteCarregaNaturezaBanco(pedidoNeogrid.Cabecalho.TipoPedido);
                if (pedidoTag.Natureza == null)
                    return null;

                // None of the vendor, carrier, payment term or address results are checked for
                // null here. Instead, the error check below stops conversion if any of their
                // loads recorded an error.
                pedidoTag.Vendedor = ConsisteCarregaVendedorBanco(Cliente);
                pedidoTag.Transportadora = ConsisteCarregaTransportadoraBanco(Cliente);
                // The payment term is needed again at the end, where its code is read for the
                // credit rule and installments.
                pedidoTag.CPG = ConsisteCarregaCondicaoPagamentoBanco(Cliente);
                // The delivery address falls back to the client's own address and records an error
                // only when an exception occurs.
                pedidoTag.EnderecoEntrega = ConsisteCarregaEnderecoEntrega(pedidoNeogrid, Cliente);


                /* depende disponibilidade */
                ConsisteDescontosDeducoes(pedidoTag);

                // The same blocking flag is applied to the whole order here and to each item in
                // the loop below.
                bool bloqueiaPedido = RetornaBloqueioPedido(Cliente);
                ConsisteLiberacaoPedido(pedidoTag, bloqueiaPedido);

                // Only errors added while converting this order count here, not those of earlier
                // orders in the same run.
                if (Notificacoes.ListaErros.Count > errosAnteriores) return null;

                /* Itens do Pedidos */
                PedidoServico servico = new PedidoServico(NomeServico);
                // Items come from the conversion of the order text; one PedidoServico is reused
                // for all of them.
                for (int i = 0; i < pedidoTag.Itens.Count; i++)
                {
                    Modelo.Cadastro.PedidoItem item = pedidoTag.Itens[i];

                    // The product is loaded with GTIN search turned on, and the next line reads
                    // item.Produto, so it relies on this call having filled the product.
                    servico.CarregaDadosProdutoPedidoItem(item, carregaDadosProduto: true, pesquisaPorGtin: true);

                    item.CodAlternativo = item.Produto.Codigo;
                    // This reads pedidoTag.Vendedor.Codigo, which would throw if the vendor failed
                    // to load. It only gets here when no error was added above.
                    item.CodVendedor = pedidoTag.Vendedor.Codigo;
                    // Every item gets the order's expected delivery date.
                    item.DataPrevEntrega = pedidoTag.DataPrevEntrega;
                    // CFOP, availability and quality rule each take the whole order, which is why
                    // the header must be complete before this loop starts.
                    servico.CarregaCFOPItem(item, pedidoTag);

                    servico.DefineLiberacaoItemPedido(item, bloqueiaPedido);
                    // Availability is checked against the quantity ordered, QPedida.
                    servico.ConsisteDisponibilidadeItem(item.QPedida, item, pedidoTag);
                    servico.ConsisteFaixaPrecoItem(item);
                    servico.CarregaRegraQualidadeItem(item, pedidoTag); ;

                    // The item is written back at its own position in the list, whatever its item
                    // number.
                    if (i >= pedidoTag.Itens.Count)
                    {
                        pedidoTag.Itens.Add(item);
                    }
                    else
                    {
                        pedidoTag.Itens[i] = item;
                    }
                }

                // Runs once, after all items; the two expense values are passed as one sum, so 10
                // inside and 5 outside give 15. CPG is not null here, because a failed
                // payment-term load records an error and stops the conversion above.
                servico.CarregaRegraCreditoEParcelas(pedidoTag, pedidoTag.CPG.Codigo, pedidoTag.Valor, pedidoTag.DataBase, pedidoTag.Adiantamentos, pedidoTag.VrDespesaDentro + pedidoTag.VrDespesaFora, pedidoTag.CustoBoleto);

                return pedidoTag;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        /// <summary>
        /// The delivery CNPJ decides the address only when it is filled in and differs from the
        /// client's CNPJ.
        /// </summary>
        public Endereco ConsisteCarregaEnderecoEntrega(PedidoNeogrid pedidoNeogrid, Modelo.Cadastro.CliFor cliente)
        {
            string nomeO = "ConsisteCarregaEnderecoEntrega";
            try
            {
                //verifica se é endereco entrega do cliente ou outro CNPJ, carrega endereço
                Modelo.Cadastro.Endereco enderecoEntrega = null;
                // The comparison is exact text, so the same CNPJ written with and without
                // punctuation counts as different and triggers a lookup.
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoNeogrid.Cabecalho.CNPJLocalEntrega)
                    && pedidoNeogrid.Cabecalho.CNPJLocalEntrega != pedidoNeogrid.Cabecalho.CNPJCliente)
                {
                    // The register is read directly, so a CNPJ that is not found adds no error and
                    // the code continues with the client address.
                    Modelo.Cadastro.CliFor clienteEntrega = new CliForServico(NomeServico).LerPorCNPJ(pedidoNeogrid.Cabecalho.CNPJLocalEntrega);
                    if (clienteEntrega == null)
                    {
                        AdicionaInformacao("Não foi possível localizar o endereço do cliente informado - cnpj " + pedidoNeogrid.Cabecalho.CNPJLocalEntrega + ".");
                        AdicionaInformacao("Utilizando como endereço o endereço do cliente do pedido. Verifique o endereço do cliente cnpj " + pedidoNeogrid.Cabecalho.CNPJLocalEntrega + ".");
                        enderecoEntrega = cliente.Endereco;
                    }
                    else
                    {
                        enderecoEntrega = clienteEntrega.Endereco;
                    }
                }
                else
                {
                    // A blank delivery CNPJ, or one equal to the client's, uses the client's own
                    // address.
                    enderecoEntrega = cliente.Endereco;
                }

                return enderecoEntrega;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        public Modelo.Cadastro.CondicaoPagamento ConsisteCarregaCondicaoPagamentoBanco(Modelo.Cadastro.CliFor cliente)
        {
            string nomeO = "ConsisteCarregaCondicaoPagamentoBanco";

            try
            {
                // The code comes from the client's centralizer entry, or from the register default
                // InicialCPG when that entry is missing or blank.
                string cpgCodigo = RetornaCodigoCondicaoPagamentoCliente(cliente);
                PedidoServico servico = new PedidoServico(NomeServico);
                Modelo.Cadastro.CondicaoPagamento condPagamento = servico.CarregaCPG(cpgCodigo);
                // A null result and an error in the inner service are both recorded with the code
                // that was tried, so the message shows which code failed to load.
                if (condPagamento == null || servico.Notificacoes.TemErros())
                {
                    AdicionaErro($"Erro ao carregar condição de pagamento {cpgCodigo}. {servico.Notificacoes.ExibeErros}.", nomeO);
                    return null;
                }

                return condPagamento;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        public Modelo.Cadastro.Transportadora ConsisteCarregaTransportadoraBanco(Modelo.Cadastro.CliFor cliente)
        {
            string nomeO = "ConsisteCarregaTransportadoraBanco";

            try
            {
                // Same fallback as the payment term, with InicialTransportadora as the default.
                string transportadoraCodigo = RetornaCodigoTransportadoraCliente(cliente);
                PedidoServico servico = new PedidoServico(NomeServico);
                Modelo.Cadastro.Transportadora transportadora = servico.CarregaTransportadora(transportadoraCodigo);
                if (transportadora == null || servico.Notificacoes.TemErros())
                {
                    AdicionaErro($"Erro ao carregar transportadora {transportadoraCodigo}. {servico.Notificacoes.ExibeErros}.", nomeO);
                    return null;
                }

                return transportadora;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        public Modelo.Cadastro.Vendedor ConsisteCarregaVendedorBanco(Modelo.Cadastro.CliFor cliente)
        {
            string nomeO = "ConsisteCarregaVendedorBanco";

            try
            {
                // Unlike payment term and carrier, the fallback here is the vendor on the client's
                // own record, not a register default.
                string vendedorCodigo = RetornaCodigoVendedorCliente(cliente);
                PedidoServico servico = new PedidoServico(NomeServico);
                Modelo.Cadastro.Vendedor vendedor = servico.CarregaVendedor(vendedorCodigo);
                if (vendedor == null || servico.Notificacoes.TemErros())
                {
                    AdicionaErro($"Erro ao carregar vendedor {vendedorCodigo}. {servico.Notificacoes.ExibeErros}.", nomeO);
                    return null;
                }

                return vendedor;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        public Modelo.Configuracao.Operacao ConsisteCarregaOperacaoBanco(string tipoPedidoNeo, string codigoFato)
        {
            string nomeO = "ConsisteCarregaOperacaoBanco";

            // Blank inputs are recorded as errors but the lookup still runs, so a blank type gives
            // the sales operation code and a blank fato is passed on to the inner service as it
            // is.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(tipoPedidoNeo))
                AdicionaErro($"Não foi possível configurar o pedido como venda ou bonificação. Erro ao verificar o tipo de pedido descrito no pedido da Neogrid. ");
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoFato))
                AdicionaErro($"Não foi possível configurar o pedido como venda ou bonificação. Erro ao verificar o código fato. ");

            try
            {
                string codigoOperacao = RetornaCodigoOperacao(tipoPedidoNeo);

                PedidoServico servico = new PedidoServico(NomeServico);
                Modelo.Configuracao.Operacao operacao = servico.CarregaOperacao(codigoOperacao, codigoFato);
                if (operacao == null || servico.Notificacoes.TemErros())
                {
                    AdicionaErro($"Não foi possível carregar a operação. Codigo Operação: {codigoOperacao}. Fato: {codigoFato} {servico.Notificacoes.ExibeErros}.", nomeO);
                    return null;
                }
                return operacao;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        public string ConsisteRetornaCodigoNormalOuColeta(string funcaoMensagemNeo)
        {
            //9: Original; 16: SUBSTITUI PEDIDO
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(funcaoMensagemNeo))
                AdicionaErro($"Não foi possível configurar o pedido como normal ou coleta. Erro ao verificar a função descrita no pedido da Neogrid. ");

            // Only exact "9" counts as normal, so "09" or " 9" give "C"; a blank value is also
            // recorded as an error but still returns "C".
            bool funcao_mensagem_9 = "9" == funcaoMensagemNeo;
            bool funcao_mensagem_16 = "16" == funcaoMensagemNeo;

            return (funcao_mensagem_9 ? "N" : "C"); //N = Normal; C = Coleta.
        }

        public Modelo.Cadastro.Natureza ConsisteCarregaNaturezaBanco(string tipoPedidoNeo)
        {
            string nomeO = "ConsisteCarregaNaturezaBanco";

            try
            {
                // The code comes from the bonus or sales Neogrid rule, falling back to the
                // register's InicialNaturezaSaida.
                string nao = RetornaCodigoNatureza(tipoPedidoNeo);

                PedidoServico servico = new PedidoServico(NomeServico);
                Modelo.Cadastro.Natureza natureza = servico.CarregaNatureza(nao);
                if (natureza == null || servico.Notificacoes.TemErros())
                {
                    AdicionaErro($"Erro ao carregar natureza {nao}. {servico.Notificacoes.ExibeErros}.", nomeO);
                    return null;
                }
                return natureza;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        /// <summary>
        /// Discounts and deductions are applied by PedidoServico directly on the given order; its
        /// errors are copied here, where ConvertePedidoNeogridEmPedidoTag counts them with the
        /// rest.
        /// </summary>
        public void ConsisteDescontosDeducoes(Modelo.Cadastro.Pedido pedido)
        {
            string nomeO = "ConsisteDescontosDeducoes";

            try
            {
                //aplica descontos e deduções
                PedidoServico servico = new PedidoServico(NomeServico);
                servico.ConsisteDescontosDeducoes(pedido);
                if (servico.Notificacoes.TemErros())
                    AdicionaErro(servico.Notificacoes.ExibeErros);
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
            }

        }

        /// <summary>
        /// The release or block decision is made by PedidoServico on the given order using the flag
        /// from RetornaBloqueioPedido; its errors are copied here.
        /// </summary>
        public void ConsisteLiberacaoPedido(Modelo.Cadastro.Pedido pedido, bool bloqueiaPedido)
        {
            string nomeO = "ConsisteLiberacaoPedido";

            try
            {
                //Avalia a liberação do pedido
                PedidoServico servico = new PedidoServico(NomeServico);
                servico.DefineLiberacaoBloqueioPedido(pedido, bloqueiaPedido);
                if (servico.Notificacoes.TemErros())
                    AdicionaErro(servico.Notificacoes.ExibeErros);
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
            }
        }

        /// <summary>
        /// Runs the partial calculation before the full one on the given order, then copies any
        /// errors from the inner service.
        /// </summary>
        public void EfetuaCalculosPedido(Modelo.Cadastro.Pedido pedido)
        {
            string nomeO = "EfetuaCalculosPedido";

            try
            {
                PedidoServico servico = new PedidoServico(NomeServico);
                servico.CalculoParcial(pedido);
                servico.Calculo(pedido);
                if (servico.Notificacoes.TemErros())
                    AdicionaErro(servico.Notificacoes.ExibeErros);
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
            }
        }

        /// <summary>
        /// Only the exact text "002" marks a bonus order; any other value, null included, is
        /// handled as a sale.
        /// </summary>
        public bool PedidoNeogridBonificacao(string tipoPedidoNeo)
        {
            return tipoPedidoNeo == "002";
        }

        /// <summary>
        /// The first centralizer entry whose code equals the client's CodCentralizadora supplies
        /// the flag; with no entry the register default bloqueiaPedidoDefault is used.
        /// </summary>
        public bool RetornaBloqueioPedido(Modelo.Cadastro.CliFor cliente)
        {
            //Liberação Pedido de venda: N = não bloqueia (verde), S = bloqueia crédito (laranja), F = bloqueia crédito e financeiro (vermelho) 
            bool bloqueiaPedidoOrigem = (configuracoes.Clientes.FirstOrDefault(x => x.CentralizadoraCodigo == cliente.CodCentralizadora)?.BloqueiaPedido ?? bloqueiaPedidoDefault);
            return (Modelo._Util.Util.StringVaziaNulaEmBranco(bloqueiaPedidoOrigem) ? bloqueiaPedidoDefault : bloqueiaPedidoOrigem);
        }

        /// <summary>
        /// A client whose centralizer has no entry, or has an entry with a blank payment term, gets
        /// codigoCPGDefault; an entry with a code gets that code.
        /// </summary>
        public string RetornaCodigoCondicaoPagamentoCliente(Modelo.Cadastro.CliFor cliente)
        {
            string cpgCodigo = (configuracoes.Clientes.FirstOrDefault(x => x.CentralizadoraCodigo == cliente.CodCentralizadora)?.CondicaoPagamentoCodigo ?? "");
            return (Modelo._Util.Util.StringVaziaNulaEmBranco(cpgCodigo) ? codigoCPGDefault : cpgCodigo);
        }

        /// <summary>
        /// Same rule as the payment term: the centralizer's carrier when set, otherwise the
        /// register default.
        /// </summary>
        public string RetornaCodigoTransportadoraCliente(Modelo.Cadastro.CliFor cliente)
        {
            string transportadoraCodigo = (configuracoes.Clientes.FirstOrDefault(x => x.CentralizadoraCodigo == cliente.CodCentralizadora)?.TransportadoraCodigo ?? "");
            return (Modelo._Util.Util.StringVaziaNulaEmBranco(transportadoraCodigo) ? codigoTransportadoraDefault : transportadoraCodigo);
        }

        /// <summary>
        /// When no centralizer vendor is set, the client's own Vendedor is read, so that record
        /// must have a vendor loaded.
        /// </summary>
        public string RetornaCodigoVendedorCliente(Modelo.Cadastro.CliFor cliente)
        {
            string vendedorCodigo = (configuracoes.Clientes.FirstOrDefault(x => x.CentralizadoraCodigo == cliente.CodCentralizadora)?.VendedorCodigo ?? "");
            return (Modelo._Util.Util.StringVaziaNulaEmBranco(vendedorCodigo) ? cliente.Vendedor.Codigo : vendedorCodigo);
        }

        /// <summary>
        /// Bonus orders fall back to the fixed code "BonifSaida" when no bonus operation is set,
        /// while sales fall back to the register's InicialOperacaoSaida.
        /// </summary>
        public string RetornaCodigoOperacao(string tipoPedidoNeo)
        {
            bool pedidoBonificacao = PedidoNeogridBonificacao(tipoPedidoNeo);
            if (pedidoBonificacao)
            {
                return Modelo._Util.Util.StringVaziaNulaEmBranco(configuracoes.CodigoOperacaoBonificacao) ? "BonifSaida" : configuracoes.CodigoOperacaoBonificacao;
            }
            else
            {
                return Modelo._Util.Util.StringVaziaNulaEmBranco(configuracoes.CodigoOperacaoVenda) ? codigoOperacaoDefault : configuracoes.CodigoOperacaoVenda;
            }
        }

        /// <summary>
        /// Both branches fall back to the same InicialCCusto default.
        /// </summary>
        public string RetornaCodigoCentroCusto(string tipoPedidoNeo)
        {
            bool pedidoBonificacao = PedidoNeogridBonificacao(tipoPedidoNeo);
            if (pedidoBonificacao)
            {
                return Modelo._Util.Util.StringVaziaNulaEmBranco(configuracoes.CodigoCentroCustoBonificacao) ? codigoCCustoDefault : configuracoes.CodigoCentroCustoBonificacao;
            }
            else
                return Modelo._Util.Util.StringVaziaNulaEmBranco(configuracoes.CodigoCentroCustoVenda) ? codigoCCustoDefault : configuracoes.CodigoCentroCustoVenda;
        }

        /// <summary>
        /// Both branches fall back to the same InicialNaturezaSaida default.
        /// </summary>
        public string RetornaCodigoNatureza(string tipoPedidoNeo)
        {
            bool pedidoBonificacao = PedidoNeogridBonificacao(tipoPedidoNeo);
            if (pedidoBonificacao)
            {
                return Modelo._Util.Util.StringVaziaNulaEmBranco(configuracoes.CodigoNaturezaBonificacao) ? codigoNaturezaDefault : configuracoes.CodigoNaturezaBonificacao;
            }
            else
            {
                return Modelo._Util.Util.StringVaziaNulaEmBranco(configuracoes.CodigoNaturezaVenda) ? codigoNaturezaDefault : configuracoes.CodigoNaturezaVenda;
            }
        }

        /// <summary>
        /// Unlike the delivery address lookup, a CNPJ not found here is an error, because the order
        /// cannot be built without its client.
        /// </summary>
        public Modelo.Cadastro.CliFor CarregaCliforBanco(string cnpjClifor)
        {
            string nomeO = "CarregaCliforBanco";

            try
            {
                CliForServico servico = new CliForServico(NomeServico);
                Modelo.Cadastro.CliFor cliente = servico.LerPorCNPJ(cnpjClifor);
                if (cliente == null || servico.Notificacoes.TemErros())
                {
                    AdicionaErro("Erro ao consultar cliente. " + servico.Notificacoes.ExibeErros + ".", nomeO);
                    return null;
                }

                return cliente;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        /// <summary>
        /// The branch is found by the CNPJ from the order header; a branch not found or an inner
        /// error is recorded and gives null.
        /// </summary>
        public Modelo.Cadastro.Filial CarregaFilialBanco(string cnpjFilial)
        {
            string nomeO = "CarregaFilialBanco";

            try
            {
                FilialServico servico = new FilialServico(NomeServico);
                Modelo.Cadastro.Filial filial = servico.LerPorCNPJ(cnpjFilial);
                if (filial == null || servico.Notificacoes.TemErros())
                {
                    AdicionaErro("Erro ao consultar filial. " + servico.Notificacoes.ExibeErros + ".", nomeO);
                    return null;
                }

                return filial;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        public string[] RetornaPedidosArquivoNeogrid(FileInfo arquivo)
        {
            string nomeO = "RetornaPedidosArquivoNeogrid";
            if (!PodeAcessar(nomeO))
                return null;

            try
            {
                // The whole file is read into one string and split wherever a line break (CRLF, CR
                // or LF) is followed by "01"; the separator is removed, so for "01A\r\n01B" the
                // pieces are "01A" and "B", and only the first keeps its leading "01".
                string txtTotal = Modelo._Util.Util.Arquivo.Le(arquivo.FullName);
                //separa em pedidos convertendo em array
                string[] txtPedidos = System.Text.RegularExpressions.Regex.Split(txtTotal, "\r\n01|\r01|\n01");

                if (txtPedidos.Length == 0)
                {
                    string erro = $"O arquivo " + arquivo.Name + " não tem pedidos (quantidade de caracteres igual a zero).";
                    AdicionaErro(erro, nomeO);
                    return null;
                }

                return txtPedidos;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }
    
        /// <summary>
        /// Lists every file directly in the input folder, without subfolders; an exception is
        /// recorded and gives null, which the callers treat like an empty folder.
        /// </summary>
        public List<FileInfo> ListaArquivosImportacao()
        {
            string nomeO = "ListaArquivosImportacao";
            if (!PodeAcessar(nomeO))
                return null;

            try
            {
                //arquivos (todos os arquivos) armazenados na pasta de entrada informada em caminhoEntradaArquivosNeogrid
                List<FileInfo> arquivos = Modelo._Util.Util.Arquivo.AbreTelaSistemaListaArquivos(caminhoEntradaArquivosNeogrid, "*", SearchOption.TopDirectoryOnly).ToList();

                return arquivos;
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
                return null;
            }
        }

        public void CopiaArquivosPastaTemporaria()
        {
            string nomeO = "CopiaArquivosPastaTemporaria";
            if (!PodeIncluir(nomeO) || !PodeAlterar(nomeO))
                return;

            try
            {
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
            }
        }

        /// <summary>
        /// Runs ngclient.bat from the Neogrid folder; any exception while starting it is recorded
        /// instead of thrown.
        /// </summary>
        public void ExecutaProgramaNeogrid()
        {
            string nomeO = "ExecutaProgramaNeogrid";
            try
            {
                Modelo._Util.Util.Arquivo.AbreExecutaComandoBat(caminhoNeogrid, nomeExecutavelNeogrid, true);
            }
            catch (Exception e)
            {
                AdicionaErro(e, nomeO);
            }
        }
    }
}
