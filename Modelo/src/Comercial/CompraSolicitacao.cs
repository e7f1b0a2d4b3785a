/*
 * Describes one purchase request: requested product and quantity, cost center, supplier,
 * requesting and approving user, and links to the resulting quote, order and invoice. Static
 * code/description tables list the valid approval, destination and origin codes. Most defaults
 * come from Cadastro.Generico or Cadastro.Comum when the object is constructed. Each code field
 * has a separate display-name field that is not derived from the code.
 */
using System;

namespace Modelo.Comercial
{
    public class CompraSolicitacao
    {
        /// <summary>
        /// Each Tupla pairs a stored one-letter code with its display text; Liberacao and
        /// LiberacaoNome are expected to hold a matching pair.
        /// </summary>
        public static Cadastro.Tupla[] Liberacoes = [new Cadastro.Tupla("N", "Recusado"), new Cadastro.Tupla("S", "Liberada"), new Cadastro.Tupla("P", "Pendente")];
        public static Cadastro.Tupla[] Destinacoes = [new Cadastro.Tupla("E", "Estoque - E"), new Cadastro.Tupla("C", "Consumo Direto - C")];
        /// <summary>
        /// The origin table includes an empty-string code, so a request with no origin set still
        /// has an entry here.
        /// </summary>
        public static Cadastro.Tupla[] Origens = [new Cadastro.Tupla("", "Indefinido"), new Cadastro.Tupla("MAN", "Manual"), new Cadastro.Tupla("ORC", "Orçamento"), new Cadastro.Tupla("REP", "Reposição")];

        public int Id { get; set; } = 0;
        public DateTime DataSolicitacao { get; set; } = DateTime.Now.Date;
        public DateTime DataNecessidade { get; set; } = DateTime.Now.Date;
        public string FornecedorCod { get; set; } = Cadastro.Generico.Fornecedor;
        public string FornecedorNome { get; set; } = "";
        /// <summary>
        /// Both the full cost-center object and its code and name are kept; setting one does not
        /// update the others.
        /// </summary>
        public Cadastro.CCusto CCusto { get; set; } = new Cadastro.CCusto();
        public string CCustoCod { get; set; } = Cadastro.Generico.CCusto;
        /// <summary>
        /// Starts with the same value as the code, not a descriptive name.
        /// </summary>
        public string CCustoNome { get; set; } = Cadastro.Generico.CCusto;
        public Cadastro.Produto Produto { get; set; } = new Cadastro.Produto();
        public string ProdutoCod { get; set; } = "";
        public string ProdutoNome { get; set; } = "";
        public string ProdutoNomeExtra { get; set; } = "";
        public string ProdutoTipo { get; set; } = "";

        private decimal _produtoPeso = 0;
        public decimal ProdutoPeso { get => _produtoPeso; set => _produtoPeso = value; }
        public decimal Quantidade { get; set; } = 1M;
        private decimal _quantidadeJaSolicitada = 0;
        public decimal QuantidadeJaSolicitada { get => _quantidadeJaSolicitada; set => _quantidadeJaSolicitada = value; }
        private decimal _quantidadeAChegar = 0;
        public decimal QuantidadeAChegar { get => _quantidadeAChegar; set => _quantidadeAChegar = value; }
        private decimal _vrUnitario = 0;
        public decimal VrUnitario { get => _vrUnitario; set => _vrUnitario = value; }
        public int NumCotacao { get; set; } = 0;

        /// <summary>
        /// The current user's code and name are read from Cadastro.Comum when the request is
        /// created, so a new request defaults to the logged-in user as both solicitor and approver.
        /// </summary>
        public string CodUsuarioSolicitante { get; set; } = Cadastro.Comum.CodUsuario;
        public string NomeUsuarioSolicitante { get; set; } = Cadastro.Comum.UsuarioNome;
        public string CodCategoria { get; set; } = Cadastro.Generico.CategoriaProduto;
        public string Liberacao { get; set; } = Cadastro.Generico.SolicitLiberacao;
        public string LiberacaoNome { get; set; } = "Pendente";
        public string CodUsuarioLiberacao { get; set; } = Cadastro.Comum.CodUsuario;
        public int SeqPedidoItem { get; set; } = 0;
        public int SeqPedidoItemOrigem { get; set; } = 0;
        public int NumPedido { get; set; } = 0;
        /// <summary>
        /// Starts at the fixed value set here rather than today's date, as the other date fields
        /// do.
        /// </summary>
        public DateTime DataPrevEntregaPed { get; set; } = new DateTime(1900, 1, 1);
        public int SeqMVItem { get; set; } = 0;
        public int NumNota { get; set; } = 0;
        public string NotaCompleta { get; set; } = "";

        public string Observacao { get; set; } = "";
        /// <summary>
        /// "E" matches the Estoque entry in Destinacoes.
        /// </summary>
        public string Destinacao { get; set; } = "E";
        public string Unidade { get; set; } = "UNID";
        public string Marca { get; set; } = "";
        public string CodFilial { get; set; } = Cadastro.Comum.CodFilial;
        /// <summary>
        /// Status and StatusNome start as a consistent pair ("P"/"Pendente"); code that changes one
        /// must change the other.
        /// </summary>
        public string Status { get; set; } = "P";
        public string StatusNome { get; set; } = "Pendente";
        public string Marcada { get; set; } = "N";
        public string Origem { get; set; } = "";
        public string OrigemNome { get; set; } = "Indefinida";
        public string IdOrigem { get; set; } = "";
    }
}
