/*
 * Describes an accounting rule: the criteria that pick which transactions it applies to, the data
 * and amounts of one transaction, and a list of generator entries. Static arrays hold the fixed
 * choices a rule can refer to: value codes, debit and credit species, and fact types. Each
 * criterion is a single code plus a companion list property. A new rule starts with every code
 * empty and every list set to "*". The amount properties are plain decimal holders, and nothing
 * here keeps them consistent with each other.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;

namespace Modelo.Contabil;

public class ContRegra
{
    /// <summary>
    /// Shared by every ContRegra and not readonly, so replacing the array or one of its elements
    /// affects all users at once. Each entry pairs a code of at most eight characters with a
    /// Portuguese label. Codes such as "PREV EMP" and "DEPR.ACU" include a space or a dot as part
    /// of the code.
    /// </summary>
    public static Tupla[] Valores =
    {
        new Tupla("VALOR", "Valor"),
        new Tupla("NOTA", "Valor da Nota"),
        new Tupla("MERCAD", "Valor da Mercadoria"),
        new Tupla("SERVICO", "Valor do Serviço"),
        new Tupla("ACRESC", "Acréscimo"),
        new Tupla("DESCONTO", "Desconto"),
        new Tupla("CUSTO", "Custo"),
        new Tupla("CUSTOMED", "Custo Médio"),
        new Tupla("ISS", "ISS"),
        new Tupla("ICMS", "ICMS"),
        new Tupla("ICMR", "Substituição Trib"),
        new Tupla("IPI", "IPI"),
        new Tupla("PIS", "PIS"),
        new Tupla("COF", "COFINS"),
        new Tupla("DIFAL", "DIFAL"),
        new Tupla("SIMPLES", "Simples"),
        new Tupla("COMISSAO", "Comissão"),
        new Tupla("PREV EMP", "Dedução Prev Empresa"),
        new Tupla("DEDPREV", "Dedução Previdência"),
        new Tupla("DEDIR", "Dedução IR"),
        new Tupla("DEDSEST", "Dedução SEST"),
        new Tupla("DEDCOFIN", "Dedução COFINS"),
        new Tupla("DEDAPESP", "Dedução APESP"),
        new Tupla("DEDPIS", "Dedução PIS"),
        new Tupla("DEDCSLL", "Dedução CSLL"),
        new Tupla("DEDOUTRO", "Dedução Outro"),
        new Tupla("DEDISS", "Dedução ISS"),
        new Tupla("DEDPCC", "Dedução PCC"),
        new Tupla("DEDINC", "Dedução INC"),
        new Tupla("RECEBIDO", "Valor Recebido"),
        new Tupla("PAGO", "Valor Pago"),
        new Tupla("CANCELAD", "Valor Cancelado"),
        new Tupla("DESCFIN", "Desconto Financeiro"),
        new Tupla("ACRESFIN", "Acréscimo Financeiro"),
        new Tupla("DEPR.ACU", "Depreciação Acumulada"),
    };

    /// <summary>
    /// Has the same entries as EspeciesCredito but is a separate array instance, so editing one
    /// leaves the other unchanged. Only "CONTA" is labelled analytic; the others are labelled
    /// synthetic.
    /// </summary>
    public static Tupla[] EspeciesDebito =
    {
        new Tupla("CONTA", "Conta Analítica"),
        new Tupla("CLIFOR", "Clifor Sintética"),
        new Tupla("NATUREZA", "Natureza Sintética"),
        new Tupla("CCAIXA", "Caixa Sintética"),
        new Tupla("CCUSTO", "C Custo Sintética"),
        new Tupla("FILIAL", "Filial Sintética"),
        new Tupla("BEM", "Bem Sintética"),
    };

    public static Tupla[] EspeciesCredito =
    {
        new Tupla("CONTA", "Conta Analítica"),
        new Tupla("CLIFOR", "Clifor Sintética"),
        new Tupla("NATUREZA", "Natureza Sintética"),
        new Tupla("CCAIXA", "Caixa Sintética"),
        new Tupla("CCUSTO", "C Custo Sintética"),
        new Tupla("FILIAL", "Filial Sintética"),
        new Tupla("BEM", "Bem Sintética"),
    };

    /// <summary>
    /// Codes are three or four letters and come in related pairs, such as "SAI"/"ENT" for exits and
    /// entries and "STF"/"ETF" for transfers out and in.
    /// </summary>
    public static Tupla[] Fatos =
    {
        new Tupla("SAI", "Saída"),
        new Tupla("SIN", "Saída Interna"),
        new Tupla("STF", "Saída por Transferência"),
        new Tupla("ENT", "Entrada"),
        new Tupla("EIN", "Entrada Interna"),
        new Tupla("ETF", "Entrada por Transferência"),
        new Tupla("SAQ", "Saque"),
        new Tupla("DEP", "Depósito"),
        new Tupla("REC", "Recebimento"),
        new Tupla("PAG", "Pagamento"),
        new Tupla("PAT", "Depreciação Patrimonial"),
        new Tupla("PATB", "Baixa Patrimonial"),
        new Tupla("AAC", "Adiantamento de Cliente"),
        new Tupla("AAF", "Adiantamento de Fornecedor"),
    };

    /// <summary>
    /// Public field rather than a property, created empty for each rule so it is never null on a
    /// new instance. It is not readonly, so the whole list can be replaced.
    /// </summary>
    public IList<ContRegraGerador> Geradores = new List<ContRegraGerador>();

    public string Codigo { get; set; } = "";
    public int Ordem { get; set; } = 0;
    public string Nome { get; set; } = "";
    public string Fato { get; set; } = "";
    /// <summary>
    /// FatoLista starts as "*" independently of Fato. Both are stored as given, with no check that
    /// Fato appears in the list or in Fatos.
    /// </summary>
    public string FatoLista { get; set; } = "*";
    public string CodAgente { get; set; } = "";
    public string AgenteNome { get; set; } = "";
    public string AgenteCodContabil { get; set; } = "";
    public string AgenteLista { get; set; } = "*";
    public string TipoNota { get; set; } = "";
    public string TipoNotaLista { get; set; } = "*";
    public string CodEspecie { get; set; } = "";
    public string EspecieLista { get; set; } = "*";
    public string CodFilial { get; set; } = "";
    public string FilialLista { get; set; } = "*";
    /// <summary>
    /// EstadoOrigem and EstadoDestino are free strings; nothing limits their length or format.
    /// </summary>
    public string EstadoOrigem { get; set; } = "";
    public string EstadoOrigemLista { get; set; } = "*";
    public string EstadoDestino { get; set; } = "";
    public string EstadoDestinoLista { get; set; } = "*";
    public string CodOperacao { get; set; } = "";
    public string OperacaoLista { get; set; } = "*";
    public string CodCategoria { get; set; } = "";
    public string CategoriaLista { get; set; } = "*";
    public string CodNatureza { get; set; } = "";
    public string NaturezaLista { get; set; } = "*";
    public string CodCPG { get; set; } = "";
    public string CPGLista { get; set; } = "*";
    public string TipoAgente { get; set; } = "";
    public string TipoAgenteLista { get; set; } = "*";
    public string CodCarteira { get; set; } = "";
    public string CarteiraLista { get; set; } = "*";
    public string CodContaCaixa { get; set; } = "";
    public string ContaCaixaLista { get; set; } = "*";

    public string CodCFOP { get; set; } = "";
    public string CFOPLista { get; set; } = "*";
    public string Destinacao { get; set; } = "";
    public string DestinacaoLista { get; set; } = "*";

    /// <summary>
    /// From here on the properties carry the data of a concrete transaction rather than a matching
    /// criterion. Seq and Numero start at zero and are not generated here.
    /// </summary>
    public int Seq { get; set; } = 0;
    public int Numero { get; set; } = 0;
    /// <summary>
    /// Read from the local clock when the object is built and cut to midnight. A rule created at
    /// 23:59 and one created at 00:01 therefore get different dates.
    /// </summary>
    public DateTime Data { get; set; } = DateTime.Now.Date;
    public string Operacao { get; set; } = "";
    public string Complemento { get; set; } = "";
    public string CodCCusto { get; set; } = "";
    public string Tic { get; set; } = "";
    public string Historico { get; set; } = "";
    public string Observacao { get; set; } = "";
    /// <summary>
    /// SeqOrigem starts at zero and CodOrigem at "MANUAL", so a rule built without setting them
    /// reports a manual origin.
    /// </summary>
    public int SeqOrigem { get; set; } = 0;
    public string CodOrigem { get; set; } = "MANUAL";

    /// <summary>
    /// Every amount below has the same shape: a private decimal that starts at zero and a property
    /// whose setter stores the value exactly, with no rounding, no sign check and no effect on
    /// other amounts.
    /// </summary>
    private decimal valor = 0;

    /// <summary>
    /// Stored independently of ValorMercadoria and ValorServico. Setting 100 of goods and 50 of
    /// service leaves Valor at whatever was last set.
    /// </summary>
    public decimal Valor
    {
        get { return valor; }
        set { valor = value; }
    }

    private decimal valorMercadoria = 0;

    public decimal ValorMercadoria
    {
        get { return valorMercadoria; }
        set { valorMercadoria = value; }
    }

    private decimal valorServico = 0;

    public decimal ValorServico
    {
        get { return valorServico; }
        set { valorServico = value; }
    }

    /// <summary>
    /// Acréscimo and desconto accept any sign, and nothing subtracts ValorDesconto from any total.
    /// </summary>
    private decimal valorAcrescimo = 0;

    public decimal ValorAcrescimo
    {
        get { return valorAcrescimo; }
        set { valorAcrescimo = value; }
    }

    private decimal valorDesconto = 0;

    public decimal ValorDesconto
    {
        get { return valorDesconto; }
        set { valorDesconto = value; }
    }

    private decimal valorCusto = 0;

    public decimal ValorCusto
    {
        get { return valorCusto; }
        set { valorCusto = value; }
    }

    /// <summary>
    /// Kept separate from ValorCusto; neither is computed from Quantidade.
    /// </summary>
    private decimal valorCustoMedio = 0;

    public decimal ValorCustoMedio
    {
        get { return valorCustoMedio; }
        set { valorCustoMedio = value; }
    }

    private decimal valorIPI = 0;

    public decimal ValorIPI
    {
        get { return valorIPI; }
        set { valorIPI = value; }
    }

    private decimal valorICMS = 0;

    public decimal ValorICMS
    {
        get { return valorICMS; }
        set { valorICMS = value; }
    }

    private decimal valorST = 0;

    public decimal ValorST
    {
        get { return valorST; }
        set { valorST = value; }
    }

    private decimal valorISS = 0;

    public decimal ValorISS
    {
        get { return valorISS; }
        set { valorISS = value; }
    }

    private decimal valorPIS = 0;

    public decimal ValorPIS
    {
        get { return valorPIS; }
        set { valorPIS = value; }
    }

    private decimal valorCOFINS = 0;

    public decimal ValorCOFINS
    {
        get { return valorCOFINS; }
        set { valorCOFINS = value; }
    }

    private decimal valorII = 0;

    public decimal ValorII
    {
        get { return valorII; }
        set { valorII = value; }
    }

    /// <summary>
    /// Decimal, so a fractional quantity such as 2.5 is kept exactly; no unit price is derived from
    /// it.
    /// </summary>
    private decimal quantidade = 0;

    public decimal Quantidade
    {
        get { return quantidade; }
        set { quantidade = value; }
    }

    /// <summary>
    /// ValorPago and ValorRecebido are separate fields. A rule can hold both at once, and nothing
    /// forces either one to be zero.
    /// </summary>
    private decimal valorPago = 0;

    public decimal ValorPago
    {
        get { return valorPago; }
        set { valorPago = value; }
    }

    private decimal valorRecebido = 0;

    public decimal ValorRecebido
    {
        get { return valorRecebido; }
        set { valorRecebido = value; }
    }

    /// <summary>
    /// The financial surcharge and discount are kept apart from ValorAcrescimo and ValorDesconto;
    /// setting one pair leaves the other untouched.
    /// </summary>
    private decimal valorAcrescFinanceiro = 0;

    public decimal ValorAcrescFinanceiro
    {
        get { return valorAcrescFinanceiro; }
        set { valorAcrescFinanceiro = value; }
    }

    private decimal valorDescFinanceiro = 0;

    public decimal ValorDescFinanceiro
    {
        get { return valorDescFinanceiro; }
        set { valorDescFinanceiro = value; }
    }

    private decimal valorCancelado = 0;

    public decimal ValorCancelado
    {
        get { return valorCancelado; }
        set { valorCancelado = value; }
    }

    /// <summary>
    /// Each deduction has its own field, and none is summed into a total or subtracted from Valor
    /// here.
    /// </summary>
    private decimal valorDeducaoPrev = 0;

    public decimal ValorDeducaoPrev
    {
        get { return valorDeducaoPrev; }
        set { valorDeducaoPrev = value; }
    }

    private decimal valorDeducaoIR = 0;

    public decimal ValorDeducaoIR
    {
        get { return valorDeducaoIR; }
        set { valorDeducaoIR = value; }
    }

    private decimal valorDeducaoSest = 0;

    public decimal ValorDeducaoSest
    {
        get { return valorDeducaoSest; }
        set { valorDeducaoSest = value; }
    }

    private decimal valorDeducaoApesp = 0;

    public decimal ValorDeducaoApesp
    {
        get { return valorDeducaoApesp; }
        set { valorDeducaoApesp = value; }
    }

    private decimal valorDeducaoCofins = 0;

    public decimal ValorDeducaoCofins
    {
        get { return valorDeducaoCofins; }
        set { valorDeducaoCofins = value; }
    }

    private decimal valorDeducaoOutros = 0;

    public decimal ValorDeducaoOutros
    {
        get { return valorDeducaoOutros; }
        set { valorDeducaoOutros = value; }
    }

    private decimal valorDeducaoPis = 0;

    public decimal ValorDeducaoPis
    {
        get { return valorDeducaoPis; }
        set { valorDeducaoPis = value; }
    }

    private decimal valorDeducaoCsll = 0;

    public decimal ValorDeducaoCsll
    {
        get { return valorDeducaoCsll; }
        set { valorDeducaoCsll = value; }
    }

    private decimal valorDeducaoIss = 0;

    public decimal ValorDeducaoIss
    {
        get { return valorDeducaoIss; }
        set { valorDeducaoIss = value; }
    }

    private decimal valorDeducaoPcc = 0;

    public decimal ValorDeducaoPcc
    {
        get { return valorDeducaoPcc; }
        set { valorDeducaoPcc = value; }
    }

    private decimal valorDeducaoInc = 0;

    public decimal ValorDeducaoInc
    {
        get { return valorDeducaoInc; }
        set { valorDeducaoInc = value; }
    }

    /// <summary>
    /// Tax credits are separate from the matching deductions. ValorCreditoPis and ValorDeducaoPis
    /// are independent fields, and setting one does not change the other.
    /// </summary>
    private decimal valorCreditoISS = 0;

    public decimal ValorCreditoISS
    {
        get { return valorCreditoISS; }
        set { valorCreditoISS = value; }
    }

    private decimal valorCreditoCofins = 0;

    public decimal ValorCreditoCofins
    {
        get { return valorCreditoCofins; }
        set { valorCreditoCofins = value; }
    }

    private decimal valorCreditoPis = 0;

    public decimal ValorCreditoPis
    {
        get { return valorCreditoPis; }
        set { valorCreditoPis = value; }
    }
    
    /// <summary>
    /// Only the commission amount is kept here, with no rate.
    /// </summary>
    private decimal valorComissao = 0;

    public decimal ValorComissao
    {
        get { return valorComissao; }
        set { valorComissao = value; }
    }
    
    private decimal valorPrevEmp = 0;

    public decimal ValorPrevEmp
    {
        get { return valorPrevEmp; }
        set { valorPrevEmp = value; }
    }
    
    /// <summary>
    /// Like the others, it keeps whatever sign it is given, so a negative accumulated depreciation
    /// is stored as is.
    /// </summary>
    private decimal valorDeprecAcumulada = 0;

    public decimal ValorDeprecAcumulada
    {
        get { return valorDeprecAcumulada; }
        set { valorDeprecAcumulada = value; }
    }
}
