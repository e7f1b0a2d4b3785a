/*
 * Links a species and agent to an external account code. It has its own static Especies array of
 * code and label pairs, separate from the one in ContVinculo. CodEspecie defaults to "CLIFOR".
 */
using Newtonsoft.Json;
using Modelo.Cadastro;

namespace Modelo.Contabil
{
    public class ContVinculoExterno
    {
        public static Tupla[] Especies = new Tupla[]
        {
            new Tupla("CLIFOR", "Clifor"),
            new Tupla("NATUREZA", "Natureza"),
            new Tupla("FILIAL", "Filial"),
            new Tupla("CCUSTO", "C Custo"),
            new Tupla("CCAIXA", "Onta Caixa"),
            new Tupla("BEM", "Bem")
        };

        public string? CodEspecie { get; set; } = "CLIFOR";
        public string? CodAgente { get; set; } = "Cliente ou Fornecedor";
        public string? NomeAgente { get; set; } = "Cliente ou Fornecedor";
        public string? CodContaExterna { get; set; } = "";
    }
}
