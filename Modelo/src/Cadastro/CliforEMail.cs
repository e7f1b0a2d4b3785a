/*
 * E-mail contact with a type code limited to a fixed set. Tipos gives code/name pairs for display
 * and TiposValidos the bare codes in the same order, so a new type must be added to both arrays.
 */
namespace Modelo.Cadastro
{
    public class CliforEMail
    {
        public string Tipo { get; set; } = "";
        public string Nome { get; set; } = "";
        public string EMail { get; set; } = "";
        public static object Tipos = new[]
        {
            new {Codigo = "GERAL", Nome = "Geral"},
            new {Codigo = "FINANC", Nome = "Financeiro"},
            new {Codigo = "FISCAL", Nome = "Fiscal"},
            new {Codigo = "FAT", Nome = "Faturamento"},
            new {Codigo = "COMPRAS", Nome = "Compras"},
            new {Codigo = "VENDAS", Nome = "Vendas"},
        };
        public static string[] TiposValidos = new[]
        {
            "GERAL",
            "FINANC",
            "FISCAL",
            "FAT",
            "COMPRAS",
            "VENDAS"
        };
    }
}
