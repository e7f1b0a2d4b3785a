/*
 * Holds one company's user settings as "S"/"N" text flags, three list sizes, a theme code and a
 * list of additional sellers. The parameterless and CNPJ constructors fill fixed defaults: page
 * sizes of 5, theme "A" and an empty seller list. The grid constructor instead copies the flags
 * and sizes from a grid row. Configurado and SomenteAPI are left null by all three constructors,
 * so they stay null unless a caller assigns them.
 */
using System.Collections.Generic;

namespace Modelo.API.Bradatro.CalteTorAPI
{
    /// <summary>
    /// Per-company user settings. The two constructors without a grid give identical defaults apart
    /// from EmpresaCNPJ.
    /// </summary>
    public class ConfigsEmpresaUsuarioCalteTorAPI
    {
        public string Configurado { get; set; }
        public string SomenteAPI { get; set; }
        public string EmpresaCNPJ { get; set; }
        public string BloqueiaAlteracoesConfiguracoes { get; set; }
        public string BloqueiaClientes { get; set; }
        public string VendeSemEstoque { get; set; }
        public string OcultaPrecosCadastroProdutos { get; set; }
        public string ExibePrecosSomentePedido { get; set; }
        public string OcultaEstoque { get; set; }
        public string ProdutoPelaTabelaCliente { get; set; }
        public string PermiteDefinirVendedorNoPedido { get; set; }
        public List<VendedorResumidoCalteTorAPI> ListaVendedoresAdicionais { get; set; }
        /// <summary>
        /// The three list sizes are copied from the grid with no range check, so a zero or negative
        /// value there passes straight through. The default constructors use 5 for each.
        /// </summary>
        public int ItensListaProdutos { get; set; }
        public int ItensListaClientes { get; set; }
        public int ItensListaPedidos { get; set; }
        public string Tema { get; set; }

        /// <summary>
        /// EmpresaCNPJ starts as an empty string here, while the grid constructor leaves it null,
        /// so a check for a missing CNPJ has to handle both "" and null.
        /// </summary>
        public ConfigsEmpresaUsuarioCalteTorAPI()
        {
            this.Configurado = null;
            this.SomenteAPI = null;
            this.EmpresaCNPJ = "";
            this.BloqueiaAlteracoesConfiguracoes = "N";
            this.BloqueiaClientes = "S";
            this.VendeSemEstoque = "S";
            this.OcultaPrecosCadastroProdutos = "S";
            this.ExibePrecosSomentePedido = "S";
            this.OcultaEstoque = "N";
            this.ProdutoPelaTabelaCliente = "S";
            this.ItensListaProdutos = 5;
            this.ItensListaClientes = 5;
            this.ItensListaPedidos = 5;
            this.Tema = "A";
            this.PermiteDefinirVendedorNoPedido = "N";
            // The list is created empty so callers can add sellers without a null check. Only the
            // grid constructor skips this.
            this.ListaVendedoresAdicionais = new List<VendedorResumidoCalteTorAPI>();
        }

        /// <summary>
        /// The CNPJ is stored exactly as given, with no trimming or validation, so a null argument
        /// gives a null EmpresaCNPJ.
        /// </summary>
        public ConfigsEmpresaUsuarioCalteTorAPI(string empresaCNPJ)
        {
            this.Configurado = null;
            this.SomenteAPI = null;
            this.EmpresaCNPJ = empresaCNPJ;
            this.BloqueiaAlteracoesConfiguracoes = "N";
            this.BloqueiaClientes = "S";
            this.VendeSemEstoque = "S";
            this.OcultaPrecosCadastroProdutos = "S";
            this.ExibePrecosSomentePedido = "S";
            this.OcultaEstoque = "N";
            this.ProdutoPelaTabelaCliente = "S";
            this.ItensListaProdutos = 5;
            this.ItensListaClientes = 5;
            this.ItensListaPedidos = 5;
            this.Tema = "A";
            this.PermiteDefinirVendedorNoPedido = "N";
            this.ListaVendedoresAdicionais = new List<VendedorResumidoCalteTorAPI>();
        }

        /// <summary>
        /// Copies the flags and list sizes from the grid. EmpresaCNPJ and ListaVendedoresAdicionais
        /// are not set here, so the list stays null.
        /// </summary>
        public ConfigsEmpresaUsuarioCalteTorAPI(ConfiguracoesEmpresaCalteTorApiGrid configuracoesEmpresaUsuario)
        {
            // A null grid is swapped for a new one so the copies below cannot throw. The values
            // then come from that new grid's own initial state, not from the defaults in the other
            // constructors.
            if (configuracoesEmpresaUsuario == null)
                configuracoesEmpresaUsuario = new ConfiguracoesEmpresaCalteTorApiGrid();

            this.BloqueiaAlteracoesConfiguracoes = configuracoesEmpresaUsuario.BloqueiaAlteracoesConfiguracoes;
            this.BloqueiaClientes = configuracoesEmpresaUsuario.BloqueiaClientes;
            this.VendeSemEstoque = configuracoesEmpresaUsuario.VendeSemEstoque;
            this.OcultaPrecosCadastroProdutos = configuracoesEmpresaUsuario.OcultaPrecosCadastroProdutos;
            this.ExibePrecosSomentePedido = configuracoesEmpresaUsuario.ExibePrecosSomentePedido;
            this.OcultaEstoque = configuracoesEmpresaUsuario.OcultaEstoque;
            this.ProdutoPelaTabelaCliente = configuracoesEmpresaUsuario.ProdutoPelaTabelaCliente;
            this.PermiteDefinirVendedorNoPedido = configuracoesEmpresaUsuario.PermiteDefinirVendedorNoPedido;
            this.ItensListaProdutos = configuracoesEmpresaUsuario.ItensListaProdutos;
            this.ItensListaClientes = configuracoesEmpresaUsuario.ItensListaClientes;
            this.ItensListaPedidos = configuracoesEmpresaUsuario.ItensListaPedidos;
            // The theme is never read from the grid; every object built this way gets "A".
            this.Tema = "A";
        }
    }
}
