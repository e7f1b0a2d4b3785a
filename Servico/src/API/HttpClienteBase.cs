/*
 * Holds one static HttpClient shared across all instances; the constructor does nothing.
 */
using System.Net.Http;

namespace Servico.API
{
    public class HttpClienteBase
    {
        public static HttpClient clienteHttp;

        public HttpClienteBase()
        {

        }
    }
}
