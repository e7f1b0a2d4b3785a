namespace TortaVio.Financeiro
{
    public class FmFluxo
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal aReceber;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal aPagar;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal saldoDia;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal saldoAcumulado;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal recebido;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal pago;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal liquidoDia;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal liquidoAcumulado;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal resultado;

        public System.DateTime Data { get; set; }

        public string DataAlfa { get; set; }

        public decimal AReceber { get => aReceber; set => aReceber = value; }

        public decimal APagar { get => aPagar; set => aPagar = value; }

        public decimal SaldoDia { get => saldoDia; set => saldoDia = value; }

        public decimal SaldoAcumulado { get => saldoAcumulado; set => saldoAcumulado = value; }

        public decimal Recebido { get => recebido; set => recebido = value; }

        public decimal Pago { get => pago; set => pago = value; }

        public decimal LiquidoDia { get => liquidoDia; set => liquidoDia = value; }

        public decimal LiquidoAcumulado { get => liquidoAcumulado; set => liquidoAcumulado = value; }

        public decimal Resultado { get => resultado; set => resultado = value; }
    }
}
