/*
 * Mutable record for one document line: product, quantities, balances, prices, discounts, weights,
 * fiscal codes, costs, seller, and lists of taxes, lots, pieces and serial strings. Every member
 * gets a starting value at construction, so a caller can read any field of a fresh line without
 * assigning it first. The class holds no logic beyond storage except Copia, which duplicates the
 * line member by member. Callers fill and read the values; none of the properties here validate,
 * round or recompute anything.
 */
using System.Collections.Generic;

namespace Modelo.Cadastro
{
    public class MVItem
    {
        public int Seq { get; set; } = 0;
        public int Item { get; set; } = 0;
        /// <summary>
        /// Ordem starts at 1, while Seq, Item and the other counters start at 0.
        /// </summary>
        public int Ordem { get; set; } = 1;
        /// <summary>
        /// Each new line builds its own Produto, so two lines created separately never share one
        /// product object.
        /// </summary>
        public Produto Produto { get; set; } = new Produto();
        public string CodSecundario { get; set; } = "";
        public string Nome { get; set; } = "";
        public string NomeExtra { get; set; } = "";
        public string CodExternoProduto { get; set; } = "";
        public string Status { get; set; } = "F";
        /// <summary>
        /// Unidade and UnidadeOriginal start equal, both "UNID".
        /// </summary>
        public string Unidade { get; set; } = "UNID";
        public string UnidadeOriginal { get; set; } = "UNID";
        /// <summary>
        /// Proporcao starts at 1 rather than 0, so using it as a multiplier or divisor on an
        /// untouched line neither zeroes the result nor divides by zero.
        /// </summary>
        public decimal Proporcao { get; set; } = 1;

        /// <summary>
        /// The decimal properties below are plain pass-throughs to their backing fields; negative,
        /// unrounded or inconsistent values are stored exactly as given.
        /// </summary>
        private decimal quantidade = 0;
        public decimal Quantidade { get { return this.quantidade; } set { this.quantidade = value; } }
        private decimal quantidadeReal = 0;
        public decimal QuantidadeReal { get { return this.quantidadeReal; } set { this.quantidadeReal = value; } }
        private decimal saldo = 0;
        public decimal Saldo { get { return this.saldo; } set { this.saldo = value; } }
        private decimal saldoAnterior = 0;
        public decimal SaldoAnterior { get { return this.saldoAnterior; } set { this.saldoAnterior = value; } }
        private decimal disponivel = 0;
        public decimal Disponivel { get { return this.disponivel; } set { this.disponivel = value; } }
        private decimal vrUnit = 0;
        public decimal VrUnit { get { return this.vrUnit; } set { this.vrUnit = value; } }
        private decimal vrUnitCalc = 0;
        public decimal VrUnitCalc { get { return this.vrUnitCalc; } set { this.vrUnitCalc = value; } }
        /// <summary>
        /// Defaults to 99999999, while the matching PrecoUnitTabelaMin starts at 0, so until
        /// something sets them the two bounds span 0 to 99999999.
        /// </summary>
        public decimal PrecoUnitTabelaMax { get; set; } = 99999999;
        public string CodTabelaPreco { get; set; } = "";
        /// <summary>
        /// Plain flag with no behaviour in this class; nothing here reads it or changes other
        /// fields when it is set.
        /// </summary>
        public bool FlagImpostoManual { get; set; } = false;
        private decimal valor = 0;
        public decimal Valor { get { return this.valor; } set { this.valor = value; } }
        private decimal desconto = 0;
        public decimal Desconto { get { return this.desconto; } set { this.desconto = value; } }
        private decimal descontoParteValor = 0;
        public decimal DescontoParteValor { get { return this.descontoParteValor; } set { this.descontoParteValor = value; } }
        private decimal descontoParteValorGeral = 0;
        public decimal DescontoParteValorGeral { get { return this.descontoParteValorGeral; } set { this.descontoParteValorGeral = value; } }
        private decimal descontoPartePerc = 0;
        public decimal DescontoPartePerc { get { return this.descontoPartePerc; } set { this.descontoPartePerc = value; } }
        private decimal descontoPartePercGeral = 0;
        public decimal DescontoPartePercGeral { get { return this.descontoPartePercGeral; } set { this.descontoPartePercGeral = value; } }
        private decimal descontoCred = 0;
        public decimal DescontoCred { get { return this.descontoCred; } set { this.descontoCred = value; } }
        /// <summary>
        /// A one-letter string flag defaulting to "N", not a bool, so comparisons must use the
        /// exact text.
        /// </summary>
        public string Bonificacao { get; set; } = "N";
        public int SeqNota { get; set; } = 0;
        public int SeqPedido { get; set; } = 0;
        public int SeqPedidoItem { get; set; } = 0;
        private decimal precoUnitTabela = 0;
        public decimal PrecoUnitTabela { get { return this.precoUnitTabela; } set { this.precoUnitTabela = value; } }
        private decimal precoUnitTabelaMin = 0;
        public decimal PrecoUnitTabelaMin { get { return this.precoUnitTabelaMin; } set { this.precoUnitTabelaMin = value; } }
        private decimal pesoLiquido = 0;
        public decimal PesoLiquido { get { return this.pesoLiquido; } set { this.pesoLiquido = value; } }
        private decimal pesoBruto = 0;
        public decimal PesoBruto { get { return this.pesoBruto; } set { this.pesoBruto = value; } }
        private decimal volume = 0;
        public decimal Volume { get { return this.volume; } set { this.volume = value; } }
        /// <summary>
        /// CFOP and CCT are created fresh for every line, like Produto.
        /// </summary>
        public CFOP CFOP { get; set; } = new CFOP();
        public CCT CCT { get; set; } = new CCT();
        public string Destinacao { get; set; } = "R";
        public string Propriedade { get; set; } = "P";
        private decimal custo = 0;
        public decimal Custo { get { return this.custo; } set { this.custo = value; } }
        private decimal custoMedio = 0;
        public decimal CustoMedio { get { return this.custoMedio; } set { this.custoMedio = value; } }
        private decimal custoMedioAnterior = 0;
        public decimal CustoMedioAnterior { get { return this.custoMedioAnterior; } set { this.custoMedioAnterior = value; } }
        private decimal custoMedioAtual = 0;
        public decimal CustoMedioAtual { get { return this.custoMedioAtual; } set { this.custoMedioAtual = value; } }
        private decimal custoMedioImportado = 0;
        public decimal CustoMedioImportado { get { return this.custoMedioImportado; } set { this.custoMedioImportado = value; } }
        private decimal custoUnitImp = 0;
        public decimal CustoUnitImp { get { return this.custoUnitImp; } set { this.custoUnitImp = value; } }
        private decimal custoVenda = 0;
        public decimal CustoVenda { get { return this.custoVenda; } set { this.custoVenda = value; } }
        /// <summary>
        /// Copied from Generico.Vendedor when the line is built, so each line keeps the seller code
        /// current at its creation even if the shared value changes later.
        /// </summary>
        public string CodVendedor { get; set; } = Generico.Vendedor;
        public string NomeVendedor { get; set; } = "";
        public string TipoVendedor { get; set; } = "V";
        public string Texto { get; set; } = "";
        /// <summary>
        /// The four collections are public fields rather than properties. Each line starts with its
        /// own empty list, but a caller can replace the list itself, not only its contents.
        /// </summary>
        public List<MVImposto> Impostos = new List<MVImposto>();
        public List<MVLote> Lotes = new List<MVLote>();
        public List<MVPeca> Pecas = new List<MVPeca>();
        public List<string> Series = new List<string>();
        private decimal impostoPresumido = 0;
        public decimal ImpostoPresumido { get { return this.impostoPresumido; } set { this.impostoPresumido = value; } }
        public string Cest { get; set; } = "";
        private decimal qualidade = 0;
        public decimal Qualidade { get { return this.qualidade; } set { this.qualidade = value; } }

        private decimal pedidoItemAtendido = 0;
        /// <summary>
        /// Stored as a decimal like the quantities, so partial amounts are kept without rounding.
        /// </summary>
        public decimal PedidoItemAtendido { get { return this.pedidoItemAtendido; } set { this.pedidoItemAtendido = value; } }

        /// <summary>
        /// A copy of the line whose values can be changed without changing this one. The product,
        /// CFOP, CCT and lists are the same objects, so the copy takes new ones instead of changing them.
        /// </summary>
        public MVItem Copia() => (MVItem)MemberwiseClone();
    }
}
