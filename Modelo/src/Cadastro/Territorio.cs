/*
 * Holds a territory code and name. The parameterless constructor uses the Generico.Territorio code
 * with the name "Interno"; the other constructors trim their arguments and turn null into empty.
 */
using System;
using Newtonsoft.Json;

namespace Modelo.Cadastro
{
    public class Territorio
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public Territorio()
        {
            Codigo = Generico.Territorio;
            Nome = "Interno";
        }
        public Territorio(string codigo, string nome)
        {
            this.Codigo = codigo?.Trim() ?? "";
            this.Nome = nome?.Trim() ?? "";
        }
        public Territorio(string codigo)
        {
            this.Codigo = codigo?.Trim() ?? "";
            this.Nome = "";
        }
        public override string ToString()
        {
            return "Codigo: " + this.Codigo + "; Nome: " + this.Nome;
        }
    }
}
