/*
 * A storage address record with a parent address code, dimensions, lookup codes and names, plus
 * static option lists for its two single-letter flags. The constructor makes a new address active,
 * flagged S, with each dimension set to 1.
 */
using Modelo.Cadastro;
 
namespace Modelo.WMS
{
    public class WMSEndereco
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string Armazenador { get; set; }
        public string Status { get; set; }
        public string CodCCusto { get; set; }
        public string NomeCCusto { get; set; }
        public string CodEnderecoSuperior { get; set; }
        public decimal Altura { get; set; }
        public decimal Largura { get; set; }
        public decimal Comprimento { get; set; }
        /// <summary>
        /// Not set in the constructor, so it keeps decimal's default of 0.
        /// </summary>
        public decimal PesoMaximo { get; set; }
        public string CodCaracteristica { get; set; }
        /// <summary>
        /// Initialisers run before the constructor body, so these three names are empty rather than
        /// null even though the constructor does not touch them.
        /// </summary>
        public string NomeCaracteristica { get; set; } = "";
        public string CodTipoEstrutura { get; set; }
        public string NomeTipoEstrutura { get; set; }  = "";
        public string NomeArmazenador { get; set; } = "";

        public WMSEndereco()
        {
            Codigo = "";
            Nome = "";
            Armazenador = "S";
            Status = "A";
            CodCCusto = "";
            NomeCCusto = "";
            CodEnderecoSuperior = "";
            // Dimensions default to 1 instead of 0, so any volume computed from them on a new
            // address is 1 rather than zero.
            Altura = 1M;
            Largura = 1M;
            Comprimento = 1M;
            CodCaracteristica = "";
            CodTipoEstrutura = "";
        }
        /// <summary>
        /// Typed as object, so the Nome/Codigo pairs of this anonymous array are reachable only
        /// through reflection, dynamic, or code that reads properties by name.
        /// </summary>
        public static object Armazenadores = new[]
        {
            new { Nome = "Sim", Codigo = "S" },
            new { Nome = "Não", Codigo = "N" },
        };
        /// <summary>
        /// Must list the same codes as Armazenadores; nothing links the two arrays.
        /// </summary>
        public static string[] AmazenadoresValidos = new string[]
        {
            "S", 
            "N",
        };


        public static object Statuss = new[]
        {
            new { Nome = "Ativo", Codigo = "A" },
            new { Nome = "Inativo", Codigo = "I" },
        };
        public static string[] StatussValidos = new string[]
        {
            "A", 
            "I",
        };

    }
}
