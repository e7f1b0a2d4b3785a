/*
 * Holds one row of an analytic ledger report: entry date and number, account and counterpart,
 * narrative, debit, credit and three balance figures. It only stores values; nothing here computes
 * a balance or checks debit against credit.
 */
using System;

namespace Modelo.Contabil;

public class ContRazaoAnalitico
{
    public DateTime DataLancamento { get; set; } = DateTime.Now.Date;
    public int NumeroLancamento { get; set; } = 0;
    public string ContaCodigo { get; set; } = "";
    public string ContaNome { get; set; } = "";
    public string ContraPartidaCodigo { get; set; } = "";
    public string ContraPartidaNome { get; set; } = "";
    public string Historico { get; set; } = "";

    private decimal debito = 0;

    public decimal Debito
    {
        get { return debito; }
        set { debito = value; }
    }

    private decimal credito = 0;

    public decimal Credito
    {
        get { return credito; }
        set { credito = value; }
    }

    private decimal saldoAnterior = 0;

    public decimal SaldoAnterior
    {
        get { return saldoAnterior; }
        set { saldoAnterior = value; }
    }

    private decimal saldoAtual = 0;

    public decimal SaldoAtual
    {
        get { return saldoAtual; }
        set { saldoAtual = value; }
    }

    private decimal saldoLinha = 0;

    public decimal SaldoLinha
    {
        get { return saldoLinha; }
        set { saldoLinha = value; }
    }

    /// <summary>
    /// Starts as "D" and stays so unless set; it is not derived from Debito, Credito or any
    /// balance.
    /// </summary>
    public string DC { get; set; } = "D";
}
