using System.Collections.Generic;
using DfeClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Pesquisa;
using NFe.Classes;
using Servico.Base;

namespace Servico.Fiscal
{
    /// <summary>
    /// Servico Interface de MVXML
    /// </summary>
    public interface IMVXMLServico : IServicoPermissoesBase
    {
        /// <summary>
        /// Altera o mv xml
        /// </summary>
        /// <param name="mvxml">Dados a serem alterado</param>
        /// <returns></returns>
        bool Altera(MVXML mvxml);

        /// <summary>
        /// Altera o idMV em um MVXML existente
        /// </summary>
        /// <param name="idMVXML">Id do XML que deseja alterar</param>
        /// <param name="idMV">Id no MV</param>
        /// <returns>Retorna se alterou ou não</returns>
        bool AlterarIdNota(int idMVXML, int idMV);

        /// <summary>
        /// Altera o idMV em um MVXML existente
        /// </summary>
        /// <param name="mvxml">Dados de entrada para realizar a alteração</param>
        /// <returns>Retorna se alterou ou não</returns>
        bool AlterarIdNota(MVXML mvxml);

        /// <summary>
        /// Metodo para consistir o retorno do DFe e gavar o MVXML temporario
        /// </summary>
        /// <param name="retornoDfe">parametro com o retorno enviado pelo DFe</param>
        /// <param name="nota">nota referente aos dados para a consistencia</param>
        /// <returns>retorna se gravou ou nao o mvxml com certos problemas</returns>
        bool ConsisteErroRetornoDFEDeMVGravaMVXMLTemporario(RetornoDfe retornoDfe, MV nota);

        /// <summary>
        /// Metodo para consistir uma mensagem do DFe caso tenha o erro abaixo e retorna a mensagem tratada
        /// </summary>
        /// <param name="mensagemVerificar">mensagem para consistir</param>
        /// <returns>retorna a mensagem tratada caso seja esse erro ou se for outro retorna vazia</returns>
        string ConsisteErrosNaoDefinidosCStat(string mensagemVerificar);
        /// <summary>
        /// Accepts either a file path or raw XML content, checked against the key and the note.
        /// </summary>
        string ConsisteRetornaCaminhoXMLNota(string caminhoOuConteudoXML, string chave, MV nota);

        /// <summary>
        /// Metodo para converter o caminhoXML em formato NFeZeus
        /// </summary>
        /// <param name="caminhoXML">path do xml</param>
        /// <returns>retorna a nota em formato NFeZeus</returns>
        NFe.Classes.NFe ConverteCaminhoXMLParaZeusNFE(string caminhoXML);
        /// <summary>
        /// Works like the path overload, but parses XML text that is already in memory.
        /// </summary>
        NFe.Classes.NFe ConverteConteudoXMLParaZeusNFE(string conteudoXML);
        /// <summary>
        /// Builds an MVXML record from an event XML. The argument may be raw content or a file
        /// path.
        /// </summary>
        MVXML ConverteXmlEventoParaMVXML(string conteudoOuArquivoXML);
        /// <summary>
        /// Builds an MVXML for an event when no XML body exists. It uses only the identifying data
        /// and the tax authority code and message given.
        /// </summary>
        MVXML ConverteXmlEventoSemConteudoXMLParaMVXML(string codigoEvento, string cnpjFilial, string chaveDFE, System.DateTime dataEmissao, string codigoFilial, bool sucesso, string codigoSefaz, string mensagemSefaz);
        MVXML ConverteXmlNfeParaMVXML(RetornoDfe retornoDfe, MV nota, int idMVXML = 0);
        /// <summary>
        /// Defaults of zero for the ids and empty strings for the tax authority fields mean those
        /// values are left unset.
        /// </summary>
        MVXML ConverteXmlNfeParaMVXML(string conteudoOuArquivoXML, string codigoFilial = "", int idMV = 0, int idMVXML = 0,
             string tipoXML = "XML", string codigoSefaz = "", string mensagemSefaz = "");
        /// <summary>
        /// Metodo para converter o retorno do DFe em uma nota MV
        /// </summary>
        /// <param name="retornoDfe">parametro com o retorno do dfe</param>
        /// <param name="nota">nota para gerar o xml</param>
        /// <returns>retorna a nota gerada em MVXML</returns>
        MVXML ConverteXmlNfeServicoParaMVXML(RetornoDfe retornoDfe, MV nota, int idMVXML = 0);

        /// <summary>
        /// Service-invoice counterpart of ConverteXmlNfeParaMVXML. It takes the same parameters and
        /// defaults.
        /// </summary>
        MVXML ConverteXmlNfeServicoParaMVXML(string conteudoOuArquivoXML, string codigoFilial = "", int idMV = 0, int idMVXML = 0, string tipoXML = "XML",  string codigoSefaz = "", string mensagemSefaz = "");

        /// <summary>
        /// Metodo para converter um retorno do DFe para uma entidade MVXML
        /// </summary>
        /// <param name="retornoDfe">parametro com o retorno</param>
        /// <returns>retorna entidade preenchida com os dados do DFe</returns>
        MVXML ConverteXMLParaMVXML(RetornoDfe retornoDfe, MV nota, string tipoXML = "XML", int idMVXML = 0);
        /// <summary>
        /// The tipoXML default of "XML" marks the main document, as opposed to an event code.
        /// </summary>
        MVXML ConverteXMLParaMVXML(string conteudoOuArquivoXML, string codigoFilial = "", int idMV = 0, int idMVXML = 0, string tipoXML = "XML", string codigoSefaz = "", string mensagemSefaz = "");
        /// <summary>
        /// Overload with no id parameters. All five string arguments must be supplied, so there is
        /// no ambiguity with the overload above.
        /// </summary>
        MVXML ConverteXMLParaMVXML(string conteudoOuArquivoXML, string codigoFilial, string tipoXML, string codigoSefaz, string mensagemSefaz);

        /// <summary>
        /// Verifica se o mv xml existe com os dados para buscar
        /// </summary>
        /// <param name="mvxml">dados para buscar</param>
        /// <returns>retorna se existe o mv xml</returns>
        bool Existe(MVXML mvxml);

        /// <summary>
        /// The default is a "|"-separated list of event types. "XML" stands for the document itself
        /// and "INUT" for inutilization, and the others are event codes. Pass a single value to
        /// narrow the check.
        /// </summary>
        bool Existe(string chaveNFE, string evento = "XML | INUT | 110110 | 110111 | 110130 | 110131 | 110150 | 111500 | 111501 | 111502 | 111503 | 210200 | 210210 | 210220 | 210240");


        /// <summary>
        /// Metodo para gerar o Ini do arquivo que e salvo
        /// </summary>
        /// <param name="mv">nota para gerar o ini</param>
        /// <returns>retorna a data hora atual formatada para certo local</returns>
        string GeraIni(MV mv);

        /// <summary>
        /// Metodo para gravar o MVXML
        /// </summary>
        /// <param name="mvxml">entidade mvxml para gravar</param>
        /// <param name="altera">se for enviado para alterar caso o MVXML ja exista</param>
        /// <returns>retorna se gravou ou nao</returns>
        bool Grava(MVXML mvxml, bool altera = true);

        /// <summary>
        /// Metodo para gravar o retorno do DFe do cancelamento da nota caso n tenha demonstre uma mensagem ao usuario
        /// </summary>
        /// <param name="retornoDfe">retorno do Dfe referente ao cancelamento</param>
        /// <param name="nota">nota a para gravar o xml do cancelamento</param>
        /// <returns>retorna se gravou ou motivo do nao poder gravar</returns>
        bool GravaConsistindoRetornoDFEdeCancelamento(RetornoDfe retornoDfe, MV nota);

        /// <summary>
        /// Metodo para gravar o retorno do DFe da inutilizacao
        /// </summary>
        /// <param name="retornoDfe">retorno do Dfe referente a inutilizacao</param>
        /// <param name="mvInutilizacao">nota de ineutilizacao para gravar o xml</param>
        /// <returns>retorna se gravou ou motivo do nao poder gravar</returns>
        bool GravaConsistindoRetornoDFEdeInutilizacao(RetornoDfe retornoDfe, MVInutilizacao mvInutilizacao);

        /// <summary>
        /// Metodo para gravar o retorno do DFe da carta de correcao da nota
        /// </summary>
        /// <param name="retornoDfe">retorno do Dfe referente a carta de correcao</param>
        /// <param name="cartaCorrecao">carta de correcao</param>
        /// <param name="nota">nota referente a carta de correcao para gravar o xml</param>
        /// <returns>retorna se gravou ou motivo do nao poder gravar</returns>
        bool GravaConsistindoRetornoDFEdeCartaDeCorrecao(RetornoDfe retornoDfe, MVCce cartaCorrecao, MV nota);

        /// <summary>
        /// Metodo para gravar um xml caso exista e diferente do que foi retornado do DFe
        /// </summary>
        /// <param name="retornoDfe">parametro com os dados da nota</param>
        /// <param name="nota">nota para com o MVXML para gravar</param>
        /// <returns>retorna se gravou ou erro ao gravar</returns>
        bool GravaConsistindoRetornoDFEdeMV(RetornoDfe retornoDfe, MV nota, string tipoXML = "XML", int idMVXML = 0);

        /// <summary>
        /// Metodo para gravar um xml caso exista e diferente do que foi retornado do DFe
        /// </summary>
        /// <param name="retornoDfe">parametro com os dados da nota</param>
        /// <param name="nota">nota para com o MVXML para gravar</param>
        /// <returns>retorna se gravou ou erro ao gravar</returns>
        bool GravaConsistindoRetornoDFEdeMVServico(RetornoDfe retornoDfe, MV nota);

        /// <summary>
        /// Metodo para incluir um mv xml
        /// </summary>
        /// <param name="mvxml">entidade para gravar no banco</param>
        /// <returns>retorna se gravou ou nao no banco</returns>
        bool Inclui(MVXML mvxml);

        /// <summary>
        /// Metodo para ler o mvxml por chave
        /// </summary>
        /// <param name="chaveNFE">chave no qual procurar o mv xml</param>
        /// <returns>retorna a entidade preenchida caso encontrado</returns>
        MVXML LerPorChave(string chaveNFE, string tipoEvento = "XML");

        /// <summary>
        /// Metodo para listar os mv xml
        /// </summary>
        /// <param name="filtrosPesquisa">parametros extras para carregar algumas propriedades no mv xml</param>
        /// <returns>retorna a lista preenchida</returns>
        List<MVXML> Listar(ParametrosPesquisaMVXML filtrosPesquisa, bool naoCarregaXML = false);
        /// <summary>
        /// Lists MV keys in the date range for the branch that have no stored MVXML.
        /// </summary>
        List<MVChaveNumeroSerieModelo> ListarChavesMVSemMVXML(System.DateTime dataInicio, System.DateTime dataFim, string codigoFilial);

        /// <summary>
        /// Metodo para retornar o CNPJ da Filial da NFE
        /// </summary>
        /// <param name="conteudoXML">xml enviado para buscar</param>
        /// <returns>retorna o CNPJ da filial</returns>
        string RetornaCNPJFilialNFE(string conteudoXML);

        /// <summary>
        /// Metodo para retornar o codigoFilial no atributo CFi do XML (empresa)
        /// </summary>
        /// <param name="conteudoXML">xml com os dados da nota</param>
        /// <returns>retorna o codigo da filial</returns>
        string RetornaCodigoFilialNFE(string conteudoXML);

        /// <summary>
        /// Metodo para ler o conteudo do arquivo xml
        /// </summary>
        /// <param name="caminhoArquivoOuConteudoXML">path do xml física ou o conteudo do xml</param>
        /// <returns>retorna o xml com os dados sem as quebras de linhas</returns>
        string RetornaConteudoXmlArquivoXML(string caminhoArquivoOuConteudoXML);

        /// <summary>
        /// Metodo para retornar o xmldocument do path da nota
        /// </summary>
        /// <param name="caminhoOuConteudoXML">path da nota no sistema ou o conteudo do xml</param>
        /// <returns>retorna o xmlDocument com os dados dentro</returns>
        System.Xml.XmlDocument RetornaXmlDocument(string caminhoOuConteudoXML);
    }
}
