/*
 * Flattens an item into one object whose properties are all top-level values: product, category,
 * NCM, CFOP, price, discount, quantity, weight, cost, stock, lot and series data. The
 * parameterless constructor gives most properties fixed literal values. The explicit conversion
 * from MVItem builds a new instance through that constructor, then overwrites each property the
 * constructor set with values read from the item, its Produto (including Categoria and NCM) and
 * its CFOP. Only VrUnitCalc, Lotes and Series are computed rather than copied straight across.
 */
namespace Modelo.Cadastro
{
    using Modelo;
    using System;
    using System.Linq;

    public class MVItemImpressao
    {
        public int Seq { get; set; }

        public int Item { get; set; }

        public int Ordem { get; set; }

        public string? Tipo { get; set; }

        public string? TipoNome { get; set; }

        public string? CodigoPrincipal { get; set; }

        /// <summary>
        /// Filled by the conversion from Produto.CodFornecedor, not from a member of the same name.
        /// </summary>
        public string? CodigoFornecedor { get; set; }

        public string? Codigo { get; set; }

        /// <summary>
        /// The conversion takes Nome from the item itself, while NomeExtra, Codigo and
        /// CodigoPrincipal come from item.Produto, so the two names can come from different
        /// sources.
        /// </summary>
        public string? Nome { get; set; }

        public string? NomeExtra { get; set; }

        public string? CodExternoProduto { get; set; }

        /// <summary>
        /// Filled from Produto.Categoria.Id, so it holds whatever form that id has, such as the
        /// colon-separated literal the constructor uses.
        /// </summary>
        public string? CategoriaCodigo { get; set; }

        public string? CategoriaNome { get; set; }

        public string? Status { get; set; }

        public string? Unidade { get; set; }

        public decimal Proporcao { get; set; }

        public decimal VrUnit { get; set; }

        /// <summary>
        /// After conversion this is item.VrUnit minus item.Desconto; for example VrUnit 5000 and
        /// Desconto 1 give 4999. A discount larger than the unit value makes it negative. The
        /// constructor sets it directly rather than subtracting.
        /// </summary>
        public decimal VrUnitCalc { get; set; }

        public decimal Valor { get; set; }

        public decimal Desconto { get; set; }

        public decimal DescontoParteValor { get; set; }

        public decimal DescontoPartePerc { get; set; }

        public decimal DescontoCred { get; set; }

        public decimal PrecoUnitTabela { get; set; }

        public decimal PrecoUnitTabelaMin { get; set; }

        public decimal PrecoUnitTabelaMax { get; set; }

        public decimal Quantidade { get; set; }

        public decimal QuantidadeReal { get; set; }

        public decimal PesoLiquido { get; set; }

        public decimal PesoBruto { get; set; }

        public decimal Volume { get; set; }

        public string? GTIN { get; set; }

        public string? NCMCodigo { get; set; }

        public string? NCMNome { get; set; }

        public bool FlagImpostoManual { get; set; }

        public string? Bonificacao { get; set; }

        public int SeqPedidoItem { get; set; }

        public string? CFOPCodigo { get; set; }

        public string? CFOPNome { get; set; }

        /// <summary>
        /// Neither the constructor nor the conversion assigns this, so it stays null unless a
        /// caller sets it.
        /// </summary>
        public string? CFOPNomeExtenso { get; set; }

        public string? CFOPEntSai { get; set; }

        public string? CFOPEntSaiNome { get; set; }

        public string? CFOPDentro { get; set; }

        public string? CFOPDestinacao { get; set; }

        public string? CFOPDestinacaoNome { get; set; }

        public string? CFOPDescricao { get; set; }

        public string? CFOPAplicacao { get; set; }

        /// <summary>
        /// A DateTime that keeps the time part of CFOP.DataVigenciaFinal when converted; the
        /// constructor's value has the time cleared.
        /// </summary>
        public DateTime CFOPValidade { get; set; }

        public string? CFOPBonificacao { get; set; }

        public string? CFOPConsignacao { get; set; }

        public string? CFOPMatTerceiros { get; set; }

        public string? CFOPContraPartida { get; set; }

        public string? Destinacao { get; set; }

        public string? Propriedade { get; set; }

        public decimal Custo { get; set; }

        /// <summary>
        /// Neither the constructor nor the conversion assigns this, so it stays 0; the conversion
        /// fills CustoMedioAnterior, CustoMedioAtual and CustoMedioImportado instead.
        /// </summary>
        public decimal CustoMedio { get; set; }

        public decimal CustoMedioAnterior { get; set; }

        public decimal CustoMedioAtual { get; set; }

        public decimal CustoMedioImportado { get; set; }

        public decimal CustoUnitImp { get; set; }

        /// <summary>
        /// Also left unassigned by both the constructor and the conversion, so it stays 0 unless a
        /// caller sets it.
        /// </summary>
        public decimal CustoVenda { get; set; }

        public string? CodVendedor { get; set; }

        public string? Texto { get; set; }

        public decimal ImpostoPresumido { get; set; }

        public string? Cest { get; set; }

        public decimal Qualidade { get; set; }

        /// <summary>
        /// Filled from item.Produto.Saldo, and SaldoFilial from item.Produto.SaldoFilial, so both
        /// are product-level balances copied at conversion time.
        /// </summary>
        public decimal SaldoGeral { get; set; }

        public decimal SaldoFilial { get; set; }

        /// <summary>
        /// One string built from all of the item's lots: each lot becomes "Nº {CodLote}:
        /// {quantity}", with the quantity passed through _Util.Util.ConverteParaInteiro, and the
        /// parts are joined by " - ". Two lots with codes A1 and B2 give "Nº A1: q1 - Nº B2: q2";
        /// an empty lot list gives "".
        /// </summary>
        public string? Lotes { get; set; }

        /// <summary>
        /// The item's Series elements joined with " - " using each element's string form; an empty
        /// collection gives "".
        /// </summary>
        public string? Series { get; set; }

        /// <summary>
        /// Assigns literal values to nearly every property. The conversion operator also runs this
        /// constructor first through its object initializer, and then overwrites every property
        /// assigned here.
        /// </summary>
        public MVItemImpressao()
        {
            this.Seq = 0;
            this.Item = 0;
            this.Ordem = 1;
            this.Tipo = "REV";
            this.TipoNome = "Revenda";
            this.CodigoPrincipal = "PR010101";
            this.Codigo = "PR010101";
            this.Nome = "Nome do Produto Acabado 100Kg";
            this.NomeExtra = "Nome extra do produto acabado 100Kg Embalagem";
            this.CodExternoProduto = "PR010101";
            this.CodigoFornecedor = "FR010101";
            this.CategoriaCodigo = "CAT:SUBCAT";
            this.CategoriaNome = "Categoria > Subcategoria";
            this.Status = "F";
            this.Unidade = "KG";
            this.Proporcao = 1M;
            this.VrUnit = 5000M;
            this.VrUnitCalc = 5000M;
            this.Valor = 5000M;
            this.Desconto = 1M;
            this.DescontoParteValor = 0M;
            this.DescontoPartePerc = 0M;
            this.DescontoCred = 0M;
            this.PrecoUnitTabela = 5000M;
            this.PrecoUnitTabelaMin = 5000M;
            this.PrecoUnitTabelaMax = 5000M;
            this.Quantidade = 221M;
            this.QuantidadeReal = 111M;
            this.PesoLiquido = 1000M;
            this.PesoBruto = 1000M;
            this.Volume = 1M;
            this.GTIN = "7891000103340";
            this.NCMCodigo = "18063210";
            this.NCMNome = "Chocolate e outras preparações alimentícias que contenham cacau";
            this.FlagImpostoManual = false;
            this.Bonificacao = "N";
            this.SeqPedidoItem = 0;
            this.CFOPCodigo = "5102";
            this.CFOPNome = "";
            this.CFOPBonificacao = "N";
            this.CFOPEntSai = "S";
            this.CFOPEntSaiNome = "Saída";
            this.CFOPDentro = "S";
            this.CFOPDestinacao = "R";
            this.CFOPDestinacaoNome = "Revenda";
            this.CFOPDescricao = "";
            this.CFOPAplicacao = "";
            // CFOPValidade becomes today's local date plus 30 years, with the time set to
            // midnight. AddYears moves a 29 February to the 28th when the target year has no leap
            // day.
            DateTime dtmVigenciaFinal = DateTime.Now;
            dtmVigenciaFinal = dtmVigenciaFinal.AddYears(30);
            this.CFOPValidade = dtmVigenciaFinal.Date;
            this.CFOPConsignacao = "N";
            this.CFOPMatTerceiros = "N";
            this.CFOPContraPartida = "1102";
            this.Destinacao = "R";
            this.Propriedade = "P";
            this.Custo = 0M;
            this.CustoMedioAnterior = 0M;
            this.CustoMedioAtual = 0M;
            this.CustoMedioImportado = 0M;
            this.CustoUnitImp = 0M;
            // Reads Generico.Vendedor when each instance is built, so the instance keeps the value
            // that member held at that moment.
            this.CodVendedor = Generico.Vendedor;
            this.Texto = "";
            this.ImpostoPresumido = 0M;
            this.Cest = "";
            this.Qualidade = 0M;
            this.SaldoGeral = 0M;
            this.SaldoFilial = 0M;
            this.Lotes = "";
            this.Series = "";
        }

        /// <summary>
        /// Explicit, so callers must cast with (MVItemImpressao)item. The body dereferences item,
        /// item.Produto, Produto.Categoria, Produto.NCM, item.CFOP, item.Lotes and item.Series with
        /// no null checks, so all of them must be non-null or the cast throws
        /// NullReferenceException. The Select on Lotes needs System.Linq.
        /// </summary>
        public static explicit operator MVItemImpressao(MVItem item)
        {
            // The object initializer runs after the parameterless constructor. Any property not
            // listed here keeps the constructor's value, and the listed set covers every property
            // the constructor assigns.
            return new MVItemImpressao
            {
                //main
                Seq = item.Seq,
                Item = item.Item,
                Ordem = item.Ordem,

                // produto
                Tipo = item.Produto.Tipo,
                TipoNome = item.Produto.TipoNome,
                CodigoPrincipal = item.Produto.CodigoPrincipal,
                Codigo = item.Produto.Codigo,
                Nome = item.Nome,
                NomeExtra = item.Produto.NomeExtra,
                CodExternoProduto = item.CodExternoProduto,
                CodigoFornecedor = item.Produto.CodFornecedor,
                CategoriaCodigo = item.Produto.Categoria.Id,
                CategoriaNome = item.Produto.Categoria.Nome,
                Status = item.Status,
                Unidade = item.Unidade,
                Proporcao = item.Proporcao,
                VrUnit = item.VrUnit,
                VrUnitCalc = item.VrUnit - item.Desconto, // Campo auxiliar
                Valor = item.Valor,
                Desconto = item.Desconto,
                DescontoParteValor = item.DescontoParteValor,
                DescontoPartePerc = item.DescontoPartePerc,
                DescontoCred = item.DescontoCred,
                PrecoUnitTabela = item.PrecoUnitTabela,
                PrecoUnitTabelaMin = item.PrecoUnitTabelaMin,
                PrecoUnitTabelaMax = item.PrecoUnitTabelaMax,
                Quantidade = item.Quantidade,
                QuantidadeReal = item.QuantidadeReal,
                PesoLiquido = item.PesoLiquido,
                PesoBruto = item.PesoBruto,
                Volume = item.Volume,
                GTIN = item.Produto.GTIN,
                NCMCodigo = item.Produto.NCM.Codigo,
                NCMNome = item.Produto.NCM.Nome,
                FlagImpostoManual = item.FlagImpostoManual,
                Bonificacao = item.Bonificacao,
                SeqPedidoItem = item.SeqPedidoItem,
                CFOPCodigo = item.CFOP.Codigo,
                CFOPNome = item.CFOP.Nome,
                CFOPBonificacao = item.CFOP.Bonificacao,
                CFOPEntSai = item.CFOP.EntSai,
                CFOPEntSaiNome = item.CFOP.EntSaiNome,
                CFOPDentro = item.CFOP.Dentro,
                CFOPDestinacao = item.CFOP.Destinacao,
                CFOPDestinacaoNome =item.CFOP.DestinacaoNome,
                CFOPDescricao = item.CFOP.Descricao,
                CFOPAplicacao = item.CFOP.Aplicacao,
                CFOPValidade = item.CFOP.DataVigenciaFinal,
                CFOPConsignacao = item.CFOP.Consignacao,
                CFOPMatTerceiros = item.CFOP.MatTerceiros,
                CFOPContraPartida = item.CFOP.ContraPartida,
                Destinacao = item.Destinacao,
                Propriedade = item.Propriedade,
                Custo = item.Custo,
                CustoMedioAnterior = item.CustoMedioAnterior,
                CustoMedioAtual = item.CustoMedioAtual,
                CustoMedioImportado = item.CustoMedioImportado,
                CustoUnitImp = item.CustoUnitImp,
                CodVendedor = item.CodVendedor,
                Texto = item.Texto,
                ImpostoPresumido = item.ImpostoPresumido,
                Cest = item.Cest,
                Qualidade = item.Qualidade,
                SaldoGeral = item.Produto.Saldo,
                SaldoFilial = item.Produto.SaldoFilial,
                Lotes = string.Join(" - ", item.Lotes.Select(x => $"Nº {x.CodLote}: {_Util.Util.ConverteParaInteiro(x.Quantidade)}").ToList()),
                Series = string.Join(" - ", item.Series)
            };
        }
    }
}
