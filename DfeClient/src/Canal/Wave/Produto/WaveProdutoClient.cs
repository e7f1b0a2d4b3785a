/*
 * Product client for Wave, built on the Wave base. GravarAsync checks each product's custom code
 * against the remote list of existing codes. It then sends the existing products as one update
 * request and inserts the rest one at a time, reading the new id from each reply. Every public
 * method catches exceptions, records them through the base's error list under its own identifier,
 * and returns false or null. The other methods are helpers for this save flow and for reading a
 * single product.
 */
using Modelo;
using Modelo._Util;
using Modelo.Canais.Wave.Produto;
using System.Net.Http.Json;
using System.Text.Json;
using DfeClient.Canal.Base;
using System.Threading.Tasks;
using System;


namespace DfeClient.Canal.Wave.Produto
{
    /// <summary>
    /// Insertion returns the new product id as text; alteration and removal results are booleans.
    /// </summary>
    public class WaveProdutoClient : WaveApiBase<WaveProdutoLista, WaveProdutoLista, string, bool, bool>
    {
        private readonly string endPointConsulta = "produto";
        private readonly string endPointConsultaLista = "";
        private readonly string endPointCadastro = "produto/novo";
        private readonly string endPointAlteracao = "produto/atualiza";
        private readonly string endPointRemocao = "";
        private readonly string endPointConsultaListaCodigosExistentes = "produto/lista";        

        public WaveProdutoClient(global::DfeClient.Canal.Base.ParametrosConfiguracaoClient parametrosCanal) : base(parametrosCanal, "ProdutoClient")
        {
            EndPointConsulta = endPointConsulta;
            EndPointConsultaLista = endPointConsultaLista;
            EndPointCadastro = endPointCadastro;
            EndPointAlteracao = endPointAlteracao;
            EndPointRemocao = endPointRemocao;
        }
        /// <summary>
        /// Existence is checked for each product in the list; existing products are updated and
        /// the others are inserted.
        /// </summary>
        public async Task<bool> GravarAsync(WaveProdutoLista produtoApi)
        {
            // Products are sorted into two new lists; the incoming list itself is not changed.
            WaveProdutoLista produtosAtualizar = new WaveProdutoLista();
            WaveProdutoLista produtosInserir = new WaveProdutoLista();

            // Each ExisteAsync call downloads the full code list again, so N products cost N list
            // requests before anything is saved.
            foreach (WaveProduto produtoWave in produtoApi.Produto)
            {
                //procura produto cadastrado
                if (await ExisteAsync(produtoWave.CdProdutoCustom))
                    produtosAtualizar.Produto.Add(produtoWave);
                else
                    produtosInserir.Produto.Add(produtoWave);
            }

            bool sucesso = true;    

            //se já existe edita
            if (produtosAtualizar.Produto.Count > 0)
            {
                // Update runs first; its result seeds the overall outcome.
                sucesso = await AtualizarAsync(produtosAtualizar);
            }
            //se não existe então insere
            if (produtosInserir.Produto.Count > 0)
            {
                // InserirAsync is evaluated before the &&, so inserts run even when the update
                // failed; e.g. update false and insert true gives false.
                sucesso = await InserirAsync(produtosInserir) && sucesso;
            }

            return sucesso;
        }

        public async Task<bool> InserirAsync(WaveProdutoLista produtoApi)
        {
            string idErro = "InserirAsync";

            try
            {
                bool temErros = false;
                //salva separadamente pois a api só aceita um por um
                foreach (WaveProduto produtoWave in produtoApi.Produto)
                {
                    // Each product is wrapped in its own one-item list, the shape the registration
                    // endpoint receives.
                    WaveProdutoLista produtoEnviar = new WaveProdutoLista();
                    produtoEnviar.Produto.Add(produtoWave);

                    // The reply text, or the error body on a failed status, is taken as the new
                    // product id.
                    string idProdutoApi = await ApiInsereAsync(produtoEnviar);

                    // The converted id is written back into the caller's product object.
                    produtoWave.CdProduto = Util.ConverteParaInteiro(idProdutoApi);

                    // An id of 0 marks the batch as failed but the remaining products are still
                    // sent.
                    if (produtoWave.CdProduto == 0)
                        temErros = true;
                }

                return !temErros;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        public async Task<bool> AtualizarAsync(WaveProdutoLista produtoApi)
        {
            string idErro = "AtualizarAsync";

            try
            {
                ConfiguraClientHttp();

                string urlEndpoint = RetornaUrlEndpoint(EndPointAlteracao) ?? "";

                // The whole list goes in one POST to the update endpoint.
                HttpResponseMessage retornoHttp = await HttpClientInsereAsync(produtoApi, urlEndpoint);

                string mensagemRetorno = await DeserealizaRespostaApiAsync<string>(retornoHttp); //e passa qual model irá usar para converter a resposta

                //se tiver a mensagem de produto atualizado com sucesso
                if (mensagemRetorno.Contains("atualizado com sucesso"))
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }

        /// <summary>
        /// Sends a GET to "produto/{codigoProduto}"; a failed status or an empty body gives null,
        /// with the error recorded under "LerAsync " plus the code.
        /// </summary>
        public async Task<WaveProdutoLista> LerAsync(string codigoProduto)
        {
            string idErro = "LerAsync " + codigoProduto;

            if (Util.StringVaziaNulaEmBranco(codigoProduto))
            {
                AdicionaErro("O codigo do produto não pode ser nulo ou em branco.", idErro);
                return null!;
            }

            try
            {                
                return await ApiConsultaAsync(codigoProduto);
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null!;
            }
        }        

        public async Task<bool> ExisteAsync(string codigoProduto)
        {
            string idErro = "ExisteAsync " + codigoProduto;

            if (Util.StringVaziaNulaEmBranco(codigoProduto))
            {
                AdicionaErro("O codigo do produto não pode ser nulo ou em branco.", idErro);
                return false;
            }
            try
            {
                WaveRespostaProdutoCodigosLista listaCodigosExistentes = await ListarCodigosExistentes();

                // Null when the list request failed or threw; the product is then treated as new.
                if (listaCodigosExistentes is null)
                    return false;

                // Exact, case-sensitive match against the returned custom codes.
                return listaCodigosExistentes.CdProdutoCustom.FindLastIndex(x => x == codigoProduto) > -1;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return false;
            }
        }
        /// <summary>
        /// Sends a GET without parameters to the code-list endpoint; a failed status yields null
        /// after the error is recorded.
        /// </summary>
        public async Task<WaveRespostaProdutoCodigosLista> ListarCodigosExistentes()
        {
            string idErro = "ListarCodigosExistentes";

            try
            {
                ConfiguraClientHttp();

                string urlEndpoint = RetornaUrlEndpoint(endPointConsultaListaCodigosExistentes) ?? "";

                HttpResponseMessage retornoHttp = await HttpClientConsultaSemParametroAsync(urlEndpoint);

                WaveRespostaProdutoCodigosLista listaConverter = await DeserealizaRespostaApiAsync<WaveRespostaProdutoCodigosLista>(retornoHttp);

                return listaConverter;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null!;
            }
        }
    }

}
