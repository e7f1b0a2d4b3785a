/*
 * Holds one stored fiscal-document XML or event record (NF-e or CT-e document, correction,
 * cancellation, manifestation) with its SEFAZ result, plus static code tables and XML helpers.
 * Each code table exists as a tuple array typed object and, for events and processing states, as a
 * CodigoNomeModelo list used by the description properties, together with a string array of valid
 * codes. The constructors fill different subsets of fields depending on whether the record is an
 * event result, a third-party document or just a key. The static helpers parse the XML, bind its
 * root namespace to the prefix nspc, and read parties, number and series via XPath. MVXMLGrid's
 * cast calls RetornaSerieNumeroNota to fill missing values.
 */
using System.Security.Cryptography;
using System.Xml;
using Modelo.Configuracao;

namespace Modelo.Cadastro
{
    public class MVXML
    {
        /// <summary>
        /// Typed object, so a consumer must know the element type (string Codigo, string Nome).
        /// ListaEventos repeats the same 17 pairs in the same order, so a new code belongs in both
        /// and in EventosValidos.
        /// </summary>
        public static object Eventos = new (string Codigo, string Nome)[]
                {
                    new ("XML","XML Principal"),
                    new ("INUT","Inutilização de numeração"),
                    new ("CTe","Conhecimento de Transporte"),
                    new ("110110","Carta de Correção"),
                    new ("110111","Cancelamento"),
                    new ("110112","Cancelamento por Substituição"),
                    new ("110130","Comprovante de Entrega da NF-e"),
                    new ("110131","Cancelamento Comprovante de Entrega da NF-e"),
                    new ("110150","Ator Interessado na NF-e"),
                    new ("111500","Primeiro Pedido de Prorrogação"),
                    new ("111501","Segundo Pedido de Prorrogação"),
                    new ("111502","Primeiro Cancelamento de Pedido de Prorrogação"),
                    new ("111503","Segundo Cancelamento de Pedido de Prorrogação"),
                    new ("210200","Confirmação da Operação"),
                    new ("210210","Ciência da Operação"),
                    new ("210220","Desconhecimento da Operação"),
                    new ("210240","Operação Não Realizada")
                };

        /// <summary>
        /// Source for EventoDescricao here and in MVXMLGrid; lookup is by Codigo and the first
        /// match wins.
        /// </summary>
        public static List<CodigoNomeModelo> ListaEventos = new List<CodigoNomeModelo>
            {
                new ("XML","XML Principal"),
                new ("INUT","Inutilização de numeração"),
                new ("CTe","Conhecimento de Transporte"),
                new ("110110","Carta de Correção"),
                new ("110111","Cancelamento"),
                new ("110112","Cancelamento por Substituição"),
                new ("110130","Comprovante de Entrega da NF-e"),
                new ("110131","Cancelamento Comprovante de Entrega da NF-e"),
                new ("110150","Ator Interessado na NF-e"),
                new ("111500","Primeiro Pedido de Prorrogação"),
                new ("111501","Segundo Pedido de Prorrogação"),
                new ("111502","Primeiro Cancelamento de Pedido de Prorrogação"),
                new ("111503","Segundo Cancelamento de Pedido de Prorrogação"),
                new ("210200","Confirmação da Operação"),
                new ("210210","Ciência da Operação"),
                new ("210220","Desconhecimento da Operação"),
                new ("210240","Operação Não Realizada")
            };

        /// <summary>
        /// Holds every one of the 17 codes in ListaEventos.
        /// </summary>
        public static string[] EventosValidos = new string[] { "XML", "INUT", "CTe", "110110", "110111", "110112", "110130","110131","110150", "111500", "111501", "111502", "111503", "210200", "210210", "210220", "210240" };
        /// <summary>
        /// The first six codes only: main XML, numbering voidance, CT-e and the three correction or
        /// cancellation events; manifestation and extension events are excluded.
        /// </summary>
        public static string[] EventosGeracaoArquivos = new string[] { "XML", "INUT", "CTe", "110110", "110111", "110112" };

        /// <summary>
        /// The four recipient-manifestation codes; each one is also returned by one of the
        /// CodigoManifestacao methods below.
        /// </summary>
        public static string[] EventosManifestacoesValidos = new string[] {  "210200", "210210", "210220", "210240" };

        public static object Evolucoes = new(string Codigo, string Nome)[]
                {
                    new ("A","A Processar"),
                    new ("P","Processado"),
                    new ("F","Falha no Processamento")
                };
        /// <summary>
        /// Processing states: A pending, P processed, F failed. Constructors and AdicionaEventoErro
        /// only ever assign one of these three.
        /// </summary>
        public static List<CodigoNomeModelo> ListaEvolucoes = new List<CodigoNomeModelo>
            {
                new ("A","A Processar"),
                new ("P","Processado"),
                new ("F","Falha no Processamento")
            };

        public static string[] EvolucoesValidas = new string[] { "A", "P", "F" };

        /// <summary>
        /// S accepted, N not accepted; the default constructor sets N and the event and third-party
        /// constructors set S.
        /// </summary>
        public static object Aceites = new(string Codigo, string Nome)[]
                {
                    new ("S","Sim"),
                    new ("N","Não"),
                };
        public static string[] AceitesValidos = new string[] { "S", "N" };

        /// <summary>
        /// P own issue, T issued by others; T is what makes MVXMLGrid's cast read series and number
        /// from the XML.
        /// </summary>
        public static object Emissoes = new(string Codigo, string Nome)[]
                {
                    new ("P","Própria"),
                    new ("T","Terceiros"),
                };
        public static string[] EmissoesValidas = new string[] { "P", "T" };


        public int Id { get; set; }
        public string ChaveNFe { get; set; }
        public string Evento { get; set; }
        /// <summary>
        /// FirstOrDefault returns null for a code not in ListaEventos, so the description is null
        /// when Evento is unknown or null.
        /// </summary>
        public string EventoDescricao { get { return ListaEventos.FirstOrDefault<Modelo.Configuracao.CodigoNomeModelo>(x => x.Codigo == Evento)?.Nome; } }
        public int IdNota { get; set; }
        /// <summary>
        /// The initializer keeps Evolucao at A for constructors that never assign it, such as the
        /// key-only and id-only ones.
        /// </summary>
        public string Evolucao { get; set; } = "A";
        /// <summary>
        /// Returns the Nome paired with the Evolucao code in ListaEvolucoes; for example, F gives
        /// Falha no Processamento.
        /// </summary>
        public string EvolucaoDescricao { get { return ListaEvolucoes.FirstOrDefault<Modelo.Configuracao.CodigoNomeModelo>(x => x.Codigo == Evolucao).Nome; } }
        public string Emissao { get; set; }
        /// <summary>
        /// Any value other than P, including null from constructors that leave Emissao unset, reads
        /// as Terceiros.
        /// </summary>
        public string EmissaoDescricao { get { return Emissao == "P" ? "Própria" : "Terceiros"; } }
        public string AceiteDestinatario { get; set; }
        public DateTime DataAceite { get; set; }
        public string StatusSEFAZ { get; set; }
        public string CodigoSEFAZ { get; set; }
        public string MensagemSEFAZ { get; set; }
        /// <summary>
        /// These initializers stamp the creation time; the default, event and third-party
        /// constructors overwrite both with their own values.
        /// </summary>
        public DateTime DataEmissao { get; set; } = DateTime.Now;
        public DateTime DataGravacao { get; set; } = DateTime.Now;
        public string CNPJEmitente { get; set; }
        public string TextoXML { get; set; }
        public string CodFilial { get; set; } = "";
        public string OperacaoNota { get; set; }
        public string NumeroNota { get; set; }
        public string SerieNota { get; set; }
        public string NomeEmitente { get; set; }
        public string StatusNota { get; set; }
        /// <summary>
        /// Messages queued by AdicionaErro; TemErros reads the list and ExibeErros drains it.
        /// </summary>
        private List<string> listaErros { get; set; } = new();
        #region - Construtores da Classe -  MVXML
        /// <summary>
        /// Recebe parametros  para MVXML
        /// </summary>
        public MVXML(){
            // Describes a pending main XML of own issue, not yet accepted, with empty strings in
            // most text fields; OperacaoNota and StatusNota are left null.
            Id = 0;
            ChaveNFe = "";
            Evento = "XML";
            IdNota=0;
            Evolucao="A";
            Emissao="P";
            AceiteDestinatario="N";
            DataAceite=DateTime.Now.Date;
            StatusSEFAZ="";
            CodigoSEFAZ="";
            MensagemSEFAZ="";
            DataEmissao=DateTime.Now;
            DataGravacao=DateTime.Now;
            CNPJEmitente="";
            TextoXML="";
            CodFilial="";
            NumeroNota="";
            SerieNota = "";
            NomeEmitente = "";
        }
        /// <summary>
        /// Recebe parametros  para MVXML
        /// </summary>
        /// <paramref  name="idMVXML"/>
        /// <paramref  name="idMV"/>
        public MVXML(int idMVXML, int idMV){
            // Only the two ids are assigned. Other strings stay null, while Evolucao and the dates
            // keep their initializer values.
            Id = idMVXML;
            IdNota = idMV;
        }
        /// <summary>
        /// Invoca Construtor da classe MVXML
        /// </summary>
        /// <paramref  name="codigoEvento"/>
        /// Recebe o Código do evento
        /// <paramref  name="cnpjFilial"/>
        /// Recebe o CNPJ da Filial
        /// <paramref  name="chaveDFE"/>
        /// Recebe a ChaveDFE
        /// <paramref  name="dataEmissao"/>
        /// Recebe a Data Emissão
        /// <paramref  name="codigoFilial"/>
        /// Recebe Código da Filial
        /// <paramref  name="sucesso"/>
        /// Indica se o evento foi processado com sucesso
        public MVXML(string codigoEvento, string cnpjFilial, string chaveDFE, DateTime dataEmissao, string codigoFilial, bool sucesso, string codigoRetorno, string mensagemRetorno, string textoXML = ""){
            // Builds the record of an event the company sent. Success gives Evolucao P and
            // StatusSEFAZ OK; failure gives F and ER. The SEFAZ return code and message are kept
            // exactly as given.
            Id = 0;
            ChaveNFe = chaveDFE;
            Evento = codigoEvento;
            IdNota = 0;
            Evolucao = sucesso ? "P" : "F";
            Emissao = "P";
            AceiteDestinatario = "S";
            DataAceite = DateTime.Now.Date;
            StatusSEFAZ = sucesso ? "OK" : "ER"; ;
            CodigoSEFAZ = codigoRetorno;
            MensagemSEFAZ = mensagemRetorno;
            DataEmissao = dataEmissao;
            DataGravacao = DateTime.Now;
            CNPJEmitente = cnpjFilial;
            TextoXML = textoXML;
            CodFilial = codigoFilial;
            NumeroNota = "";
            SerieNota = "";
            NomeEmitente = "";
        }
        /// <summary>
        /// Invoca Construtor da classe MVXML
        /// </summary>
        /// <paramref  name="chaveDFE"/>
        /// Recebe ChaveDFE
        /// <paramref  name="dataEmissao"/>
        /// Recebe Data Emissão
        /// <paramref  name="cnpjEmitente"/>
        /// Recebe CNPJ do Emitente
        /// <paramref  name="codigoFilial"/>
        /// Recebe o Código da Filial
        /// <paramref  name="xml"/>
        /// Recebe XML
        public MVXML(string chaveDFE, DateTime dataEmissao, string cnpjEmitente, string  codigoFilial, string xml){
            // Record for a document issued by someone else (Emissao T) that arrives already
            // processed. Evolucao is therefore P, and the three SEFAZ fields hold the literal ok.
            Id = 0;
            ChaveNFe = chaveDFE;
            Evento = "XML";
            IdNota = 0;
            Evolucao = "P";
            Emissao = "T";
            AceiteDestinatario = "S";
            DataAceite = DateTime.Now.Date;
            StatusSEFAZ = "ok";
            CodigoSEFAZ = "ok";
            MensagemSEFAZ = "ok";
            DataEmissao = dataEmissao;
            DataGravacao = DateTime.Now;
            CNPJEmitente = cnpjEmitente;
            TextoXML = xml;
            CodFilial = codigoFilial;
            NumeroNota = "";
            SerieNota = "";
            NomeEmitente = "";
        }
        /// <summary>
        /// Recebe parametros  para MVXML
        /// </summary>
        /// <paramref  name="chaveDFE"/>
        /// <paramref  name="tipoEvento"/>
        public MVXML(string chaveDFE , string tipoEvento = "XML" ){
            // Sets only the key and the event code, with XML as the default event; other strings
            // stay null.
            ChaveNFe = chaveDFE;
            Evento = tipoEvento;
        }
        /// <summary>
        /// Recebe parametros  para MVXML
        /// </summary>
        /// <paramref  name="idMV"/>
        /// <paramref  name="tipoEvento"/>
        public MVXML(int idMV, string tipoEvento = "XML"){
            // Sets only the note id and the event code, with XML as the default event; ChaveNFe
            // and the other strings stay null.
            Evento = tipoEvento;
            IdNota = idMV;
        }
        /// <summary>
        /// Invoca Construtor da classe MVXML
        /// </summary>
        /// <param name="conteudoXml">Recebe Conteudo Xml da Nota Fiscal</param>
        /// <param name="codigoFilial">Recebe o código da Filial</param>
        /// <param name="idMV">Recebe idMV do Mestre Venda Xml</param>
        /// <param name="idMVXML">Recebe a identificação do Mestre Venda Xml</param>
        public MVXML(string conteudoXml, string codigoFilial, int idMV, int idMVXML = 0){
            // With null or empty content the constructor returns before any assignment. Every
            // field then keeps its default, such as CodFilial empty and Evolucao A from the
            // initializers.
            if (String.IsNullOrEmpty(conteudoXml))
                return;
            TextoXML = conteudoXml;
            CodFilial = codigoFilial;
            IdNota = idMV;
            Id = idMVXML;
        }
        #endregion
        #region - Critica Xml -  AdicionaEventoErro
        public void AdicionaEventoErro(string codigoErro, string mensagemErro)
        {
            // Marks the record failed exactly as the event constructor does when sucesso is false:
            // F and ER, plus the given code and message.
            Evolucao = "F";
            StatusSEFAZ = "ER";
            CodigoSEFAZ = codigoErro;
            MensagemSEFAZ = mensagemErro;
        }
        #endregion
        #region - Critica Emissao -  EmissaoPropriaOuParaFilial
        /// <summary>
        /// Invoca Função EmissaoPropriaOuParaFilial
        /// </summary>
        public static bool EmissaoPropriaOuParaFilial(string conteudoXML){
            // Parses the text before delegating, so malformed XML makes LoadXml throw an
            // XmlException.
            XmlDocument documento = new();
            documento.LoadXml(conteudoXML);
            return EmissaoPropriaOuParaFilial(documento);
        }
        /// <summary>
        /// Invoca Função EmissaoPropriaOuParaFilial
        /// </summary>
        /// <param name="documento">Recebe Documento Importado</param>
        public static bool EmissaoPropriaOuParaFilial(XmlDocument documento){
            // Returns true when the emitter, or the recipient (for CT-e, also the sender), has a
            // CNPJ or CPF listed in Comum.ListaFiliaisCNPJ. A null document returns false.
            if (documento is null)
                return false;
            // XPath does not match unprefixed names in a default namespace, so the root's xmlns
            // value is bound to the prefix nspc used in every path below. The root must therefore
            // carry an xmlns attribute.
            string xmlns = documento.DocumentElement.Attributes["xmlns"].Value;
            XmlNamespaceManager namespaceManager = new(documento.NameTable);
            namespaceManager.AddNamespace("nspc", xmlns);
            string tagCNPJEmissao = String.Empty;
            string tagCPFEmissao = String.Empty;
            string tagCNPJDestinatario = String.Empty;
            string tagCPFDestinatario = String.Empty;
            string cnpjEmitente = String.Empty;
            string cnpjRemetente = String.Empty;
            string cnpjDestinatario = String.Empty;
            bool cnpjEmpresaEmitente = false;
            bool cnpjEmpresaDestinatario = false;
            // A namespace containing CTE, in any letter case, selects the cteProc paths; every
            // other namespace is read as an NF-e under nfeProc.
            if (xmlns.ToUpper().Contains("CTE"))
            {
                cnpjRemetente = string.Empty;
                string tagCNPJRemetente = "/nspc:cteProc/nspc:CTe/nspc:infCte/nspc:rem/nspc:CNPJ";
                string tagCPFRemetente = "/nspc:cteProc/nspc:CTe/nspc:infCte/nspc:rem/nspc:CPF";
                tagCNPJEmissao = "/nspc:cteProc/nspc:CTe/nspc:infCte/nspc:emit/nspc:CNPJ";
                tagCPFEmissao = "/nspc:cteProc/nspc:CTe/nspc:infCte/nspc:emit/nspc:CPF";
                tagCNPJDestinatario = "/nspc:cteProc/nspc:CTe/nspc:infCte/nspc:dest/nspc:CNPJ";
                tagCPFDestinatario = "/nspc:cteProc/nspc:CTe/nspc:infCte/nspc:dest/nspc:CPF";
                // The CNPJ node is tried first and the CPF node only when it is absent, so a party
                // identified by CPF is still compared. If neither node exists, the value is null.
                cnpjEmitente = documento.SelectSingleNode(tagCNPJEmissao, namespaceManager)?.InnerText ?? documento.SelectSingleNode(tagCPFEmissao, namespaceManager)?.InnerText;
                cnpjDestinatario = documento.SelectSingleNode(tagCNPJDestinatario, namespaceManager)?.InnerText ?? documento.SelectSingleNode(tagCPFDestinatario, namespaceManager)?.InnerText;
                cnpjRemetente = documento.SelectSingleNode(tagCNPJRemetente, namespaceManager)?.InnerText ?? documento.SelectSingleNode(tagCPFRemetente, namespaceManager)?.InnerText;

                // FindLastIndex above -1 only means some entry's Codigo equals the text. The
                // comparison is exact string equality, so formatting characters must match the
                // list.
                cnpjEmpresaEmitente = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjEmitente) > -1;
                // On a CT-e the recipient side also counts the sender (rem), so a transport
                // shipped by a listed branch is accepted too.
                cnpjEmpresaDestinatario = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjDestinatario) > -1 || Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjRemetente) > -1;
            }
            else
            {
                tagCNPJEmissao = "/nspc:nfeProc/nspc:NFe/nspc:infNFe/nspc:emit/nspc:CNPJ";
                tagCPFEmissao = "/nspc:nfeProc/nspc:NFe/nspc:infNFe/nspc:emit/nspc:CPF";
                tagCNPJDestinatario = "/nspc:nfeProc/nspc:NFe/nspc:infNFe/nspc:dest/nspc:CNPJ";
                tagCPFDestinatario = "/nspc:nfeProc/nspc:NFe/nspc:infNFe/nspc:dest/nspc:CPF";
                cnpjEmitente = documento.SelectSingleNode(tagCNPJEmissao, namespaceManager)?.InnerText ?? documento.SelectSingleNode(tagCPFEmissao, namespaceManager)?.InnerText;
                cnpjDestinatario = documento.SelectSingleNode(tagCNPJDestinatario, namespaceManager)?.InnerText ?? documento.SelectSingleNode(tagCPFDestinatario, namespaceManager)?.InnerText;

                cnpjEmpresaEmitente = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjEmitente) > -1;
                cnpjEmpresaDestinatario = Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjDestinatario) > -1;

            }
            // Example: an NF-e whose emit/CNPJ is not listed but whose dest/CNPJ is listed gives
            // false and true here, so the method returns true.
            if (!cnpjEmpresaEmitente && !cnpjEmpresaDestinatario)
                return false;
            return true;
        }
        #endregion
        #region - Critica Recebimento -  RetornaSerieNumeroNota
        /// <summary>
        /// Both outputs are empty strings when the text is null or empty, and no parsing is done.
        /// </summary>
        public static void RetornaSerieNumeroNota(string conteudoXML, out string numeroNota, out string serieNota)
        {
            numeroNota = string.Empty;
            serieNota = string.Empty;
            if (string.IsNullOrEmpty(conteudoXML))
                return;
            XmlDocument documento = new();
            documento.LoadXml(conteudoXML);
            RetornaSerieNumeroNota(documento, out numeroNota, out serieNota);
        }
        /// <summary>
        /// Retorna Série e Número da Nota
        /// </summary>
        /// <param name="documento">Recebe Documento</param>
        /// <param name="numeroNota">Retorna Número da Nota</param>
        /// <param name="serieNota">Retorna Série da Nota</param>
        public static void RetornaSerieNumeroNota(XmlDocument documento, out string numeroNota, out string serieNota)
        {
            // The outputs start empty so every return path, including the null-document one,
            // leaves them assigned.
            numeroNota = string.Empty;
            serieNota = string.Empty;
            if (documento is null)
                return;
            string xmlns = documento.DocumentElement.Attributes["xmlns"].Value;
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(documento.NameTable);
            namespaceManager.AddNamespace("nspc", xmlns);
            string tagNNF = "";
            string tagSerie = "";
            // Uses the same namespace test as EmissaoPropriaOuParaFilial. The CT-e number comes
            // from ide/nCT and the NF-e number from ide/nNF; the series tag is serie in both.
            if (xmlns.ToUpper().Contains("CTE"))
            {
                tagNNF = "/nspc:cteProc/nspc:CTe/nspc:infCte/nspc:ide/nspc:nCT";
                tagSerie = "/nspc:cteProc/nspc:CTe/nspc:infCte/nspc:ide/nspc:serie";
            }
            else
            {
                tagNNF = "/nspc:nfeProc/nspc:NFe/nspc:infNFe/nspc:ide/nspc:nNF";
                tagSerie = "/nspc:nfeProc/nspc:NFe/nspc:infNFe/nspc:ide/nspc:serie";
            }
            // A missing node yields an empty string rather than null.
            numeroNota = documento.SelectSingleNode(tagNNF, namespaceManager)?.InnerText ?? "";
            serieNota = documento.SelectSingleNode(tagSerie, namespaceManager)?.InnerText ?? "";
        }
        #endregion
        #region - Manifestação -  CodigoManifestacaoCiencia
        /// <summary>
        /// This and the next three methods return the manifestation codes of ListaEventos: 210210
        /// Ciência, 210200 Confirmação, 210220 Desconhecimento and 210240 Operação Não Realizada.
        /// </summary>
        public static string CodigoManifestacaoCiencia()
        {
            return "210210";
        }
        #endregion
        #region - Manifestação -  CodigoManifestacaoConfirmacao
        public static string CodigoManifestacaoConfirmacao()
        {
            return "210200";
        }
        #endregion
        #region - Manifestação -  CodigoManifestacaoDesconhecimento
        public static string CodigoManifestacaoDesconhecimento()
        {
            return "210220";
        }
        #endregion
        #region - Manifestação -  CodigoManifestacaoNaorealizada
        public static string CodigoManifestacaoNaorealizada()
        {
            return "210240";
        }
        #endregion
        /// <summary>
        /// Messages flagged by Util.StringVaziaNulaEmBranco are not queued, so TemErros never
        /// counts them.
        /// </summary>
        private void AdicionaErro(string mensagem)
        {
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(mensagem))
                return;
            listaErros.Add(mensagem);
        }
        /// <summary>
        /// Verifica se Tem Erros.
        /// </summary>
        public bool TemErros(){
            return listaErros.Count > 0;
        }
        /// <summary>
        /// Exibe Erros. Ao Exibir Limpa Erros Armazenados em Memória.
        /// </summary>
        public string ExibeErros()
        {
            // Joins the queued messages one per line, then swaps in a new empty list. A second
            // call without new errors therefore returns an empty string.
            var mensagem = string.Join(Environment.NewLine, listaErros);
            listaErros = new List<string>();
            return mensagem;
        }

        /// <summary>
        /// Converte MVXMLGrid para MVXML
        /// </summary>
        /// <param name="v"></param>
        /// <returns>MVXML</returns>
        public static explicit operator MVXML(MVXMLGrid v)
        {
            // A null grid row converts to null.
            if (v == null)
                return null;
            // Starts from the default constructor, so any field not copied keeps its default. The
            // grid's DateOnly dates go back to DateTime through Util.ConverteParaData;
            // CheckBoxSelecionar and MensagemEvento have no counterpart.
            MVXML result = new MVXML();
            result.Id = v.Id;
            result.ChaveNFe = v.ChaveNFe;
            result.Evento = v.Evento;
            result.IdNota = v.IdNota;
            result.Evolucao = v.Evolucao;
            result.Emissao = v.Emissao;
            result.AceiteDestinatario = v.AceiteDestinatario;
            result.DataAceite = Modelo._Util.Util.ConverteParaData(v.DataAceite);
            result.StatusSEFAZ = v.StatusSEFAZ;
            result.CodigoSEFAZ = v.CodigoSEFAZ;
            result.MensagemSEFAZ = v.MensagemSEFAZ;
            result.DataEmissao = Modelo._Util.Util.ConverteParaData(v.DataEmissao);
            result.DataGravacao = Modelo._Util.Util.ConverteParaData(v.DataGravacao);
            result.CNPJEmitente = v.CNPJEmitente;
            result.TextoXML = v.TextoXML;
            result.CodFilial = v.CodFilial;
            result.NumeroNota = v.NumeroNota;
            result.SerieNota = v.SerieNota;
            result.StatusNota = v.StatusNota;
            result.NomeEmitente = v.NomeEmitente;
            return result;
        }
    }
}
