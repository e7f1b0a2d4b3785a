/*
 * Each class gives FmPesquisar a select and a title for one register. FmPesquisar runs the select
 * when the dialog loads and returns the first four columns of the picked row, trimmed, in
 * Comum.PesquisaColuna1..4. The column order of each select therefore decides what the caller
 * receives. An optional filtro goes into the filter box before the rows load, so they appear
 * already narrowed. FmCestsPesq and FmEnderecosPesq override CarregaTabela to run a select with a
 * value the caller gives, through the base's Consulta.
 */
using System.Data;

// Search dialogs of the registers: each is the shared FmPesquisar listing its table, code first.
namespace TortaVio.Pesquisa
{
    /// <summary>
    /// Returns Codigo, Nome, NomeReduzido and Cidade; Estado and Status are only shown.
    /// </summary>
    public class FmCCustosPesq : FmPesquisar
    {
        public FmCCustosPesq() : base("select Codigo, Nome, NomeReduzido, Cidade, Estado, Status from CCustos order by Nome", "Centros de Custo") { }
    }

    public class FmCEPPesq : FmPesquisar
    {
        /// <summary>
        /// A filtro of two words keeps only the rows where each word appears in some column.
        /// </summary>
        public FmCEPPesq(string filtro = "") : base("select CEP, Logradouro, Bairro, Cidade, UF, CodMunicipio from CEP order by CEP", "CEP", filtro) { }
    }

    public class FmCFOPPesq : FmPesquisar
    {
        public FmCFOPPesq() : base("select Codigo, Nome, EntSai, Dentro, Destinacao from CFOP order by Codigo", "CFOP") { }
    }

    public class FmCPGPesq : FmPesquisar
    {
        public FmCPGPesq() : base("select Codigo, Nome, NumPrestacoes, Status from CPG order by Nome", "Condições de Pagamento") { }
    }

    public class FmCSTPesq : FmPesquisar
    {
        /// <summary>
        /// Rows are ordered by tax, then code, so a code shared by two taxes shows in two groups;
        /// Coluna3 carries Imposto to tell them apart.
        /// </summary>
        public FmCSTPesq() : base("select Codigo, Descricao, Imposto, EntSai from CST order by Imposto, Codigo", "CST") { }
    }

    public class FmCaixaContasPesq : FmPesquisar
    {
        public FmCaixaContasPesq() : base("select Codigo, Nome, Tipo, Filial from CaixaContas order by Nome", "Contas de Caixa") { }
    }

    public class FmCarteirasPesq : FmPesquisar
    {
        public FmCarteirasPesq() : base("select Codigo, Nome, NomeReduzido, Status from Carteiras order by Nome", "Carteiras") { }
    }

    public class FmCategoriasCreditoPesq : FmPesquisar
    {
        public FmCategoriasCreditoPesq() : base("select Codigo, Nome, Limite, Status from CatCredito order by Nome", "Categorias de Crédito") { }
    }

    public class FmCestsPesq : FmPesquisar
    {
        private readonly string ncm;

        /// <summary>
        /// With an NCM, only the CESTs joined to it in CestNCM.
        /// </summary>
        public FmCestsPesq(string ncm = "") : base("select Codigo, Descricao, Validade from Cest order by Codigo", "CEST")
        {
            // Null becomes "", so that the check in CarregaTabela picks the unfiltered list.
            this.ncm = ncm ?? "";
        }

        protected override DataTable CarregaTabela()
        {
            if (ncm == "") return base.CarregaTabela();
            // Returns the same three columns in the same order as the unfiltered select, so the
            // caller reads Coluna1..3 alike either way. The NCM goes in as the @NCM parameter.
            return Consulta("select Cest.Codigo, Cest.Descricao, Cest.Validade from Cest, CestNCM where CestNCM.Cest = Cest.Codigo and CestNCM.NCM = @NCM order by Cest.Codigo", "@NCM", ncm);
        }
    }

    public class FmCliforPesq : FmPesquisar
    {
        /// <summary>
        /// filtro starts the filter box; the callers that give it pass true for both flags.
        /// </summary>
        public FmCliforPesq(string filtro = "", bool executaPesquisaAuto = true, bool pesquisaPorNome = true)
            : base("select Codigo, Nome, NomeReduzido, CNPJ, Cidade, Estado, Status from Clifor order by Nome", "Clientes e Fornecedores", filtro)
        {
            // Set before Load fires, where the base reads it: false leaves the grid empty until
            // Enter is pressed in the filter box.
            this.executaPesquisaAuto = executaPesquisaAuto;
        }
    }

    /// <summary>
    /// The client's earlier orders with their delivery address; the pick is the order number.
    /// </summary>
    public class FmEnderecosPesq : FmPesquisar
    {
        private readonly string clifor;

        public FmEnderecosPesq(string clifor) : base("", "Últimas Entregas")
        {
            // A null client becomes "", which the select then matches only against rows with an
            // empty Clifor.
            this.clifor = (clifor ?? "").Trim();
        }

        protected override DataTable CarregaTabela()
        {
            // The address number is renamed NumeroEndereco because both tables have a Numero
            // column. Newest orders come first. Coluna1 is the order number, Coluna2 its date,
            // Coluna3 the street and Coluna4 NumeroEndereco.
            return Consulta("select Pedidos.Numero, Pedidos.Data, PedidosClifor.Logradouro, PedidosClifor.Numero as NumeroEndereco, PedidosClifor.Bairro, PedidosClifor.Cidade, PedidosClifor.Estado, PedidosClifor.CEP " +
                            "from Pedidos, PedidosClifor where PedidosClifor.Pedido = Pedidos.Numero and PedidosClifor.Clifor = @Clifor order by Pedidos.Data desc, Pedidos.Numero desc", "@Clifor", clifor);
        }
    }

    public class FmEspeciesPesq : FmPesquisar
    {
        public FmEspeciesPesq() : base("select Codigo, Nome, MeioPagamento from Especies order by Nome", "Espécies") { }
    }

    public class FmFiliaisPesq : FmPesquisar
    {
        public FmFiliaisPesq() : base("select Codigo, Nome, Cidade, Estado from Filiais order by Codigo", "Filiais") { }
    }

    public class FmMunicipiosPesq : FmPesquisar
    {
        public FmMunicipiosPesq(string filtro = "") : base("select Codigo, Nome, Estado from Municipios order by Nome", "Municípios", filtro) { }
    }

    public class FmNCMPesq : FmPesquisar
    {
        public FmNCMPesq() : base("select Codigo, Nome from NCM order by Codigo", "NCM") { }
    }

    public class FmNaturezasPesq : FmPesquisar
    {
        /// <summary>
        /// The first column here is Id, so Coluna1 holds the Id.
        /// </summary>
        public FmNaturezasPesq() : base("select Id, Nome, Tipo, Grupo from Naturezas order by Nome", "Naturezas") { }
    }

    public class FmPcpOrcamentosPesq : FmPesquisar
    {
        /// <summary>
        /// Highest numbers come first; Coluna3 holds Produto and Coluna4 NomeProduto.
        /// </summary>
        public FmPcpOrcamentosPesq() : base("select Numero, Cliente, Produto, NomeProduto, DataOrcamento, Valor, Status from PcpOrcamentos order by Numero desc", "Orçamentos") { }
    }

    /// <summary>
    /// The same dialog as TortaVio.Producao.FmPcpOSPesq, under the name some screens use.
    /// </summary>
    public class FmPcpOSPesq : TortaVio.Producao.FmPcpOSPesq { }

    public class FmProdutosCategoriasPesq : FmPesquisar
    {
        public FmProdutosCategoriasPesq() : base("select Codigo, Nome from ProdutosCategorias order by Nome", "Categorias de Produtos") { }
    }

    public class FmProdutosLotesPesq : FmPesquisar
    {
        /// <summary>
        /// Coluna1 is the lot and Coluna2 its product, so a lot code repeated across products stays
        /// distinct by the pair.
        /// </summary>
        public FmProdutosLotesPesq() : base("select Lote, Produto, Descricao, DataValidade, Saldo from ProdutosLotes order by Produto, Lote", "Lotes") { }
    }

    public class FmProdutosPesq : FmPesquisar
    {
        /// <summary>
        /// Every constructor uses this select, so the columns returned stay Codigo, Nome, NomeExtra
        /// and Unidade.
        /// </summary>
        private const string Query = "select Codigo, Nome, NomeExtra, Unidade, Saldo, PrecoVenda1, Status from Produtos order by Nome";

        public FmProdutosPesq() : this("", true) { }

        public FmProdutosPesq(bool executaPesquisaAuto) : this("", executaPesquisaAuto) { }

        /// <summary>
        /// filtro starts the filter box.
        /// </summary>
        public FmProdutosPesq(string filtro, bool executaPesquisaAuto) : base(Query, "Produtos", filtro)
        {
            // Replaces the base default before Load; false waits for Enter in the filter box.
            this.executaPesquisaAuto = executaPesquisaAuto;
        }

        /// <summary>
        /// Only the first flag is known (list at once); the caller passes the others as it had them.
        /// </summary>
        public FmProdutosPesq(bool executaPesquisaAuto, bool flag2, bool flag3, bool flag4) : this("", executaPesquisaAuto) { }
    }

    public class FmSeriesPesq : FmPesquisar
    {
        public FmSeriesPesq() : base("select Codigo, Especie from Series order by Codigo", "Séries") { }
    }

    public class FmTerritoriosPesq : FmPesquisar
    {
        public FmTerritoriosPesq() : base("select Codigo, Nome from Territorios order by Nome", "Territórios") { }
    }

    public class FmTextosPesq : FmPesquisar
    {
        /// <summary>
        /// Coluna2 returns the Texto trimmed of leading and trailing spaces.
        /// </summary>
        public FmTextosPesq() : base("select Codigo, Texto from Textos order by Codigo", "Textos") { }
    }

    public class FmTransportadorasPesq : FmPesquisar
    {
        public FmTransportadorasPesq() : base("select Codigo, Nome, Placa, Estado, Status from Transportadoras order by Nome", "Transportadoras") { }
    }

    public class FmVendedoresPesq : FmPesquisar
    {
        public FmVendedoresPesq() : base("select Codigo, Nome, NomeReduzido, Status from Vendedores order by Nome", "Vendedores") { }
    }
}
