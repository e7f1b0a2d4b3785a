/*
 * Reads NF-e number-voiding (inutilização) XML into MVInutilizacao records and saves them. It also
 * loads or creates the branch (Filial) and series (SerieNota) records those records refer to. The
 * flow runs like this: RetornaConteudoXmlArquivoXML loads the XML text,
 * ConverteXMLParaMVInutilizacao deserializes the request and reply nodes and maps them, using
 * RetornaDataInutNfe for the date, and Grava then routes to Altera or Inclui. Methods report
 * problems through the base class's AdicionaErro and return false, null or a default date instead
 * of throwing. ConverteXMLParaMVInutilizacao consults TemErros, so its result depends on the error
 * state of the instance.
 */
using DFe.Utils;
using Modelo;
using Modelo.Cadastro;
using NFe.Classes;
using NFe.Classes.Servicos.Inutilizacao;
using Persistencia.Cadastro;
using Servico.Base;
using System;
using System.Xml;
using static Modelo._Util.Util;

namespace Servico.Cadastro
{
    /// <summary>
    /// Each public method catches its own exceptions and records them with a component name, so
    /// callers must check the return value rather than rely on exceptions.
    /// </summary>
    public class MVInutilizacaoServico : ServicoPermissoesBase, IMVInutilizacaoServico
    {
        /// <summary>
        /// The screen name defaults to "MV" and is passed unchanged to ServicoPermissoesBase
        /// together with three true flags.
        /// </summary>
        public MVInutilizacaoServico(string tela = "MV") : base(tela, true, true, true) { }

        public bool Grava(MVInutilizacao mvInut, bool altera = true)
        {
            var ComponenteErro = "Grava";
            if (mvInut == null)
            {
                AdicionaErro("Erro ao gravar inutilizacao. MVInutiizacao nulo ou inválido.", ComponenteErro);
                return false;
            }
            try
            {
                // The DAL's Ler returns a message string: an empty string is taken to mean the
                // record exists, and any other text means it does not.
                var lido = MVInutilizacaoDAL.Ler(mvInut);
                var cadastrado = lido == "";
                // An existing record is updated only when altera is true; every other case goes to
                // Inclui, including an existing record with altera false.
                if (cadastrado && altera)
                {
                    return Altera(mvInut);
                }
                else
                {
                    return Inclui(mvInut);
                }
            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao gravar mvInut no banco." + Environment.NewLine + e.Message, ComponenteErro);
                return false;
            }
        }

        public bool Inclui(MVInutilizacao mvInut)
        {
            var ComponenteErro = "Inclui";
            if (mvInut == null)
            {
                AdicionaErro("Erro ao incluir MVInutilizacao. MVInutilizacao nulo ou inválido.", ComponenteErro);
                return false;
            }
            try
            {
                // The DAL reports failure as a non-blank message rather than an exception, and
                // that message is recorded without a component name.
                var msgErro = MVInutilizacaoDAL.Incluir(mvInut);

                if (!StringVaziaNulaEmBranco(msgErro))
                {
                    AdicionaErro(msgErro);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                AdicionaErro("Erro incluir MVInutilizacao no banco." + Environment.NewLine + e.Message, ComponenteErro);
                return false;
            }
        }

        public bool Altera(MVInutilizacao mvxml)
        {
            var ComponenteErro = "Altera";
            if (mvxml == null)
            {
                AdicionaErro("Erro ao alterar MVInutilizacao. MVInutilizacao nulo ou inválido.", ComponenteErro);
                return false;
            }
            try
            {
                // Same message-based failure convention as Inclui, using the DAL's Alterar.
                var msgErro = MVInutilizacaoDAL.Alterar(mvxml);

                if (!StringVaziaNulaEmBranco(msgErro))
                {
                    AdicionaErro(msgErro);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao alterar MVInutilizacao no banco." + Environment.NewLine + e.Message, ComponenteErro);
                return false;
            }
        }

        public MVInutilizacao ConverteXMLParaMVInutilizacao(string conteudoOuArquivoXML)
        {
            var ComponenteErro = "ConverteXMLParaMVInutilizacao";

            try
            {
                // Accepts either a file path or raw XML; a blank argument comes back as null and
                // no error is recorded there.
                var xml = RetornaConteudoXmlArquivoXML(conteudoOuArquivoXML);

                // Content that StringSomenteNumeros accepts is rejected here with an error and a
                // null result.
                if (StringSomenteNumeros(xml))
                {
                    AdicionaErro("Não é possível converter para MVInutilizacao um xml em branco ou nulo.");
                    return null;
                }

                // The request node (inutNFe) and the reply node (retInutNFe) are both extracted
                // from the same document, so the input must contain both.
                string outerXmlInutNFe = FuncoesXml.ObterNodeDeStringXml(nameof(inutNFe), xml);
                inutNFe zeusInfCte = FuncoesXml.XmlStringParaClasse<inutNFe>(outerXmlInutNFe, false);

                string outerXmlRetInut = FuncoesXml.ObterNodeDeStringXml(nameof(retInutNFe), xml);
                retInutNFe zeusRetCTE = FuncoesXml.XmlStringParaClasse<retInutNFe>(outerXmlRetInut, false); 

                // A node that fails to deserialize gives null without adding an error, unlike the
                // other failure paths in this method.
                if (zeusInfCte == null || zeusRetCTE == null)
                    return null;

                MVInutilizacao mvInut = new MVInutilizacao();
                // The branch code is looked up from the request's CNPJ through FilialDAL rather
                // than taken from the XML.
                mvInut.Filial = FilialDAL.LerCodigoPorCNPJ(zeusInfCte.infInut.CNPJ);
                mvInut.Serie = zeusInfCte.infInut.serie.ToString();
                mvInut.NumeroIni = zeusInfCte.infInut.nNFIni;
                mvInut.NumeroFin = zeusInfCte.infInut.nNFFin;
                // The model enum's name decides the code: NFCe maps to "65", and every other value
                // maps to "55".
                if (zeusInfCte.infInut.mod.ToString() == "NFCe") mvInut.Modelo = "65";
                else mvInut.Modelo = "55";
                mvInut.Justificativa = zeusInfCte.infInut.xJust;
                // The operation is always recorded as SAIDA.
                mvInut.Operacao = "SAIDA";
                mvInut.Data = RetornaDataInutNfe(zeusRetCTE);
                mvInut.Protocolo = zeusRetCTE.infInut.nProt;

                // RetornaDataInutNfe records an error instead of throwing when the date is
                // unusable; this check turns that error, or any other one TemErros reports, into a
                // null result.
                if (TemErros())
                    return null;

                return mvInut;

            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao converter xml para MVInutilizacao." + Environment.NewLine + e.Message, ComponenteErro);
                return null;
            }
        }

        public string RetornaConteudoXmlArquivoXML(string caminhoArquivoOuConteudoXML)
        {
            var ComponenteErro = "RetornaConteudoXmlArquivoXML";

            if (caminhoArquivoOuConteudoXML.StringVaziaNulaEmBranco())
            {
                return null;
            }

            try
            {
                // Arquivo.LeXML receives the argument as given, whether it is a path or content; a
                // null document returns null without an error.
                XmlDocument xmlDocument = Arquivo.LeXML(caminhoArquivoOuConteudoXML);
                if (xmlDocument == null)
                    return null;

                return xmlDocument.OuterXml;
            }
            catch (Exception e)
            {
                AdicionaErro($"Erro ao retornar conteudo xml do arquivo xml {caminhoArquivoOuConteudoXML}.{Environment.NewLine}{e.Message}", ComponenteErro);
                return null;
            }

        }

        public procInutNFe ConverteXMLParaZeusProcInutNFe(string conteudoXML)
        {
            var ComponenteErro = "ConverteXMLParaZeusProcInutNFe";

            if (conteudoXML.StringVaziaNulaEmBranco())
            {
                AdicionaErro("Erro ao converter conteúdo xml para ProcInutNfe - conteúdo nulo ou em branco.");
                return null;
            }

            try
            {
               procInutNFe zeusProcInutNFe = null;
               // The whole string is deserialized as procInutNFe, unlike
               // ConverteXMLParaMVInutilizacao, which extracts the inner nodes first.
               zeusProcInutNFe = FuncoesXml.XmlStringParaClasse<procInutNFe>(conteudoXML, false);
                return zeusProcInutNFe;

            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao converter conteúdo xml para zeus nfeInut." + Environment.NewLine + e.Message, ComponenteErro);
                return null;
            }

        }

        public string RetornaSerieNFE(NFe.Classes.NFe zeusNFE)
        {
            var ComponenteErro = "RetornaSerieNFE";

            // A null note returns null silently, whereas a note whose infNFe or ide is null yields
            // an empty string plus a recorded error.
            if (zeusNFE == null)
                return null;

            try
            {
                string serie = zeusNFE?.infNFe?.ide?.serie.ToString() ?? "";
                if (StringVaziaNulaEmBranco(serie)) AdicionaErro("Não foi possivel retornar a série da nota - nulo ou em branco.", ComponenteErro);
                return serie;

            }
            catch (Exception e)
            {
                AdicionaErro($"Não foi possivel retornar a série da nota.{Environment.NewLine}{e.Message}", ComponenteErro);
                return null;
            }
        }

        public DateTime RetornaDataInutNfe(retInutNFe retInutNFe)
        {
            var ComponenteErro = "RetornaDataInutNfe";

            // A null reply returns the blank-date default without recording an error.
            if (retInutNFe == null)
                return PadraoDataEmBrancoInf();

            try
            {
                // dhRecbto is nullable; a missing value throws on .Value and ends in the catch,
                // which records an error and returns the default.
                DateTime dataEmissao = retInutNFe.infInut.dhRecbto.Value;
                string data = dataEmissao.ToString("yyyy-MM-dd");
                // Dates at or before the blank-date default are retried by formatting as
                // yyyy-MM-dd and parsing back with ConverteParaData, which drops the time of day.
                // If that result is still not after the default, an error is recorded. A date
                // after the default is returned with its time intact.
                if (dataEmissao <= PadraoDataEmBrancoInf())
                {
                    DateTime dataConvertida = ConverteParaData(data);
                    if (dataConvertida <= PadraoDataEmBrancoInf())
                    {
                        AdicionaErro($"Não foi possivel retornar data emissão da nota - {PadraoDataEmBrancoInf()}.", ComponenteErro);
                        return PadraoDataEmBrancoInf();
                    }

                    return dataConvertida;
                }

                return dataEmissao;

            }
            catch (Exception e)
            {
                AdicionaErro($"Não foi possivel retornar data inutilizacao.{Environment.NewLine}{e.Message}", ComponenteErro);
                return PadraoDataEmBrancoInf();
            }
        }

        public Filial CarregaFilialPorCNPJ(string cnpj)
        {
            var ComponenteErro = "CarregaFilialPorCNPJ";
            // IsCnpj gates the lookup, and the error text includes the rejected value.
            if (!IsCnpj(cnpj))
            {
                AdicionaErro("CNPJ inválido - nulo ou em branco. " + cnpj, ComponenteErro);
                return null;
            }
            try
            {
                Filial filial = new Filial();
                // LerPorCNPJ fills the new Filial in place and returns a message that is blank on
                // success.
                var msgErro = FilialDAL.LerPorCNPJ(filial, cnpj);
                if (!StringVaziaNulaEmBranco(msgErro))
                {
                    AdicionaErro(msgErro, ComponenteErro);
                    return null;
                }

                return filial;

            }
            catch (Exception e)
            {
                // The exception object itself is passed to AdicionaErro, not just its message.
                AdicionaErro(e, ComponenteErro);
                return null;
            }
        }

        public SerieNota CarregaSerieNota(string codigoSerie)
        {
            var ComponenteErro = "CarregaSerieNota";

            if (StringVaziaNulaEmBranco(codigoSerie))
            {
                AdicionaErro("Código de série inválido - nulo ou em branco.", ComponenteErro);
                return null;
            }

            try
            {
                SerieNota serieNota = new SerieNota();
                serieNota.Codigo = codigoSerie;
                // Ler fills serieNota in place when the code is found.
                var msgErro = SerieNotaDAL.Ler(serieNota);

                // Any text other than exactly "" counts as not found and creates the series with
                // default flags. GravaNovaSerieNota returns null on failure, and that null is
                // passed straight back.
                if (!msgErro.Equals(""))
                {
                    serieNota = GravaNovaSerieNota(codigoSerie);
                }

                return serieNota;

            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao ler série de MVInutilizacao." + Environment.NewLine + e.Message, ComponenteErro);
                return null;
            }
        }

        public SerieNota GravaNovaSerieNota(string codigoSerie)
        {
            var ComponenteErro = "GravaNovaSerieNota";

            if (StringVaziaNulaEmBranco(codigoSerie))
            {
                // Unlike the other guards, this error is recorded without a component name.
                AdicionaErro("Código de série inválido - nulo ou em branco.");
                return null;
            }

            try
            {
                SerieNota serieNota = new SerieNota();
                serieNota.Codigo = codigoSerie;
                // A new series gets fixed flags: state, federal and third-party are set to S,
                // while municipal and own are set to N.
                serieNota.Estadual = "S";
                serieNota.Federal = "S";
                serieNota.Municipal = "N";
                serieNota.Propria = "N";
                serieNota.Terceiro = "S";
                var msgErro = SerieNotaDAL.Incluir(serieNota);

                if (!StringVaziaNulaEmBranco(msgErro))
                {
                    AdicionaErro("Erro ao cadastrar série de nota. " + Environment.NewLine + msgErro);
                    return null;
                }

                // Returns the object built here, not a reread of the stored row.
                return serieNota;
            }
            catch (Exception e)
            {
                AdicionaErro("Erro ao gravar série de MVInutilizacao." + Environment.NewLine + e.Message, ComponenteErro);
                return null;
            }
        }
    }
}
