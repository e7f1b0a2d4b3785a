/*
 * Describes a point of sale tied to a branch, defaulting to number 0, series "1" and active
 * status. Statuss holds name/value pairs as an anonymous array typed object, and StatusValidos
 * holds the same two codes.
 */
namespace Modelo.Configuracao
{
    public class PDV
    {
        public string Id { get; set; } = "";
        public string CodFilial { get; set; } = Modelo.Cadastro.Comum.CodFilial;
        public int Numero { get; set; } = 0;
        public string Descricao { get; set; } = "";
        public string Endereco { get; set; } = "";
        public string Status { get; set; } = "A";
        public string StatusNome { get; set; } = "Ativo";
        public string CodSerie { get; set; } = "1";

        public static object Statuss = new[] { new { Nome = "Ativo", Valor = "A" }, new { Nome = "Inativo", Valor = "I" } };
        public static string[] StatusValidos = new[] { "A", "I" };
    }
}
