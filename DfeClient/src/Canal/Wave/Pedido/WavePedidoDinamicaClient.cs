/*
 * Sends one WavePedidoDinamica through the inherited update operation and reports the outcome as a
 * bool.
 */
using DfeClient.Canal.Base;
using Modelo;
using Modelo._Util;
using Modelo.Canais.Wave.Pedido;
using System.Net.Http.Json;
using System.Text.Json;

namespace DfeClient.Canal.Wave.Pedido
{
    /// <summary>
    /// Sends order stock position data to Wave through the alteration endpoint "estoqueposicao".
    /// </summary>
    internal class WavePedidoDinamicaClient : WaveApiBase<WavePedidoDinamica, WavePedidoDinamica, string, bool, bool>
    {
        /// <summary>
        /// Only endPointAlteracao feeds the update path; "estoque" goes to EndPointConsulta for
        /// ApiConsultaAsync, and the blank ones give RetornaUrlEndpoint a null result.
        /// </summary>
        private readonly string endPointConsulta = "estoque";
        private readonly string endPointConsultaLista = "";
        private readonly string endPointCadastro = "";
        private readonly string endPointAlteracao = "estoqueposicao";
        private readonly string endPointRemocao = "";

        /// <summary>
        /// Errors recorded here end in " - Servico PedidoDinamicaClient" when shown by ExibeErros.
        /// </summary>
        public WavePedidoDinamicaClient(ParametrosConfiguracaoClient parametrosCanal) : base(parametrosCanal, "PedidoDinamicaClient")
        {
            EndPointConsulta = endPointConsulta;
            EndPointConsultaLista = endPointConsultaLista;
            EndPointCadastro = endPointCadastro;
            EndPointAlteracao = endPointAlteracao;
            EndPointRemocao = endPointRemocao;
        }


        /// <summary>
        /// TApiRetornoAlteracao is bool for this client, so the value from ApiAtualizaAsync is
        /// returned without further checks.
        /// </summary>
        public async Task<bool> AtualizarAsync(WavePedidoDinamica waveDinamica)
        {
            string idErro = "AtualizarAsync";

            try
            {            
                // Any exception becomes false with the error recorded under "AtualizarAsync".
                return await ApiAtualizaAsync(waveDinamica);
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }       
    }
}
