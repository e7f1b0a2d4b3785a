/*
 * Holds one commission rule: its order, origin, percentage settings, base value code, computed
 * values and dated validity window. It also holds criteria, each stored as a value plus a Lista
 * string, and numeric Inf/Sup companions for price ratio, quality and average term. Nothing is
 * initialized, so a new rule has null strings, DateTime.MinValue dates and zero numbers.
 * ValoresBases and Tabelas are static code/description tables.
 */
using Modelo.Cadastro;
using System;

namespace Modelo.Configuracao
{
    public class RegraComissao
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public int Ordem { get; set; }
        public string Origem { get; set; }
        /// <summary>
        /// Percentual, XPercentual, ValorBase, ValorComissao, RazaoPrecoTabela, RazaoPrecoTabelaInf
        /// and Qualidade expose private fields like this one through the properties at the end of
        /// the class. RazaoPrecoTabelaSup, QualidadeInf and QualidadeSup are auto-properties
        /// instead; callers see no difference.
        /// </summary>
        private decimal PercentualField;

        private decimal XPercentualField;

        /// <summary>
        /// This is a string flag, not a bool, and has no default, so it stays null until set.
        /// </summary>
        public string FlagXPercentual { get; set; }
        public string CodValorBase { get; set; }
        private decimal ValorBaseField;

        private decimal ValorComissaoField;

        /// <summary>
        /// VigenciaInicial and VigenciaFinal are stored as given, with no check that the start
        /// comes before the end. When unset, both equal DateTime.MinValue.
        /// </summary>
        public DateTime Data { get; set; }
        public DateTime VigenciaInicial { get; set; }
        public DateTime VigenciaFinal { get; set; }
        public string Fato { get; set; }
        public string FatoLista { get; set; }
        public string Agente { get; set; }
        public string AgenteLista { get; set; }
        public string GrupoPrecoAgente { get; set; }
        public string GrupoPrecoAgenteLista { get; set; }
        public string Filial { get; set; }
        public string FilialLista { get; set; }
        public string Operacao { get; set; }
        public string OperacaoLista { get; set; }
        public string Produto { get; set; }
        public string ProdutoLista { get; set; }
        public string ProdutoTipo { get; set; }
        public string ProdutoTipoLista { get; set; }
        public string Categoria { get; set; }
        public string CategoriaLista { get; set; }
        public string Marca { get; set; }
        public string MarcaLista { get; set; }
        public string Fornecedor { get; set; }
        public string FornecedorLista { get; set; }
        public string Natureza { get; set; }
        public string NaturezaLista { get; set; }
        public string Vendedor { get; set; }
        public string VendedorLista { get; set; }
        public string VendedorTipo { get; set; }
        public string VendedorTipoLista { get; set; }
        public string Territorio { get; set; }
        public string TerritorioLista { get; set; }
        public string GrupoPreco { get; set; }
        public string GrupoPrecoLista { get; set; }
        private decimal RazaoPrecoTabelaField;

        private decimal RazaoPrecoTabelaInfField;

        public decimal RazaoPrecoTabelaSup { get; set; }
        private decimal QualidadeField;

        public decimal QualidadeInf { get; set; }
        public decimal QualidadeSup { get; set; }
        /// <summary>
        /// PrazoMedio and its Inf/Sup companions are whole numbers, unlike the decimal price-ratio
        /// and quality values.
        /// </summary>
        public int PrazoMedio { get; set; }
        public int PrazoMedioInf { get; set; }
        public int PrazoMedioSup { get; set; }

        public decimal Percentual { get => PercentualField; set => PercentualField = value; }
        public decimal XPercentual { get => XPercentualField; set => XPercentualField = value; }
        public decimal ValorBase { get => ValorBaseField; set => ValorBaseField = value; }
        public decimal ValorComissao { get => ValorComissaoField; set => ValorComissaoField = value; }
        public decimal RazaoPrecoTabela { get => RazaoPrecoTabelaField; set => RazaoPrecoTabelaField = value; }
        public decimal RazaoPrecoTabelaInf { get => RazaoPrecoTabelaInfField; set => RazaoPrecoTabelaInfField = value; }
        public decimal Qualidade { get => QualidadeField; set => QualidadeField = value; }

        /// <summary>
        /// Codes are upper-case identifiers and descriptions are display text; for example,
        /// "LIQUIDO" is shown as "Preço menos Desconto".
        /// </summary>
        public static Modelo.Cadastro.Tupla[] ValoresBases = {
            new Modelo.Cadastro.Tupla("LIQUIDO", "Preço menos Desconto"),
            new Modelo.Cadastro.Tupla("BRUTO", "Preço Bruto Praticado"),
            new Modelo.Cadastro.Tupla("TABELA", "Preço de Tabela"),
            new Modelo.Cadastro.Tupla("PV1", "Preço de Venda 1"),
            new Modelo.Cadastro.Tupla("PV2", "Preço de Venda 2"),
            new Modelo.Cadastro.Tupla("PV3", "Preço de Venda 3"),
            new Modelo.Cadastro.Tupla("PV4", "Preço de Venda 4"),
            new Modelo.Cadastro.Tupla("ORIGINAL", "Valor Original"),
            new Modelo.Cadastro.Tupla("RECEBIDO", "Valor Recebido"),
        };

        /// <summary>
        /// Here the code and the description are identical, so the codes contain spaces and
        /// accented characters, as in "Cond Pagamento" and "Operação". An exact string comparison
        /// against them has to include those characters.
        /// </summary>
        public static Modelo.Cadastro.Tupla[] Tabelas = {
            new Modelo.Cadastro.Tupla("Produto", "Produto"),
            new Modelo.Cadastro.Tupla("Cliente", "Cliente"),
            new Modelo.Cadastro.Tupla("Vendedor", "Vendedor"),
            new Modelo.Cadastro.Tupla("Equipe", "Equipe"),
            new Modelo.Cadastro.Tupla("Cond Pagamento", "Cond Pagamento"),
            new Modelo.Cadastro.Tupla("Operação", "Operação"),
            new Modelo.Cadastro.Tupla("Filial", "Filial"),
        };
    }
}
