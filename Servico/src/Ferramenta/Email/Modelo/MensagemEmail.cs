/*
 * Builds the subject, recipients, body and attachments of an outgoing e-mail. It works either from
 * raw values or by formatting a body from a task, a printed order, a printed account, a purchase
 * quotation, an invoice or a channel order. Every constructor first creates the notification list
 * and clears the sent flag, then passes each value through an Adiciona* setter. A setter either
 * normalises the value or records a Portuguese message in ListaNotificacoes. After building,
 * callers read TemNotificacoes or Notificacoes, and ValidaDados rebuilds that list by running the
 * same setters over the stored values. Enviada is only a flag the caller sets through
 * DefineComoEnviada; no mail is sent by this class.
 */
using System.Collections.Generic;
using Modelo;
using Modelo.Cadastro;
using Modelo.Chat;
using Modelo.Comercial;
using Modelo.Configuracao;
using Modelo.Configuracao.Enums;
using Modelo.Financeiro;
using Modelo._Util;
using System.Linq;
using System;

namespace Servico.Ferramenta.Email.Modelo
{
    /// <summary>
    /// Setters report rejection through ListaNotificacoes and a false result rather than an
    /// exception, so a caller must check TemNotificacoes or ValidaDados before using the values.
    /// </summary>
    public class MensagemEmail
    {
        public string Assunto { get; private set; }

        public string Destinatario { get; private set; }

        public string DestinatarioNome { get; private set; }

        public string ComCopia { get; private set; }

        public string ComCopiaNome { get; private set; }

        public string ComCopiaOCulta { get; private set; }

        public string ComCopiaOCultaNome { get; private set; }

        public string Mensagem { get; private set; }

        public bool Enviada { get; private set; }

        /// <summary>
        /// Display label of recipient, then " - ", then subject. When Destinatario is blank or
        /// unset, a fixed placeholder text takes the recipient's place.
        /// </summary>
        public string Exibicao => (Util.StringVaziaNulaEmBranco(this.Destinatario) ? "-@ sem Email" : this.Destinatario) + " - " + this.Assunto;

        public List<string> ListaNotificacoes { get; private set; }

        /// <summary>
        /// Joins the notifications one per line with Environment.NewLine, and gives an empty string
        /// instead of null when the list is missing.
        /// </summary>
        public string Notificacoes => this.ListaNotificacoes != null ? string.Join(Environment.NewLine, this.ListaNotificacoes) : "";

        /// <summary>
        /// True only when at least one notification was recorded; ValidaDados returns its negation.
        /// </summary>
        public bool TemNotificacoes => this.ListaNotificacoes != null && 0 < this.ListaNotificacoes.Count;

        /// <summary>
        /// File-path attachments. AdicionaAnexos and ValidaAnexos replace this list as a whole
        /// instead of appending to it.
        /// </summary>
        public List<string> CaminhosAnexos { get; private set; } = new List<string>();

        /// <summary>
        /// In-memory attachments, matched by index with NomeArquivoAnexoByte. The single-array
        /// AdicionaAnexoByte adds one entry to each list.
        /// </summary>
        public List<byte[]> AnexoByte { get; private set; } = new List<byte[]>();

        public List<string> NomeArquivoAnexoByte { get; private set; } = new List<string>();

        /// <summary>
        /// Sets no recipients, so Destinatario stays null until AdicionaDestinatario is called. A
        /// blank message is recorded as a notification.
        /// </summary>
        public MensagemEmail(string assunto, string mensagem)
        {
            // Must run before any setter, because each setter appends to ListaNotificacoes and
            // would dereference a null list otherwise.
            this.LimpaInicializaListaErros();
            this.DefineComoNaoEnviada();
            this.AdicionaAssunto(assunto);
            this.AdicionaMensagem(mensagem);
        }

        /// <summary>
        /// The paths are checked on disk. If any one is blank or missing, none are kept and one
        /// notification per bad path is added.
        /// </summary>
        public MensagemEmail(string assunto, string mensagem, List<string> caminhosAnexos)
        {
            this.LimpaInicializaListaErros();
            this.DefineComoNaoEnviada();
            this.AdicionaAssunto(assunto);
            this.AdicionaMensagem(mensagem);
            this.AdicionaAnexos(caminhosAnexos);
        }

        /// <summary>
        /// The single path is wrapped in a list, so a blank path is reported as a notification
        /// here. The AdicionaAnexos(string) overload instead treats a blank path as no attachment.
        /// </summary>
        public MensagemEmail(string assunto, string mensagem, string caminhoAnexo)
        {
            this.LimpaInicializaListaErros();
            this.DefineComoNaoEnviada();
            this.AdicionaAssunto(assunto);
            this.AdicionaMensagem(mensagem);
            this.AdicionaAnexos(new List<string>() { caminhoAnexo });
        }

        /// <summary>
        /// A null array or a blank name adds a notification and appends nothing, so the byte and
        /// name lists stay the same length.
        /// </summary>
        public MensagemEmail(string assunto, string mensagem, string nomeAnexo, byte[] anexoByte)
        {
            this.LimpaInicializaListaErros();
            this.DefineComoNaoEnviada();
            this.AdicionaAssunto(assunto);
            this.AdicionaMensagem(mensagem);
            this.AdicionaAnexoByte(anexoByte, nomeAnexo);
        }

        /// <summary>
        /// novo construtor campos email destinatarioNome
        /// </summary>
        /// <param name="assunto"></param>
        /// <param name="destinatario"></param>
        /// <param name="destinatarioNome"></param>
        /// <param name="mensagem"></param>
        /// <param name="caminhosAnexos">Caminhos dos anexos</param>
        /// <param name="cc">Com Copia</param>
        /// <param name="cco">Com Copia Oculta</param>
        public MensagemEmail(
            string assunto,
            string destinatario,
            string destinatarioNome,
            string mensagem,
            List<string> caminhosAnexos = null,
            string cc = null,
            string cco = null)
        {
            this.LimpaInicializaListaErros();
            this.DefineComoNaoEnviada();
            this.AdicionaAssunto(assunto);
            // The recipient is set before its name because AdicionaDestinatarioNome falls back to
            // Destinatario when the name is blank.
            this.AdicionaDestinatario(destinatario);
            this.AdicionaDestinatarioNome(destinatarioNome);
            this.AdicionaComCopia(cc);
            // The name setter gets the same cc string, so each copy name becomes the part before
            // '@' of its address, joined by ';'.
            this.AdicionaComCopiaNome(cc);
            this.AdicionaComCopiaOCulta(cco);
            // Same derivation for the blind-copy names, taken from the cco string.
            this.AdicionaComCopiaOCultaNome(cco);
            this.AdicionaMensagem(mensagem);
            this.AdicionaAnexos(caminhosAnexos);
        }

        public MensagemEmail(global::Modelo.Chat.CRMOS tarefa, bool novaTarefa = true)
        {
            this.LimpaInicializaListaErros();
            this.DefineComoNaoEnviada();
            // With a null task only a fallback body is set. Subject and recipients stay unset, and
            // CaminhosAnexos is reset to an empty list.
            if (tarefa != null)
            {
                // Version label built from two static values, separated by " - ", for the footer.
                string versao = global::Modelo.Cadastro.Comum.Versao + " - " + global::Modelo.Cadastro.Comum.DataVersao;
                // Client label "Nome (Codigo)" with both parts trimmed; a null part becomes empty
                // through ?. so the label still forms. For example, name " Loja " and code "12"
                // give "Loja (12)".
                string str1 = tarefa.Clifor.Nome?.Trim() + " (" + tarefa.Clifor.Codigo?.Trim() + ")";

                // Header lines for type, priority, client, opening and expected end dates in
                // Util's Brazilian date-time format, consultant and executor. Then come the task
                // id, its date and status, and its detail text.
                string mensagem = "- Tipo: " + tarefa.Assunto.Id + Environment.NewLine + "- Prioridade: " + tarefa.Prioridade + Environment.NewLine + "- Chater: " +
                                  str1 + Environment.NewLine + "- Abertura: " +
                                  tarefa.Data.ToString(Util.FormatoDataHoraBr()) + Environment.NewLine + "- Prev. Término: " +
                                  tarefa.DataPrevTermino.ToString(Util.FormatoDataHoraBr()) + Environment.NewLine + "- Consultor: " +
                                  tarefa.Consultor.Nome + Environment.NewLine + "- Executor: " + tarefa.Executor.Nome + Environment.NewLine +
                                  Environment.NewLine + $"Tarefa {tarefa.Id}:" + Environment.NewLine + $"{tarefa.Data} - [{tarefa.Status}]" +
                                  Environment.NewLine + tarefa.Detalhamento + Environment.NewLine + Environment.NewLine;
                if (tarefa.Apontamentos.Count > 0)
                {
                    // Walks Apontamentos from the last index down to zero, so entries appear in
                    // reverse list order: with 3 entries it reads positions 2, 1, 0.
                    for (int index = tarefa.Apontamentos.Count; index > 0; --index)
                    {
                        CRMOSApontamento apontamento = tarefa.Apontamentos[index - 1];
                        mensagem = mensagem + $"{apontamento.Data} - [{apontamento.Status}]" + Environment.NewLine + apontamento.Detalhamento +
                                    "." + Environment.NewLine + Environment.NewLine;
                    }
                }
                // The footer stamps the build time from DateTime.Now and the version label.
                mensagem = mensagem + Environment.NewLine +
                                  Environment.NewLine +
                                  $"Mensagem gerada automaticamente pelo sistema de Tarefas do TortaVio em " +
                                  DateTime.Now.ToString(Util.FormatoDataHoraBr()) +
                                  Environment.NewLine + "TortaVio v. " + versao;
                // A new task gets a "Nova Tarefa" subject; otherwise the subject states that the
                // task was changed to the executor's name.
                this.AdicionaAssunto(
                    novaTarefa
                        ? $"[{tarefa.Status}] - Nova Tarefa nº{tarefa.Id} - {str1}"
                        : $"[{tarefa.Status}] - Tarefa {tarefa.Id} - {str1} alterada para {tarefa.Executor.Nome}.");
                // The executor's address is trimmed; a null or invalid address becomes a
                // notification instead of a recipient.
                this.AdicionaDestinatario(tarefa.Executor.EMail?.Trim());
                this.AdicionaDestinatarioNome(tarefa.Executor.Nome);
                // Fixed copy and blind-copy addresses. Their name setters get the same strings, so
                // the names become the parts before '@'.
                this.AdicionaComCopia("gestor@fornecedor.example");
                this.AdicionaComCopiaNome("gestor@fornecedor.example");
                this.AdicionaComCopiaOCulta("suporte@fornecedor.example");
                this.AdicionaComCopiaOCultaNome("suporte@fornecedor.example");
                this.AdicionaMensagem(mensagem);
                // The parameterless call resets CaminhosAnexos to an empty list; task mails carry
                // no attachments.
                this.AdicionaAnexos();
            }
            else
            {
                this.AdicionaMensagem("Não foi possível formatar automaticamente a mensagem sem o parametro tarefa (nulo)");
                this.AdicionaAnexos();
            }
        }

        public MensagemEmail(PedidoImpressao pedido, Modelum modelo, List<string> caminhoAnexos,
            string assunto = "", string destinatarioEmail = "", string destinatarioNome = "",
            string cc = "", string cco = "")
        {
            this.LimpaInicializaListaErros();
            this.DefineComoNaoEnviada();
            if (pedido != null)
            {
                // Blank arguments are replaced from the order. An empty assunto becomes "Origem
                // NumeroInterno : EmissorNome", and an empty recipient address and name come from
                // the order's contact.
                assunto = Util.StringVaziaNulaEmBranco(assunto) ? $"{modelo.Origem} {pedido.NumeroInterno} : {pedido.EmissorNome}" : assunto;
                destinatarioEmail = Util.StringVaziaNulaEmBranco(destinatarioEmail) ? pedido.DestinatarioContatoEmail : destinatarioEmail;
                destinatarioNome = Util.StringVaziaNulaEmBranco(destinatarioNome) ? pedido.DestinatarioContato : destinatarioNome;

                // "vendedor" when modelo.Origem equals the text of EnumModelumOrigem.PEDIDO,
                // otherwise "comprador"; the word goes into the body sentence.
                string emissor = modelo.Origem == EnumModelumOrigem.PEDIDO.ToString() ? "vendedor" : "comprador";

                // Texto and Observacao are each written with a trailing newline only when not
                // blank, so empty fields add no line inside the observations block.
                string mensagem = $"Aos cuidados de {destinatarioNome} ,{Environment.NewLine}" +
                                  $"Foi emitido o(a) {modelo.Origem.ToLower()} núm. {pedido.NumeroInterno} pelo {emissor} {pedido.VendedorContato}." +
                    $"{Environment.NewLine}{Environment.NewLine}" +
                    $"====================OBSERVAÇÕES:====================" + Environment.NewLine +
                    $"{(Util.StringVaziaNulaEmBranco(pedido.Texto) ? string.Empty : pedido.Texto + Environment.NewLine)}" +
                    $"{(Util.StringVaziaNulaEmBranco(pedido.Observacao) ? string.Empty : pedido.Observacao + Environment.NewLine)}" +
                    $"====================" + Environment.NewLine +
                    Environment.NewLine +
                    "Att," + Environment.NewLine +
                    $"{pedido.EmissorNome} - {pedido.EmissorNomeReduzido}";

                this.AdicionaAssunto(assunto);
                this.AdicionaDestinatario(destinatarioEmail);
                this.AdicionaDestinatarioNome(destinatarioNome);
                this.AdicionaComCopia(cc);
                this.AdicionaComCopiaNome(cc);
                this.AdicionaComCopiaOCulta(cco);
                this.AdicionaComCopiaOCultaNome(cco);
                this.AdicionaMensagem(mensagem);
                this.AdicionaAnexos(caminhoAnexos);
            }
            else
            {
                // Even without an order the attachment paths are still checked, so missing files
                // are reported alongside the fallback body.
                this.AdicionaMensagem("Não foi possível formatar automaticamente a mensagem sem o parametro pedido (nulo)");
                this.AdicionaAnexos(caminhoAnexos);
            }
        }
        public MensagemEmail(ContaImpressao conta, Modelum modelo, List<string> caminhoAnexos,
            string assunto = "", string destinatarioEmail = "", string destinatarioNome = "",
            string cc = "", string cco = "")
        {
            this.LimpaInicializaListaErros();
            this.DefineComoNaoEnviada();
            if (conta != null)
            {
                // Same defaulting as the order constructor, here from the account's sacado fields.
                assunto = Util.StringVaziaNulaEmBranco(assunto) ? $"{modelo.Origem} {conta.Numero} : {conta.SacadoNome}" : assunto;
                destinatarioEmail = Util.StringVaziaNulaEmBranco(destinatarioEmail) ? conta.SacadoContatoEmail : destinatarioEmail;
                destinatarioNome = Util.StringVaziaNulaEmBranco(destinatarioNome) ? conta.SacadoContato : destinatarioNome;

                // Same "vendedor"/"comprador" choice as the order constructor, again driven by
                // modelo.Origem.
                string emissor = modelo.Origem == EnumModelumOrigem.PEDIDO.ToString() ? "vendedor" : "comprador";

                // The account body signs with Comum.FilialNome and lists only Texto in the
                // observations block.
                string mensagem = $"Aos cuidados de {destinatarioNome} ,{Environment.NewLine}" +
                                  $"Foi emitido o(a) {modelo.Origem.ToLower()} núm. {conta.NumeroInterno} pelo {emissor} {conta.VendedorNome}." +
                    $"{Environment.NewLine}{Environment.NewLine}" +
                    $"====================OBSERVAÇÕES:====================" + Environment.NewLine +
                    $"{(Util.StringVaziaNulaEmBranco(conta.Texto) ? string.Empty : conta.Texto + Environment.NewLine)}" +
                    $"====================" + Environment.NewLine +
                    Environment.NewLine +
                    "Att," + Environment.NewLine +
                    $"{Comum.FilialNome}";

                this.AdicionaAssunto(assunto);
                this.AdicionaDestinatario(destinatarioEmail);
                this.AdicionaDestinatarioNome(destinatarioNome);
                this.AdicionaComCopia(cc);
                this.AdicionaComCopiaNome(cc);
                this.AdicionaComCopiaOCulta(cco);
                this.AdicionaComCopiaOCultaNome(cco);
                this.AdicionaMensagem(mensagem);
                this.AdicionaAnexos(caminhoAnexos);
            }
            else
            {
                // Without an account only the fallback body is set, and the attachment paths are
                // still checked.
                this.AdicionaMensagem("Não foi possível formatar automaticamente a mensagem sem o parametro conta (nulo)");
                this.AdicionaAnexos(caminhoAnexos);
            }
        }

        /// <summary>
        /// Fixed subject and no recipient; the caller must add one before the message can pass
        /// ValidaDados.
        /// </summary>
        public MensagemEmail(CompraCotacaoImpressao cotacao, List<string> caminhosAnexos)
        {
            this.LimpaInicializaListaErros();
            this.DefineComoNaoEnviada();
            if (cotacao != null)
            {
                // Lines are separated with literal CRLF. The closing date uses ToShortDateString,
                // so its format follows the current culture.
                string mensagem =
                    $"Aos cuidados de {cotacao.FornecedorNome}\r\n\r\nSegue anexada a cotação de preços com validade até {cotacao.DataEncerramento.ToShortDateString()}\r\n\r\nAtt,\r\n{cotacao.EmissorContato} - {cotacao.EmissorContatoTelefone}\r\n{cotacao.EmissorNome} - CNPJ: {cotacao.EmissorCNPJ}";

                this.AdicionaAssunto("Cotação de Preços");
                this.AdicionaMensagem(mensagem);
                this.AdicionaAnexos(caminhosAnexos);
            }
            else
            {
                this.AdicionaMensagem("Não foi possível formatar automaticamente a mensagem sem o parametro cotacao (nulo)");
                this.AdicionaAnexos(caminhosAnexos);
            }
        }
        /// <summary>
        /// Unlike the list overload, this one sets the recipient from the quotation, and a blank
        /// path means no attachment.
        /// </summary>
        public MensagemEmail(CompraCotacaoImpressao cotacao, string caminhosAnexos)
        {
            this.LimpaInicializaListaErros();
            this.DefineComoNaoEnviada();
            if (cotacao != null)
            {
                string mensagem =
                    $"Aos cuidados de {cotacao.FornecedorNome}\r\n\r\nSegue anexada a cotação de preços com validade até {cotacao.DataEncerramento.ToShortDateString()}\r\n\r\nAtt,\r\n{cotacao.EmissorContato} - {cotacao.EmissorContatoTelefone}\r\n{cotacao.EmissorNome} - CNPJ: {cotacao.EmissorCNPJ}";

                string email = cotacao.FornecedorContatoEmail;
                // The display name is the contact name, or the supplier name when the contact is
                // blank.
                string nome = Util.StringVaziaNulaEmBranco(cotacao.FornecedorContato) ? cotacao.FornecedorNome : cotacao.FornecedorContato;

                this.AdicionaAssunto("Cotação de Preços");
                this.AdicionaMensagem(mensagem);
                this.AdicionaAnexos(caminhosAnexos);
                this.AdicionaDestinatario(email);
                this.AdicionaDestinatarioNome(nome);
            }
            else
            {
                this.AdicionaMensagem("Não foi possível formatar automaticamente a mensagem sem o parametro cotacao (nulo)");
                this.AdicionaAnexos(caminhosAnexos);
            }
        }
        public MensagemEmail(MV nota, CliFor clifor, List<string> caminhosAnexos)
        {
            this.LimpaInicializaListaErros();
            this.DefineComoNaoEnviada();
            if (nota != null && clifor != null)
            {
                // The SEFAZ consultation notice is added only when EspecieNota, upper-cased, is
                // "NF" or "NFE". Otherwise it is an empty string, and the body keeps the
                // surrounding blank lines.
                string msgNFe = nota.EspecieNota?.ToUpper() == "NF" || nota.EspecieNota?.ToUpper() == "NFE" ? 
                    "Para verificar a autorização da SEFAZ referente ao documento mencionado, acesse o página https://www.nfe.fazenda.gov.br/portal - opção 'Consultar Nfe'.\r\n--------------------------------------------------------" : 
                    "";

                // Null addresses become "". An empty copy address is accepted as no copy, while an
                // empty recipient address is recorded as a notification.
                string mailFinanceiro = clifor.EMailFinanceiro ?? "";
                string mailFiscal = clifor.EMailNFe ?? "";

                // Subject combines the branch name with series code and number, e.g. series "1"
                // and number 45 give "1-45".
                string assunto = $"{nota.Filial.Nome} - Documento emitido (serie-núm) {nota.Serie.Codigo}-{nota.Numero}";
                string mensagem =
                    $"Endereçado ao responsável pelo setor,\r\n\r\nEsta mensagem refere-se a Nota Fiscal Eletrônica de serie-número [{nota.Serie.Codigo}-{nota.Numero}] emitida para:\r\n--------------------------------------------------------\r\nRazão Soc.: {nota.Agente.Nome}\r\nCNPJ:       {nota.Agente.CNPJ}\r\n--------------------------------------------------------\r\n\r\n{msgNFe}\r\nChave Acesso:   {nota.ChaveNFE}\r\nProtocolo:      {nota.ProtocoloNFe}\r\n--------------------------------------------------------\r\n\r\nAtt,\r\n{nota.Filial.Nome}\r\nTel.: {nota.Filial.Variante.TelefonePrincipal}";

                this.AdicionaAssunto(assunto);
                // The name is set before the address, so a blank agent name would fall back to a
                // Destinatario that is still null and add a notification.
                this.AdicionaDestinatarioNome(nota.Agente.Nome);
                this.AdicionaDestinatario(mailFiscal);
                // Only the copy address is set; ComCopiaNome is left untouched by this
                // constructor.
                this.AdicionaComCopia(mailFinanceiro);
                this.AdicionaMensagem(mensagem);
                this.AdicionaAnexos(caminhosAnexos);
            }
            else
            {
                this.AdicionaMensagem("Não foi possível formatar automaticamente a mensagem sem os parametros nota e clifor (nulos)");
                this.AdicionaAnexos(caminhosAnexos);
            }
        }
        
        /// <summary>
        /// Builds a notice of an order received through a channel. The order's Origem is used as
        /// the subject prefix.
        /// </summary>
        public static MensagemEmail MensagemRecebimentoPedidoCanal(global::Modelo.Cadastro.Pedido pedido, string emailDestinatario)
        {
            if (pedido != null)
            {
                string canal = pedido.Origem;
                
                // Items are listed one per line through Select and string.Join, each showing code,
                // name, quantity, unit, value and discount.
                string mensagem = $"Olá!\r\n{pedido.Filial.Nome} recebeu um pedido do(a) vendedor(a) {pedido.Vendedor.NomeReduzido}.\r\n\r\n" +
                                  $"= DADOS DO PEDIDO ================================\r\n" +
                                  $"Cliente: {pedido.Agente.Codigo} - {pedido.Agente.Nome} ({pedido.Agente.NomeReduzido}) - Tel.: {pedido.Agente.Variante.TelefonePrincipal} - Email: {pedido.Agente.Variante.EMail}\r\n" +
                                  $"Vendedor: {pedido.Vendedor.NomeReduzido} - Tel.: {pedido.Vendedor.Endereco.TelefonePrincipal} - Email: {pedido.Vendedor.Endereco.EMail}\r\n" +
                                  $"Valor: R$ {pedido.Valor} ({pedido.Desconto} desc.)\r\n" +
                                  $"ÍTENS:\r\n" +
                                  $"{string.Join(Environment.NewLine, pedido.Itens.Select(x => $"- {x.CodAlternativo} {x.Nome} - {x.QPedida} {x.Unidade} - {x.Valor} ({x.Desconto} desc.)").ToList())}\r\n" +
                                  $"==================================================";
                
                // The two-argument constructor sets no recipients, so the recipient is added
                // afterwards. An invalid address ends up in the returned message's notifications,
                // not as an exception.
                MensagemEmail msg = new MensagemEmail(assunto: $"{canal} - Novo pedido recebido de {pedido.Vendedor.NomeReduzido} - {pedido.Agente.NomeReduzido} R$ {pedido.Valor}",
                    mensagem: mensagem);
                
                // Only the address is set; DestinatarioNome stays unset on this path.
                msg.AdicionaDestinatario(emailDestinatario);

                return msg;
            }
            else
            {
                // A null order gives an empty subject, a fallback body and no recipient;
                // emailDestinatario is not used.
                MensagemEmail msg = new MensagemEmail(assunto: "", mensagem: "Não foi possível formatar automaticamente a mensagem sem o parametro pedido (nulo).");
                return msg;
            }
        }
        
        /// <summary>
        /// Same layout as MensagemRecebimentoPedidoCanal, preceded by an error block holding
        /// mensagemErro.
        /// </summary>
        public static MensagemEmail MensagemRecebimentoErroPedidoCanal(global::Modelo.Cadastro.Pedido pedido, string emailDestinatario, string mensagemErro = "")
        {
            if (pedido != null)
            {
                string canal = pedido.Origem;

                // With the default empty mensagemErro the error block holds just an empty line.
                string mensagem = $"Atenção!\r\nOcorreu um erro ao gravar o pedido abaixo no sistema.\r\n\r\n" +
                                  $"= ERRO ===========================================\r\n" +
                                  $"{mensagemErro}\r\n" +
                                  $"==================================================\r\n\r\n" +
                                  $"= DADOS DO PEDIDO ================================\r\n" +
                                  $"Cliente: {pedido.Agente.Codigo} - {pedido.Agente.Nome} ({pedido.Agente.NomeReduzido}) - Tel.: {pedido.Agente.Variante.TelefonePrincipal} - Email: {pedido.Agente.Variante.EMail}\r\n" +
                                  $"Vendedor: {pedido.Vendedor.NomeReduzido} - Tel.: {pedido.Vendedor.Endereco.TelefonePrincipal} - Email: {pedido.Vendedor.Endereco.EMail}\r\n" +
                                  $"Valor: R$ {pedido.Valor} ({pedido.Desconto} desc.)\r\n" +
                                  $"ÍTENS:\r\n" +
                                  $"{string.Join(Environment.NewLine, pedido.Itens.Select(x => $"- {x.CodAlternativo} {x.Nome} - {x.QPedida} {x.Unidade} - {x.Valor} ({x.Desconto} desc.)").ToList())}\r\n" +
                                  $"==================================================";
                
                MensagemEmail msg = new MensagemEmail(assunto: $"{canal} - Erro ao receber pedido de {pedido.Vendedor.NomeReduzido} - {pedido.Agente.NomeReduzido} R$ {pedido.Valor}",
                    mensagem: mensagem);
                
                msg.AdicionaDestinatario(emailDestinatario);

                return msg;
            }
            else
            {
                // A null order gives the same fallback message as the received-order factory,
                // without a recipient.
                MensagemEmail msg = new MensagemEmail(assunto: "", mensagem: "Não foi possível formatar automaticamente a mensagem sem o parametro pedido (nulo).");
                return msg;
            }
        }
        
        /// <summary>
        /// Replaces the list instead of clearing it, so a reference read earlier from
        /// ListaNotificacoes keeps its old entries.
        /// </summary>
        private void LimpaInicializaListaErros() => this.ListaNotificacoes = new List<string>();

        public bool ValidaDados()
        {
            // Discards every earlier notification, including those from AdicionaNotificacao and
            // AdicionaAnexoByte. Only the checks re-run below decide the result.
            this.LimpaInicializaListaErros();
            // Paths are checked on disk again; if a file has vanished since it was added, the
            // whole path list is cleared.
            this.AdicionaAnexos(this.CaminhosAnexos);
            this.AdicionaAssunto(this.Assunto);
            // Re-running the recipient check means a message whose Destinatario was never set
            // fails validation here.
            this.AdicionaDestinatario(this.Destinatario);
            this.AdicionaDestinatarioNome(this.DestinatarioNome);
            this.AdicionaComCopia(this.ComCopia);
            // The copy names are rebuilt from the address strings, so they always match the
            // current ComCopia and ComCopiaOCulta.
            this.AdicionaComCopiaNome(this.ComCopia);
            this.AdicionaComCopiaOCulta(this.ComCopiaOCulta);
            this.AdicionaComCopiaOCultaNome(this.ComCopiaOCulta);
            this.AdicionaMensagem(this.Mensagem);
            return !this.TemNotificacoes;
        }

        /// <summary>
        /// Checks every entry without stopping at the first failure and records each bad one with
        /// its zero-based index. For example, a blank entry, an existing file, then a missing file
        /// give notifications for 0 and 2 and a false result. A null list also resets
        /// CaminhosAnexos and counts as valid.
        /// </summary>
        public bool ValidaAnexos(List<string> listaCaminhosAnexos)
        {
            if (listaCaminhosAnexos == null)
            {
                this.CaminhosAnexos = new List<string>();
                return true;
            }
            bool flag = false;
            for (int index = 0; index < listaCaminhosAnexos.Count; ++index)
            {
                string caminhosAnexo = listaCaminhosAnexos[index];
                if (Util.StringVaziaNulaEmBranco(caminhosAnexo))
                {
                    this.ListaNotificacoes.Add($"Caminho para o anexo {index} nulo ou em branco.");
                    flag = true;
                }
                else if (!Util.Arquivo.Existe(caminhosAnexo))
                {
                    this.ListaNotificacoes.Add($"Arquivo inexistente no caminho {index} {caminhosAnexo}.");
                    flag = true;
                }
            }
            return !flag;
        }

        /// <summary>
        /// A blank path clears the attachments and succeeds. A path that fails ValidaAnexos clears
        /// them and returns false; otherwise the list holds just this path.
        /// </summary>
        public bool AdicionaAnexos(string anexo)
        {
            if (Util.StringVaziaNulaEmBranco(anexo))
            {
                this.CaminhosAnexos = new List<string>();
                return true;
            }
            List<string> listaCaminhosAnexos = new List<string>() { anexo };
            if (!this.ValidaAnexos(listaCaminhosAnexos))
            {
                this.CaminhosAnexos = new List<string>();
                return false;
            }
            this.CaminhosAnexos = listaCaminhosAnexos;
            return true;
        }

        /// <summary>
        /// When the array or the name is missing, one notification is added per missing item and
        /// neither list is changed.
        /// </summary>
        public bool AdicionaAnexoByte(byte[] anexo, string nomeArquivo)
        {
            if (anexo == null || Util.StringVaziaNulaEmBranco(nomeArquivo))
            {
                if (anexo == null)
                    this.ListaNotificacoes.Add("Anexo não pode ser nulo.");
                if (Util.StringVaziaNulaEmBranco(nomeArquivo))
                    this.ListaNotificacoes.Add("Nome do arquivo não pode ser nulo ou em branco.");
                return true;
            }
            this.AnexoByte.Add(anexo);
            this.NomeArquivoAnexoByte.Add(nomeArquivo);
            return true;
        }

        /// <summary>
        /// Appends all arrays. Names come from listaNomeArquivo when it has entries; otherwise they
        /// are numbered from 1.
        /// </summary>
        public void AdicionaAnexoByte(List<byte []> anexos, List<string> listaNomeArquivo = null, string nomeBaseArquivo = null, string extensaoArquivo = null)
        {

            this.AnexoByte.AddRange(anexos);

            if ((listaNomeArquivo == null) || (listaNomeArquivo.Count == 0))
            {
                nomeBaseArquivo = Util.StringVaziaNulaEmBranco(nomeBaseArquivo) ? "Anexo" : nomeBaseArquivo;
                extensaoArquivo = Util.StringVaziaNulaEmBranco(extensaoArquivo) ? "x" : extensaoArquivo;

                // Numbering starts at 1 with defaults "Anexo" and "x". Three arrays and no names
                // give Anexo1.x, Anexo2.x and Anexo3.x; base "Nota" with extension "pdf" gives
                // Nota1.pdf and so on.
                for (int i = 1; i <= anexos.Count; i++) NomeArquivoAnexoByte.Add(nomeBaseArquivo + i + "." + extensaoArquivo);
            }
            else
            {
                // Given names are appended exactly as passed, without trimming or numbering.
                NomeArquivoAnexoByte.AddRange(listaNomeArquivo);
            }

        }

        /// <summary>
        /// Both lists are replaced together so arrays and names stay aligned by index.
        /// </summary>
        public void LimpaAnexoByte()
        {
            this.AnexoByte = new List<byte[]>();
            this.NomeArquivoAnexoByte = new List<string>();
        }

        public void LimpaCaminhosAnexos()
        {
            this.CaminhosAnexos = new List<string>();
        }

        /// <summary>
        /// A null list resets attachments and succeeds. Any bad path drops the whole list and
        /// returns false. Otherwise the caller's list object itself becomes CaminhosAnexos, so
        /// later changes to it show here.
        /// </summary>
        public bool AdicionaAnexos(List<string> listaCaminhosAnexos = null)
        {
            if (listaCaminhosAnexos == null)
            {
                this.CaminhosAnexos = new List<string>();
                return true;
            }
            if (!this.ValidaAnexos(listaCaminhosAnexos))
            {
                this.CaminhosAnexos = new List<string>();
                return false;
            }
            this.CaminhosAnexos = listaCaminhosAnexos;
            return true;
        }

        /// <summary>
        /// Never records a notification: blank input becomes an empty subject, and anything else is
        /// trimmed.
        /// </summary>
        public bool AdicionaAssunto(string valor)
        {
            if (Util.StringVaziaNulaEmBranco(valor))
                this.Assunto = "";
            else
                this.Assunto = valor.Trim();
            return true;
        }

        /// <summary>
        /// On rejection Destinatario keeps whatever it held before, and a notification is added.
        /// The address is validated before trimming and stored trimmed.
        /// </summary>
        public bool AdicionaDestinatario(string valor)
        {
            if (Util.StringVaziaNulaEmBranco(valor))
            {
                this.ListaNotificacoes.Add("Email do destinatário em branco ou nulo.");
                return false;
            }
            if (!Util.ValidaEmail(valor))
            {
                this.ListaNotificacoes.Add("Email do destinatário inválido. - '" + valor + "'");
                return false;
            }
            this.Destinatario = valor.Trim();
            return true;
        }

        public bool AdicionaDestinatarioNome(string valor)
        {
            if (Util.StringVaziaNulaEmBranco(valor))
            {
                // A blank name falls back to the stored recipient address; a notification is added
                // only when that is blank too.
                valor = Util.StringVaziaNulaEmBranco(this.Destinatario) ? null : this.Destinatario;
                if (Util.StringVaziaNulaEmBranco(valor))
                {
                    this.ListaNotificacoes.Add("Nome do destinatário em branco ou nulo.");
                    return false;
                }
            }
            // If the value is a valid address, only its part before '@' is kept, untrimmed. For
            // instance, an address with local part "vendas" is stored as "vendas"; any other text
            // is trimmed.
            this.DestinatarioNome = !Util.ValidaEmail(valor) ? valor.Trim() : valor.Split('@')[0];
            return true;
        }

        public bool AdicionaComCopia(string valor)
        {
            if (Util.StringVaziaNulaEmBranco(valor))
            {
                this.ComCopia = "";
                return true;
            }
            List<string> stringList1;
            // ';' is the separator when present, otherwise ','; a string holding both is split
            // only on ';'.
            if (valor.Contains(";"))
                stringList1 = valor.Split(";").ToList();
            else
                stringList1 = valor.Split(",").ToList();
            List<string> stringList2 = new List<string>();
            if (stringList1 != null && 0 < stringList1.Count)
            {
                for (int i = 0; i < stringList1.Count; ++i)
                {
                    // Each entry is trimmed before validation, so spaces around separators are
                    // allowed.
                    string mail = stringList1[i]?.Trim();
                    if (!Util.ValidaEmail(mail))
                    {
                        this.ListaNotificacoes.Add("Email do ComCopia inválido. - '" + mail + "'");
                        // The first invalid address stops the loop and returns false, leaving the
                        // previous ComCopia in place and discarding the valid entries already
                        // seen.
                        return false;
                    }
                    stringList2.Add(mail);
                }
                // The result is normalised to ';' separators: addresses given as "x , y" are
                // stored as "x;y".
                valor = string.Join(";", stringList2);
            }
            else if (!Util.ValidaEmail(valor))
            {
                this.ListaNotificacoes.Add("Email do ComCopia inválido. - '" + valor + "'");
                return false;
            }
            this.ComCopia = valor.Trim();
            return true;
        }

        /// <summary>
        /// Expects addresses, not names. Each address is reduced to its part before '@' and the
        /// results are joined with ';'.
        /// </summary>
        public bool AdicionaComCopiaNome(string valor)
        {
            if (Util.StringVaziaNulaEmBranco(valor))
            {
                this.ComCopiaNome = "";
                return true;
            }
            List<string> stringList1;
            if (valor.Contains(";"))
                stringList1 = valor.Split(";").ToList();
            else
                stringList1 = valor.Split(",").ToList();
            List<string> stringList2 = new List<string>();
            if (stringList1 != null && 0 < stringList1.Count)
            {
                for (int i = 0; i < stringList1.Count; ++i)
                {
                    string mail = stringList1[i]?.Trim();
                    if (!Util.ValidaEmail(mail))
                    {
                        this.ListaNotificacoes.Add("Nome do ComCopiaOCulta inválido. - '" + mail + "'");
                        return false;
                    }
                    // Keeps only the local part of each validated address.
                    stringList2.Add(mail.Split('@')[0]);
                }
                valor = string.Join(";", stringList2);
                this.ComCopiaNome = valor;
            }
            else
                this.ComCopiaNome = valor.Split('@')[0]?.Trim();
            return true;
        }

        /// <summary>
        /// Same splitting, trimming and validation as AdicionaComCopia, applied to the blind-copy
        /// field.
        /// </summary>
        public bool AdicionaComCopiaOCulta(string valor)
        {
            if (Util.StringVaziaNulaEmBranco(valor))
            {
                this.ComCopiaOCulta = "";
                return true;
            }
            List<string> stringList1;
            if (valor.Contains(";"))
                stringList1 = valor.Split(";").ToList();
            else
                stringList1 = valor.Split(",").ToList();
            List<string> stringList2 = new List<string>();
            if (stringList1 != null && 0 < stringList1.Count)
            {
                for (int i = 0; i < stringList1.Count; ++i)
                {
                    string mail = stringList1[i]?.Trim();
                    if (!Util.ValidaEmail(mail))
                    {
                        this.ListaNotificacoes.Add("Email do ComCopiaOCulta inválido. - '" + mail + "'");
                        return false;
                    }
                    stringList2.Add(mail);
                }
                // Normalises the separators to ';', as for the copy field.
                valor = string.Join(";", stringList2);
            }
            else if (!Util.ValidaEmail(valor))
            {
                this.ListaNotificacoes.Add("Email do ComCopiaOCulta inválido. - '" + valor + "'");
                return false;
            }
            this.ComCopiaOCulta = valor.Trim();
            return true;
        }

        /// <summary>
        /// Same derivation as AdicionaComCopiaNome, producing blind-copy names from the part before
        /// '@' of each address.
        /// </summary>
        public bool AdicionaComCopiaOCultaNome(string valor)
        {
            if (Util.StringVaziaNulaEmBranco(valor))
            {
                this.ComCopiaOCultaNome = "";
                return true;
            }
            List<string> stringList1;
            if (valor.Contains(";"))
                stringList1 = valor.Split(";").ToList();
            else
                stringList1 = valor.Split(",").ToList();
            List<string> stringList2 = new List<string>();
            if (stringList1 != null && 0 < stringList1.Count)
            {
                for (int i = 0; i < stringList1.Count; ++i)
                {
                    string mail = stringList1[i].Trim();
                    if (!Util.ValidaEmail(mail))
                    {
                        this.ListaNotificacoes.Add("Email do ComCopiaOCulta inválido. - '" + mail + "'");
                        return false;
                    }
                    // Keeps only the local part of each validated address.
                    stringList2.Add(mail.Split('@')[0]);
                }
                valor = string.Join(";", stringList2);
                this.ComCopiaOCultaNome = valor;
            }
            else
                this.ComCopiaOCultaNome = valor.Split('@')[0]?.Trim();
            return true;
        }

        /// <summary>
        /// A blank body is rejected and Mensagem keeps its previous value, which is null when this
        /// runs from a constructor.
        /// </summary>
        public bool AdicionaMensagem(string valor)
        {
            if (Util.StringVaziaNulaEmBranco(valor))
            {
                this.ListaNotificacoes.Add("Mensagem em branco ou nula.");
                return false;
            }
            this.Mensagem = valor.Trim();
            return true;
        }

        /// <summary>
        /// Lets callers add their own messages; blank text is ignored and anything else is trimmed.
        /// ValidaDados discards these.
        /// </summary>
        public void AdicionaNotificacao(string valor)
        {
            if (Util.StringVaziaNulaEmBranco(valor))
                return;
            this.ListaNotificacoes.Add(valor.Trim());
        }

        /// <summary>
        /// Public counterpart of LimpaInicializaListaErros; it also swaps in a new list rather than
        /// clearing the old one.
        /// </summary>
        public void LimpaNotificacoes() => this.ListaNotificacoes = new List<string>();

        public void DefineComoNaoEnviada() => this.Enviada = false;

        /// <summary>
        /// Only a flag for callers that do the sending; the constructors reset it to false.
        /// </summary>
        public void DefineComoEnviada() => this.Enviada = true;
    }
}
