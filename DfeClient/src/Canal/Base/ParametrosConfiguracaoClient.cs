/*
 * Per-channel connection settings read by the HTTP clients: base URL, response format,
 * credentials, store code and request pacing. Converte copies each of these fields from a Canal
 * model, and each client keeps the instance it was given. The Shopee client rewrites TokenChave on
 * this shared object when it builds its header. A RequisicoesPorMinuto of 0 means requests are
 * never delayed.
 */
using Modelo.Comercial;

namespace DfeClient.Canal.Base
{
    public class ParametrosConfiguracaoClient
    {
        public ParametrosConfiguracaoClient() { }

        /// <summary>
        /// Declared non-null but only set by Converte or the caller; a settings object built with
        /// the parameterless constructor leaves them null.
        /// </summary>
        public string CodigoCanal { get; set; } = null!;
        public string NomeCanal { get; set; } = null!;
        public string UrlApi { get; set; } = string.Empty;
        /// <summary>
        /// Only a value of "XML" changes the Accept header; anything else asks for JSON.
        /// </summary>
        public string FormatoRespostaAPI { get; set; } = "JSON";
        public string UsaConexaoSegura { get; set; } = "S";
        public string TokenChave { get; set; } = string.Empty;
        public string CodigoAutorizacao { get; set; } = string.Empty;
        public string RefreshToken { get; set; } = string.Empty;
        public string UsuarioKey { get; set; } = string.Empty;
        public string SenhaSecret { get; set; } = string.Empty;
        public string CodigoLoja { get; set; } = string.Empty;
        public string UrlRedirecionamentoCodigoAutorizacao { get; set; } = "https://portal.example/download/authCode.html";
        /// <summary>
        /// Above zero, it limits how many requests one client instance sends per minute.
        /// </summary>
        public int RequisicoesPorMinuto { get; set; } = 0;

        public static ParametrosConfiguracaoClient Converte(Modelo.Comercial.Canal canal)
        {
            ParametrosConfiguracaoClient parametros = new ParametrosConfiguracaoClient
            {
                CodigoCanal = canal.Id,
                NomeCanal = canal.Nome,
                FormatoRespostaAPI = canal.FormatoRespostaAPI,
                UrlApi = canal.UrlAPI,
                UsaConexaoSegura = canal.UsaConexaoSegura,
                TokenChave = canal.TokenChave,
                CodigoAutorizacao = canal.CodigoAutorizacao,
                RefreshToken = canal.RefreshToken,
                UsuarioKey = canal.UsuarioKey,
                SenhaSecret = canal.SenhaSecret,
                CodigoLoja = canal.CodigoLoja,
                UrlRedirecionamentoCodigoAutorizacao = canal.UrlRedirecionamentoCodigoAutorizacao,
                RequisicoesPorMinuto = canal.RequisicoesPorMinuto
            };

            return parametros;
        }
    }

}
