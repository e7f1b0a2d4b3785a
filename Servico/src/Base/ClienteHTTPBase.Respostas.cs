namespace Servico.Base
{
    using System.IO;
    using System.Text.Json;
    using System.Threading.Tasks;

    /// <summary>
    /// The replies every HTTP client reads the same way; a client whose API differs overrides them.
    /// </summary>
    public partial class ClienteHTTPBase
    {
        /// <summary>
        /// Called on a 401. This base has no way to log in again, so it records the refusal and
        /// the request is not repeated (false).
        /// </summary>
        protected virtual Task<bool> ConsisteVerificaAutorizacaoAsync()
        {
            AdicionaErro($"Acesso não autorizado pela API. {NomeServico}");
            return Task.FromResult(false);
        }

        /// <summary>Records the body of an error reply as the error text.</summary>
        protected virtual async Task ConsisteRespostaErroAsync(Stream conteudoErro)
        {
            using (var leitor = new StreamReader(conteudoErro))
                AdicionaErro($"Erro retornado pela API. {NomeServico}{Environment.NewLine}{await leitor.ReadToEndAsync()}");
        }

        /// <summary>
        /// The token of a login reply: the JSON member access_token, token or accessToken, in that
        /// order, whatever the case; an empty text when the reply holds none.
        /// </summary>
        protected virtual async Task<string> RetornaTokenAutenticacaoJWTAsync(Stream conteudo)
        {
            using (var documento = await JsonDocument.ParseAsync(conteudo))
            {
                foreach (var nome in new[] { "access_token", "token", "accessToken" })
                    foreach (var propriedade in documento.RootElement.EnumerateObject())
                        if (string.Equals(propriedade.Name, nome, StringComparison.OrdinalIgnoreCase) && propriedade.Value.ValueKind == JsonValueKind.String)
                            return propriedade.Value.GetString();
            }
            return "";
        }
    }
}
