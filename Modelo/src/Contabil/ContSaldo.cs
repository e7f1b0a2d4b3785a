/*
 * Holds balance figures for one account, IdConta, in one year and month, Amo and Mes, which
 * default to 2020 and 1. Every value is only stored, never computed, so callers must keep
 * SaldoAtual, SaldoAnterior and the debit and credit totals consistent with each other. Each
 * decimal property uses an explicit backing field.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace Modelo.Contabil
{
    public class ContSaldo
    {
        public decimal SaldoAnterior { get { return _SaldoAnterior; } set { _SaldoAnterior = value; } }
        public decimal Debito { get { return _Debito; } set { _Debito = value; } }
        public decimal Credito { get { return _Credito; } set { _Credito = value; } }
        public decimal DebitoMensal { get { return _DebitoMensal; } set { _DebitoMensal = value; } }
        public decimal CreditoMensal { get { return _CreditoMensal; } set { _CreditoMensal = value; } }
        public decimal SaldoMensal { get { return _SaldoMensal; } set { _SaldoMensal = value; } }
        public decimal SaldoAtual { get { return _SaldoAtual; } set { _SaldoAtual = value; } }
        public string IdConta { get; set; } = "";
        public int Amo { get; set; } = 2020;
        public int Mes { get; set; } = 1;

        /// <summary>
        /// DebuggerBrowsableState.Never hides these backing fields in the debugger, so only the
        /// properties show up there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _SaldoAnterior = default(decimal);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Debito = default(decimal);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Credito = default(decimal);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _SaldoAtual = default(decimal);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _DebitoMensal = default(decimal);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _CreditoMensal = default(decimal);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _SaldoMensal = default(decimal);
    }
}
