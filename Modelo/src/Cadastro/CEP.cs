/*
 * Holds one postal code lookup result; every field starts non-null, with Id as ten zeros, Estado
 * "MG" and Pais "BRASIL" until it is filled in.
 */
using System;

namespace Modelo.Cadastro
{
    public class CEP
    {
        public String Id { get; set; } = "0000000000";
        public String Logradouro { get; set; } = "";
        public String Cidade { get; set; } = "";
        public String CodMunicipio { get; set; } = "";
        public String NomeMunicipio { get; set; } = "";
        public String Bairro { get; set; } = "";
        public String Estado { get; set; } = "MG";
        public String Pais { get; set; } = "BRASIL";

        public CEP()
        {
        }
    }
}
