/*
 * Holds per-company settings as strings: a company CNPJ, default codes for customers and orders,
 * and S/N flags for exporting and price handling. Three constructors set these values. The
 * parameterless and CNPJ constructors reset every property to the same values as the initializers,
 * with the CNPJ constructor also storing the given CNPJ. The grid-based constructor copies only
 * three price-related settings from a ConfiguracoesEmpresaCalteTorApiGrid.
 */
namespace Modelo.API.Bradatro.CalteTorAPI
{
    public class ConfigsEmpresaCalteTorAPI
    {
        public string EmpresaCNPJ { get; set; } = string.Empty;
        public string CliforCarteira { get; set; } = string.Empty;
        public string CliforCategoriaCredito { get; set; } = string.Empty;
        public string CliforGrupoPreco { get; set; } = string.Empty;
        public string CliforGrupoImposto { get; set; } = string.Empty;
        public string PedidoOPeracao { get; set; } = string.Empty;
        public string PedidoFato { get; set; } = string.Empty;
        public string PedidoNatureza { get; set; } = string.Empty;
        public string PedidoCentroCusto { get; set; } = string.Empty;
        public string PedidoTipo { get; set; } = string.Empty;
        /// <summary>
        /// Flags use "S" and "N" strings, not booleans. By default, products without a price are
        /// inactivated, price table "PV1" is used, and exporting to each target is on.
        /// </summary>
        public string InativaProdutoSemPreco { get; set; } = "S";
        public string TabelaPrecoPadrao { get; set; } = "PV1";
        public string ProdutosPrecosTabelaPrecos { get; set; } = "N";
        public string ExportaParaMobile { get; set; } = "S";
        public string ExportaParaEcommerce { get; set; } = "S";
        public string ExportaParaNFCE { get; set; } = "S";

        /// <summary>
        /// Writes the same values the property initializers already give, so a default instance has
        /// an empty CNPJ and all code fields empty.
        /// </summary>
        public ConfigsEmpresaCalteTorAPI()
        {
            this.EmpresaCNPJ = "";
            this.CliforCarteira = "";
            this.CliforCategoriaCredito = "";
            this.CliforGrupoPreco = "";
            this.CliforGrupoImposto = "";
            this.PedidoOPeracao = "";
            this.PedidoFato = "";
            this.PedidoNatureza = "";
            this.PedidoCentroCusto = "";
            this.PedidoTipo = "";
            this.TabelaPrecoPadrao = "PV1";
            this.InativaProdutoSemPreco = "S";
            this.ProdutosPrecosTabelaPrecos = "N";
            this.ExportaParaMobile = "S";
            this.ExportaParaEcommerce = "S";
            this.ExportaParaNFCE = "S";
        }
        /// <summary>
        /// Same defaults as the parameterless constructor, but EmpresaCNPJ takes the given value as
        /// is, with no trimming or check. A null cnpj is stored as null.
        /// </summary>
        public ConfigsEmpresaCalteTorAPI(string cnpj)
        {
            this.EmpresaCNPJ = cnpj;
            this.CliforCarteira = "";
            this.CliforCategoriaCredito = "";
            this.CliforGrupoPreco = "";
            this.CliforGrupoImposto = "";
            this.PedidoOPeracao = "";
            this.PedidoFato = "";
            this.PedidoNatureza = "";
            this.PedidoCentroCusto = "";
            this.PedidoTipo = "";
            this.TabelaPrecoPadrao = "PV1";
            this.InativaProdutoSemPreco = "S";
            this.ProdutosPrecosTabelaPrecos = "N";
            this.ExportaParaMobile = "S";
            this.ExportaParaEcommerce = "S";
            this.ExportaParaNFCE = "S";
        }
        /// <summary>
        /// Only InativaProdutoSemPreco, TabelaPrecoPadrao and ProdutosPrecosTabelaPrecos come from
        /// the grid. Every other property keeps its initializer value, so EmpresaCNPJ stays empty.
        /// A null grid is replaced by a fresh default grid instance, so the three values then come
        /// from that instance's own defaults.
        /// </summary>
        public ConfigsEmpresaCalteTorAPI(ConfiguracoesEmpresaCalteTorApiGrid configuracoesEmpresa)
        {
            if (configuracoesEmpresa == null)
                configuracoesEmpresa = new ConfiguracoesEmpresaCalteTorApiGrid();

            this.InativaProdutoSemPreco = configuracoesEmpresa.InativaProdutoSemPreco;
            this.TabelaPrecoPadrao = configuracoesEmpresa.TabelaPrecoPadrao;
            this.ProdutosPrecosTabelaPrecos = configuracoesEmpresa.ProdutosPrecosTabelaPrecos;
        }
    }
}
