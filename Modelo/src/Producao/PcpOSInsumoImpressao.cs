/*
 * Flattens production-order input records, together with the fields of each one's product, into
 * flat rows for a report. One conversion turns a single input into a row, and a second walks a
 * list of phases and converts each phase's inputs in order. Text values come out trimmed and never
 * null. XMLReport describes the row's shape by reflecting over its public properties. Nothing is
 * shared between calls; each conversion builds a new object.
 */
namespace Modelo.Producao;

public class PcpOSInsumoImpressao
{
    /// <summary>
    /// Copies one input record and its Produto into a new flat row. Each text value goes through
    /// ToString and Trim, and a null source becomes an empty string. For example, "  A12 " becomes
    /// "A12". Numbers and dates are copied unchanged. Only the leaf values are null-guarded:
    /// impressao itself, impressao.Produto, Produto.Categoria and Produto.NCM are dereferenced
    /// directly and must be non-null.
    /// </summary>
    public static PcpOSInsumoImpressao Converte(PcpOSInsumo impressao)
    {
        PcpOSInsumoImpressao novo = new PcpOSInsumoImpressao
        {
            FaseCodigo = impressao.CodFase?.Trim() ?? "",
            FaseNome = impressao.NomeFase?.Trim() ?? "",
            QuantidadeConsumidaPrevista = impressao.QuantidadeConsumidaPrevista,
            QuantidadeConsumidaReal = impressao.QuantidadeConsumidaReal,
            QuantidadeFixada = impressao.QuantidadeFixada,
            QuantidadeOriginal = impressao.QuantidadeOriginal,
            CustoPrevisto = impressao.CustoPrevisto,
            CustoReal = impressao.CustoReal,

            CentroCustoCodigo = impressao.CodCCusto?.ToString().Trim() ?? "",
            OrigemCodigo = impressao.Origem?.ToString().Trim() ?? "",
            OrigemNome = impressao.OrigemNome?.ToString().Trim() ?? "",
            Ordem = impressao.Ordem?.ToString().Trim() ?? "",
            PercentualPerda = impressao.PercPerda,
            Codigo = impressao.Produto.Codigo?.ToString().Trim() ?? "",
            CodigoPrincipal = impressao.Produto.CodigoPrincipal?.ToString().Trim() ?? "",
            Nome = impressao.Produto.Nome?.ToString().Trim() ?? "",
            NomePrincipal = impressao.Produto.NomePrincipal?.ToString().Trim() ?? "",
            NomeExtra = impressao.Produto.NomeExtra?.ToString().Trim() ?? "",
            Unidade = impressao.Produto.Unidade?.ToString().Trim() ?? "",
            UnidadePrincipal = impressao.Produto.UnidadePrincipal?.ToString().Trim() ?? "",
            UnidadeNome = impressao.Produto.UnidadeNome?.ToString().Trim() ?? "",
            Custo = impressao.Produto.Custo,
            UltPrecoEntrada = impressao.Produto.UltPrecoEntrada,
            CustoVenda = impressao.Produto.CustoVenda,
            XCustoVenda = impressao.Produto.XCustoVenda,
            CustoMedio = impressao.Produto.CustoMedio,
            CustoFilial = impressao.Produto.CustoFilial,
            Saldo = impressao.Produto.Saldo,
            SaldoTransito = impressao.Produto.SaldoTransito,
            Minimo = impressao.Produto.Minimo,
            FornecedorCodigo = impressao.Produto.CodFornecedor?.ToString().Trim() ?? "",
            FornecedorNome = impressao.Produto.FornecedorNome?.ToString().Trim() ?? "",
            MarcaCodigo = impressao.Produto.CodMarca?.ToString().Trim() ?? "",
            PrazoEntrega = impressao.Produto.PrazoEntrega,
            Peso = impressao.Produto.Peso,
            Volume = impressao.Produto.Volume,
            PesoBruto = impressao.Produto.PesoBruto,
            PrecoVenda1 = impressao.Produto.PrecoVenda1,
            PrecoVenda2 = impressao.Produto.PrecoVenda2,
            PrecoVenda3 = impressao.Produto.PrecoVenda3,
            PrecoVenda4 = impressao.Produto.PrecoVenda4,
            MesmoPrecoNome = impressao.Produto.MesmoPrecoNome?.ToString().Trim() ?? "",
            PrecoUnitTab = impressao.Produto.PrecoUnitTab,
            PrecoUnitTabMin = impressao.Produto.PrecoUnitTabMin,
            PrecoUnitTabMax = impressao.Produto.PrecoUnitTabMax,
            CategoriaCodigo = impressao.Produto.Categoria.Id?.ToString().Trim() ?? "",
            CategoriaNome = impressao.Produto.Categoria.Nome?.ToString().Trim() ?? "",
            Tipo = impressao.Produto.Tipo?.ToString().Trim() ?? "",
            TipoNome = impressao.Produto.TipoNome?.ToString().Trim() ?? "",
            NCMCodigo = impressao.Produto.NCM.Codigo?.ToString().Trim() ?? "",
            NCMNome = impressao.Produto.NCM.Nome?.ToString().Trim() ?? "",
            OrigemFiscal = impressao.Produto.OrigemFiscal?.ToString().Trim() ?? "",
            NaturezaCodigo = impressao.Produto.Natureza?.ToString().Trim() ?? "",
            NaturezaNome = impressao.Produto.NaturezaNome?.ToString().Trim() ?? "",
            Estocavel = impressao.Produto.Estocavel?.ToString().Trim() ?? "",
            Grade = impressao.Produto.Grade?.ToString().Trim() ?? "",
            Serie = impressao.Produto.Serie?.ToString().Trim() ?? "",
            Lote = impressao.Produto.Lote?.ToString().Trim() ?? "",
            Pecas = impressao.Produto.Pecas?.ToString().Trim() ?? "",
            Pesavel = impressao.Produto.Pesavel?.ToString().Trim() ?? "",
            WMS = impressao.Produto.WMS?.ToString().Trim() ?? "",
            Guelta = impressao.Produto.Guelta?.ToString().Trim() ?? "",
            CurvaABC = impressao.Produto.CurvaABC?.ToString().Trim() ?? "",
            Status = impressao.Produto.Status?.ToString().Trim() ?? "",
            StatusNome = impressao.Produto.StatusNome?.ToString().Trim() ?? "",
            Texto = impressao.Produto.Texto?.ToString().Trim() ?? "",
            XComissao = impressao.Produto.XComissao,
            DataUltimaVenda = impressao.Produto.DataUltVenda,
            DataUltimaCompra = impressao.Produto.DataUltCompra,
            Multiplo = impressao.Produto.Multiplo,
            Markup = impressao.Produto.Markup,
            DataUltimoPreco = impressao.Produto.DataUltPreco,
            GTIN = impressao.Produto.GTIN?.ToString().Trim() ?? "",
            ExtIPI = impressao.Produto.ExtIPI?.ToString().Trim() ?? "",
            IsencaoST = impressao.Produto.IsencaoST?.ToString().Trim() ?? "",
            OrgaoFiscalizador = impressao.Produto.OrgaoFiscalizador?.ToString().Trim() ?? "",
            ServicoCodigo = impressao.Produto.CodServico?.ToString().Trim() ?? "",
            EnquadramentoIPICodigo = "",
            DiasValidade = impressao.Produto.DiasValidade,
            MVA = impressao.Produto.MVA,
            QuantidadePorEmbalagem = impressao.Produto.QPorEmbalagem,
            CestCodigo = impressao.Produto.CodCest?.ToString().Trim() ?? "",
        };

        return novo;
    }

    /// <summary>
    /// The phase and quantity fields come from the production-order input. The fields that follow
    /// describe its product.
    /// </summary>
    public string FaseCodigo { get; set; }
    public string FaseNome { get; set; }
    public decimal QuantidadeConsumidaPrevista { get; set; }
    public decimal QuantidadeConsumidaReal { get; set; }
    public decimal QuantidadeFixada { get; set; }
    public decimal QuantidadeOriginal { get; set; }
    public decimal CustoPrevisto { get; set; }
    public decimal CustoReal { get; set; }


    public string CentroCustoCodigo { get; set; }
    public string OrigemCodigo { get; set; }
    public string OrigemNome { get; set; }
    public string Ordem { get; set; }
    public decimal PercentualPerda { get; set; }

    /// <summary>
    /// Product identity, unit, cost and stock values as copied from Produto at conversion time.
    /// Later changes to the product are not reflected.
    /// </summary>
    public string Codigo { get; set; }
    public string CodigoPrincipal { get; set; }
    public string Nome { get; set; }
    public string NomePrincipal { get; set; }
    public string NomeExtra { get; set; }
    public string Unidade { get; set; }
    public string UnidadePrincipal { get; set; }
    public string UnidadeNome { get; set; }
    public decimal Custo { get; set; }
    public decimal UltPrecoEntrada { get; set; }
    public decimal CustoVenda { get; set; }
    public decimal XCustoVenda { get; set; }
    public decimal CustoMedio { get; set; }
    public decimal CustoFilial { get; set; }
    public decimal Saldo { get; set; }
    public decimal SaldoTransito { get; set; }
    public decimal Minimo { get; set; }
    public string FornecedorCodigo { get; set; }
    public string FornecedorNome { get; set; }
    public string MarcaCodigo { get; set; }

    public int PrazoEntrega { get; set; }
    public decimal Peso { get; set; }
    public decimal Volume { get; set; }
    public decimal PesoBruto { get; set; }
    public decimal PrecoVenda1 { get; set; }
    public decimal PrecoVenda2 { get; set; }
    public decimal PrecoVenda3 { get; set; }
    public decimal PrecoVenda4 { get; set; }
    public string MesmoPrecoNome { get; set; }

    public decimal PrecoUnitTab { get; set; }
    public decimal PrecoUnitTabMin { get; set; }
    public decimal PrecoUnitTabMax { get; set; }
    public string CategoriaCodigo { get; set; }
    public string CategoriaNome { get; set; }
    public string Tipo { get; set; }
    public string TipoNome { get; set; }
    public string NCMCodigo { get; set; }
    public string NCMNome { get; set; }
    public string OrigemFiscal { get; set; }
    public string NaturezaCodigo { get; set; }
    public string NaturezaNome { get; set; }
    public string Estocavel { get; set; }
    public string Grade { get; set; }
    public string Serie { get; set; }
    public string Lote { get; set; }
    public string Pecas { get; set; }
    public string Pesavel { get; set; }
    public string WMS { get; set; }
    public string Guelta { get; set; }
    public string CurvaABC { get; set; }
    public string Status { get; set; }
    public string StatusNome { get; set; }
    public string Texto { get; set; }
    public decimal XComissao { get; set; }
    /// <summary>
    /// Copied directly from Produto, so an unset source date arrives here as whatever value Produto
    /// held.
    /// </summary>
    public DateTime DataUltimaVenda { get; set; }
    public DateTime DataUltimaCompra { get; set; }
    public decimal Multiplo { get; set; }
    public decimal Markup { get; set; }
    public string Grafico { get; set; }
    public DateTime DataUltimoPreco { get; set; }
    public string GTIN { get; set; }
    public string ExtIPI { get; set; }
    public string IsencaoST { get; set; }
    public string OrgaoFiscalizador { get; set; }
    public string ServicoCodigo { get; set; }
    public string EnquadramentoIPICodigo { get; set; }
    public int DiasValidade { get; set; }
    public decimal MVA { get; set; }
    public decimal QuantidadePorEmbalagem { get; set; }
    public string CestCodigo { get; set; }

    /// <summary>
    /// Builds one row per input across all phases, in phase order and then in the order of each
    /// phase's Insumos. For example, phases holding 2 and 3 inputs give 5 rows, with the first
    /// phase's inputs first. An empty list gives an empty result. A null listaFase, or a null
    /// Insumos on any phase, throws.
    /// </summary>
    public static List<PcpOSInsumoImpressao> Converte(List<PcpOSFase> listaFase)
    {
        List<PcpOSInsumoImpressao> lista = new List<PcpOSInsumoImpressao>();
        foreach (var fase in listaFase)
            foreach (var insumo in fase.Insumos)
            {
                PcpOSInsumoImpressao novo = Converte(insumo);
                // Overwrites the FaseNome that the single-item Converte set, using the owning
                // phase's Nome without trimming. The phase name in the output therefore comes from
                // the container, not from the input record.
                novo.FaseNome = fase.Nome;
                lista.Add(novo);
            }
        return lista;
    }

    /// <summary>
    /// Emits one Column element per public property, in the order that reflection returns them,
    /// joined by newlines with no enclosing root element. The list includes properties that
    /// Converte does not fill. FaseCodigo yields &lt;Column Name="FaseCodigo"
    /// DataType="System.String" /&gt;, and a decimal property reports System.Decimal.
    /// </summary>
    public string XMLReport()
    {
        var kiki = new List<string>();
        foreach (var s in this.GetType().GetProperties())
        {
            kiki.Add($"<Column Name=\"{s.Name}\" DataType=\"{s.PropertyType.FullName}\" />");
        }
        return string.Join(Environment.NewLine, kiki);
    }
}
