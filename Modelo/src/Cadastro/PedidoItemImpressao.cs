/*
 * Flattens an order item and its product into one row of plain values for printing. The
 * parameterless constructor fills every field with sample values, so an instance built that way
 * can stand in for a real item. The Converte overloads start from such an instance and overwrite
 * the fields they map from a PedidoItem, and any field they leave alone keeps its sample value.
 * The overload that takes a branch code first runs the one-argument Converte, then adds that
 * branch's storage addresses.
 */
using System;
using System.Linq;

namespace Modelo.Cadastro
{
    public class PedidoItemImpressao
    {
        public string? Tipo { get; set; }
        public string? TipoNome { get; set; }
        public int Item { get; set; }
        public decimal Ordem { get; set; }
        public string? CodigoPrincipal { get; set; }
        public string? CodigoFornecedor { get; set; }
        public string? Codigo { get; set; }
        public string? Nome { get; set; }
        public string? NomeTextoItemPedido { get; set; }
        public string? NomeTextoItemPedidoSimples { get; set; }
        public string? NomeTextoProduto { get; set; }
        public string? NomeTextoProdutoSimples { get; set; }
        public string? NomeOuExtraETextoItem { get; set; }
        public string? NomeOuExtraETextoItemSim { get; set; }
        public string? NomeExtra { get; set; }
        public string? CodExternoProduto { get; set; }
        public string? CategoriaCodigo { get; set; }
        public string? CategoriaNome { get; set; }
        public string? Status { get; set; }
        public string? StatusNome { get; set; }
        public string? Atendimento { get; set; }
        public string? Unidade { get; set; }
        public decimal Proporcao { get; set; }
        public decimal VrUnit { get; set; }
        public decimal VrUnitCalc { get; set; }
        public decimal VrUnitComIPI { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorComIPI { get; set; }
        public decimal Desconto { get; set; }
        public decimal DescontoParteValor { get; set; }
        public decimal DescontoPartePerc { get; set; }
        public decimal DescontoCred { get; set; }
        public decimal PrecoUnitTabela { get; set; }
        public decimal PrecoUnitTabelaMin { get; set; }
        public decimal PrecoUnitTabelaMax { get; set; }
        /// <summary>
        /// Derived, not stored: ordered minus cancelled, so QPedida 10 and QCancelada 2 give 8. It
        /// follows those two setters and cannot be assigned, and Converte uses the same difference
        /// to spread the IPI over each unit.
        /// </summary>
        public decimal Quantidade { get => QPedida - QCancelada; }
        public decimal QAEntregar { get; set; }
        public decimal QAFaturar { get; set; }
        public decimal QPedida { get; set; }
        public decimal QExpedida { get; set; }
        public decimal QFaturada { get; set; }
        public decimal QCancelada { get; set; }
        public decimal QReal { get; set; }
        public decimal QDisponivel { get; set; }
        public decimal ICMS { get; set; }
        public decimal ST { get; set; }
        public decimal IPI { get; set; }
        public decimal ICMSPorcentagem { get; set; }
        public decimal STPorcentagem { get; set; }
        public decimal IPIPorcentagem { get; set; }
        public decimal PesoLiquido { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal Volume { get; set; }
        public string? GTIN { get; set; }
        public string? NCMCodigo { get; set; }
        public string? NCMNome { get; set; }
        public DateTime DataUltCompra { get; set; }
        public DateTime DataUltVenda { get; set; }
        /// <summary>
        /// Texto and Grafico are declared non-nullable and the constructor sets both. Converte
        /// replaces Texto with the trimmed item text or an empty string.
        /// </summary>
        public string Texto { get; set; }
        /// <summary>
        /// Converte never assigns Grafico, so a converted item keeps the constructor's sample text
        /// here.
        /// </summary>
        public string Grafico { get; set; }
        public string? CodCest { get; set; }
        public decimal MVA { get; set; }
        public int DiasValidade { get; set; }
        /// <summary>
        /// These three are layout texts rather than order data. Converte never assigns them, so
        /// every instance, sample or converted, carries the constructor's values.
        /// </summary>
        public string? CampoEmBranco { get; set; }
        public string? CampoEmBrancoDupla { get; set; }
        public string? CampoAprovado { get; set; }
        /// <summary>
        /// Both arrays are null after the constructor and after Converte, because neither of them
        /// loads an image or a barcode.
        /// </summary>
        public byte[]? ImagemByteArray { get; set; }
        public byte[]? CodigoBarrasByteArray { get; set; }
        public string? FormaEntrega { get; set; }
        public string? Endereco { get; set; }
        public string? EnderecoDeposito { get; set; }
        /// <summary>
        /// Builds a sample item with fixed codes, names, prices and quantities, the current date
        /// and time as purchase and sale dates, and zero taxes. Converte also runs this constructor
        /// through its object initializer before it overwrites fields.
        /// </summary>
        public PedidoItemImpressao()
        {
            // Type and status come from a freshly constructed PedidoItem, so they follow that
            // type's defaults rather than fixed text. Produto is read from it without a null
            // check.
            var PedidoItemTeste = new PedidoItem();
            this.Tipo = PedidoItemTeste.Produto.Tipo?.Trim() ?? "";
            this.TipoNome = PedidoItemTeste.Produto.TipoNome?.Trim() ?? "";
            this.Item = 1;
            this.Ordem = 1;
            this.CodigoPrincipal = "PR010101";
            this.Codigo = "PR010101";
            this.Nome = "Nome do Produto Acabado 100Kg";
            this.NomeTextoItemPedido = "Nome do Produto Acabado 100Kg";
            this.NomeTextoProduto = "Nome do Produto Acabado 100Kg";
            this.NomeOuExtraETextoItem = "Nome do Produto Acabado 100Kg";
            this.NomeExtra = "Nome extra do produto acabado 100Kg Embalagem";
            this.CodExternoProduto = "PR010101";
            this.CodigoFornecedor = "FR010101";
            this.CategoriaCodigo = "CAT:SUBCAT";
            this.CategoriaNome = "Categoria > Subcategoria";
            this.Atendimento = "N";
            this.Status = PedidoItemTeste.Status?.Trim() ?? "";
            this.StatusNome = PedidoItemTeste.StatusNome?.Trim() ?? "";
            this.Unidade = "KG";
            this.Proporcao = 1;
            this.VrUnit = 5000;
            this.VrUnitCalc = 5000;
            this.VrUnitComIPI = 5000;
            this.Valor = 5000;
            this.ValorComIPI = 5000;
            this.Desconto = 1;
            this.DescontoParteValor = 0;
            this.DescontoPartePerc = 0;
            this.DescontoCred = 0;
            this.PrecoUnitTabela = 5000;
            this.PrecoUnitTabelaMin = 5000;
            this.PrecoUnitTabelaMax = 5000;
            this.QAEntregar = 1;
            this.QAFaturar = 1;
            this.QPedida = 1;
            this.QExpedida = 1;
            this.QFaturada = 0;
            this.QCancelada = 0;
            this.QReal = 1;
            this.QDisponivel = 1000;
            this.PesoLiquido = 1000;
            this.PesoBruto = 1000;
            this.Volume = 1;
            this.GTIN = "7891000103340";
            this.NCMCodigo = "18063210";
            this.NCMNome = "Chocolate e outras preparações alimentícias que contenham cacau";
            this.DataUltCompra = DateTime.Now;
            this.DataUltVenda = DateTime.Now;
            this.Texto = "Valor do campo TEXTO do produto";
            this.Grafico = "caminho da imagem do arquivo ";
            this.CodCest = "1700300";
            this.MVA = 59;
            this.DiasValidade = 90;
            this.ST = 0;
            this.IPI = 0;
            this.ICMS = 0;
            this.STPorcentagem = 0;
            this.IPIPorcentagem = 0;
            this.ICMSPorcentagem = 0;
            this.Atendimento = "N";
            this.CampoEmBranco = "";
            // CampoEmBrancoDupla is a dot followed by two line breaks. CampoAprovado is an
            // approval prompt followed by two line breaks and a dot. Both use Environment.NewLine,
            // so they take the platform's line ending.
            this.CampoEmBrancoDupla = "." + Environment.NewLine + Environment.NewLine;
            this.CampoAprovado = "Aprovado ? [  ] Sim     [  ] Não " + Environment.NewLine + Environment.NewLine + ".";
            this.Endereco = "";
            this.EnderecoDeposito = "";
            this.ImagemByteArray = null;
            this.CodigoBarrasByteArray = null;
        }
        /// <summary>
        /// Converts as the one-argument overload does, then fills the two addresses from the
        /// product's branch entry whose CodFilial equals filialCodigo. Each address runs its own
        /// search and takes the first match. With a null item, no branch list or no match, the
        /// address is an empty string, so a null pedidoItem gives the sample item with empty
        /// addresses.
        /// </summary>
        public static PedidoItemImpressao Converte(PedidoItem pedidoItem, string filialCodigo)
        {
            var produtoConvertido = Converte(pedidoItem);
            produtoConvertido.Endereco = pedidoItem?.Produto.ProdutosFiliais?.FirstOrDefault(x => x.CodFilial == filialCodigo)?.Endereco ?? "";
            produtoConvertido.EnderecoDeposito = pedidoItem?.Produto.ProdutosFiliais?.FirstOrDefault(x => x.CodFilial == filialCodigo)?.EnderecoDeposito ?? "";
            return produtoConvertido;
        }
        /// <summary>
        /// Maps a PedidoItem field by field: strings are trimmed with null turned into an empty
        /// string, and numbers and dates are copied. Product data such as type, codes, category,
        /// GTIN, NCM, CEST, MVA and validity come from pedidoItem.Produto and its nested Categoria
        /// and NCM, which are read without null checks.
        /// </summary>
        public static PedidoItemImpressao Converte(PedidoItem pedidoItem) 
        {
            // A null item yields the full sample instance rather than null.
            if (pedidoItem == null) return new PedidoItemImpressao();
            // The initializer runs the sample constructor first, so every assignment below
            // overwrites a sample value. Atendimento takes the item's own Tipo, while Tipo and
            // TipoNome come from the product.
            var pedidoItemConvertido = new PedidoItemImpressao()
            {
                Tipo = pedidoItem.Produto.Tipo?.Trim() ?? "",
                TipoNome = pedidoItem.Produto.TipoNome?.Trim() ?? "",
                Atendimento = pedidoItem.Tipo,
                Item = pedidoItem.Item,
                Ordem = pedidoItem.Ordem,
                CodigoPrincipal = pedidoItem.Produto.CodigoPrincipal?.Trim() ?? "",
                CodigoFornecedor = pedidoItem.Produto.CodFornecedor?.Trim() ?? "",
                Codigo = pedidoItem.CodAlternativo?.Trim() ?? "",
                Nome = pedidoItem.Nome?.Trim() ?? "",
                NomeExtra = pedidoItem.NomeExtra?.Trim() ?? "",
            };
            // The plain variants equal the <b>-tagged ones without the tags. They use the
            // untrimmed Nome, CodAlternativo and texts, and a null part prints as nothing, so a
            // missing text leaves the name followed by a line break. The item variants take the
            // item's Texto; the product variants prefix the alternative code and take the
            // product's Texto.
            pedidoItemConvertido.NomeTextoItemPedido = $"<b>{pedidoItem.Nome}</b>{Environment.NewLine}{pedidoItem.Texto}";
            pedidoItemConvertido.NomeTextoItemPedidoSimples = $"{pedidoItem.Nome}{Environment.NewLine}{pedidoItem.Texto}";
            pedidoItemConvertido.NomeTextoProduto = $"<b>{pedidoItem.CodAlternativo} - {pedidoItem.Nome}</b>{Environment.NewLine}{pedidoItem.Produto.Texto}";
            pedidoItemConvertido.NomeTextoProdutoSimples = $"{pedidoItem.CodAlternativo} - {pedidoItem.Nome}{Environment.NewLine}{pedidoItem.Produto.Texto}";
            // Shows the product's NomeExtra unless Util.StringVaziaNulaEmBranco returns true for
            // it, in which case the item's Nome is used. Either one is followed by the item's
            // Texto.
            pedidoItemConvertido.NomeOuExtraETextoItem = $"<b>{(Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoItem.Produto.NomeExtra) ? pedidoItem.Nome : pedidoItem.Produto.NomeExtra)}</b>{Environment.NewLine}{pedidoItem.Texto}";
            pedidoItemConvertido.NomeOuExtraETextoItemSim = $"{(Modelo._Util.Util.StringVaziaNulaEmBranco(pedidoItem.Produto.NomeExtra) ? pedidoItem.Nome : pedidoItem.Produto.NomeExtra)}{Environment.NewLine}{pedidoItem.Texto}";
            pedidoItemConvertido.CodExternoProduto = pedidoItem.CodExternoProduto?.Trim() ?? "";
            pedidoItemConvertido.CategoriaCodigo = pedidoItem.Produto.Categoria.Id?.Trim() ?? "";
            pedidoItemConvertido.CategoriaNome = pedidoItem.Produto.Categoria.Nome?.Trim() ?? "";
            pedidoItemConvertido.Status = pedidoItem.Status?.Trim() ?? "";
            pedidoItemConvertido.StatusNome = pedidoItem.StatusNome?.Trim() ?? "";
            pedidoItemConvertido.Unidade = pedidoItem.Unidade?.Trim() ?? "";
            pedidoItemConvertido.Proporcao = pedidoItem.Proporcao;
            pedidoItemConvertido.VrUnit = pedidoItem.VrUnit;
            pedidoItemConvertido.VrUnitCalc = pedidoItem.VrUnitCalc;
            // The first "IPI" tax entry's Valor is the whole line's IPI, or 0 when there is none.
            // Its share per open unit (ordered minus cancelled, as VrUnitCalc) is added here, and
            // nothing when no quantity is open. For example, VrUnitCalc 100, 3 units and an IPI
            // Valor of 36 give 112. The whole amount is added to Valor on the line below.
            decimal ipi = pedidoItem.Impostos.FirstOrDefault(x => x.CodImposto == "IPI")?.Valor ?? 0;
            decimal quantidadeAberta = pedidoItem.QPedida - pedidoItem.QCancelada;
            pedidoItemConvertido.VrUnitComIPI = pedidoItem.VrUnitCalc + (quantidadeAberta > 0 ? ipi / quantidadeAberta : 0);
            pedidoItemConvertido.Valor = pedidoItem.Valor;
            pedidoItemConvertido.ValorComIPI = pedidoItem.Valor + ipi;
            pedidoItemConvertido.Desconto = pedidoItem.Desconto;
            pedidoItemConvertido.DescontoParteValor = pedidoItem.DescontoParteValor;
            pedidoItemConvertido.DescontoPartePerc = pedidoItem.DescontoPartePerc;
            pedidoItemConvertido.DescontoCred = pedidoItem.DescontoCred;
            pedidoItemConvertido.PrecoUnitTabela = pedidoItem.PrecoUnitTabela;
            pedidoItemConvertido.PrecoUnitTabelaMin = pedidoItem.PrecoUnitTabelaMin;
            pedidoItemConvertido.PrecoUnitTabelaMax = pedidoItem.PrecoUnitTabelaMax;
            pedidoItemConvertido.QAEntregar = pedidoItem.QAEntregar;
            pedidoItemConvertido.QAFaturar = pedidoItem.QAFaturar;
            pedidoItemConvertido.QPedida = pedidoItem.QPedida;
            pedidoItemConvertido.QExpedida = pedidoItem.QExpedida;
            pedidoItemConvertido.QFaturada = pedidoItem.QFaturada;
            pedidoItemConvertido.QCancelada = pedidoItem.QCancelada;
            pedidoItemConvertido.QReal = pedidoItem.QReal;
            pedidoItemConvertido.QDisponivel = pedidoItem.QDisponivel;
            pedidoItemConvertido.PesoLiquido = pedidoItem.PesoLiquido;
            pedidoItemConvertido.PesoBruto = pedidoItem.PesoBruto;
            pedidoItemConvertido.Volume = pedidoItem.Volume;
            pedidoItemConvertido.GTIN = pedidoItem.Produto.GTIN?.Trim() ?? "";
            pedidoItemConvertido.NCMCodigo = pedidoItem.Produto.NCM.Codigo?.Trim() ?? "";
            pedidoItemConvertido.NCMNome = pedidoItem.Produto.NCM.Nome?.Trim() ?? "";
            pedidoItemConvertido.DataUltCompra = pedidoItem.Produto.DataUltCompra;
            pedidoItemConvertido.DataUltVenda = pedidoItem.Produto.DataUltVenda;
            // Texto is trimmed here, unlike the copies embedded in the combined name fields above.
            pedidoItemConvertido.Texto = pedidoItem.Texto?.Trim() ?? "";
            pedidoItemConvertido.CodCest = pedidoItem.Produto.CodCest?.Trim() ?? "";
            pedidoItemConvertido.MVA = pedidoItem.Produto.MVA;
            pedidoItemConvertido.DiasValidade = pedidoItem.Produto.DiasValidade;
            // Each tax field takes the first tax entry with the matching code and defaults to 0
            // when there is none, so IPI equals the ipi value used above. ST and STPorcentagem
            // read the entry coded ICMR, and Impostos itself is read without a null check.
            pedidoItemConvertido.ICMS = pedidoItem.Impostos.FirstOrDefault(x => x.CodImposto == "ICMS")?.Valor ?? 0;
            pedidoItemConvertido.IPI = pedidoItem.Impostos.FirstOrDefault(x => x.CodImposto == "IPI")?.Valor ?? 0;
            pedidoItemConvertido.ST = pedidoItem.Impostos.FirstOrDefault(x => x.CodImposto == "ICMR")?.Valor ?? 0;
            pedidoItemConvertido.ICMSPorcentagem = pedidoItem.Impostos.FirstOrDefault(x => x.CodImposto == "ICMS")?.Aliquota ?? 0;
            pedidoItemConvertido.IPIPorcentagem = pedidoItem.Impostos.FirstOrDefault(x => x.CodImposto == "IPI")?.Aliquota ?? 0;
            pedidoItemConvertido.STPorcentagem = pedidoItem.Impostos.FirstOrDefault(x => x.CodImposto == "ICMR")?.Aliquota ?? 0;
            pedidoItemConvertido.ImagemByteArray = null;
            pedidoItemConvertido.CodigoBarrasByteArray = null;
            // FormaEntrega is copied as is, neither trimmed nor defaulted, so it stays null when
            // the item's is null.
            pedidoItemConvertido.FormaEntrega = pedidoItem.FormaEntrega;
            return pedidoItemConvertido;
        }
    }
}
