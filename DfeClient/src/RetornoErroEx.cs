/*
 * Holds an error reply with a title, a numeric status and an untyped errors value.
 */
using System.Text.Json;
using Modelo._Util;
using Modelo.Configuracao;
namespace DfeClient {
    public class RetornoErroEx {

        public string title {get; set; }
        public int status {get; set; }
        public object errors {get; set; }


        public RetornoErroEx() {

        }
    }
}
