/*
 * Holds one rule, with a debit side and a credit side. Each side has a species code with its
 * display name and an account code with its name. By default both sides are "CONTA"/"Conta
 * Direta", TipoValor is "VALOR" and the plan comes from Generico.Plano.
 */
using Newtonsoft.Json;
using Modelo.Cadastro;

namespace Modelo.Contabil
{
    public class ContRegraGerador
    {
        public string? Regra { get; set; } = "";
        public string? Id { get; set; } = "";
        public string? TipoValor { get; set; } = "VALOR";
        public string? CodPlano { get; set; } = Generico.Plano;
        public string? DebEspecie { get; set; } = "CONTA";
        public string? DebEspecieNome { get; set; } = "Conta Direta";
        public string? DebConta { get; set; } = "";
        public string? DebContaNome { get; set; } = "";
        public string? CredEspecie { get; set; } = "CONTA";
        public string? CredEspecieNome { get; set; } = "Conta Direta";
        public string? CredConta { get; set; } = "";
        public string? CredContaNome { get; set; } = "";
        public string? Historico { get; set; } = "";
    }
}
