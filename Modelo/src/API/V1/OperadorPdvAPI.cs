/*
 * Maps a cadastro Usuario to a PDV operator and reduces its type to a single letter, marking any
 * operator with an unrecognised type as inactive.
 */
using Modelo.Cadastro;
using System;

namespace Modelo.API.V1
{
    public class OperadorPdvAPI
    {
        public string Codigo { get; set; }
        public string Tipo { get; set; }
        public string Nome { get; set; }
        public string Senha { get; set; }

        public OperadorPdvAPI()
        {
            Codigo = "";
            Tipo = "C";
            Nome = "";
            Senha = "";
        }

        public static OperadorPdvAPI Converter(Usuario v)
        {
            OperadorPdvAPI output = new()
            {
                Codigo = v.Codigo?.Trim() ?? "",
                Tipo = v.Funcao,
                Nome = v.Nome,
                Senha = v.Senha
            };

            return ConsiteInativaTipoOperador(output);
        }

        /// <summary>
        /// Full role names are matched case-insensitively and cut to their upper-case initial, so
        /// "Gerente" becomes "G". Any other value, even a lone lower-case "s", fails the exact
        /// S/G/C check: the old type is appended to Nome and Tipo becomes I. Tipo must be non-null.
        /// The object is changed in place.
        /// </summary>
        public static OperadorPdvAPI ConsiteInativaTipoOperador(OperadorPdvAPI operador)
        {
            if (operador.Tipo.ToUpper() == "SUPERVISOR" || operador.Tipo.ToUpper() == "GERENTE" || operador.Tipo.ToUpper() == "CAIXA")
                operador.Tipo = operador.Tipo.Substring(0, 1).ToUpper();

            if (operador.Tipo != "S" && operador.Tipo != "G" && operador.Tipo != "C")
            {
                operador.Nome = operador.Nome + " - Operador inativado Tipo inválido:" + operador.Tipo;
                operador.Tipo = "I";
            }

            return operador;
        }
    }
}
