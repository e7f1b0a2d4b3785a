/*
 * Defines plain data holders for contracts: a filter (ContratoPainel), a flat result row
 * (ContratoPainelItem), and a contract line (ContratoItem) with its locados, series and movement
 * links. It also covers ContratoNotaTerceiro with its items and parcelas, and a ContratoTipo. None
 * of the classes validate or compute anything. Every property stores what the caller assigns, and
 * parents reach their child lists through public fields. Most defaults are empty strings, zero or
 * today's date at midnight, so a new object is complete but blank.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Comercial
{
    public class ContratoPainel
    {
        /// <summary>
        /// All three status fields default to "X" and CliforLista defaults to "*". Nothing in this
        /// class interprets these values.
        /// </summary>
        public string Ativos { get; set; } = "X";
        public string Inativos { get; set; } = "X";
        public string Cancelados { get; set; } = "X";
        /// <summary>
        /// Both ends of each Inf/Sup pair start on the same date, today at midnight, because
        /// DateTime.Now.Date drops the time of day.
        /// </summary>
        public DateTime DataFaturamentoInf { get; set; } = DateTime.Now.Date;
        public DateTime DataFaturamentoSup { get; set; } = DateTime.Now.Date;
        public DateTime DataVigenciaInf { get; set; } = DateTime.Now.Date;
        public DateTime DataVigenciaSup { get; set; } = DateTime.Now.Date;
        public string CliforLista { get; set; } = "*";
    }
    public class ContratoPainelItem
    {
        public int Id { get; set; } = 0;
        public string ClienteCompleto { get; set; } = "";

        // item
        public int Item { get; set; } = 0;
        public string Servico { get; set; } = "";
        public string Descricao { get; set; } = "";
        /// <summary>
        /// Quantidade and VrUnitario are plain pass-throughs over private fields. Any decimal,
        /// including zero or a negative value, is stored unchanged, and no total is derived from
        /// them.
        /// </summary>
        decimal vt = 0M;
        public decimal Quantidade
        {
            get { return vt; }
            set { vt = value; }
        }

        decimal vu = 0M;
        public decimal VrUnitario
        {
            get { return vu; }
            set { vu = value; }
        }

        public int Dia { get; set; } = 0;
        public string CPGCompleta { get; set; } = "";
        public string StatusNome { get; set; } = "";
        public DateTime UltFaturamento { get; set; } = DateTime.Now.Date;

        public string ProdutoLocado { get; set; } = "";
        public string ProdutoLocadoNome { get; set; } = "";

        // complemento
        public DateTime FimVigencia { get; set; } = DateTime.Now.Date;
        public string Tipo { get; set; } = "";
        public string Texto { get; set; } = "";


    }
    /// <summary>
    /// Locados and Series are set to null explicitly, so callers must check them for null before
    /// iterating or adding to them; Itens, CCusto, the products, codes and texts start empty.
    /// </summary>
    public class ContratoItem
    {
        public List<ContratoProdutoLocado> Locados = null;
        public List<ContratoSerie> Series = null;
        public List<ContratoMV> Itens = new();

        public int Item { get; set; }
        public Cadastro.CCusto CCusto { get; set; } = new();
        public Cadastro.Produto Produto { get; set; } = new();
        public string Descricao { get; set; } = "";
        public string Texto { get; set; } = "";
        public string TextoNota { get; set; } = "";
        decimal vv;
        public decimal Quantidade
        {
            get { return vv; }
            set { vv = value; }
        }

        decimal vw;
        public decimal Preco
        {
            get { return vw; }
            set { vw = value; }
        }
        public Cadastro.Produto ProdutoLocado { get; set; } = new();
        public string CodCPG { get; set; } = "";

        /// <summary>
        /// DiaFaturamento, Prestacoes, PeriodoReajuste and ParcelasFaturadas have no initializer
        /// and start at zero. The three dates start at DateTime.MinValue, not today as every other
        /// date property in this file does.
        /// </summary>
        public int DiaFaturamento { get; set; }
        public DateTime DataInicioFaturamento { get; set; }
        public int Prestacoes { get; set; }
        public DateTime DataUltimoFaturamento { get; set; }

        public DateTime DataUltimoReajuste { get; set; }
        public int PeriodoReajuste { get; set; }
        public string CodCFOP { get; set; } = "";
        /// <summary>
        /// Status starts empty, which matches none of the codes in Statuss. StatusNome and
        /// CodMunicipio have no initializer, so they are null until set.
        /// </summary>
        public string Status { get; set; } = "";
        public string StatusNome { get; set; }
        public string CodVendedor { get; set; } = "";
        public int ParcelasFaturadas { get; set; }
        public string CodMunicipio { get; set; }
        public int IdOrcamento { get; set; }

        public static Cadastro.Tupla[] Statuss = new Cadastro.Tupla[] { new Cadastro.Tupla("A", "Ativo"),
                                                                new Cadastro.Tupla("I", "Inativo"),
                                                                new Cadastro.Tupla("C", "Cancelado")};
    }

    public class ContratoProdutoLocado
    {
        public Cadastro.Produto Produto { get; set; } = new Cadastro.Produto();
        public string Observacao { get; set; } = "";
        decimal vx = 0M;
        public decimal Preco
        {
            get { return vx; }
            set { vx = value; }
        }
    }

    public class ContratoSerie
    {
        public string CodProduto { get; set; } = "";
        public string CodSerie { get; set; } = "";
    }

    public class ContratoMV
    {
        /// <summary>
        /// Item starts at 1, unlike the zero Item defaults of the other classes in this file.
        /// </summary>
        public int Item { get; set; } = 1;
        public int SeqMVItem { get; set; } = 0;
        public DateTime Data { get; set; } = DateTime.Now.Date;
    }
    public class ContratoNotaTerceiro
    {
        public int Id { get; set; } = 0;
        public int IdContrato { get; set; } = 0;
        /// <summary>
        /// Serie defaults to "1" and Numero to zero. IdContrato is a bare integer, so nothing here
        /// ties the note to a ContratoItem object.
        /// </summary>
        public string Serie { get; set; } = "1";
        public int Numero { get; set; } = 0;
        public DateTime DataEmissao { get; set; } = DateTime.Now.Date;
        public Cadastro.CliFor Fornecedor { get; set; } = new Cadastro.CliFor();
        public string Observacao { get; set; } = "";
        decimal vy = 0M;
        public decimal Valor
        {
            get { return vy; }
            set { vy = value; }
        }
        /// <summary>
        /// Itens and Parcelas start as empty lists, so callers can add to them at once. Each child
        /// carries its own IdNota, which is not filled in from Id automatically.
        /// </summary>
        public List<ContratoNotaTerceiroItem> Itens = new List<ContratoNotaTerceiroItem>();
        public List<ContratoNotaTerceiroParcela> Parcelas = new List<ContratoNotaTerceiroParcela>();

        public int Item { get; set; } = 0;
    }
    public class ContratoNotaTerceiroItem
    {
        public int IdNota { get; set; } = 0;
        public int Item { get; set; } = 0;
        public Cadastro.Produto Produto { get; set; } = new Cadastro.Produto();
        decimal vz = 0M;
        public decimal Quantidade
        {
            get { return vz; }
            set { vz = value; }
        }
        /// <summary>
        /// Unidade defaults to "UNID". Valor is stored on its own and is not computed from
        /// Quantidade times Preco.
        /// </summary>
        public string Unidade { get; set; } = "UNID";
        decimal wa = 0M;
        public decimal Preco
        {
            get { return wa; }
            set { wa = value; }
        }
        decimal wb = 0M;
        public decimal Valor
        {
            get { return wb; }
            set { wb = value; }
        }
        public string Observacao { get; set; } = "";
    }
    public class ContratoNotaTerceiroParcela
    {
        public int IdNota { get; set; } = 0;
        public int Parcela { get; set; } = 0;
        decimal wc = 0M;
        public decimal Valor
        {
            get { return wc; }
            set { wc = value; }
        }
        public DateTime DataVencimento { get; set; } = DateTime.Now.Date;

        /// <summary>
        /// Every parcela gets its own fresh ContaAReceber and ContaAPagar objects, so both are
        /// non-null from construction.
        /// </summary>
        public Financeiro.Conta ContaAReceber { get; set; } = new Financeiro.Conta();
        public Financeiro.Conta ContaAPagar { get; set; } = new Financeiro.Conta();
    }
    public class ContratoTipo
    {
        public string Codigo { get; set; }
        public string Denominacao { get; set; }

        /// <summary>
        /// The constructor sets both strings to empty, the same effect the property initializers
        /// give in the other classes.
        /// </summary>
        public ContratoTipo()
        {
            Codigo = "";
            Denominacao = "";
        }
    }
}
