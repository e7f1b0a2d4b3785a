/*
 * Holds one account record as a plain data object, where every property gets its default from an
 * initializer and the empty constructor adds nothing. Coded fields such as Essencia, Situacao,
 * Motivo, Posicao and FormaReajuste are short strings, each kept beside a separate ...Nome label.
 * The static tables at the end pair these codes, and the operation codes, with display labels.
 * Several defaults are read from Generico, RegraNegocio, Comum and the clock at the moment each
 * instance is built.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;

namespace Modelo.Financeiro
{
    public class Conta
    {
        /// <summary>
        /// Existe is not derived from Numero, so the caller must set both.
        /// </summary>
        public int Numero { get; set; } = 0;
        public string Fantasma { get; set; } = string.Empty;
        public bool Existe { get; set; } = false;

        /// <summary>
        /// Each code and its ...Nome label are independent properties. Assigning Essencia,
        /// Situacao, Motivo, Posicao or Liberacao leaves the matching name unchanged, so callers
        /// must set both.
        /// </summary>
        public string Essencia { get; set; } = "R";
        public string EssenciaNome { get; set; } = "A Receber";
        public CliFor Clifor { get; set; } = new CliFor();
        public Filial Filial { get; set; } = new Filial();
        public string CarteiraNome { get; set; } = "";
        /// <summary>
        /// Generico.Carteira and Generico.Vendedor are read again for every new Conta, so each
        /// instance takes the values they hold at that moment.
        /// </summary>
        public string CodCarteira { get; set; } = Generico.Carteira;
        public string CodVendedor { get; set; } = Generico.Vendedor;
        public string TipoVendedor { get; set; } = "I";
        public string NomeVendedor { get; set; } = "";
        public Especie Especie { get; set; } = new Especie();
        public Especie EspecieQuitacao { get; set; } = new Especie();
        public Natureza Natureza { get; set; } = new Natureza();
        public Caixa Caixa { get; set; } = new Caixa();
        public Caixa CaixaDestino { get; set; } = new Caixa();
        public int Parcela { get; set; } = 1;
        public int SeqMV { get; set; } = 0;
        public string MVFilial { get; set; } = "";
        public string MVSerie { get; set; } = "";
        public int MVNumero { get; set; } = 0;
        public string Nota { get; set; } = "";
        public string Situacao { get; set; } = "A";
        public string SituacaoNome { get; set; } = "Aberta";
        public string Motivo { get; set; } = "A";
        public string MotivoNome { get; set; } = "Aberta";
        public string Posicao { get; set; } = "C";
        public string PosicaoNome { get; set; } = "Carteira";
        public string Evento { get; set; } = "MANUAL";
        /// <summary>
        /// Each date default is DateTime.Now.Date, taken from the local clock at construction with
        /// the time cut to midnight. Instances built just before and just after midnight therefore
        /// get different days.
        /// </summary>
        public DateTime DataVencimento { get; set; } = DateTime.Now.Date;
        public DateTime DataVencOriginal { get; set; } = DateTime.Now.Date;
        public DateTime DataPagamento { get; set; } = DateTime.Now.Date;
        /// <summary>
        /// Although it is nullable, DataPagamentoNull starts as today's date rather than null,
        /// unlike DataUltimaCobranca and DataUltimaCartaCobranca below.
        /// </summary>
        public DateTime? DataPagamentoNull { get; set; } = DateTime.Now.Date;
        public DateTime DataCompensacao { get; set; } = DateTime.Now.Date;
        public DateTime DataCompetencia { get; set; } = DateTime.Now.Date;
        public DateTime DataEmissao { get; set; } = DateTime.Now.Date;
        public DateTime DataEmissaoBoleto { get; set; } = DateTime.Now.Date;
        public DateTime? DataUltimaCobranca { get; set; } = null;
        public DateTime? DataUltimaCartaCobranca { get; set; } = null;
        public int Prazo { get; set; } = 0;
        public decimal Valor { get; set; } = 0;
        public decimal ValorOriginal { get; set; } = 0;
        public decimal VrPago { get; set; } = 0;
        public decimal VrCancelado { get; set; } = 0;
        public decimal VrDesconto { get; set; } = 0;
        public decimal VrAcrescimo { get; set; } = 0;
        public decimal VrVariacao { get; set; } = 0;
        public decimal VrCorrigido { get; set; } = 0;
        public decimal VrIndexado { get; set; } = 0;
        public decimal VrDespesas { get; set; } = 0;
        public decimal PercJuros { get; set; } = 0;
        public decimal DiasPermanencia { get; set; } = 0;
        public decimal TaxaAdminist { get; set; } = 0;
        public decimal PercMulta { get; set; } = 0;
        public decimal Comissao { get; set; } = 0;
        public decimal DescIncondicional { get; set; } = 0;
        public string NumExterno { get; set; } = "";
        public string NumInterno { get; set; } = "";
        public string Documento { get; set; } = "";
        public decimal Taxa { get; set; } = 0;
        public decimal ValorBruto { get; set; } = 0;
        /// <summary>
        /// XComissao starts at 1, while every other decimal here defaults to 0.
        /// </summary>
        public decimal XComissao { get; set; } = 1;
        public string FlagEmitido { get; set; } = "N";
        public string Tic { get; set; } = "";
        public string Bordero { get; set; } = "";
        public string Texto { get; set; } = "";
        /// <summary>
        /// RegraNegocio.LiberacaoCPagar is read for every instance, whatever its Essencia, because
        /// initializers run before any caller can set Essencia.
        /// </summary>
        public string Liberacao { get; set; } = RegraNegocio.LiberacaoCPagar;
        public string LiberacaoNome { get; set; } = "";
        public string LiberacaoUsuario { get; set; } = "";
        /// <summary>
        /// The defaults "NN" here and "NP" for FlagDiferenca are codes listed in FormasReajuste and
        /// Diferencass below.
        /// </summary>
        public string FormaReajuste { get; set; } = "NN";
        public string FormaReajusteNome { get; set; } = "Sem Reajuste";
        public string Indice { get; set; } = "";
        public CCusto CCusto { get; set; } = new CCusto();
        public string CodigoBarra { get; set; } = "";
        public int Remessa { get; set; } = 0;
        public string FlagDiferenca { get; set; } = "NP";
        public int NovaConta { get; set; } = 0;
        /// <summary>
        /// CodUsuario captures Comum.CodUsuario at construction, so a later change to
        /// Comum.CodUsuario does not reach existing instances.
        /// </summary>
        public string CodUsuario { get; set; } = Comum.CodUsuario;
        public int Atraso { get; set; } = 0;
        public string Marcada { get; set; } = "N";
        public string Retorno { get; set; } = "";
        public bool MarcadaBool { get; set; } = false;

        /// <summary>
        /// Anotacoes is a public field, not a property. Every Conta gets its own empty list, which
        /// callers may also replace.
        /// </summary>
        public IList<ContaAnotacao> Anotacoes = new List<ContaAnotacao>();

        public int IdPedido { get; set; } = 0;
        public int UltimoLancamento { get; set; } = 0;
        public string PixQRCode { get; set; } = "";

        /// <summary>
        /// The initializers above run before this empty body, so a new Conta comes out already
        /// filled with all its defaults.
        /// </summary>
        public Conta()
        {
        }

        /// <summary>
        /// These lookup tables are static fields shared by all instances. Each entry pairs a code
        /// with its display label. The arrays are writable, so replacing an element or the whole
        /// array changes it for every caller.
        /// </summary>
        public static Tupla[] Situacoes = {
            new ("A", "Aberto"),
            new ("L", "Liquidado")
        };

        public static Tupla[] Motivos = {
            new ("A", "Aberto"),
            new ("P", "Pago"),
            new ("D", "Aplicado"),
            new ("C", "Cancelado"),
            new ("R", "Renegociado")
        };

        public static Tupla[] Posicoes = {
            new ("P", "Carteira Própria") ,
            new ("D", "Desconto"),
            new ("C", "Cobrança"),
            new ("V", "Vinculada"),
            new ("E", "Execução")
        };

        public static Tupla[] Operacoes = {
            new ("REC", "Recebimento"),
            new ("PAG", "Pagamento"),
            new ("EST", "Estorno")
        };

        /// <summary>
        /// OperacoesAReceber and OperacoesAPagar each leave out one code of Operacoes: the
        /// receivable list drops PAG and the payable list drops REC, while both keep EST.
        /// </summary>
        public static Tupla[] OperacoesAReceber = {
            new ("REC", "Recebimento"),
            new ("EST", "Estorno")
        };

        public static Tupla[] OperacoesAPagar = {
            new ("PAG", "Pagamento"),
            new ("EST", "Estorno")
        };

        public static Tupla[] FormasReajuste = {
            new ("NN", "Não Indexada"),
            new ("SF", "Indexada no Faturamento"),
            new ("SP", "Indexada no Pagamento")
        };

        public static Tupla[] Diferencass = {
            new ("NP", "Não Permitir"),
            new ("AD", "Acréscimo ou Desconto"),
            new ("NT", "Novo Título")
        };
    }
}
