/*
 * Gives each screen its lookup dialog by deriving from FmPesquisar and passing the base
 * constructor a fixed select and a window title; the listing itself is the base class's work.
 * FmEntidadesPesq instead takes a Pesquisadora and rewrites it before the base constructor runs.
 * Its entity name selects an in-memory Tupla array, a select on a register table, or neither, in
 * which case the Pesquisadora goes through unchanged.
 */
using System.Linq;
using Modelo.Cadastro;
using Modelo.Configuracao;
using TortaVio.Pesquisa;

// Search dialogs that the screens name in their own namespaces: each is the shared FmPesquisar
// listing its table, code first.
namespace TortaVio.Configuracao
{
    public class FmCCTPesq : FmPesquisar
    {
        /// <summary>
        /// The first selected column is listed first, as in every dialog here, and the order by
        /// fixes the row order the dialog opens with.
        /// </summary>
        public FmCCTPesq() : base("select Id, Nome, Descricao from CCT order by Id", "CCT") { }
    }

    public class FmImagensPesq : FmPesquisar
    {
        public FmImagensPesq() : base("select Id, Nome, Descricao, Origem from Imagens order by Nome", "Imagens") { }
    }

    public class FmOperacoesPesq : FmPesquisar
    {
        public FmOperacoesPesq() : base("select Codigo, Nome, Fato from Operacoes order by Nome", "Operações") { }
    }

    public class FmTributacoesPesq : FmPesquisar
    {
        public FmTributacoesPesq() : base("select Codigo, Nome from Tributacoes order by Codigo", "Tributações") { }
    }

    public class FmUsuariosPesq : FmPesquisar
    {
        public FmUsuariosPesq() : base("select Codigo, Nome, EMail, Status from Usuarios order by Nome", "Usuários") { }
    }

    public class FmImpostosPesq : FmPesquisar
    {
        public FmImpostosPesq() : base("select Codigo, Descricao, TipoImposto, Aliquota from Impostos order by Codigo", "Impostos") { }
    }

    public class FmRegrasImpostosPesq : FmPesquisar
    {
        public FmRegrasImpostosPesq() : base("select Codigo, Nome, Imposto, DataVigenciaInicial, DataVigenciaFinal from RegrasImpostos order by Codigo", "Regras de Impostos") { }
    }

    /// <summary>
    /// Lists the entries of the entity that Pesquisadora.Entidade names: the fixed code lists of
    /// the model, a register table, or the caller's own Array ("Array").
    /// </summary>
    public class FmEntidadesPesq : FmPesquisar
    {
        public FmEntidadesPesq(Pesquisadora pesquisadora) : base(Configura(pesquisadora)) { }

        /// <summary>
        /// Static because it runs inside the base constructor call, where no instance member may be
        /// used; it can only work from its argument.
        /// </summary>
        private static Pesquisadora Configura(Pesquisadora p)
        {
            // For Destinacoes, C1 and C2 of each entry are swapped into new Tupla objects, so the
            // value held in C2 shows as the first column; the model's own array is left as it was.
            // "Array" hands back the caller's array, which may be null.
            Tupla[] lista = p.Entidade switch
            {
                "Fato" => MV.Fatos,
                "TipoContribuinte" => CliFor.TiposContribuintes,
                "OrigemFiscal" => Produto.OrigensFiscais,
                "Destinacao" => ((Tupla[])MV.Destinacoes).Select(t => new Tupla(t.C2, t.C1)).ToArray(),
                "Array" => p.Array,
                _ => null
            };
            // Entities that have no list here fall to these register selects; a name found in
            // neither switch yields "" here and null above.
            string query = p.Entidade switch
            {
                "GrupoImposto" => "select Codigo, Nome from ImpostosGrupos order by Nome",
                "Tributacao" => "select Codigo, Nome from Tributacoes order by Codigo",
                "Estado" => "select Sigla, Nome from Estados order by Sigla",
                "PerfilClifor" => "select Codigo, Nome from CliforPerfis order by Nome",
                "CST" => "select Codigo, Descricao, Imposto, EntSai from CST order by Imposto, Codigo",
                _ => ""
            };
            // A list takes precedence over a query. An empty title falls back to the entity name,
            // e.g. Entidade "Estado" with Titulo "" gives the title "Estado".
            if (lista != null) return new Pesquisadora { Origem = "A", Array = lista, Titulo = p.Titulo == "" ? p.Entidade : p.Titulo };
            if (query != "") return Pesquisadora.ConfiguraQuery(query, p.Titulo == "" ? p.Entidade : p.Titulo);
            // An unknown entity, or "Array" with a null Array, returns the caller's Pesquisadora
            // as it came.
            return p;
        }
    }
}

namespace TortaVio.Comercial
{
    public class FmCargasPesq : FmPesquisar
    {
        /// <summary>
        /// Descending Id puts the highest ids first.
        /// </summary>
        public FmCargasPesq() : base("select Id, Transportadora, Data, Rota, Status from Cargas order by Id desc", "Cargas") { }
    }

    public class FmTabelasPrecosPesq : FmPesquisar
    {
        public FmTabelasPrecosPesq() : base("select Codigo, Nome, ValidadeInicio, ValidadeFim from TabPrecos order by Nome", "Tabelas de Preços") { }
    }

    public class FmContratosPesq : FmPesquisar
    {
        public FmContratosPesq() : base("select Id, Numero, Clifor, Data, Status, Valor from Contratos order by Id desc", "Contratos") { }
    }
}

namespace TortaVio.Contabil
{
    public class FmContContasPesq : FmPesquisar
    {
        /// <summary>
        /// Sorting by Plano before Codigo keeps each chart's accounts together.
        /// </summary>
        public FmContContasPesq() : base("select Codigo, Nome, Plano, Tipo from ContContas order by Plano, Codigo", "Contas Contábeis") { }
    }

    public class FmContPlanosPesq : FmPesquisar
    {
        public FmContPlanosPesq() : base("select Codigo from ContPlanos order by Codigo", "Planos de Contas") { }
    }
}

namespace TortaVio.Financeiro
{
    public class FmCPagarPesq : FmPesquisar
    {
        /// <summary>
        /// Payables and receivables share the Contas table; Essencia 'P' here and 'R' in
        /// FmCReceberPesq split it into the two lists, each ordered by due date.
        /// </summary>
        public FmCPagarPesq() : base("select Conta, Clifor, Numero, DataVencimento, Valor, Situacao from Contas where Essencia = 'P' order by DataVencimento", "Contas a Pagar") { }
    }

    public class FmCReceberPesq : FmPesquisar
    {
        public FmCReceberPesq() : base("select Conta, Clifor, Numero, DataVencimento, Valor, Situacao from Contas where Essencia = 'R' order by DataVencimento", "Contas a Receber") { }
    }
}

namespace TortaVio.Movimentacao
{
    public class FmMVXMLPesq : FmPesquisar
    {
        public FmMVXMLPesq() : base("select Id, ChaveNFe, CNPJEmitente, DataEmissao, Filial from MVXML order by Id desc", "XML de Notas") { }
    }
}

namespace TortaVio.Pedidos
{
    public class FmPedidosPosicoesPesq : FmPesquisar
    {
        public FmPedidosPosicoesPesq() : base("select Codigo, Nome from PedidosPosicoes order by Nome", "Posições de Pedidos") { }
    }
}

namespace TortaVio.Producao
{
    public class FmPcpComposicoesPesq : FmPesquisar
    {
        /// <summary>
        /// ProdutosComposicoes can hold several rows for one product, so distinct keeps one line
        /// per product and name. The left join still lists a product code with no Produtos row,
        /// with an empty name.
        /// </summary>
        public FmPcpComposicoesPesq() : base("select distinct ProdutosComposicoes.Produto, Produtos.Nome from ProdutosComposicoes left join Produtos on Produtos.Codigo = ProdutosComposicoes.Produto order by ProdutosComposicoes.Produto", "Composições") { }
    }

    public class FmPcpEngenhariaPesq : FmPesquisar
    {
        /// <summary>
        /// Without distinct, each PcpEngenharias row is its own line, and Modelo tells apart the
        /// rows of one product.
        /// </summary>
        public FmPcpEngenhariaPesq() : base("select PcpEngenharias.Produto, Produtos.Nome, PcpEngenharias.Modelo from PcpEngenharias left join Produtos on Produtos.Codigo = PcpEngenharias.Produto order by PcpEngenharias.Produto", "Engenharias") { }
    }

    public class FmPcpOSPesq : FmPesquisar
    {
        public FmPcpOSPesq() : base("select Numero, Produto, Nome, Quantidade, Status, DataPrevInicio from PcpOS order by Numero desc", "Ordens de Serviço") { }
    }
}
