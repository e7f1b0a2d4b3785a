/*
 * Maps a cadastro Banco into the code-and-name shape used by the PDV API, trimming the code and
 * turning a null code into an empty string.
 */
using Modelo.Cadastro;
using System;

namespace Modelo.API.V1
{
    public class BancoPdvAPI
    {
        public string Codigo { get; set; }

        public string Nome { get; set; }

        public BancoPdvAPI()
        {
            Codigo = "";
            Nome = "";
        }

        public static BancoPdvAPI Converter(Banco v)
        {
            BancoPdvAPI output = new()
            {
                Codigo = v.Codigo?.Trim() ?? "",
                Nome = v.Nome,
            };

            return output;
        }
    }
}
