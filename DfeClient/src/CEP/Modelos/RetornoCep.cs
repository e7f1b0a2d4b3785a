/*
 * Carries the outcome of a CEP lookup: a Result, an error text and a list of addresses. The static
 * factories build three states: success with one or more addresses, failure, and undefined. The
 * property defaults describe the instance a deserializer creates before it fills the values in.
 * Failure and undefined results set ListaEnderecos to null, so readers must check for null and not
 * only for an empty list.
 */
using DfeClient.BoletoClient;
using System.Collections.Generic;

namespace DfeClient.CEP.Modelos
{
    public class RetornoCep
    {
        public static RetornoCep RetornaSucesso(EnderecoAPI endereco)
            => new RetornoCep
            {
                Resultado = Result.Ok,
                Erro = "",
                ListaEnderecos = new List<EnderecoAPI> { endereco }                
            };

        public static RetornoCep RetornaSucesso(List<EnderecoAPI> listaEnderecos)
            => new RetornoCep
            {
                Resultado = Result.Ok,
                Erro = "",
                ListaEnderecos = listaEnderecos
            };

        public static RetornoCep RetornaErro(string mensagem)
            => new RetornoCep
            {
                Resultado = Result.Falha,
                Erro = mensagem,
                ListaEnderecos = null
            };

        public static RetornoCep RetornaIndefinido(string mensagem)
            => new RetornoCep
            {
                Resultado = Result.Indefinido,
                Erro = mensagem,
                ListaEnderecos = null
            };

        public Result Resultado { get; set; } = Result.Indefinido;
        public string Erro { get; set; } = "";
        public List<EnderecoAPI> ListaEnderecos { get; set; } = new List<EnderecoAPI>();
    }
}
