/*
 * Permission-based contract for MVInutilizacao: Inclui, Altera, or Grava with altera defaulting to
 * true. It also covers loading and creating a SerieNota and converting one XML string into an
 * MVInutilizacao.
 */
using Modelo.Cadastro;
using Servico.Base;

namespace Servico.Cadastro
{
    public interface IMVInutilizacaoServico : IServicoPermissoesBase
    {
        bool Inclui(MVInutilizacao mvInut);
        bool Altera(MVInutilizacao mvInut);
        bool Grava(MVInutilizacao mvInut, bool altera = true);

        SerieNota CarregaSerieNota(string codigoSerie);
        SerieNota GravaNovaSerieNota(string codigoSerie);

        MVInutilizacao ConverteXMLParaMVInutilizacao(string conteudoOuArquivoXML);
    }
}
