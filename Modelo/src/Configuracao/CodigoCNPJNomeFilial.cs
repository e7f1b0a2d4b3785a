/*
 * Holds a branch code, name and CNPJ. The parameterized constructors trim each value and store ""
 * instead of null. The object overload first turns each argument into text with ToString, so
 * values of any type can be passed.
 */
using System;

namespace Modelo.Configuracao
{
    public class CodigoCNPJNomeFilial
    {
        public string? Codigo { get; set; }
        public string? Nome { get; set; }
        public string? CNPJ { get; set; }

        public CodigoCNPJNomeFilial()
        {

        }

        public CodigoCNPJNomeFilial(string codigo, string nome, string cnpj)
        {
            Codigo = codigo?.Trim() ?? "";
            Nome = nome?.Trim() ?? "";
            CNPJ = cnpj?.Trim() ?? "";
        }

        public CodigoCNPJNomeFilial(object codigo, object nome, object cnpj)
        {
            Codigo = codigo?.ToString().Trim() ?? "";
            Nome = nome?.ToString().Trim() ?? "";
            CNPJ = cnpj?.ToString().Trim() ?? "";
        }
    }
}
