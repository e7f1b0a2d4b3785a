/*
 * Links a species and agent to an account and a summary account within a plan. Especies is a
 * public static array of code and label pairs shared by every instance. CodEspecie defaults to its
 * first code, "CLIFOR", and DebCred defaults to "D".
 */
using Newtonsoft.Json;
using Modelo.Cadastro;

namespace Modelo.Contabil
{
    public class ContVinculo
    {
        public static Tupla[] Especies = new Tupla[]
        {
            new Tupla("CLIFOR", "Clifor"),
            new Tupla("NATUREZA", "Natureza"),
            new Tupla("FILIAL", "Filial"),
            new Tupla("CCUSTO", "C Custo"),
            new Tupla("CCAIXA", "Conta Caixa"),
            new Tupla("BEM", "Bem")
        };

        public string? CodPlano { get; set; } = Generico.Plano;
        public string? CodEspecie { get; set; } = "CLIFOR";
        public string? CodAgente { get; set; } = "Cliente ou Fornecedor";
        public string? NomeAgente { get; set; } = "";
        public string? CodConta { get; set; } = "";
        public string? NomeConta { get; set; } = "";
        public string? CodContaSintetica { get; set; } = "";
        public string? NomeContaSintetica { get; set; } = "";
        public string? DebCred { get; set; } = "D";
    }
}
