/*
 * Gathers settings from two sources into one object: three values come from a company-wide
 * settings object and the rest from a per-user settings object. The parameterless constructor
 * reads the starting values of newly created source objects, and the other constructor reads from
 * instances the caller passes in. Values are copied once, during construction, so later
 * reassignments on either source object do not show up here, and every property can still be
 * overwritten on its own afterwards.
 */
namespace Modelo.API.Bradatro.CalteTorAPI
{
    /// <summary>
    /// Flattens company-wide settings and per-user settings into one flat object for display.
    /// </summary>
    public class ConfiguracoesEmpresaCalteTorApiGrid
    {
        public string InativaProdutoSemPreco { get; set; }
        public string TabelaPrecoPadrao { get; set; }
        public string ProdutosPrecosTabelaPrecos { get; set; }
        public string BloqueiaAlteracoesConfiguracoes { get; set; }
        public string BloqueiaClientes { get; set; }
        public string VendeSemEstoque { get; set; }
        public string OcultaPrecosCadastroProdutos { get; set; }
        public string ExibePrecosSomentePedido { get; set; }
        public string OcultaEstoque { get; set; }
        public string ProdutoPelaTabelaCliente { get; set; }
        public string PermiteDefinirVendedorNoPedido { get; set; }
        /// <summary>
        /// The three list counts are ints, so they copy as plain values; if this object is ever
        /// built some other way, without running either constructor body, they default to zero, not
        /// null.
        /// </summary>
        public int ItensListaProdutos { get; set; }
        public int ItensListaClientes { get; set; }
        public int ItensListaPedidos { get; set; }
        public string Tema { get; set; }

        /// <summary>
        /// Defaults come from freshly built settings objects. Tema is not copied here, so it stays
        /// null.
        /// </summary>
        public ConfiguracoesEmpresaCalteTorApiGrid()
        {
            // Both source objects exist only so their starting values can be read. They are
            // dropped when the constructor ends, so whatever their own initializers set becomes
            // this object's default.
            ConfigsEmpresaCalteTorAPI cEmpresa = new ConfigsEmpresaCalteTorAPI();
            ConfigsEmpresaUsuarioCalteTorAPI cUsuario = new ConfigsEmpresaUsuarioCalteTorAPI();

            // These three come from the company-wide settings.
            InativaProdutoSemPreco = cEmpresa.InativaProdutoSemPreco;
            TabelaPrecoPadrao = cEmpresa.TabelaPrecoPadrao;
            ProdutosPrecosTabelaPrecos = cEmpresa.ProdutosPrecosTabelaPrecos;
            
            // The rest come from the per-user settings.
            BloqueiaAlteracoesConfiguracoes = cUsuario.BloqueiaAlteracoesConfiguracoes;
            BloqueiaClientes = cUsuario.BloqueiaClientes;
            VendeSemEstoque = cUsuario.VendeSemEstoque;
            OcultaPrecosCadastroProdutos = cUsuario.OcultaPrecosCadastroProdutos;
            ExibePrecosSomentePedido = cUsuario.ExibePrecosSomentePedido;
            OcultaEstoque = cUsuario.OcultaEstoque;
            ProdutoPelaTabelaCliente = cUsuario.ProdutoPelaTabelaCliente;
            PermiteDefinirVendedorNoPedido = cUsuario.PermiteDefinirVendedorNoPedido;
            ItensListaProdutos = cUsuario.ItensListaProdutos;
            ItensListaClientes = cUsuario.ItensListaClientes;
            ItensListaPedidos = cUsuario.ItensListaPedidos;
        }

        /// <summary>
        /// Both arguments are dereferenced, so neither may be null. Tema is copied here, unlike in
        /// the default constructor.
        /// </summary>
        public ConfiguracoesEmpresaCalteTorApiGrid(ConfigsEmpresaCalteTorAPI configuracoesEmpresa, ConfigsEmpresaUsuarioCalteTorAPI configuracoesEmpresaUsuario)
        {
            // The company argument is used first, so if it is null the constructor throws before
            // any property is assigned. If only the user argument is null, it throws at the first
            // per-user line instead.
            InativaProdutoSemPreco = configuracoesEmpresa.InativaProdutoSemPreco;
            TabelaPrecoPadrao = configuracoesEmpresa.TabelaPrecoPadrao;
            ProdutosPrecosTabelaPrecos = configuracoesEmpresa.ProdutosPrecosTabelaPrecos;

            BloqueiaAlteracoesConfiguracoes = configuracoesEmpresaUsuario.BloqueiaAlteracoesConfiguracoes;
            BloqueiaClientes = configuracoesEmpresaUsuario.BloqueiaClientes;
            VendeSemEstoque = configuracoesEmpresaUsuario.VendeSemEstoque;
            OcultaPrecosCadastroProdutos = configuracoesEmpresaUsuario.OcultaPrecosCadastroProdutos;
            ExibePrecosSomentePedido = configuracoesEmpresaUsuario.ExibePrecosSomentePedido;
            OcultaEstoque = configuracoesEmpresaUsuario.OcultaEstoque;
            ProdutoPelaTabelaCliente = configuracoesEmpresaUsuario.ProdutoPelaTabelaCliente;
            PermiteDefinirVendedorNoPedido = configuracoesEmpresaUsuario.PermiteDefinirVendedorNoPedido;
            ItensListaProdutos = configuracoesEmpresaUsuario.ItensListaProdutos;
            ItensListaClientes = configuracoesEmpresaUsuario.ItensListaClientes;
            ItensListaPedidos = configuracoesEmpresaUsuario.ItensListaPedidos;
            // The two constructors copy the same properties apart from this one, so a property
            // added later must go into both bodies; if one is missed, it is left at null or zero
            // without any error.
            Tema = configuracoesEmpresaUsuario.Tema;
        }
    }
}
