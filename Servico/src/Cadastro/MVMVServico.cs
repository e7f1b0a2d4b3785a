/*
 * Turns MV records into database operations and converts an NF-e XML document into a new,
 * calculated MV. The CRUD methods send an MV to the MVDAL persistence layer. Each DAL call returns
 * an error string, and an empty or blank string means success. Failures go through AdicionaErro
 * and come back as false, null or 0, so no exception reaches the caller. The conversion path works
 * in order: it reads the XML as text, deserializes it into the NFe library's nfeProc model, and
 * fills the header from lookup helpers. It then builds items with taxes and installments, and
 * finally runs CalculaMV. Helpers record errors as they go, and the conversion checks TemErros
 * before and after the calculation to decide whether to return the MV.
 */
using Servico.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;


using System.Collections.Generic;

using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Modelo.Pesquisa;

using Persistencia.Cadastro;
using Persistencia.Configuracao;

using DFe.Utils;
using Modelo._Util;
namespace Servico.Cadastro
{
    /// <summary>
    /// Service for MV records. Most public methods follow one contract: they validate the input,
    /// call a DAL method that fills or writes the object passed in, and treat any non-blank
    /// returned string as an error message. On failure they log with AdicionaErro and return false,
    /// null or 0. Callers must check the return value or TemErros, because failures are not thrown.
    /// </summary>
    public class MVMVServico : ServicoPermissoesBase, IMVServico
    {
        /// <summary>
        /// The default screen name is "MV". The three true flags go to ServicoPermissoesBase
        /// unchanged.
        /// </summary>
        public MVMVServico(
            string tela = "MV"
            ) : base(tela, true, true, true)
        {

        }
        #region Métodos Genéricos

        /// <summary>
        /// Returns true only when MVDAL.Consistir gives back a blank string. Any text it returns is
        /// recorded as an error under "Consiste", and an exception is turned into an error in the
        /// same way.
        /// </summary>
        public bool Consiste(Modelo.Cadastro.MV mv)
        {
            const string metodo = "Consiste";
            try
            {
                var e = Persistencia.Cadastro.MVDAL.Consistir(mv);
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(e))
                {
                    return true;
                }
                AdicionaErro(e, metodo);
                return false;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro consistir MV." + Environment.NewLine + ex.Message, metodo);
                return false;
            }
        }

        public Modelo.Cadastro.MV Le(long idMV)
        {
            const string metodo = "Le";
            // Ids of zero or below are rejected before any database access, so the DAL never sees
            // a non-positive Seq from this method.
            if (idMV <= 0)
            {
                AdicionaErro("Erro ao ler MV. Seq igual o menor que zero.", metodo);
                return null;
            }
            try
            {
                // A fresh MV carrying only the Seq is handed to MVDAL.Ler, which fills it in
                // place. On success the same instance is returned. On a DAL message the method
                // returns null, and that message is logged without a method name.
                Modelo.Cadastro.MV mv = new Modelo.Cadastro.MV();
                mv.Seq = (int)idMV;
                var e = Persistencia.Cadastro.MVDAL.Ler(mv);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(e))
                {
                    AdicionaErro(e);
                    return null;
                }
                return mv;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ler MV seq {idMV} no banco.{Environment.NewLine}{ex.Message}", metodo);
                return null;
            }
        }
        public Modelo.Cadastro.MV LePelaChave(string chaveNfe)
        {
            const string metodo = "LePelaChave";
            // The MV is created before validation. A null or empty key therefore still returns
            // this empty MV, with an error recorded, rather than null.
            Modelo.Cadastro.MV mv = new Modelo.Cadastro.MV();
            if (string.IsNullOrEmpty(chaveNfe))
            {
                AdicionaErro("Erro ao ler MV pela chave. Chave nula ou inválida.", metodo);
            }
            else
            {
                mv.ChaveNFE = chaveNfe;
                try
                {
                    var e = Persistencia.Cadastro.MVDAL.Ler(mv);
                    // Any reply other than exactly the empty string, including null, discards the
                    // object and returns null. If an exception is thrown instead, the partly
                    // filled MV is returned after the error is logged.
                    if (e != "") mv = null;
                }
                catch (Exception ex)
                {
                    AdicionaErro("Erro verificar existência de MV no banco." + Environment.NewLine + ex.Message, metodo);
                }
            }
            return mv;
        }
        /// <summary>
        /// Upsert entry point. Existe decides between Inclui and Altera. When the record exists and
        /// altera is false, nothing is written and the method still reports true.
        /// </summary>
        public bool Grava(Modelo.Cadastro.MV mv, bool altera = true)
        {
            const string metodo = "Grava";
            if (mv == null)
            {
                AdicionaErro("Erro ao gravar mv. MV nulo ou inválido.", metodo);
                return false;
            }
            try
            {
                // Existe can write mv.Seq as a side effect. If Seq is 0 but ChaveNFE matches
                // stored row 123, Seq becomes 123, and the later Altera call targets that row.
                var e = Existe(mv);
                if (!e)
                {
                    return Inclui(mv);
                }
                if (altera)
                {
                    return Altera(mv);
                }
                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao gravar mv no banco." + Environment.NewLine + ex.Message, metodo);
                return false;
            }
        }

        public bool Inclui(Modelo.Cadastro.MV mv)
        {
            const string metodo = "Inclui";
            if (mv == null)
            {
                AdicionaErro("Erro ao incluir MV. MV nulo ou inválido.", metodo);
                return false;
            }
            try
            {
                var e = Persistencia.Cadastro.MVDAL.Incluir(mv);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(e))
                {
                    AdicionaErro(e);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro incluir MV no banco." + Environment.NewLine + ex.Message, metodo);
                return false;
            }
        }

        /// <summary>
        /// Bulk variant. The whole list goes to MVDAL.Incluir in one call, and one returned message
        /// fails the whole call. Only a null list is rejected here; an empty list is passed through
        /// to the DAL.
        /// </summary>
        public bool Inclui(List<Modelo.Cadastro.MV> listaMV)
        {
            const string metodo = "Inclui";
            if (listaMV == null)
            {
                AdicionaErro("Erro ao incluir MV. MV nulo ou inválido.", metodo);
                return false;
            }
            try
            {
                var e = Persistencia.Cadastro.MVDAL.Incluir(listaMV);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(e))
                {
                    AdicionaErro(e);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro incluir lista de MVs no banco." + Environment.NewLine + ex.Message, metodo);
                return false;
            }
        }

        public bool Altera(Modelo.Cadastro.MV mvxml)
        {
            const string metodo = "Altera";
            if (mvxml == null)
            {
                AdicionaErro("Erro ao alterar MV. MV nulo ou inválido.", metodo);
                return false;
            }
            try
            {
                var e = Persistencia.Cadastro.MVDAL.Alterar(mvxml);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(e))
                {
                    AdicionaErro(e);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao alterar MV no banco." + Environment.NewLine + ex.Message, metodo);
                return false;
            }
        }

        /// <summary>
        /// Hands the MV to MVDAL.Cancelar with fixed arguments true, true and "C". A non-blank
        /// reply becomes an error and the result is false.
        /// </summary>
        public bool Cancela(Modelo.Cadastro.MV mv)
        {
            const string metodo = "Cancela";
            if (mv == null)
            {
                AdicionaErro("Erro ao incluir MV (nulo ou inválido).", metodo);
                return false;
            }
            try
            {
                var e = Persistencia.Cadastro.MVDAL.Cancelar(mv, true, true, "C");
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(e))
                {
                    AdicionaErro(e);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro incluir MV no banco." + Environment.NewLine + ex.Message, metodo);
                return false;
            }
        }

        /// <summary>
        /// Deletion is delegated to MVDAL.Excluir with true as its second argument. The same
        /// blank-string success rule applies.
        /// </summary>
        public bool Excluir(Modelo.Cadastro.MV mv)
        {
            const string metodo = "Excluir";
            if (mv == null)
            {
                AdicionaErro("Erro ao incluir MV (nulo ou inválido).", metodo);
                return false;
            }
            try
            {
                var e = Persistencia.Cadastro.MVDAL.Excluir(mv, true);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(e))
                {
                    AdicionaErro(e);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro excluir MV no banco." + Environment.NewLine + ex.Message, metodo);
                return false;
            }
        }

        /// <summary>
        /// Checks existence in two steps. First it looks up by Seq when Seq is positive. If that
        /// finds nothing and a ChaveNFE is present, it looks up by key together with mv.Fato.
        /// </summary>
        public bool Existe(Modelo.Cadastro.MV mv)
        {
            const string metodo = "Existe";
            if (mv == null)
            {
                AdicionaErro("Erro ao verificar existencia MV. MV nulo ou inválido.", metodo);
                return false;
            }
            try
            {
                bool e = false;
                if (mv.Seq > 0)
                    e = Persistencia.Cadastro.MVDAL.Existe(mv.Seq);

                if (!e && !Modelo._Util.Util.StringVaziaNulaEmBranco(mv.ChaveNFE))
                {
                    // The key lookup result is always written back to mv.Seq. A missing key
                    // therefore resets Seq to 0, and a found key makes Seq the stored id.
                    int idMV = Persistencia.Cadastro.MVDAL.RetornaIdMVChaveNfe(mv.ChaveNFE, mv.Fato);
                    e = idMV > 0;
                    mv.Seq = idMV;
                }
                return e;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro verificar existência de MV no banco." + Environment.NewLine + ex.Message, metodo);
                return false;
            }
        }

        public int LeIdMVPelaChaveNFE(string chaveNFe, string fatoMV = "SAI")
        {
            const string metodo = "LeIdMVPelaChaveNFE";
            // Only null is rejected here; an empty or blank key is passed to the DAL as is. The
            // fato defaults to "SAI". Both a failed lookup and an exception give 0.
            if (chaveNFe == null)
            {
                AdicionaErro("A chave nfe deve ser informado - valor em branco ou nulo.", metodo);
                return 0;
            }
            try
            {
                return Persistencia.Cadastro.MVDAL.RetornaIdMVChaveNfe(chaveNFe, fatoMV);
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro retornar ID MV do banco." + Environment.NewLine + ex.Message, metodo);
                return 0;
            }
        }

        /// <summary>
        /// Delegates to MVDAL.AlterarProtocolo. The MV must already carry the data that method
        /// reads. The Seq appears in the exception message to identify the note.
        /// </summary>
        public bool AlteraProtocolo(Modelo.Cadastro.MV mv)
        {
            const string metodo = "AlteraProtocolo";
            if (mv == null)
            {
                AdicionaErro("Objeto MV nulo ou inválido.", metodo);
                return false;
            }

            try
            {
                var e = Persistencia.Cadastro.MVDAL.AlterarProtocolo(mv);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(e))
                {
                    AdicionaErro(e);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao alterar protocolo da MV {mv.Seq} no banco.{Environment.NewLine}{ex.Message}", metodo);
                return false;
            }
        }
        /// <summary>
        /// Both ids must be positive. Each id is wrapped in an otherwise empty MV that carries only
        /// Seq, so MVDAL.Linkar works from ids alone.
        /// </summary>
        public bool LinkarNotasProducao(int idNotaEntradaInterna, int idNotaSaidaInterna)
        {
            const string metodo = "LinkarNotasProducao";

            if (idNotaEntradaInterna <= 0 || idNotaSaidaInterna <= 0)
            {
                AdicionaErro("Os ids de notas não podem ser menor ou igual a zero.", metodo);
                return false;
            }

            try
            {
                Modelo.Cadastro.MV notaEntradaInterna = new Modelo.Cadastro.MV();
                notaEntradaInterna.Seq = idNotaEntradaInterna;

                Modelo.Cadastro.MV notaSaidaInterna = new Modelo.Cadastro.MV();
                notaSaidaInterna.Seq = idNotaSaidaInterna;

                // The list order is entry note first, exit note second. Linkar receives them in
                // this order.
                List<Modelo.Cadastro.MV> lista = new List<Modelo.Cadastro.MV>()
                {
                    notaEntradaInterna,
                    notaSaidaInterna
                };

                var e = Persistencia.Cadastro.MVDAL.Linkar(lista);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(e))
                {
                    AdicionaErro(e);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao linkar notas de entrada interna {idNotaEntradaInterna} e saida interna {idNotaSaidaInterna} (produção).{Environment.NewLine}{ex.Message}", metodo);
                return false;
            }
        }
        /// <summary>
        /// Delegates the key update to MVDAL.AlterarChaveNFE and follows the same blank-string
        /// success rule as the other write methods.
        /// </summary>
        public bool AlteraChave(Modelo.Cadastro.MV mv)
        {
            const string metodo = "AlteraChave";
            if (mv == null)
            {
                AdicionaErro("Objeto MV nulo ou inválido.", metodo);
                return false;
            }

            try
            {
                var e = Persistencia.Cadastro.MVDAL.AlterarChaveNFE(mv);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(e))
                {
                    AdicionaErro(e);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao alterar protocolo da MV {mv.Seq} no banco.{Environment.NewLine}{ex.Message}", metodo);
                return false;
            }
        }
        /// <summary>
        /// Builds a new MV from a Pedido by passing each field of parametros to
        /// MVDAL.AtenderPedido. On success the filled MV is returned. avisosConversao is always
        /// assigned, and it stays empty when every item was found.
        /// </summary>
        public MV AtendePedido(Pedido pedido, ParametrosAtenderPedido parametros, out string avisosConversao)
        {
            const string metodo = "AtendePedido";

            avisosConversao = "";

            try
            {
                MV mv = new MV();

                // The DAL also reports, through the out list, the items it could not convert.
                // These do not fail the call; they only produce warnings and order notes.
                var retorno = MVDAL.AtenderPedido(mv, pedido, parametros.TipoMV, parametros.AtenderItems, parametros.UsaVencimentoPedido,
                                                  parametros.SomenteComSaldo, parametros.DesdobraProdutosComposicao, parametros.TaxaCambioSobrePrecos,
                                                  parametros.FechaPedido, parametros.PrecoLiquido, out List<string> itensNaoLocalizadosConversao);

                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro("Erro ao atender pedido." + Environment.NewLine + retorno);
                    return null;
                }

                // For each item that was not found, the text is appended to the warning and stored
                // as a PedidoApontamento. The note records event "FT", today's date, the current
                // user and the order's status, with the item text as its observation. Two missing
                // items give two notes and two warning lines.
                if (itensNaoLocalizadosConversao.Count > 0)
                {
                    avisosConversao = "";
                    for (int i = 0; i < itensNaoLocalizadosConversao.Count; i++)
                    {
                        avisosConversao += itensNaoLocalizadosConversao[i] + Environment.NewLine;
                        PedidoApontamento po = new PedidoApontamento();
                        // Salva apontamento na tabela
                        po.NumeroPedido = pedido.Id;
                        po.Posicao = pedido.Posicao.Id;
                        po.Evento = "FT";
                        po.Data = DateTime.Now.Date;
                        po.CodResponsavel = Comum.CodUsuario;
                        po.Status = pedido.Status;
                        po.Observacao = itensNaoLocalizadosConversao[i];
                        Persistencia.Cadastro.PedidoDAL.GravarApontamentos(po);
                    }
                    // The header line is prepended only after the loop, so it appears once above
                    // all item lines.
                    avisosConversao = "Itens não carregados na nota" + Environment.NewLine + avisosConversao;
                }

                return mv;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao atender pedido {pedido.Id}{Environment.NewLine}{ex.Message}", metodo);
                return null;
            }
        }
        /// <summary>
        /// Returns the DAL list unchanged. On an exception it returns null rather than an empty
        /// list, so callers must test for null.
        /// </summary>
        public List<MVGrid> ListaGrid(ParametrosPesquisaMVGrid parametros)
        {
            const string metodo = "ListaGrid";
            try
            {
                return Persistencia.Cadastro.MVDAL.ListagemGrid(parametros);
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao listar MV para grid." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }
        #endregion
        #region Métodos Converter XML para MV
        /// <summary>
        /// Builds an unsaved MV from NF-e XML, given either as a file path or as XML text. The code
        /// parameters supply values that the XML does not carry. The three load flags choose
        /// between database lookups and data taken from the XML. It returns null when any helper
        /// recorded an error.
        /// </summary>
        public Modelo.Cadastro.MV ConverteConteudoXMLParaMV(string conteudoOuArquivoXML,
                                                            string codigoVendedor,
                                                            string codigoOperador,
                                                            string codigoCpgPdv,
                                                            string codigoCpgIniciante,
                                                            string codigoCliente,
                                                            string codigoNatureza,
                                                            string codigoCarteira,
                                                            string codigoCentroCusto,
                                                            string codigoTransportadora,
                                                            string codigoTexto,
                                                            string operacaoNota = "VendaRev",
                                                            string fatoNota = "SAI",
                                                            bool carregarTransportadora = true,
                                                            bool carregarClienteCadastro = true,
                                                            bool carregarObservacoesNota = true
                                                           )
        {
            const string metodo = "ConverteConteudoXMLParaMV";
            try
            {
                // The input is read into an XmlDocument and its OuterXml is used, so later
                // substring checks see the text as the XmlDocument writes it.
                var conteudoXml = RetornaConteudoXmlArquivoXML(conteudoOuArquivoXML);
                // When Util.StringSomenteNumeros returns true for the content, conversion stops
                // with an error before deserialization is tried.
                if (Modelo._Util.Util.StringSomenteNumeros(conteudoXml))
                {
                    AdicionaErro("Não é possível converter para MV um xml em branco ou nulo.");
                    return null;
                }

                // If deserialization returns null, reading .NFe throws, and the exception lands in
                // the catch below as a conversion error.
                var zeusNFeProc = ConverteConteudoXMLParaZeusNfeProc(conteudoXml);
                var zeusNFe = zeusNFeProc.NFe;

                if (zeusNFe == null)
                    return null;

                MV mv = new MV();

                // The operation code is also used as the nature-of-operation code and name. The
                // note type, issue flag and fato come from fixed values or parameters, not from
                // the XML.
                mv.Operacao.Id = operacaoNota;
                mv.CodNaturezaOperacao = operacaoNota;
                mv.NomeNaturezaOperacao = operacaoNota;
                mv.Fato = fatoNota;
                mv.TipoNota = "N";
                mv.EspecieNota = RetornaCodigoEspecieNota(conteudoXml);
                mv.FlagEmissao = "P";
                mv.Natureza.Id = codigoNatureza;
                mv.CodUsuario = codigoOperador;
                // The freight field depends only on whether the XML has an entrega group: "1" when
                // it is present, "9" when it is absent.
                mv.CifFob = zeusNFe.infNFe.entrega == null ? "9" : "1";
                mv.DataEmissao = RetornaDataEmissaoNFE(zeusNFe);
                // The branch is chosen by whichever party (emitter or recipient) is a registered
                // branch, and it is loaded by that CNPJ. A null Filial makes the later read of
                // mv.Filial.ControleLote throw, which ends in the catch.
                mv.Filial = CarregaFilialPorCNPJ(RetornaCNPJFilialNFE(zeusNFe));
                mv.Serie = CarregaSerieNota(RetornaSerieNFE(zeusNFe));
                mv.Numero = RetornaNumeroNFE(zeusNFe);
                mv.ChaveNFE = RetornaChaveNFE(zeusNFe);
                // cStat and nProt come from the protocol group. Without protNFe, both fields stay
                // null instead of failing.
                mv.NFeResultado = zeusNFeProc?.protNFe?.infProt?.cStat.ToString();
                mv.ProtocoloNFe = zeusNFeProc?.protNFe?.infProt?.nProt;
                mv.DataEntSai = mv.DataEmissao;
                mv.DataCompetencia = mv.DataEmissao;
                mv.Vendedor = CarregaVendedor(codigoVendedor);
                if (carregarTransportadora) mv.Transportadora = CarregaTransportadora(codigoTransportadora);
                // With carregarClienteCadastro, the client is looked up by the recipient's CNPJ or
                // CPF first, then by codigoCliente. A blank recipient document goes straight to
                // the code lookup. Without the flag, the client is built from the XML by
                // CarregaClienteNota.
                if (carregarClienteCadastro)
                {
                    string cnpjCliente = RetornaCNPJClienteNFE(zeusNFe);
                    if (!Modelo._Util.Util.StringVaziaNulaEmBranco(cnpjCliente))
                    {
                        mv.Agente = CarregaClienteNotaPorCNPJ(cnpjCliente);
                        if (mv.Agente == null)
                            mv.Agente = CarregaClienteNotaPorCodigo(codigoCliente);
                    }
                    else
                    {
                        mv.Agente = CarregaClienteNotaPorCodigo(codigoCliente);
                    }
                }
                else
                {
                    mv.Agente = CarregaClienteNota(zeusNFe);
                }
                mv.TextoFiscal = zeusNFe?.infNFe?.infAdic?.infAdFisco ?? "";
                mv.CodCCusto = codigoCentroCusto;
                mv.CodTextoFiscal = codigoTexto;
                mv.CodTextoLivroFiscal = codigoTexto;
                // Items need the branch's ControleLote, so the branch must be loaded before this
                // call. Items whose product is not found are left out of the list.
                mv.Itens = CarregaItensNota(zeusNFe, codigoVendedor, mv.Filial.ControleLote);
                if (carregarObservacoesNota)
                {
                    // Observations beginning with "PV" are read as a reference to an order. Only
                    // when CarregouPedido succeeds is the MV marked to close the served order.
                    mv.Observacao = zeusNFe?.infNFe?.infAdic?.infCpl?.ToString();
                    if (mv.Observacao != null && mv.Observacao.StartsWith("PV"))
                    {
                        if (CarregouPedido(mv))
                            mv.FecharPedidoAtendido = "S";
                    }
                }
                mv.Vendedor = CarregaVendedor(codigoVendedor); // Carrega novamente o vendedor, pois pode ser que o vendedor foi corrigido na alimentação dos itens
                // An empty PDV payment code means no payment condition. CarregaPagamentoNota then
                // takes every species and due date from the XML. A non-empty code lets that method
                // map the last installments to the condition's parcels.
                if (codigoCpgPdv == "")
                    mv.CPG = null;
                else
                    mv.CPG = CarregaCPG(codigoCpgPdv);

                mv.Parcelas = CarregaPagamentoNota(zeusNFe, codigoVendedor, codigoOperador, codigoCarteira, codigoNatureza, codigoCentroCusto, mv.CPG);
                // The fallback condition is loaded only after the installments are built. It
                // therefore sets mv.CPG but does not affect how those installments were produced.
                if (mv.CPG == null) mv.CPG = CarregaCPG(codigoCpgIniciante);
                // Helpers log errors without always returning null, so this check catches any
                // failure recorded so far, such as a missing series, vendor or CFOP. It stops
                // before the tax calculation runs on incomplete data.
                if (TemErros())
                    return null;
                // CalculaMV catches its own exceptions and only logs them, so the second TemErros
                // check is what turns a failed calculation into a null result.
                CalculaMV(mv);
                if (TemErros())
                    return null;
                return mv;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter xml para MV." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }
        /// <summary>
        /// Links note items to the lines of the order named in the observation. It returns false if
        /// the order cannot be read or any step throws. Those steps include an observation without
        /// ';' and an order with fewer lines than the note.
        /// </summary>
        private bool CarregouPedido(MV mv)
        {
            try
            {
                // The order number is the text between the leading "PV" and the first ';'. For
                // example, in "PV1234;extra" the ';' is at index 6, so Substring(2, 4) gives
                // "1234".
                string saux = mv.Observacao.Substring(2, mv.Observacao.IndexOf(';') - 2);
                int idPedido = Convert.ToInt32(saux);
                Pedido ped = new Pedido();
                ped.Id = idPedido;
                if (PedidoDAL.Ler(ped) != "")
                    return false;
                idPedido = ped.Id;

                // Items are matched by position, not by searching. Note item i gets the Seq of
                // order line i only when its CodSecundario equals that line's CodAlternativo.
                // Lines that do not match are left unlinked.
                for (int i = 0; i < mv.Itens.Count; i++)
                {
                    if (mv.Itens[i].CodSecundario == ped.Itens[i].CodAlternativo)
                        mv.Itens[i].SeqPedidoItem = ped.Itens[i].Seq;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Retorna na string o conteúdo de um arquivo ou a própria string xml 
        /// </summary>
        public string RetornaConteudoXmlArquivoXML(string caminhoArquivoOuConteudoXML)
        {
            const string metodo = "RetornaConteudoXmlArquivoXML";

            // Blank input returns null without recording an error. ConverteConteudoXMLParaMV then
            // runs its own check on that null.
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(caminhoArquivoOuConteudoXML)) { return null; }

            try
            {
                XmlDocument doc = Modelo._Util.Util.Arquivo.LeXML(caminhoArquivoOuConteudoXML);

                // A null document from LeXML also gives null without an error. Only an exception
                // is recorded.
                if (doc == null) return null;

                return doc.OuterXml;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao retornar conteudo xml do arquivo xml {caminhoArquivoOuConteudoXML}.{Environment.NewLine}{ex.Message}", metodo);
                return null;
            }
        }
        /// <summary>
        /// Deserializes the XML text into nfeProc, the wrapper that holds both the NFe and the
        /// protNFe read by the caller. Blank input and deserialization failures both return null
        /// and record an error.
        /// </summary>
        public NFe.Classes.nfeProc ConverteConteudoXMLParaZeusNfeProc(string conteudoXML)
        {
            const string metodo = "ConverteConteudoXMLParaZeusNfeProc";
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(conteudoXML))
            {
                AdicionaErro("Erro ao converter conteúdo xml para zeus nfe - conteúdo nulo ou em branco.");
                return null;
            }

            try
            {
                NFe.Classes.nfeProc nFeProc = null;
                // Deserilizando a string para o modelo NFe
                nFeProc = DFe.Utils.FuncoesXml.XmlStringParaClasse<NFe.Classes.nfeProc>(conteudoXML, false);

                return nFeProc;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao converter conteúdo xml para zeus nfe." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }

        /// <summary>
        /// Classifies the document by searching the raw XML text. The checks run in order, so a
        /// document containing "&lt;mod&gt;55&lt;/mod&gt;" is NFE even if a later pattern would
        /// also match. Blank input and unmatched content both default to "NFE".
        /// </summary>
        public string RetornaCodigoEspecieNota(string conteudoXml)
        {
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(conteudoXml))
                return "NFE";
            else if (conteudoXml.Contains("<mod>55</mod>"))
                return "NFE";
            else if (conteudoXml.Contains("<mod>65</mod>"))
                return "NFCE";
            else if (conteudoXml.Contains("<mod>58</mod>"))
                return "MDFE";
            else if (conteudoXml.Contains("<Nfse"))
                return "NFSE";
            else
                return "NFE";
        }
        /// <summary>
        /// Finds which party of the note is one of the system's branches. For each party, the CNPJ
        /// is used, or the CPF when the CNPJ is blank.
        /// </summary>
        public string RetornaCNPJFilialNFE(NFe.Classes.NFe zeusNFE)
        {
            const string metodo = "RetornaCNPJFilialNFE";

            if (zeusNFE == null)
                return null;

            try
            {
                var cnpjEmitente = Modelo._Util.Util.StringVaziaNulaEmBranco(zeusNFE?.infNFe?.emit?.CNPJ) ? zeusNFE?.infNFe?.emit?.CPF : zeusNFE?.infNFe?.emit?.CNPJ;
                var cnpjDestinatario = Modelo._Util.Util.StringVaziaNulaEmBranco(zeusNFE?.infNFe?.dest?.CNPJ) ? zeusNFE?.infNFe?.dest?.CPF : zeusNFE?.infNFe?.dest?.CNPJ;

                // Each document is compared with the Codigo of the entries in
                // Comum.ListaFiliaisCNPJ. FindLastIndex is used only as an existence test, so the
                // index itself does not matter.
                var emitenteEhFilial = Modelo.Cadastro.Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjEmitente) > -1;
                var destinatarioEhFilial = Modelo.Cadastro.Comum.ListaFiliaisCNPJ.FindLastIndex(x => x.Codigo == cnpjDestinatario) > -1;

                if(!emitenteEhFilial && !destinatarioEhFilial)
                {
                    AdicionaErro($"Não foi possível retornar cnpj da filial - cnpj emitente {cnpjEmitente} e destinatário {cnpjDestinatario} não são de nenhuma filial cadastrada no sistema.", metodo);
                    return null;
                }

                var cnpjFilial = "";

                // When both parties are branches, for example a transfer between two branches, the
                // emitter wins. The recipient is used only when the emitter is not a branch, as in
                // a purchase received by a branch.
                if (emitenteEhFilial)
                    cnpjFilial = cnpjEmitente;
                else if (destinatarioEhFilial)
                    cnpjFilial = cnpjDestinatario;

                if (Modelo._Util.Util.StringVaziaNulaEmBranco(cnpjFilial)) AdicionaErro("Não foi possivel retornar cnpj da filial - nulo ou em branco.", metodo);

                return cnpjFilial;
            }
            catch (Exception ex)
            {
                AdicionaErro("Não foi possivel retornar cnpj da filial." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }
        /// <summary>
        /// Returns the recipient's CNPJ, or its CPF when the CNPJ is blank. A note with no dest
        /// group yields null through the null-conditional chain, without an error.
        /// </summary>
        public string RetornaCNPJClienteNFE(NFe.Classes.NFe zeusNFE)
        {
            const string metodo = "RetornaCNPJClienteNFE";

            if (zeusNFE == null)
                return null;
            try
            {
                var cnpjCliente = Modelo._Util.Util.StringVaziaNulaEmBranco(zeusNFE?.infNFe?.dest?.CNPJ) ? zeusNFE?.infNFe?.dest?.CPF : zeusNFE?.infNFe?.dest?.CNPJ;
                return cnpjCliente;
            }
            catch (Exception ex)
            {
                AdicionaErro("Não foi possivel retornar cnpj do cliente." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }
        public string RetornaSerieNFE(NFe.Classes.NFe zeusNFE)
        {
            const string metodo = "RetornaSerieNFE";
            if (zeusNFE == null)
                return null;

            try
            {
                // The series number is turned into text for the SerieNota lookup. Blank text
                // records an error but still returns "", and the caller's TemErros check then
                // stops the conversion.
                string serie = (zeusNFE?.infNFe?.ide?.serie.ToString()) ?? "";
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(serie))
                    AdicionaErro("Não foi possivel retornar a série da nota - nulo ou em branco.", metodo);
                return serie;
            }
            catch (Exception ex)
            {
                AdicionaErro("Não foi possivel retornar a série da nota." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }
        public int RetornaNumeroNFE(NFe.Classes.NFe zeusNFE)
        {
            const string metodo = "RetornaNumeroNFE";

            if (zeusNFE == null)
                return 0;

            try
            {
                // The number is converted to text and back with Util.ConverteParaInteiro. A
                // missing value records an error and gives 0.
                string numeroNota = (zeusNFE?.infNFe?.ide?.nNF.ToString()) ?? "";
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(numeroNota))
                {
                    AdicionaErro("Não foi possivel retornar o número da nota - nulo ou em branco.", metodo);
                    return 0;
                }
                return Modelo._Util.Util.ConverteParaInteiro(numeroNota);
            }
            catch (Exception ex)
            {
                AdicionaErro("Não foi possivel retornar numero da nota." + Environment.NewLine + ex.Message, metodo);
                return 0;
            }
        }
        public string RetornaChaveNFE(NFe.Classes.NFe zeusNFE)
        {
            const string metodo = "RetornaChaveNFE";

            if (zeusNFE == null)
                return "";

            try
            {
                // The infNFe Id attribute is "NFe" followed by the access key. Removing "NFe"
                // without regard to case leaves only the key, which Existe and LePelaChave use.
                string chaveNota = Modelo._Util.Util.SubstituiNaString(zeusNFE?.infNFe?.Id.ToString(), "NFe", "", RegexOptions.IgnoreCase);
                if (Modelo._Util.Util.StringVaziaNulaEmBranco(chaveNota))
                    AdicionaErro("Não foi possivel retornar chave da nota - nulo ou em branco.", metodo);
                return chaveNota;
            }
            catch (Exception ex)
            {
                AdicionaErro("Não foi possivel retornar chave da nota." + Environment.NewLine + ex.Message, metodo);
                return "";
            }
        }
        public DateTime RetornaDataEmissaoNFE(NFe.Classes.NFe zeusNFE)
        {
            const string metodo = "RetornaDataEmissaoNFE";

            if (zeusNFE == null)
                return Util.PadraoDataEmBrancoInf();

            try
            {
                // dhEmi is a DateTimeOffset, and its DateTime part is tried first. Only when that
                // is not after the blank-date default is the text form parsed instead.
                var dataEmissao = zeusNFE.infNFe.ide.dhEmi.DateTime;
                var dataEmissaoString = zeusNFE.infNFe.ide.dhEmi.ToString();

                if (dataEmissao <= Util.PadraoDataEmBrancoInf()) // O zeus as vezes retorna a data com o fuso, então faz uma gambiarra para corrigir, pegando a data em string
                {
                    DateTime dataEmissaoConvertida = Util.ConverteParaData(dataEmissaoString);

                    // If both readings fail, the blank-date default is returned and an error is
                    // recorded. The MV dates then hold that default until the caller's TemErros
                    // check rejects the conversion.
                    if(dataEmissaoConvertida <= Util.PadraoDataEmBrancoInf())
                    {
                        AdicionaErro($"Não foi possivel retornar data emissão da nota - {Util.PadraoDataEmBrancoInf()}.", metodo);
                        return Util.PadraoDataEmBrancoInf();
                    }

                    return dataEmissaoConvertida;
                }

                return dataEmissao;
            }
            catch (Exception ex)
            {
                AdicionaErro("Não foi possivel retornar data emissão da nota." + Environment.NewLine + ex.Message, metodo);
                return Util.PadraoDataEmBrancoInf();
            }
        }
        /// <summary>
        /// Used when the client should not come from the registry. An existing CliFor with the
        /// recipient's document is returned if found. Otherwise an unsaved CliFor is built with
        /// that document and with the name, trade name, address and state registration read from
        /// the emit group.
        /// </summary>
        public Modelo.Cadastro.Agente CarregaClienteNota(NFe.Classes.NFe zeusNFE)
        {
            const string metodo = "CarregaClienteNota";
            if (zeusNFE == null)
                return null;

            try
            {
                var cnpj = RetornaCNPJClienteNFE(zeusNFE) ?? "";

                var nome = ((zeusNFE.infNFe.emit.xNome).ToString()) ?? "";
                // The short name falls back to the full name when xFant is blank.
                var nomeReduzidi = !Modelo._Util.Util.StringVaziaNulaEmBranco(((zeusNFE.infNFe.emit.xFant).ToString())) ? ((zeusNFE.infNFe.emit.xFant).ToString()) : nome;

                CliForServico cliforServico = new CliForServico(NomeServico);
                var clifor = cliforServico.LerPorCNPJ(cnpj);
                if (clifor != null)
                {
                    return new Modelo.Cadastro.Agente(clifor);
                }

                clifor = new Modelo.Cadastro.CliFor();
                clifor.Nome = nome;
                clifor.NomeReduzido = nomeReduzidi;
                clifor.CNPJ = cnpj;
                clifor.Secundario.Logradouro = ((zeusNFE.infNFe.emit.enderEmit.xLgr).ToString()) ?? "";
                // A house number that is not numeric, like "S/N", is stored as 0.
                clifor.Secundario.Numero = int.TryParse(((zeusNFE.infNFe.emit.enderEmit.nro).ToString()) ?? "0", out int numero) ? numero : 0;
                clifor.Secundario.Bairro = ((zeusNFE.infNFe.emit.enderEmit.xBairro).ToString()) ?? "";
                clifor.Secundario.Cidade = ((zeusNFE.infNFe.emit.enderEmit.xMun).ToString()) ?? "";
                clifor.Secundario.CodigoMunicipio = (zeusNFE.infNFe.emit.enderEmit.cMun).ToString() ?? "";
                clifor.Secundario.Estado = (zeusNFE.infNFe.emit.enderEmit.UF).ToString() ?? "";
                clifor.Secundario.CEP = ((zeusNFE.infNFe.emit.enderEmit.CEP).ToString()) ?? "";
                clifor.Secundario.Pais = (zeusNFE.infNFe.emit.enderEmit.cPais).ToString() ?? "";
                clifor.Secundario.TelefonePrincipal = (zeusNFE.infNFe.emit.enderEmit.fone).ToString() ?? "";
                clifor.InscricaoEstadual = ((zeusNFE.infNFe.emit.IE).ToString()) ?? "";
                // New clients get fixed values: contributor type "9" and essence "C".
                clifor.TipoContribuinte = "9";
                clifor.Essencia = "C";
                // The document length decides the person type. A 14-digit CNPJ becomes legal
                // person "J". An 11-digit CPF, or anything of 11 characters or fewer, becomes
                // natural person "F", and Sexo is left unset.
                if (clifor.CNPJ.Length > 11)
                {
                    clifor.Pessoa = "J";
                    clifor.PessoaNome = "Jurídica";
                    clifor.Sexo = "J";
                    clifor.SexoNome = "Jurídico";
                }
                else
                {
                    clifor.Pessoa = "F";
                    clifor.PessoaNome = "Física";
                }

                return new Modelo.Cadastro.Agente(clifor);
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao carregar cliente." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }
        /// <summary>
        /// Builds the installments (Conta) from the payment data of the NF-e. When a cobr group
        /// exists, each duplicata becomes one installment. Otherwise each detPag of each pag group
        /// becomes one. It returns an empty list when neither group exists, and null on any
        /// exception.
        /// </summary>
        public List<Conta> CarregaPagamentoNota(NFe.Classes.NFe nfe,
                                                string codigoVendedor,
                                                string codigoOperador,
                                                string codigoCarteira,
                                                string codigoNatureza,
                                                string codigoCentroCusto,
                                                Modelo.Cadastro.CondicaoPagamento cpg)
        {
            const string metodo = "CarregaPagamentoNota";
            try
            {
                List<Conta> parcelas = new List<Conta>();

                // Every installment gets the operator's cashier code as both source and
                // destination cashier. A blank operator code gives null here and records an error.
                string codigoCaixa = CarregaCodigoCaixaUsuario(codigoOperador);

                if (nfe.infNFe.cobr != null)
                {
                    foreach (var dup in nfe.infNFe.cobr.dup)
                    {
                        Conta parcela = new Conta();
                        parcela.Caixa.Codigo = codigoCaixa;
                        parcela.CaixaDestino.Codigo = codigoCaixa;
                        // The installment number and the due date are parsed directly from the
                        // duplicata. A non-numeric nDup throws and fails the whole method.
                        parcela.Parcela = int.Parse(dup.nDup);
                        parcela.Valor = dup.vDup;
                        parcela.DataVencimento = DateTime.Parse(dup.dVenc.ToString());
                        Especie especie = new Especie();
                        // The species for every duplicata comes from the first payment method of
                        // the first pag group. A note with no pag entries throws here.
                        especie.Codigo = EspecieDAL.BuscaEspeciePorMeio(nfe.infNFe.pag[0].detPag[0].tPag.XmlDescricao());
                        // The found species is kept only when EspecieDAL.Ler also succeeds. When
                        // no species matches the payment method, only the code "15" is set on the
                        // installment's own Especie.
                        if (especie.Codigo != "")
                        {
                            if (EspecieDAL.Ler(especie) == "")
                                parcela.Especie = especie;
                        }
                        else
                            parcela.Especie.Codigo = "15";
                        
                        Natureza natureza = new Natureza();
                        natureza.Id = codigoNatureza;
                        NaturezaDAL.Ler(natureza);
                        parcela.Natureza = natureza;
                        // In this branch the wallet comes from Generico.Carteira rather than from
                        // the codigoCarteira parameter. The wallet name is read from the database
                        // for display.
                        parcela.CodCarteira = Modelo.Cadastro.Generico.Carteira;
                        Carteira cart = new Carteira();
                        cart.Codigo = Modelo.Cadastro.Generico.Carteira;
                        CarteiraDAL.Ler(cart);
                        parcela.CarteiraNome = cart.Nome;
                        parcela.Situacao = "A";
                        parcela.Motivo = "A";

                        // Species that do not allow credit terms produce an installment that is
                        // already settled. It is marked paid on the emission date for its full
                        // value and is cleared on its due date.
                        if (especie.PermitePrazo == "N")
                        {
                            parcela.Situacao = "L";
                            parcela.Motivo = "P";
                            parcela.DataPagamento = RetornaDataEmissaoNFE(nfe);
                            parcela.VrPago = parcela.Valor;
                            parcela.DataCompensacao = parcela.DataVencimento;
                        }
                        
                        parcela.CodVendedor = codigoVendedor;

                        parcelas.Add(parcela);
                    }
                }
                else if (nfe.infNFe.pag != null)
                {
                    // i counts installments across all pag groups and is not reset per group. j
                    // counts the payment-condition parcels used so far.
                    int i = 0;
                    foreach (var pg in nfe.infNFe.pag)
                    {
                        if (pg == null) continue;

                        decimal valorTroco = 0;
                        // The change amount (vTroco) is taken once per pag group, and it is
                        // subtracted from at most one installment in that group.
                        if (pg.vTroco != null && pg.vTroco > 0)
                            valorTroco = pg.vTroco.GetValueOrDefault();

                        int j = 0;
                        foreach (var dtp in pg.detPag)
                        {
                            if (dtp == null) continue;

                            decimal valor = dtp.vPag;
                            Modelo.Cadastro.Natureza natureza = CarregaNatureza(codigoNatureza);
                            DateTime dataVencimento = RetornaDataEmissaoNFE(nfe);
                            DateTime dataPagamento = dataVencimento;
                            var xmlDescricao = dtp.tPag.XmlDescricao();
                            Especie especie = new Especie();
                            // The last cpg.Parcelas.Count payments take their species and day
                            // offset from the condition, as long as the parcel has a payment
                            // method. For example, with 3 detPag and 2 condition parcels, i=0
                            // fails 0 >= 1 and uses the XML species, while i=1 and i=2 use
                            // condition parcels 0 and 1. i is read here before the ++i below.
                            if (cpg != null && i >= (pg.detPag.Count - cpg.Parcelas.Count) && cpg.Parcelas[j].Especie.MeioPagamento != null && cpg.Parcelas[j].Especie.MeioPagamento != "")
                            {
                                especie = cpg.Parcelas[j].Especie;
                                dataVencimento = dataVencimento.AddDays(cpg.Parcelas[j].Dias);
                                j++;
                            }
                            else
                                especie = CarregaEspecie(xmlDescricao);

                            Conta parcela = new Conta();
                            parcela.Caixa.Codigo = codigoCaixa;
                            parcela.CaixaDestino.Codigo = codigoCaixa;
                            parcela.Especie = especie;
                            parcela.Parcela = ++i;
                            // The change is taken off the first "01" payment larger than it. For
                            // example, card 50 plus "01" 100 with change 20 gives 50 and 80, and
                            // the change drops to 0.
                            if (especie.MeioPagamento == "01") // Se a condição for dinheiro, subtrai o troco do valor
                            {
                                if (valorTroco < valor)
                                {
                                    valor = valor - valorTroco;
                                    valorTroco = 0;
                                }
                            }
                            // If no "01" payment absorbed the change, the installment whose new
                            // number equals the group's detPag count takes it, provided the change
                            // is smaller than that amount. With a single pag group, that is the
                            // last installment.
                            if (i == pg.detPag.Count) // Se for a última parcela (pode ser a ultima parcela do dinheiro), verifica se o troco é maior que zero, e desconta da parcela final
                            {
                                if (valorTroco > 0 && valorTroco < valor)
                                {
                                    valor = valor - valorTroco;
                                    valorTroco = 0;
                                }
                            }

                            parcela.Valor = valor;
                            // A due date moved by the condition's days is kept. If it was not
                            // moved, including when the condition parcel has 0 days, the due date
                            // comes from the payment type in
                            // ConsiteDataVencimentoPorTipoPagamento.
                            if (dataPagamento != dataVencimento)
                                parcela.DataVencimento = dataVencimento;
                            else
                                parcela.DataVencimento = ConsiteDataVencimentoPorTipoPagamento(dtp.tPag, dataVencimento);
                            parcela.Situacao = "A";
                            parcela.Motivo = "A";

                            if (especie.PermitePrazo == "N")
                            {
                                parcela.Situacao = "L";
                                parcela.Motivo = "P";
                                parcela.DataPagamento = RetornaDataEmissaoNFE(nfe);
                                parcela.VrPago = parcela.Valor;
                                parcela.DataCompensacao = parcela.DataVencimento;
                            }

                            parcela.LiberacaoUsuario = codigoOperador;
                            parcela.CodVendedor = codigoVendedor;
                            parcela.CodCarteira = codigoCarteira;
                            parcela.Natureza = natureza;

                            parcelas.Add(parcela);
                        }
                    }
                }

                return parcelas;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao carregar pagamento da nota." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }
        /// <summary>
        /// Turns each det of the note into an MVItem whose product is found by the XML's product
        /// code. Items whose product lookup returns null are left out. The quantity, unit price,
        /// discount and taxes come from the XML, and the taxes are marked as manual.
        /// </summary>
        public List<MVItem> CarregaItensNota(NFe.Classes.NFe nfe, string codigoVendedor, string controleLote)
        {
            const string metodo = "CarregaItensNota";
            try
            {
                System.Collections.Generic.List<Modelo.Cadastro.MVItem> itens = new System.Collections.Generic.List<Modelo.Cadastro.MVItem>();
                foreach (var det in nfe.infNFe.det)
                {
                    var codigoProduto = det.prod.cProd;
                    Modelo.Cadastro.Produto produto = CarregaProduto(codigoProduto);

                    if (produto == null)
                        continue;

                    Modelo.Cadastro.MVItem item = new Modelo.Cadastro.MVItem();
                    item.Produto = produto;
                    item.Item = det.nItem;
                    item.CodExternoProduto = codigoProduto;
                    // The XML product code is stored both as the external code and as
                    // CodSecundario. CarregouPedido later compares CodSecundario with the order's
                    // alternative code.
                    item.CodSecundario = codigoProduto;
                    item.Nome = produto.Nome;
                    item.Quantidade = det.prod.qCom;
                    item.QuantidadeReal = det.prod.qCom;
                    item.Unidade = produto.Unidade;
                    // The unit price keeps up to 8 decimal places. The item value is the product
                    // total minus its discount: vProd 100 with vDesc 10 gives 90.
                    item.VrUnit = Math.Round(det.prod.vUnCom, 8);
                    if (det.prod.vDesc != null)
                    {
                        item.DescontoParteValor = decimal.Parse(det.prod.vDesc.ToString());
                        item.Valor = det.prod.vProd - item.DescontoParteValor;
                    }
                    else
                    {
                        item.DescontoParteValor = 0;
                        item.Valor = det.prod.vProd;
                    }
                    // If the CFOP cannot be loaded, CarregaCFOP returns null, the next line
                    // throws, and the whole item list becomes null with an error.
                    item.CFOP = CarregaCFOP(det.prod.CFOP.ToString());
                    item.Bonificacao = item.CFOP.Bonificacao;
                    item.Destinacao = item.CFOP.Destinacao;
                    // For NFC-e the CFOP's bonus and destination flags are replaced with "N" and
                    // "C".
                    if (nfe.infNFe.ide.mod == DFe.Classes.Flags.ModeloDocumento.NFCe)
                    {
                        item.Bonificacao = "N";
                        item.Destinacao = "C";
                    }
                    item.CodVendedor = codigoVendedor;
                    // Carregar Lote Automático
                    if (produto.Lote == "S" && controleLote == "N")
                        CriaLoteAutomatico(item);

                    // CARREGAR OS IMPOSTOS
                    item.Impostos = CarregaImpostosItem(det);
                    item.FlagImpostoManual = true;
                    itens.Add(item);
                }
                return itens;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao carregar itens da nota." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }
        /// <summary>
        /// Maps the taxes of one det to MVImposto rows, always tagged with rule "XML". It always
        /// adds one ICMS or SIMPLES row, then an ICMR row when there is an ST rate, and then IPI,
        /// PIS and COFINS rows when their groups exist.
        /// </summary>
        private System.Collections.Generic.List<MVImposto> CarregaImpostosItem(NFe.Classes.Informacoes.Detalhe.det item)
        {
            System.Collections.Generic.List<Modelo.Cadastro.MVImposto> impostos = new System.Collections.Generic.List<Modelo.Cadastro.MVImposto>();

            // The fallback base is the product value minus the discount plus other charges. For
            // example, vProd 100, vDesc 10 and vOutro 5 give 95. It is used wherever the XML gives
            // no base or the tax is not charged.
            decimal valorBaseCalculoPadrao = item.prod.vProd - item.prod.vDesc.GetValueOrDefault() + item.prod.vOutro.GetValueOrDefault();

            // ICMS - Imposto que incide sobre seu valor
            var tipoIcmsZeus = item.imposto.ICMS.TipoICMS;
            NFe.Utils.Tributacao.Estadual.ICMSGeral icms = new NFe.Utils.Tributacao.Estadual.ICMSGeral(tipoIcmsZeus);

            Modelo.Cadastro.MVImposto impostoIcms = new Modelo.Cadastro.MVImposto();
            // ICMSGeral combines the different ICMS group types into one shape. A CSOSN left at
            // its default means a regular-regime CST group, while any other CSOSN means the
            // Simples Nacional branch below.
            if (icms.CSOSN == default(NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual.Tipos.Csosnicms))
            {
                impostoIcms.CodImposto = "ICMS";
                impostoIcms.VrBase = icms.vBC;
                impostoIcms.Aliquota = icms.pICMS;
                impostoIcms.Valor = icms.vICMS;
                impostoIcms.PercReducao = icms.pRedBC;
                // The reduced base is worked out from the XML base before the zero-base fallback
                // below. For example, base 200 with 33.33% reduction gives 66.66. When vBC is 0
                // the reduction stays 0, even though VrBase then becomes the fallback.
                impostoIcms.VrRedBase = Math.Round((impostoIcms.VrBase * (impostoIcms.PercReducao / 100)), 2);
                // The CST code is the enum name with the text "Cst" removed.
                impostoIcms.CodCST = icms.CST.ToString().Replace("Cst", "");
                impostoIcms.CodRegra = "XML";
                if (impostoIcms.VrBase == 0)
                    impostoIcms.VrBase = valorBaseCalculoPadrao;
                else
                    impostoIcms.VrBase = icms.vBC;
            }
            else
            {
                // Simples Nacional items record no ICMS amount. The CSOSN code is the enum name
                // without "Csosn", the base is the fallback, and the row points to tax rule
                // "LF03".
                impostoIcms.CodImposto = "SIMPLES";
                impostoIcms.CodCST = icms.CSOSN.ToString().Replace("Csosn", "");
                impostoIcms.Aliquota = 0;
                impostoIcms.VrBase = valorBaseCalculoPadrao;
                impostoIcms.Valor = 0;
                impostoIcms.PercReducao = 0;
                impostoIcms.CodRegraFiscal = "LF03"; // Na parametrização do sistema, deverá ser criao manualmente LF03
                impostoIcms.CodRegra = "XML";
            }
            impostos.Add(impostoIcms);


            // An ICMR row is added only when the ST rate is positive. It is added to the note
            // total and is neutral for credit and debit.
            if (icms.pICMSST > 0)
            {
                Modelo.Cadastro.MVImposto impostoRetido = new Modelo.Cadastro.MVImposto();
                impostoRetido.CodImposto = "ICMR";
                impostoRetido.VrBase = icms.vBCST;
                impostoRetido.Aliquota = icms.pICMSST;
                impostoRetido.Valor = icms.vICMSST;
                impostoRetido.FlagSomaNota = "+";
                impostoRetido.FlagCredDeb = "N";
                impostoRetido.FlagCredDebNome = "Neutro";
                impostoRetido.FlagSomaNotaNome = "Soma na Nota";
                impostoRetido.CodRegra = "XML";
                if (icms.pRedBCST != null)
                {
                    impostoRetido.PercReducao = (decimal)icms.pRedBCST;
                    // This ST reduction is taken from the tax amount and is not rounded. For
                    // example, Valor 18 with pRedBCST 10 gives 1.8.
                    impostoRetido.VrRedBase = impostoRetido.Valor * (impostoRetido.PercReducao / 100);
                }
                else
                    impostoRetido.PercReducao = 0;
                if (icms.pMVAST != null)
                    impostoRetido.MVA = (decimal)icms.pMVAST;
                else
                    impostoRetido.MVA = 0;

                impostos.Add(impostoRetido);
            }


            if (item.imposto.IPI != null)
            {
                Modelo.Cadastro.MVImposto impostoIpi = new Modelo.Cadastro.MVImposto();
                var tipoIpiZeus = item.imposto.IPI.TipoIPI;
                NFe.Utils.Tributacao.Federal.IPIGeral ipi = new NFe.Utils.Tributacao.Federal.IPIGeral(tipoIpiZeus);
                impostoIpi.CodImposto = "IPI";
                // The CST code is taken from the enum name with "ipi" removed. Only code "50"
                // copies the rate, base and amount, and adds them to the note total. Every other
                // code is recorded with a zero rate on the fallback base.
                impostoIpi.CodCST = ipi.CST.ToString().Replace("ipi", "");
                impostoIpi.CodRegra = "XML";
                if (impostoIpi.CodCST.Equals("50"))
                {
                    impostoIpi.Aliquota = decimal.Parse(ipi.pIPI.ToString());
                    impostoIpi.VrBase = decimal.Parse(ipi.vBC.ToString());
                    impostoIpi.Valor = decimal.Parse(ipi.vIPI.ToString());
                    impostoIpi.FlagSomaNota = "+";
                    impostoIpi.FlagSomaNotaNome = "Soma na Nota";
                }
                else
                {
                    impostoIpi.Aliquota = 0;
                    impostoIpi.VrBase = valorBaseCalculoPadrao;
                    impostoIpi.Valor = 0;
                }

                impostos.Add(impostoIpi);
            }

            if (item.imposto.PIS != null)
            {
                Modelo.Cadastro.MVImposto impostoPis = new Modelo.Cadastro.MVImposto();
                var tipoPisZeus = item.imposto.PIS.TipoPIS;
                NFe.Utils.Tributacao.Federal.PISGeral pis = new NFe.Utils.Tributacao.Federal.PISGeral(tipoPisZeus);
                impostoPis.CodRegra = "XML";
                impostoPis.CodImposto = "PIS";
                // PIS and COFINS follow the same pattern with code "01". In that case the XML
                // values are copied but not added to the note total. Other codes get a zero rate
                // on the fallback base.
                impostoPis.CodCST = pis.CST.ToString().Replace("pis", "");
                if (impostoPis.CodCST.Equals("01"))
                {
                    impostoPis.Aliquota = decimal.Parse(pis.pPIS.ToString());
                    impostoPis.VrBase = decimal.Parse(pis.vBC.ToString());
                    impostoPis.Valor = decimal.Parse(pis.vPIS.ToString());
                    impostoPis.FlagSomaNota = "N";
                    impostoPis.FlagSomaNotaNome = "Não";
                }
                else
                {
                    impostoPis.Aliquota = 0;
                    impostoPis.VrBase = valorBaseCalculoPadrao;
                    impostoPis.Valor = 0;
                }
                impostos.Add(impostoPis);
            }

            if (item.imposto.COFINS != null)
            {
                Modelo.Cadastro.MVImposto impostoCofins = new Modelo.Cadastro.MVImposto();
                var tipoCofinsZeus = item.imposto.COFINS.TipoCOFINS;
                NFe.Utils.Tributacao.Federal.COFINSGeral cofins = new NFe.Utils.Tributacao.Federal.COFINSGeral(tipoCofinsZeus);
                impostoCofins.CodRegra = "XML";
                impostoCofins.CodImposto = "COFINS";
                impostoCofins.CodCST = cofins.CST.ToString().Replace("cofins", "");
                if (impostoCofins.CodCST.Equals("01"))
                {
                    impostoCofins.Aliquota = decimal.Parse(cofins.pCOFINS.ToString());
                    impostoCofins.VrBase = decimal.Parse(cofins.vBC.ToString());
                    impostoCofins.Valor = decimal.Parse(cofins.vCOFINS.ToString());
                    impostoCofins.FlagSomaNota = "N";
                    impostoCofins.FlagSomaNotaNome = "Não";
                }
                else
                {
                    impostoCofins.Aliquota = 0;
                    impostoCofins.VrBase = valorBaseCalculoPadrao;
                    impostoCofins.Valor = 0;
                }
                impostos.Add(impostoCofins);
            }

            return impostos;
        }

        /// <summary>
        /// Fills a Usuario by code through UsuarioDAL.Ler. A blank code or a DAL message gives null
        /// with an error.
        /// </summary>
        public Modelo.Cadastro.Usuario CarregaUsuario(string codigoUsuario)
        {
            const string metodo = "CarregaUsuario";

            if (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoUsuario))
            {
                AdicionaErro("Código usuário inválido - nulo ou em branco. " + codigoUsuario, metodo);
                return null;
            }

            try
            {
                Modelo.Cadastro.Usuario usuario = new Modelo.Cadastro.Usuario();
                usuario.Codigo = codigoUsuario;
                var retorno = Persistencia.Cadastro.UsuarioDAL.Ler(usuario);

                var caixa = Persistencia.Cadastro.UsuarioCaixaDAL.LerCaixaUsuario(codigoUsuario);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro(retorno, metodo);
                    return null;
                }
                return usuario;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo); ;
                return null;
            }
        }
        /// <summary>
        /// Returns whatever UsuarioCaixaDAL.LerCaixaUsuario gives for the user, without checking
        /// it. Only a blank code or an exception records an error.
        /// </summary>
        public string CarregaCodigoCaixaUsuario(string codigoUsuario)
        {
            const string metodo = "CarregaCodigoCaixaUsuario";

            if (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoUsuario))
            {
                AdicionaErro("Código usuário inválido - nulo ou em branco. " + codigoUsuario, metodo);
                return null;
            }

            try
            {
                var caixa = Persistencia.Cadastro.UsuarioCaixaDAL.LerCaixaUsuario(codigoUsuario);
                return caixa;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo); ;
                return null;
            }
        }
        public Modelo.Cadastro.Filial CarregaFilialPorCNPJ(string cnpj)
        {
            const string metodo = "CarregaFilialPorCNPJ";

            // Input that fails Util.IsCnpj is rejected before any lookup. A branch identified only
            // by a CPF therefore fails here.
            if (!Modelo._Util.Util.IsCnpj(cnpj))
            {
                AdicionaErro("CNPJ inválido - nulo ou em branco. " + cnpj, metodo);
                return null;
            }

            try
            {
                Modelo.Cadastro.Filial filial = new Modelo.Cadastro.Filial();
                var retorno = Persistencia.Cadastro.FilialDAL.LerPorCNPJ(filial, cnpj);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro(retorno, metodo);
                    return null;
                }
                return filial;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo); ;
                return null;
            }
        }
        public Modelo.Cadastro.Agente CarregaClienteNotaPorCNPJ(string cnpjCliente)
        {
            const string metodo = "CarregaClienteNotaPorCNPJ";

            if (Modelo._Util.Util.StringVaziaNulaEmBranco(cnpjCliente))
            {
                AdicionaErro("CNPJ inválido - nulo ou em branco.", metodo);
                return null;
            }

            try
            {
                // A new CliForServico is created for each call under this service's name. Its
                // errors are copied into this service, so the caller's TemErros sees them.
                CliForServico cliforServico = new CliForServico(NomeServico);
                var clifor = cliforServico.LerPorCNPJ(cnpjCliente);
                if (cliforServico.Notificacoes.TemErros())
                    AdicionaErro(cliforServico.Notificacoes.ExibeErros, metodo);
                // A client that is not found returns null without an error of its own.
                // ConverteConteudoXMLParaMV relies on this to fall back to the client code.
                if (clifor == null)
                    return null;

                return new Modelo.Cadastro.Agente(clifor);
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao carregar cliente." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }
        public Modelo.Cadastro.Agente CarregaClienteNotaPorCodigo(string codigoCliente)
        {
            const string metodo = "CarregaClienteNotaPorCodigo";

            if (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoCliente))
            {
                AdicionaErro("Código cliente inválido - nulo ou em branco.", metodo);
                return null;
            }

            try
            {
                CliForServico cliforServico = new CliForServico(NomeServico);
                var clifor = cliforServico.Ler(codigoCliente);
                // Unlike the CNPJ lookup, a missing code is recorded as an error, so the
                // conversion stops at its TemErros check.
                if (clifor == null)
                    Notificacoes.AdicionaErro("O código do clifor " + codigoCliente + " não está cadastrado.");

                if (cliforServico.Notificacoes.TemErros())
                    AdicionaErro(cliforServico.Notificacoes.ExibeErros, metodo);
                if (clifor == null)
                    return null;

                return new Modelo.Cadastro.Agente(clifor);
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao carregar cliente." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }
        /// <summary>
        /// Calculates the note in place. For any fato other than "SAI", the tax rules are
        /// integrated first. MVDAL.CalculoFinal then runs for every note. Exceptions are only
        /// logged, so callers must check TemErros afterwards.
        /// </summary>
        public void CalculaMV(Modelo.Cadastro.MV mv)
        {
            const string metodo = "CalculaMV";
            try
            {
                if (mv.Fato != "SAI")
                    RegraImpostoDAL.Integrar(mv);
                Persistencia.Cadastro.MVDAL.CalculoFinal(mv);
            }
            catch (Exception ex)
            {
                this.AdicionaErro("Erro ao executar o calculo da nota " + mv.Serie.Codigo + "/" + mv.Numero.ToString() + " - " + ex.Message);
            }
        }

        /// <summary>
        /// Attaches one lot named "AUTOMATICO" that covers the item's whole real quantity and is
        /// marked not to go into the NF-e. Errors are logged under the name "CarregaItensNota".
        /// </summary>
        private void CriaLoteAutomatico(MVItem item)
        {
            const string metodo = "CarregaItensNota";
            try
            {
                Persistencia.Cadastro.ProdutoLoteDAL.GetAutomatico(item.Produto.Codigo);

                MVLote mvLote = new MVLote();
                mvLote.CodLote = "AUTOMATICO";
                mvLote.Quantidade = item.QuantidadeReal;
                mvLote.VaiParaNFe = "N";
                item.Lotes.Add(mvLote);
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao incluir lote automático de itens da nota." + Environment.NewLine + ex.Message, metodo);
            }
        }
        /// <summary>
        /// The argument is a payment-method description, not a species code. The matching species
        /// code is found with BuscaEspeciePorMeio, and "$" is used when none matches. The species
        /// is then read from the database.
        /// </summary>
        public Modelo.Cadastro.Especie CarregaEspecie(string codigoEspecie)
        {
            const string metodo = "CarregaSerieNota";

            if (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoEspecie))
            {
                AdicionaErro("Código de espécie inválido - nulo ou em branco.", metodo);
                return null;
            }

            try
            {
                Modelo.Cadastro.Especie especie = new Modelo.Cadastro.Especie();
                especie.Codigo = EspecieDAL.BuscaEspeciePorMeio(codigoEspecie);
                especie.Codigo = Modelo._Util.Util.StringVaziaNulaEmBranco(especie.Codigo) ? "$" : especie.Codigo; 
                var retorno = Persistencia.Cadastro.EspecieDAL.Ler(especie);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro($"Não foi possível carregar espécie código {codigoEspecie}.{Environment.NewLine}{retorno}", metodo);
                    return null;
                }
                return especie;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao ler série de MV." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }
        /// <summary>
        /// A series that cannot be read is created on the spot by GravaNovaSerieNota. Importing a
        /// note with a new series therefore registers that series as a side effect.
        /// </summary>
        public Modelo.Cadastro.SerieNota CarregaSerieNota(string codigoSerie)
        {
            const string metodo = "CarregaSerieNota";

            if (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoSerie))
            {
                AdicionaErro("Código de série inválido - nulo ou em branco.", metodo);
                return null;
            }

            try
            {
                Modelo.Cadastro.SerieNota serieNota = new Modelo.Cadastro.SerieNota();
                serieNota.Codigo = codigoSerie;
                var retorno = Persistencia.Cadastro.SerieNotaDAL.Ler(serieNota);
                if (!retorno.Equals(""))
                {
                    serieNota = GravaNovaSerieNota(codigoSerie);
                }
                return serieNota;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao ler série de MV." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }
        /// <summary>
        /// New series from imported notes get fixed flags: state and federal "S", municipal "N",
        /// own "N", third party "S".
        /// </summary>
        public Modelo.Cadastro.SerieNota GravaNovaSerieNota(string codigoSerie)
        {
            const string metodo = "GravaNovaSerieNota";

            if (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoSerie))
            {
                AdicionaErro("Código de série inválido - nulo ou em branco.");
                return null;
            }

            try
            {
                Modelo.Cadastro.SerieNota serieNota = new Modelo.Cadastro.SerieNota();
                serieNota.Codigo = codigoSerie;
                serieNota.Estadual = "S";
                serieNota.Federal = "S";
                serieNota.Municipal = "N";
                serieNota.Propria = "N";
                serieNota.Terceiro = "S";
                var retorno = Persistencia.Cadastro.SerieNotaDAL.Incluir(serieNota);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro("Erro ao cadastrar série de nota. " + Environment.NewLine + retorno);
                    return null;
                }
                return serieNota;
            }
            catch (Exception ex)
            {
                AdicionaErro("Erro ao gravar série de MV." + Environment.NewLine + ex.Message, metodo);
                return null;
            }
        }
        public Modelo.Cadastro.Produto CarregaProduto(string codigoProduto)
        {
            const string metodo = "CarregaProduto";

            if (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoProduto))
            {
                this.AdicionaErro("Erro ao carregar produto. Código inválido - em branco ou nulo.");
                return null;
            }

            try
            {
                // A new ProdutoServico is created for each product lookup. Its errors are copied
                // here and give null. A null product with no errors makes CarregaItensNota skip
                // the item without any message.
                ProdutoServico serv = new ProdutoServico(this.NomeServico, null);
                var retorno = serv.Ler(codigoProduto);
                if (serv.Notificacoes.TemErros())
                {
                    AdicionaErro($"Erro ao carregar produto código {codigoProduto}. {Environment.NewLine}{serv.Notificacoes.ExibeErros}");
                    return null;
                }
                return retorno;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao carregar produto código {codigoProduto}.{Environment.NewLine}{ex.Message}", metodo);
                return null;
            }
        }
        public Modelo.Cadastro.CFOP CarregaCFOP(string codigoCFOP)
        {
            const string metodo = "CarregaCFOP";

            if (Modelo._Util.Util.StringVaziaNulaEmBranco(codigoCFOP))
            {
                AdicionaErro("Erro ao carregar cfop. Código inválido - em branco ou nulo.", metodo);
                return null;
            }
            try
            {
                Modelo.Cadastro.CFOP cfop = new Modelo.Cadastro.CFOP();
                cfop.Codigo = codigoCFOP;
                var retorno = Persistencia.Cadastro.CFOPDAL.Ler(cfop);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro($"Erro ao carregar cfop código {codigoCFOP}.{Environment.NewLine}{retorno}", metodo);
                    return null;
                }
                return cfop;
            }
            catch (Exception ex)
            {
                AdicionaErro($"Erro ao carregar cfop código {codigoCFOP}.{Environment.NewLine}{ex.Message}", metodo);
                return null;
            }
        }
        /// <summary>
        /// NaturezaDAL.Ler returns a bool here rather than an error string. A nature that is not
        /// found is recorded as an error.
        /// </summary>
        public Modelo.Cadastro.Natureza CarregaNatureza(string codigoNatureza)
        {
            const string metodo = "CarregaNatureza";
            try
            {
                Modelo.Cadastro.Natureza natureza = new Modelo.Cadastro.Natureza();
                natureza.Id = codigoNatureza;
                if (!Persistencia.Cadastro.NaturezaDAL.Ler(natureza))
                {
                    Notificacoes.AdicionaErro("Natureza código " + codigoNatureza + " não localizada.", metodo);
                    return null;
                }
                return natureza;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }
        public Modelo.Configuracao.Operacao CarregaOperacao(string codigoOperacao, string codigoFato)
        {
            const string metodo = "CarregaOperacao";

            try
            {
                Modelo.Configuracao.Operacao operacao = new Modelo.Configuracao.Operacao();
                operacao.Id = codigoOperacao;
                var retorno = Persistencia.Cadastro.OperacaoDAL.Ler(operacao);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    Notificacoes.AdicionaErro(retorno ?? "", metodo);
                    return null;
                }
                return operacao;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }
        /// <summary>
        /// Transportadora, CPG and Vendedor lookups share one pattern. The DAL fills the object
        /// from its code and a non-blank reply gives null. Because there is no blank-code check, an
        /// empty code is still sent to the DAL.
        /// </summary>
        public Modelo.Cadastro.Transportadora CarregaTransportadora(string codigoTransportadora)
        {
            const string metodo = "CarregaTransportadora";

            try
            {
                Modelo.Cadastro.Transportadora transportadora = new Modelo.Cadastro.Transportadora();
                transportadora.Codigo = codigoTransportadora;
                var retorno = Persistencia.Cadastro.TransportadoraDAL.Ler(transportadora);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    Notificacoes.AdicionaErro(retorno ?? "", metodo);
                    return null;
                }
                return transportadora;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }
        public Modelo.Cadastro.CondicaoPagamento CarregaCPG(string codigoCPG)
        {
            const string metodo = "CarregaCPG";
            try
            {
                Modelo.Cadastro.CondicaoPagamento cpg = new Modelo.Cadastro.CondicaoPagamento();
                cpg.Codigo = codigoCPG;
                var retorno = Persistencia.Cadastro.CPGDAL.Ler(cpg);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    Notificacoes.AdicionaErro(retorno ?? "", metodo);
                    return null;
                }
                return cpg;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }
        public Modelo.Cadastro.Vendedor CarregaVendedor(string codigoVendedor)
        {
            const string metodo = "CarregaVendedor";
            try
            {
                Modelo.Cadastro.Vendedor vendedor = new Modelo.Cadastro.Vendedor();
                vendedor.Codigo = codigoVendedor;
                var retorno = Persistencia.Cadastro.VendedorDAL.Ler(vendedor);
                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(retorno))
                {
                    Notificacoes.AdicionaErro(retorno ?? "", metodo);
                    return null;
                }
                return vendedor;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }
        /// <summary>
        /// Used by CarregaPagamentoNota only when a payment-condition offset has not already moved
        /// the date. The result is the installment's due date and, for species without credit
        /// terms, also its clearing date.
        /// </summary>
        public DateTime ConsiteDataVencimentoPorTipoPagamento(NFe.Classes.Informacoes.Pagamento.FormaPagamento formaPagamento, DateTime dataEdmissao)
        {
            DateTime data = dataEdmissao;
            // The dates are counted from the given emission date. Credit card and store credit give
            // that date plus 30 days, debit card gives the next day, and every other type gives the date itself.
            switch (formaPagamento)
            {
                case NFe.Classes.Informacoes.Pagamento.FormaPagamento.fpCartaoCredito:
                case NFe.Classes.Informacoes.Pagamento.FormaPagamento.fpCreditoEmLoja:
                    data = dataEdmissao.AddDays(30);
                    break;

                case NFe.Classes.Informacoes.Pagamento.FormaPagamento.fpCartaoDebito:
                    data = dataEdmissao.AddDays(1);
                    break;
                default:
                    data = dataEdmissao;
                    break;
            }
            return data;
        }
        #endregion
    }
}
