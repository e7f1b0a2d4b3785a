/*
 * Describes a point, with code tables for its blocking, printing and type options. Each code
 * property starts at the first code of its table ("N", "N" and "A"). Each matching Nome property
 * starts as that same letter, not as the table's description text.
 */
namespace Modelo.Configuracao
{
    public class Ponto
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Bloqueio { get; set; } = "N";
        public string BloqueioNome { get; set; } = "N";
        public string Impressao { get; set; } = "N";
        public string ImpressaoNome { get; set; } = "N";
        public string Tipo { get; set; } = "A";
        public string TipoNome { get; set; } = "A";

        public static Modelo.Cadastro.Tupla[] Bloqueios = {
            new Modelo.Cadastro.Tupla("N", "Sem Bloqueio"),
            new Modelo.Cadastro.Tupla("S", "Com Bloqueio"),
        };

        public static Modelo.Cadastro.Tupla[] Impressoes = {
            new Modelo.Cadastro.Tupla("N", "Sem Impressão"),
            new Modelo.Cadastro.Tupla("S", "Com Impressão"),
        };

        public static Modelo.Cadastro.Tupla[] Tipos = {
            new Modelo.Cadastro.Tupla("A", "Acompanhamento"),
            new Modelo.Cadastro.Tupla("T", "Atendimento"),
        };
    }
}
