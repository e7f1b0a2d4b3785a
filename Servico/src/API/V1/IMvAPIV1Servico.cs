/*
 * Declares services that write, read, list and delete MV records, built on IServicoAPIBase with
 * MvAPI and MV. The MVInternaAPI writes cover SaidaInterna, EntradaInterna, Producao and Pedido.
 * Several writes return a long. GravarEntradaInterna from a PedidoAPI, GravarProducao and both
 * AtenderPedido methods also return warnings through an out string.
 */
using Modelo.API.V1;
using Modelo.API.V1.Cadastro;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Producao;
using Modelo.Pesquisa;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1
{
    public interface IMvAPIV1Servico : IServicoAPIBase<MvAPI, MV>
    {
        void CarregaDefaults();

        void CarregaDefaultsMovimentacaoInterna(MV mv, string origem);

        void CarregaDefaultsMovimentacaoInterna(string origem);

        long GravarSaidaInterna(MVInternaAPI mvAPI, out decimal somaCustosItens);

        long GravarSaidaInternaSollarel(MVInternaAPI mvAPI);

        long GravarEntradaInterna(MVInternaAPI mvAPI);

        long GravarEntradaInterna(PedidoAPI pedidoAPI, out string avisos);

        bool GravarProducao(MVInternaAPI mvProducao, out string avisos);

        bool GravarPlanoProducao(PcpPlanoAPI planejamentoProducao);

        MV AtenderPedido(PedidoAPI pedidoAPI, out string avisos);

        long AtenderPedidoGravarMV(PedidoAPI pedidoAPI, out string avisos);

        bool GravaMV(MV mv, bool permiteAlteracao = false);

        bool ExcluiMV(MV mv);

        long GravarPedido(MVInternaAPI mvAPI);

        long GravarPedido(MV mv, string origem);

        List<MVGrid> ListarGrid(ParametrosPesquisaMVGrid parametros);

        /// <summary>
        /// A record is read here by a long id and by a string id in LeImpressao. LeIdMVPelaChaveNFE
        /// returns an int and LinkarNotasProducao takes ints, so callers have to convert between
        /// these id types.
        /// </summary>
        MV LeMV(long idMV);

        MVImpressao LeImpressao(string idMV);

        int LeIdMVPelaChaveNFE(string chaveNFe, string fatoMV="SAI");

        string ConsisteIdentificadorMVInterna(MVInternaAPI mvAPI);

        bool LinkarNotasProducao(int idNotaEntradaInterna, int idNotaSaidaInterna);
    }
}
