/*
 * Keeps one listing row of note header, branch, party, item, tax and commission fields as
 * properties over private backing fields. Each string property makes its own value non-null: its
 * setter trims the input and stores "" for null, and its getter returns "" if the field is still
 * null. Decimal and DateTime properties pass values through unchanged, with no rounding or range
 * checks. The constructor sets every property through these setters, so the trimming rule applies
 * from the start.
 */
namespace Modelo.Cadastro
{
    using System;

    public class MVListagemImpressao
    {
        /// <summary>
        /// Backing fields for the properties below; changing a field directly skips the trimming
        /// that the string setters apply.
        /// </summary>
        private string? _seq;
        private string? _fato;
        private string? _operacao;
        private string? _serie;
        private string? _numero;
        private string? _cpg;
        private DateTime _dattaEmissao;
        private DateTime _dattaSaida;
        private string? _estatus;
        private string? _comissaoPerc;
        private decimal _valor;
        private decimal _vrMercadoria;
        private decimal _vrServico;
        private string? _destinacao;
        private string? _tipoNota;
        private string? _tic;
        private string? _observacao;
        private string? _natureza;
        private decimal _razao;
        private string? _padrao;
        private decimal _deducoes;
        private decimal _despesaDentro;
        private decimal _despesaFora;
        private decimal _descontoCalc;
        private string? _filialNome;
        private string? _filialCodigo;
        private string? _codigo;
        private string? _nome;
        private string? _vendComp;
        private string? _itemAlternativo;
        private string? _itemNome;
        private string? _itemUnidade;
        private decimal _itemProporcao;
        private decimal _itemQuantidade;
        private decimal _itemQuantidadeReal;
        private decimal _itemPrecoUnitario;
        private decimal _itemValor;
        private decimal _itemDescontoValor;
        private string? _itemCst;
        private string? _itemSeqProduto;
        private string? _itemTipo;
        private string? _pedidoCodigo;
        private string? _itemCfop;
        private string? _itemDestinacao;
        private string? _itemPropriedade;
        private string? _itemVendedor;
        private string? _itemLotes;
        private decimal _impostoValor;
        private string? _imposto;
        private string? _flagSomaNota;
        private decimal _item;
        private decimal _totalICMS;
        private decimal _totalICMR;
        private decimal _totalISS;
        private decimal _totalIPI;
        private decimal _totalCOFINS;
        private decimal _totalPIS;
        private decimal _totalComissao;

        /// <summary>
        /// Pattern shared by every string property in this class: the setter turns null into "" and
        /// trims leading and trailing whitespace, so " 12 " is stored as "12" and "   " as "". The
        /// getter's ?? "" only matters while the field has never been set, so reads never return
        /// null even though the type is declared string?.
        /// </summary>
        public string? Seq
        {
            get => this._seq ?? "";
            set => this._seq = value?.Trim() ?? "";
        }

        public string? Fato
        {
            get => this._fato ?? "";
            set => this._fato = value?.Trim() ?? "";
        }

        public string? Operacao
        {
            get => this._operacao ?? "";
            set => this._operacao = value?.Trim() ?? "";
        }

        public string? Serie
        {
            get => this._serie ?? "";
            set => this._serie = value?.Trim() ?? "";
        }

        /// <summary>
        /// Stored as text, so trimming removes surrounding spaces but keeps leading zeros; "  0015
        /// " becomes "0015".
        /// </summary>
        public string? Numero
        {
            get => this._numero ?? "";
            set => this._numero = value?.Trim() ?? "";
        }


        /// <summary>
        /// Plain pass-through with no trimming or conversion; the value keeps its time part and
        /// Kind exactly as assigned.
        /// </summary>
        public DateTime DattaEmissao
        {
            get => this._dattaEmissao;
            set => this._dattaEmissao = value;
        }

        public string? Cpg
        {
            get => this._cpg ?? "";
            set => this._cpg = value?.Trim() ?? "";
        }

        public DateTime DattaSaida
        {
            get => this._dattaSaida;
            set => this._dattaSaida = value;
        }

        public string? Estatus
        {
            get => this._estatus ?? "";
            set => this._estatus = value?.Trim() ?? "";
        }

        /// <summary>
        /// Held as trimmed text, not as a number; nothing here parses or checks it as a percentage.
        /// </summary>
        public string? ComissaoPerc
        {
            get => this._comissaoPerc ?? "";
            set => this._comissaoPerc = value?.Trim() ?? "";
        }

        /// <summary>
        /// Decimal properties store the assigned value as is, with no rounding, sign check or link
        /// between totals such as Valor, VrMercadoria and VrServico.
        /// </summary>
        public decimal Valor
        {
            get => this._valor;
            set => this._valor = value;
        }

        public decimal VrMercadoria
        {
            get => this._vrMercadoria;
            set => this._vrMercadoria = value;
        }

        public decimal VrServico
        {
            get => _vrServico;
            set => this._vrServico = value;
        }

        public string? Destinacao
        {
            get => this._destinacao ?? "";
            set => this._destinacao = value?.Trim() ?? "";
        }

        public string? TipoNota
        {
            get => this._tipoNota ?? "";
            set => this._tipoNota = value?.Trim() ?? "";
        }

        public string? Tic
        {
            get => this._tic ?? "";
            set => this._tic = value?.Trim() ?? "";
        }

        public string? Observacao
        {
            get => this._observacao ?? "";
            set => this._observacao = value?.Trim() ?? "";
        }

        public string? Natureza
        {
            get => this._natureza ?? "";
            set => this._natureza = value?.Trim() ?? "";
        }

        /// <summary>
        /// Defaults to 0 in this class, unlike the statistics row type, which starts its Razao at
        /// 1.
        /// </summary>
        public decimal Razao
        {
            get => this._razao;
            set => this._razao = value;
        }

        public string? Padrao
        {
            get => this._padrao ?? "";
            set => this._padrao = value?.Trim() ?? "";
        }

        public decimal Deducoes
        {
            get => this._deducoes;
            set => this._deducoes = value;
        }

        public decimal DespesaDentro
        {
            get => this._despesaDentro;
            set => this._despesaDentro = value;
        }

        public decimal DespesaFora
        {
            get => this._despesaFora;
            set => this._despesaFora = value;
        }

        /// <summary>
        /// A stored value only; nothing in this class computes it from other fields.
        /// </summary>
        public decimal DescontoCalc
        {
            get => this._descontoCalc;
            set => this._descontoCalc = value;
        }

        public string? FilialNome
        {
            get => this._filialNome ?? "";
            set => this._filialNome = value?.Trim() ?? "";
        }

        public string? FilialCodigo
        {
            get => this._filialCodigo ?? "";
            set => this._filialCodigo = value?.Trim() ?? "";
        }

        public string? Codigo
        {
            get => this._codigo ?? "";
            set => this._codigo = value?.Trim() ?? "";
        }

        public string? Nome
        {
            get => this._nome ?? "";
            set => this._nome = value?.Trim() ?? "";
        }

        public string? VendComp
        {
            get => this._vendComp ?? "";
            set => this._vendComp = value?.Trim() ?? "";
        }

        public string? ItemAlternativo
        {
            get => this._itemAlternativo ?? "";
            set => this._itemAlternativo = value?.Trim() ?? "";
        }

        public string? ItemNome
        {
            get => this._itemNome ?? "";
            set => this._itemNome = value?.Trim() ?? "";
        }

        public string? ItemUnidade
        {
            get => this._itemUnidade ?? "";
            set => this._itemUnidade = value?.Trim() ?? "";
        }

        /// <summary>
        /// ItemProporcao, like every other numeric field here, starts at 0 in the constructor, so a
        /// row built without it holds 0 rather than 1.
        /// </summary>
        public decimal ItemProporcao
        {
            get => this._itemProporcao;
            set => this._itemProporcao = value;
        }

        public decimal ItemQuantidade
        {
            get => this._itemQuantidade;
            set => this._itemQuantidade = value;
        }

        /// <summary>
        /// Kept apart from ItemQuantidade; the class never derives either one from the other.
        /// </summary>
        public decimal ItemQuantidadeReal
        {
            get => this._itemQuantidadeReal;
            set => this._itemQuantidadeReal = value;
        }

        public decimal ItemPrecoUnitario
        {
            get => this._itemPrecoUnitario;
            set => this._itemPrecoUnitario = value;
        }

        public decimal ItemValor
        {
            get => this._itemValor;
            set => this._itemValor = value;
        }

        public decimal ItemDescontoValor
        {
            get => this._itemDescontoValor;
            set => this._itemDescontoValor = value;
        }

        public string? ItemCst
        {
            get => this._itemCst ?? "";
            set => this._itemCst = value?.Trim() ?? "";
        }

        public string? ItemSeqProduto
        {
            get => this._itemSeqProduto ?? "";
            set => this._itemSeqProduto = value?.Trim() ?? "";
        }

        public string? ItemTipo
        {
            get => this._itemTipo ?? "";
            set => this._itemTipo = value?.Trim() ?? "";
        }

        public string? PedidoCodigo
        {
            get => this._pedidoCodigo ?? "";
            set => this._pedidoCodigo = value?.Trim() ?? "";
        }

        public string? ItemCfop
        {
            get => this._itemCfop ?? "";
            set => this._itemCfop = value?.Trim() ?? "";
        }

        public string? ItemDestinacao
        {
            get => this._itemDestinacao ?? "";
            set => this._itemDestinacao = value?.Trim() ?? "";
        }

        public string? ItemPropriedade
        {
            get => this._itemPropriedade ?? "";
            set => this._itemPropriedade = value?.Trim() ?? "";
        }

        public string? ItemVendedor
        {
            get => this._itemVendedor ?? "";
            set => this._itemVendedor = value?.Trim() ?? "";
        }

        /// <summary>
        /// One trimmed string for all lots; the class neither splits nor checks its contents.
        /// </summary>
        public string? ItemLotes
        {
            get => this._itemLotes ?? "";
            set => this._itemLotes = value?.Trim() ?? "";
        }

        public decimal ImpostoValor
        {
            get => this._impostoValor;
            set => this._impostoValor = value;
        }

        public string? Imposto
        {
            get => this._imposto ?? "";
            set => this._imposto = value?.Trim() ?? "";
        }

        /// <summary>
        /// The constructor sets this to "N" rather than "", so a fresh row already has a value
        /// here.
        /// </summary>
        public string? FlagSomaNota
        {
            get => this._flagSomaNota ?? "";
            set => this._flagSomaNota = value?.Trim() ?? "";
        }

        /// <summary>
        /// Declared decimal, although the name suggests a count; callers assign whatever numeric
        /// value they hold.
        /// </summary>
        public decimal Item
        {
            get => this._item;
            set => this._item = value;
        }

        public decimal TotalICMS
        {
            get => this._totalICMS;
            set => this._totalICMS = value;
        }

        public decimal TotalICMR
        {
            get => this._totalICMR;
            set => this._totalICMR = value;
        }

        public decimal TotalISS
        {
            get => this._totalISS;
            set => this._totalISS = value;
        }

        public decimal TotalIPI
        {
            get => this._totalIPI;
            set => this._totalIPI = value;
        }

        public decimal TotalCOFINS
        {
            get => this._totalCOFINS;
            set => this._totalCOFINS = value;
        }

        public decimal TotalPIS
        {
            get => this._totalPIS;
            set => this._totalPIS = value;
        }

        public decimal TotalComissao
        {
            get => this._totalComissao;
            set => this._totalComissao = value;
        }

        /// <summary>
        /// Assigns every property through its setter, so string fields start as "" instead of null.
        /// TotalPIS is not assigned and stays at its default of 0.
        /// </summary>
        public MVListagemImpressao()
        {
            this.Seq = "";
            this.Fato = "";
            this.Operacao = "";
            this.Serie = "";
            this.Numero = "";
            // DattaEmissao and DattaSaida each read DateTime.Now separately, so they hold local
            // time with the time of day and can differ by a few ticks.
            this.DattaEmissao = DateTime.Now;
            this.Cpg = "";
            this.DattaSaida = DateTime.Now;
            this.Estatus = "";
            this.ComissaoPerc = "";
            this.Valor = 0M;
            this.VrMercadoria = 0M;
            this.VrServico = 0M;
            this.Destinacao = "";
            this.TipoNota = "";
            this.Tic = "";
            this.Observacao = "";
            this.Natureza = "";
            this.Razao = 0M;
            this.Padrao = "";
            this.Deducoes = 0M;
            this.DespesaDentro = 0M;
            this.DespesaFora = 0M;
            this.DescontoCalc = 0M;
            this.FilialNome = "";
            this.FilialCodigo = "";
            this.Codigo = "";
            this.Nome = "";
            this.VendComp = "";
            this.ItemAlternativo = "";
            this.ItemNome = "";
            this.ItemUnidade = "";
            this.ItemProporcao = 0M;
            this.ItemQuantidade = 0M;
            this.ItemQuantidadeReal = 0M;
            this.ItemPrecoUnitario = 0M;
            this.ItemValor = 0M;
            this.ItemDescontoValor = 0M;
            this.ItemCst = "";
            this.ItemSeqProduto = "";
            this.ItemTipo = "";
            this.PedidoCodigo = "";
            this.ItemCfop = "";
            this.ItemDestinacao = "";
            this.ItemPropriedade = "";
            this.ItemVendedor = "";
            this.ItemLotes = "";
            this.ImpostoValor = 0M;
            this.Imposto = "";
            // FlagSomaNota is the only string property here with a non-empty default.
            this.FlagSomaNota = "N";
            this.Item = 0M;
            this.TotalICMS = 0M;
            this.TotalICMR = 0M;
            this.TotalISS = 0M;
            this.TotalIPI = 0M;
            this.TotalCOFINS = 0M;
            this.TotalComissao = 0M;
        }
    }
}
