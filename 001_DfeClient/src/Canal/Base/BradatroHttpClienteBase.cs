using DfeClient.Canal.Shopee;
using Modelo;
using Modelo.Canais.Shopee;
using Modelo.Comercial;
using Modelo.Configuracao;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;

namespace DfeClient.Canal.Base
{
    #region produto

    public partial class CanalProdutoClientBase<TApi, TApiRetornoConsulta, TApiRetornoInsercao, TApiRetornoAlteracao, TApiRetornoRemocao>
              : BradatroHttpClienteBase<TApi, TApiRetornoConsulta, TApiRetornoInsercao, TApiRetornoAlteracao, TApiRetornoRemocao>
    {
        public CanalProdutoClientBase(ParametrosConfiguracaoClient parametrosCanal) : base(parametrosCanal, "CanalProdutoClient") { }

        #region padrões de consistência para converter os produtos do Bradatro para os Produtos do Canal

        /// <summary>
        /// Applies each consistency step to the channel product in a fixed order and returns the
        /// same instance it was given, so overrides can adjust individual steps without rebuilding
        /// the object.
        /// </summary>
        public virtual TApi ConverteParaProdutoApi(CanalProduto produto, TApi produtoApi)
        {
            ConsisteCodigoId(produto, produtoApi);
            ConsistePrecos(produto, produtoApi);
            ConsisteCategorias(produto, produtoApi);
            ConsisteMarcas(produto, produtoApi);
            ConsisteImagens(produto, produtoApi);
            ConsisteDimensoes(produto, produtoApi);
            ConsistePesos(produto, produtoApi);
            ConsisteFrete(produto, produtoApi);

            return produtoApi;
        }

        #endregion padrões de consistência para converter os produtos do Bradatro para os Produtos do Canal
    }

    #endregion produto

    #region returnApiMessage

    /// <summary>
    /// Uniform result envelope for channel calls: a message, an outcome, the origin identifier and
    /// an optional payload that is only filled on success.
    /// </summary>
    public class RetornoBradatroApi
    {
        public RetornoBradatroApi() { }
        public string Mensagem { get; set; } = string.Empty;
        public DfeResult Resultado { get; set; } = DfeResult.Indefinido;
        public string Origem { get; set; } = string.Empty;
        public object? Conteudo { get; set; } = null;

        /// <summary>
        /// Success defaults to the message "Sucesso!" and carries whatever object the caller passes
        /// as content.
        /// </summary>
        public static RetornoBradatroApi AdicionaSucesso(string mensagem = "Sucesso!", string origem = "", object? objeto = null)
        {
            return new RetornoBradatroApi()
            {
                Mensagem = mensagem,
                Resultado = DfeResult.Ok,
                Origem = origem,
                Conteudo = objeto
            };
        }

        public static RetornoBradatroApi AdicionaErro(string mensagem = "Erro!", string origem = "")
        {
            return new RetornoBradatroApi()
            {
                Mensagem = mensagem,
                Resultado = DfeResult.Falha,
                Origem = origem,
                Conteudo = null
            };
        }

        /// <summary>
        /// Exception variant keeps only the exception message; the payload is always null so
        /// callers cannot mistake a failure for data.
        /// </summary>
        public static RetornoBradatroApi AdicionaErro(Exception ex, string origem = "")
        {
            return new RetornoBradatroApi()
            {
                Mensagem = ex.Message is not null ? ex.Message : "",
                Resultado = DfeResult.Falha,
                Origem = origem,
                Conteudo = null
            };
        }
    }

    #endregion returnApiMessage
}
