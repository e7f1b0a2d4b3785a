/*
 * Holds one account's totals in a synthetic ledger summary: plan and account identity, debit and
 * credit totals, and the month, current and prior balances. Each balance has a read-only companion
 * that labels its sign, worked out on every read.
 */
namespace Modelo.Contabil;

public class ContRazaoSintetico
{
    public string PlanoCodigo { get; set; } = Modelo.Cadastro.Generico.Plano;
    public string PlanoNome { get; set; } = "";

    public string ContaCodigo { get; set; } = "";
    public string ContaNome { get; set; } = "";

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

    private decimal saldoMes = 0;

    public decimal SaldoMes
    {
        get { return saldoMes; }
        set { saldoMes = value; }
    }

    public string DCSaldoMes
    {
        // Zero or positive gives "C" and negative gives "D", so SaldoMes 0 gives "C" and -150.00
        // gives "D"; the label carries no amount.
        get { return SaldoMes >= 0 ? "C" : "D"; }
    }

    private decimal saldoAtual = 0;

    public decimal SaldoAtual
    {
        get { return saldoAtual; }
        set { saldoAtual = value; }
    }

    public string DCSaldoAtual
    {
        get { return SaldoAtual >= 0 ? "C" : "D"; }
    }

    private decimal saldoAnterior = 0;

    public decimal SaldoAnterior
    {
        get { return saldoAnterior; }
        set { saldoAnterior = value; }
    }

    public string DCSaldoAnterior
    {
        get { return SaldoAnterior >= 0 ? "C" : "D"; }
    }
}
