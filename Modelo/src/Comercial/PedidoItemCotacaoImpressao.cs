/*
 * Holds one item line as flat product, brand, fiscal, price, weight and freight values. A new
 * instance is filled with fixed sample values. The explicit conversion from CompraProposta builds
 * a line from proposal data instead. Nothing is recalculated when a property changes.
 */
namespace Modelo.Comercial
{
    public class PedidoItemCotacaoImpressao
    {
        public decimal Ordem { get; set; }
        public string CodigoFornecedor { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string NomeExtra { get; set; }
        public string MarcaCodigo { get; set; }
        public string MarcaNome { get; set; }
        public string Unidade { get; set; }
        public decimal Proporcao { get; set; }
        public int PrazoEntregaDias { get; set; }
        public string Observacoes { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal Valor { get; set; }
        public decimal Desconto { get; set; }
        public decimal Impostos { get; set; }
        public decimal DiferencaAliquota { get; set; }
        public decimal Acrescimos { get; set; }
        public decimal Frete { get; set; }
        public decimal PesoLiquido { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal Volume { get; set; }
        public string GTIN { get; set; }
        public string NCMCodigo { get; set; }
        public string NCMNome { get; set; }
        public int DiasValidade { get; set; }

        /// <summary>
        /// The parameterless constructor gives every property a fixed sample value, so an instance
        /// created without data already has each field filled. No calculation here relates these
        /// numbers to one another.
        /// </summary>
        public PedidoItemCotacaoImpressao()
        {
            Ordem = 1M;
            Codigo = "PR010101";
            Nome = "Nome do Produto Acabado 100Kg";
            NomeExtra = "Nome extra do produto acabado 100Kg Embalagem";
            CodigoFornecedor = "FR010101";
            MarcaCodigo = "MARCA";
            MarcaNome = "Marca do Brasil";
            PrazoEntregaDias = 4;
            Observacoes = "Valor do campo TEXTO do produto";
            Unidade = "KG";
            Proporcao = 1M;
            Volume = 1M;
            DiasValidade = 90;
            Quantidade = 2000M;
            ValorUnitario = 5000M;
            Valor = 5000000M;
            Desconto = 0M;
            PesoLiquido = 1000M;
            PesoBruto = 1000M;
            Impostos = 32.90M;
            DiferencaAliquota = 0M;
            Acrescimos = 399.90M;
            Frete = 149.89M;
            GTIN = "7891000103340";
            NCMCodigo = "18063210";
            NCMNome = "Chocolate e outras preparações alimentícias que contenham cacau";
        }

        /// <summary>
        /// Used as a cast, (PedidoItemCotacaoImpressao)proposta. It starts from a constructor
        /// instance and then overwrites every property, so no sample value survives in the result.
        /// </summary>
        public static explicit operator PedidoItemCotacaoImpressao(CompraProposta v)
        {
            var y = new PedidoItemCotacaoImpressao();

            y.Ordem = 0M;
            // NomeExtra copies NomeProduto and MarcaNome copies Marca, so both pairs end up
            // holding the same text.
            y.Codigo = v.CodProduto;
            y.Nome = v.NomeProduto;
            y.NomeExtra = v.NomeProduto;
            y.CodigoFornecedor = v.ProdutoCodigoFornecedor;
            y.MarcaCodigo = v.Marca;
            y.MarcaNome = v.Marca;
            y.PrazoEntregaDias = v.PrazoEntrega;
            y.Observacoes = v.Observacao;
            y.Unidade = v.Unidade;
            y.Proporcao = 1M;
            y.Volume = 1M;
            y.DiasValidade = 0;
            y.Quantidade = v.Quantidade;
            y.ValorUnitario = v.PrecoUnit;
            // Valor, Desconto, the taxes, the weights, Frete and the fiscal codes are reset to
            // zero or empty. Valor is not computed from Quantidade and ValorUnitario.
            y.Valor = 0M;
            y.Desconto = 0M;
            y.PesoLiquido = 0M;
            y.PesoBruto = 0M;
            y.Impostos = 0M;
            y.DiferencaAliquota = 0M;
            y.Acrescimos = 0M;
            y.Frete = 0M;
            y.GTIN = "";
            y.NCMCodigo = "";
            y.NCMNome = "";

            return y;
        }

    }

}
