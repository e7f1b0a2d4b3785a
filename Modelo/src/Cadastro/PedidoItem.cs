/*
 * Models one order line with its quantities, prices, discounts, costs, fiscal data and release
 * data, and builds it three ways. The parameterless constructor fills defaults from Generico and
 * Comum. Two explicit conversions turn an API item or a Neogrid item into a line; each starts from
 * the constructor and then overwrites most fields, so any field it leaves alone keeps its
 * constructor or initializer value. Copia makes a memberwise copy. The quantities and several
 * prices keep their values in private decimal fields that the debugger hides, so only the
 * properties show in watch windows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using ServicoTortaVioNeogrid.PadraoNeogrid;
using Modelo.API.V1;

namespace Modelo.Cadastro
{
    /// <summary>
    /// A plain mutable holder: no setter validates its value, so quantities and prices can be set
    /// negative or inconsistent, and nothing here recalculates totals when one of them changes.
    /// </summary>
    public class PedidoItem
    {
        public int Seq { get; set; }
        public int Item { get; set; }
        /// <summary>
        /// Ordem is decimal while Item is int; both conversions copy the same source number into
        /// the two.
        /// </summary>
        public decimal Ordem { get; set; }
        public string Tipo { get; set; }
        public string TipoNome { get; set; }
        public Produto Produto { get; set; }
        public string CodAlternativo { get; set; }
        public string Nome { get; set; }
        public string NomeExtra { get; set; }
        public string CodExternoProduto { get; set; }
        public string Status { get; set; }
        public string StatusNome { get; set; }
        public string Motivo { get; set; }
        public string Unidade { get; set; }
        public decimal Proporcao { get; set; }

        /// <summary>
        /// Backing field for QAEntregar, not for QPedida below it; hiding it from the debugger
        /// leaves only the property visible. It starts at zero, and the constructor keeps that.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal acq = decimal.Zero;

        /// <summary>
        /// Set to 1 here and again in the constructor, so a new line stands for one unit ordered.
        /// </summary>
        public decimal QPedida { get; set; } = decimal.One;

        /// <summary>
        /// Backing field for QAFaturar; it stays zero until a caller sets it, and both conversions
        /// set it to zero explicitly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal acr = decimal.Zero;

        public decimal QAEntregar { get => acq; set => acq = value; }
        public decimal QAFaturar { get => acr; set => acr = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal acs = decimal.Zero;

        public decimal QExpedida { get => acs; set => acs = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal act = decimal.Zero;

        public decimal QFaturada { get => act; set => act = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal acu = decimal.Zero;

        public decimal QCancelada { get => acu; set => acu = value; }

        /// <summary>
        /// Backs QReal, which the constructor leaves at zero while both conversions set it to the
        /// ordered quantity.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal acv = decimal.Zero;

        public decimal QReal { get => acv; set => acv = value; }

        /// <summary>
        /// Backs QDisponivel, which is zero in every construction path here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal acw = decimal.Zero;

        public decimal QDisponivel { get => acw; set => acw = value; }

        public string CodMotivoCancelamento { get; set; }
        public string NumeroExterno { get; set; }
        public decimal VrUnit { get; set; }
        public decimal VrUnitCalc { get; set; }
        public decimal Valor { get; set; }
        public decimal Desconto { get; set; }
        public decimal DescontoParteValor { get; set; }
        public decimal DescontoParteValorGeral { get; set; }
        public decimal DescontoPartePerc { get; set; }
        public decimal DescontoCred { get; set; }
        public decimal PrecoUnitTabela { get; set; }
        public decimal PrecoUnitTabelaMin { get; set; }

        /// <summary>
        /// Backs PrecoUnitTabelaBloqueio, which no construction path here assigns, so it stays zero
        /// unless set later.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal acx = decimal.Zero;

        public decimal PrecoUnitTabelaBloqueio { get => acx; set => acx = value; }
        /// <summary>
        /// Together with PrecoUnitTabelaMin this bounds the table price: the constructor sets the
        /// range to 0 through 99999999, while each conversion pins both ends to one unit price.
        /// </summary>
        public decimal PrecoUnitTabelaMax { get; set; }

        /// <summary>
        /// Backs PrecoLiquido; like PrecoOnerado and the three VrNeutralizado values below, nothing
        /// here assigns it, so it starts at zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal acy = decimal.Zero;

        public decimal PrecoLiquido { get => acy; set => acy = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal acz = decimal.Zero;

        public decimal PrecoOnerado { get => acz; set => acz = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal ada = decimal.Zero;

        public decimal VrNeutralizado { get => ada; set => ada = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal adb = decimal.Zero;

        public decimal VrNeutralizadoPreco { get => adb; set => adb = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal adc = decimal.Zero;

        public decimal VrNeutralizadoValor { get => adc; set => adc = value; }

        public bool FlagImpostoManual { get; set; }
        public string Bonificacao { get; set; }
        public int Nota { get; set; }
        public string NotaCompleta { get; set; }
        public string Categoria { get; set; }
        public decimal PesoLiquido { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal Volume { get; set; }
        public CFOP CFOP { get; set; }
        public string Destinacao { get; set; }
        public string Propriedade { get; set; }
        /// <summary>
        /// CodRegraPreco, NomeVendedor, TipoVendedor, CodRegraQualidade and NomeCPG start as empty
        /// strings through their initializers, and neither the constructor nor the conversions
        /// touch them.
        /// </summary>
        public string CodRegraPreco { get; set; } = "";
        public decimal Custo { get; set; }
        public decimal CustoMedio { get; set; }
        public decimal CustoMedioAnterior { get; set; }
        public decimal CustoMedioAtual { get; set; }
        public decimal CustoMedioImportado { get; set; }
        public decimal CustoUnitImp { get; set; }
        public decimal CustoVenda { get; set; }
        public string CodVendedor { get; set; }
        public string Texto { get; set; }
        public decimal ImpostoPresumido { get; set; }
        public string Cest { get; set; }
        public decimal Qualidade { get; set; }
        /// <summary>
        /// Each line gets its own CCT through this initializer; the conversions keep it, and Copia
        /// shares the same object with the copy.
        /// </summary>
        public CCT CCT { get; set; } = new CCT();
        public decimal PedidoItemAtendido { get; set; }
        public DateTime DataPrevEntrega { get; set; }
        public string NomeVendedor { get; set; } = "";
        public string TipoVendedor { get; set; } = "";
        public string CodRegraQualidade { get; set; } = "";
        public string Liberacao { get; set; }
        public string LiberacaoUsuario { get; set; }
        /// <summary>
        /// LiberacaoMotivo and FormaEntrega get their defaults only here, so every construction
        /// path, the conversions included, starts with L and BALCAO.
        /// </summary>
        public string LiberacaoMotivo { get; set; } = "L";
        public DateTime LiberacaoData { get; set; }
        public string FormaEntrega { get; set; } = "BALCAO";
        /// <summary>
        /// The constructor gives each line its own empty lists, so a caller can add to them at once
        /// without a null check.
        /// </summary>
        public List<MVImposto> Impostos { get; set; }
        public List<MVLote> Lotes { get; set; }
        public List<MVPeca> Pecas { get; set; }
        public List<string> Series { get; set; }
        public string NomeCPG { get; set; } = "";

        /// <summary>
        /// Sets the values every line starts from. PesoBruto, CustoMedio, CustoVenda, VrUnitCalc
        /// and PedidoItemAtendido are not assigned here and keep the type default of zero.
        /// </summary>
        public PedidoItem()
        {
            Seq = 0;
            Item = 0;
            Ordem = decimal.One;
            Tipo = "N";
            TipoNome = "Normal";
            Produto = new Produto();
            CodAlternativo = "";
            Nome = "";
            NomeExtra = "";
            CodExternoProduto = "";
            Proporcao = decimal.One;
            Status = "A";
            StatusNome = "Aberto";
            Motivo = "AA";
            Unidade = "UNID";
            VrUnit = decimal.Zero;
            Valor = decimal.Zero;
            DescontoParteValor = decimal.Zero;
            DescontoParteValorGeral = decimal.Zero;
            DescontoPartePerc = decimal.Zero;
            Desconto = decimal.Zero;
            DescontoCred = decimal.Zero;
            PrecoUnitTabela = decimal.Zero;
            PrecoUnitTabelaMin = decimal.Zero;
            // The upper bound starts at 99999999 while the lower bound starts at zero, which gives
            // a new line a wide table-price range.
            PrecoUnitTabelaMax = new decimal(99999999);
            FlagImpostoManual = false;
            Bonificacao = "N";
            Nota = 0;
            NotaCompleta = "";
            // Category, seller, release flag, delivery date and release user are read from the
            // shared Generico and Comum values at construction, so a line copies whatever those
            // hold at the moment it is created.
            Categoria = Generico.CategoriaProduto;
            PesoLiquido = decimal.Zero;
            Volume = decimal.Zero;
            CFOP = new CFOP();
            Destinacao = "R";
            Propriedade = "P";
            Custo = decimal.Zero;
            CustoMedioAnterior = decimal.Zero;
            CustoMedioAtual = decimal.Zero;
            CustoMedioImportado = decimal.Zero;
            CustoUnitImp = decimal.Zero;
            CodVendedor = Generico.Vendedor;
            Texto = "";
            ImpostoPresumido = decimal.Zero;
            Cest = "";
            Qualidade = decimal.Zero;
            Impostos = new List<MVImposto>();
            Lotes = new List<MVLote>();
            Pecas = new List<MVPeca>();
            Series = new List<string>();
            QPedida = decimal.One;
            QExpedida = decimal.Zero;
            QFaturada = decimal.Zero;
            QCancelada = decimal.Zero;
            CodMotivoCancelamento = "NC";
            Status = "A";
            NumeroExterno = "";
            // Uses Comum.Data here, whereas both conversions overwrite it with DateTime.Now.
            DataPrevEntrega = Comum.Data;
            Liberacao = Generico.Liberacao;
            LiberacaoUsuario = Comum.CodUsuario;
            LiberacaoData = DateTime.Now;
        }

        /// <summary>
        /// A copy of the line whose values can be changed without changing this one. The product,
        /// CFOP, CCT and lists are the same objects, so the copy takes new ones instead of changing them.
        /// </summary>
        public PedidoItem Copia() => (PedidoItem)MemberwiseClone();

        /// <summary>
        /// Maps an API order item to a line. Status ends as A while StatusNome, Motivo and
        /// CodMotivoCancelamento are empty, and the line carries no Produto object.
        /// </summary>
        public static explicit operator PedidoItem(PedidoItemAPI itemAPI)
        {
            var itemPedido = new PedidoItem();
            itemPedido.Seq = 0;
            itemPedido.Item = itemAPI.Ordem;
            itemPedido.Ordem = itemAPI.Ordem;
            itemPedido.Tipo = "N";
            itemPedido.TipoNome = "Normal";
            // This is null rather than the constructor's empty Produto, so code that reads Produto
            // after this conversion has to handle null.
            itemPedido.Produto = null;
            itemPedido.CodAlternativo = itemAPI.Codigo;
            itemPedido.Nome = itemAPI.Nome;
            itemPedido.NomeExtra = itemAPI.NomeExtra;
            // The API Id becomes both CodExternoProduto and NumeroExterno.
            itemPedido.CodExternoProduto = itemAPI.Id.ToString();
            itemPedido.Proporcao = decimal.One;
            itemPedido.Status = "";
            itemPedido.StatusNome = "";
            itemPedido.Motivo = "";
            itemPedido.QPedida = itemAPI.QPedida;
            // The real quantity starts equal to the ordered quantity.
            itemPedido.QReal = itemAPI.QPedida;
            itemPedido.QExpedida = itemAPI.QExpedida;
            itemPedido.QFaturada = itemAPI.QFaturada;
            itemPedido.QCancelada = itemAPI.QCancelada;
            // The quantity still to deliver is ordered minus cancelled minus shipped; the invoiced
            // quantity plays no part. For example, 10 ordered, 2 cancelled and 3 shipped gives 5.
            // No floor is applied, so 10 ordered with 4 cancelled and 8 shipped gives -2.
            itemPedido.QAEntregar = itemAPI.QPedida - itemAPI.QCancelada - itemAPI.QExpedida;
            itemPedido.QAFaturar = decimal.Zero;
            itemPedido.QDisponivel = decimal.Zero;
            itemPedido.CodMotivoCancelamento = "";
            itemPedido.Status = "A";
            itemPedido.NumeroExterno = itemAPI.Id.ToString();
            itemPedido.Unidade = itemAPI.Unidade;
            itemPedido.VrUnit = itemAPI.VrUnit;
            itemPedido.Valor = itemAPI.Valor;
            itemPedido.DescontoParteValor = decimal.Zero;
            itemPedido.DescontoParteValorGeral = decimal.Zero;
            itemPedido.DescontoPartePerc = decimal.Zero;
            itemPedido.Desconto = decimal.Zero;
            itemPedido.DescontoCred = decimal.Zero;
            itemPedido.PrecoUnitTabela = itemAPI.VrUnitTabela;
            // Minimum and maximum both take the API unit price, so the allowed range collapses to
            // that price, while PrecoUnitTabela keeps the API table price.
            itemPedido.PrecoUnitTabelaMin = itemAPI.VrUnit;
            itemPedido.PrecoUnitTabelaMax = itemAPI.VrUnit;
            itemPedido.FlagImpostoManual = false;
            itemPedido.Bonificacao = "N";
            itemPedido.Nota = 0;
            itemPedido.NotaCompleta = "";
            itemPedido.Categoria = itemAPI.Categoria;
            // Weights and volumes come from the API's line totals, not from per-unit values.
            itemPedido.PesoLiquido = itemAPI.PesoLiquidoTotal;
            itemPedido.PesoBruto = itemAPI.PesoBrutoTotal;
            itemPedido.Volume = itemAPI.Volumes;
            itemPedido.CFOP = new CFOP();
            itemPedido.Destinacao = "R";
            itemPedido.Propriedade = "P";
            itemPedido.Custo = decimal.Zero;
            itemPedido.CustoMedioAnterior = decimal.Zero;
            itemPedido.CustoMedioAtual = decimal.Zero;
            itemPedido.CustoMedioImportado = decimal.Zero;
            itemPedido.CustoUnitImp = decimal.Zero;
            itemPedido.CodVendedor = Generico.Vendedor;
            itemPedido.Texto = "";
            itemPedido.ImpostoPresumido = decimal.Zero;
            itemPedido.Cest = "";
            itemPedido.Qualidade = decimal.Zero;
            itemPedido.Impostos = new List<MVImposto>();
            itemPedido.Lotes = new List<MVLote>();
            itemPedido.Pecas = new List<MVPeca>();
            itemPedido.Series = new List<string>();
            // The expected delivery date is the conversion time, not Comum.Data as in the
            // constructor.
            itemPedido.DataPrevEntrega = DateTime.Now;
            // Falls back to S when Generico.Liberacao is null; the constructor and the Neogrid
            // conversion store that value as it is.
            itemPedido.Liberacao = Generico.Liberacao ?? "S";
            itemPedido.LiberacaoUsuario = Comum.CodUsuario;
            itemPedido.LiberacaoData = DateTime.Now;
            return itemPedido;
        }

        /// <summary>
        /// Maps a Neogrid order line. Whether the order is a bonus order decides both the quantity
        /// used and the Bonificacao flag, and every price field comes from the net unit price.
        /// </summary>
        public static explicit operator PedidoItem(ItensNeogrid converter)
        {
            var itemPedido = new PedidoItem();
            itemPedido.Seq = 0;
            itemPedido.Item = converter.NumeroSequencialLinhaItem;
            itemPedido.Ordem = converter.NumeroSequencialLinhaItem;
            itemPedido.Tipo = "N";
            itemPedido.TipoNome = "Normal";

            // The product carries only a GTIN taken from the item code; no other product data is
            // filled in.
            itemPedido.Produto = new Produto
            {
                GTIN = converter.CodigoItem
            };

            itemPedido.CodAlternativo = "";
            itemPedido.Nome = converter.DescricaoItem;
            itemPedido.NomeExtra = converter.DescricaoItem;
            itemPedido.CodExternoProduto = converter.CodigoItem;
            itemPedido.Proporcao = decimal.One;
            itemPedido.Status = "";
            itemPedido.StatusNome = "";
            itemPedido.Motivo = "";
            // For a bonus order the bonus quantity is used, otherwise the purchase quantity; the
            // same choice feeds QAEntregar and QPedida below. For example, a bonus order with
            // purchase 12 and bonus 3 gives 3 in all three fields.
            itemPedido.QReal = converter.PedidoBonificacao ? converter.QuantidadeBonficacaoItem : converter.QuantidadeCompraItem;
            itemPedido.QAEntregar = converter.PedidoBonificacao ? converter.QuantidadeBonficacaoItem : converter.QuantidadeCompraItem;
            itemPedido.QAFaturar = decimal.Zero;
            itemPedido.QDisponivel = decimal.Zero;
            itemPedido.QPedida = converter.PedidoBonificacao ? converter.QuantidadeBonficacaoItem : converter.QuantidadeCompraItem;
            // Nothing is shipped, invoiced or cancelled yet, so QAEntregar equals QPedida for this
            // line.
            itemPedido.QExpedida = decimal.Zero;
            itemPedido.QFaturada = decimal.Zero;
            itemPedido.QCancelada = decimal.Zero;
            itemPedido.CodMotivoCancelamento = "";
            itemPedido.Status = "A";
            itemPedido.NumeroExterno = converter.CodigoItem;
            // The unit is left empty, replacing the constructor's UNID.
            itemPedido.Unidade = "";
            itemPedido.VrUnit = converter.ValorLiquidoUnitarioItem;
            // Valor is the source's net line total; it is not recomputed from quantity times unit
            // price.
            itemPedido.Valor = converter.ValorTotalLiquidoLinhaItem;
            itemPedido.DescontoParteValor = decimal.Zero;
            itemPedido.DescontoParteValorGeral = decimal.Zero;
            itemPedido.DescontoPartePerc = decimal.Zero;
            // Desconto holds the source's commercial discount per unit, not a line total.
            itemPedido.Desconto = converter.ValorDescontoComercialUnitarioItem;
            itemPedido.DescontoCred = decimal.Zero;
            // Table, minimum and maximum prices all equal the net unit price, so the price range
            // is that single value.
            itemPedido.PrecoUnitTabela = converter.ValorLiquidoUnitarioItem;
            itemPedido.PrecoUnitTabelaMin = converter.ValorLiquidoUnitarioItem;
            itemPedido.PrecoUnitTabelaMax = converter.ValorLiquidoUnitarioItem;
            itemPedido.FlagImpostoManual = false;
            // S for bonus orders and N otherwise, matching the quantity chosen above.
            itemPedido.Bonificacao = converter.PedidoBonificacao ? "S" : "N";
            itemPedido.Nota = 0;
            itemPedido.NotaCompleta = "";
            // The category is empty, replacing Generico.CategoriaProduto from the constructor.
            itemPedido.Categoria = "";
            itemPedido.PesoLiquido = decimal.Zero;
            itemPedido.PesoBruto = decimal.Zero;
            itemPedido.Volume = decimal.Zero;
            itemPedido.CFOP = new CFOP();
            itemPedido.Destinacao = "R";
            itemPedido.Propriedade = "P";
            itemPedido.Custo = decimal.Zero;
            itemPedido.CustoMedioAnterior = decimal.Zero;
            itemPedido.CustoMedioAtual = decimal.Zero;
            itemPedido.CustoMedioImportado = decimal.Zero;
            itemPedido.CustoUnitImp = decimal.Zero;
            itemPedido.CodVendedor = Generico.Vendedor;
            itemPedido.Texto = "";
            itemPedido.ImpostoPresumido = decimal.Zero;
            itemPedido.Cest = "";
            itemPedido.Qualidade = decimal.Zero;
            itemPedido.Impostos = new List<MVImposto>();
            itemPedido.Lotes = new List<MVLote>();
            itemPedido.Pecas = new List<MVPeca>();
            itemPedido.Series = new List<string>();
            itemPedido.DataPrevEntrega = DateTime.Now;
            // Unlike the API conversion, no fallback is applied here, so whatever
            // Generico.Liberacao holds, null included, is stored.
            itemPedido.Liberacao = Generico.Liberacao;
            itemPedido.LiberacaoUsuario = Comum.CodUsuario;
            itemPedido.LiberacaoData = DateTime.Now;
            return itemPedido;
        }
    }
}
