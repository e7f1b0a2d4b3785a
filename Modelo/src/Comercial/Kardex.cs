/*
 * Holds one Kardex line for a product: the event, unit, cost figures, quantity and running
 * balances, plus the CliFor, Filial and note it refers to. Nothing is computed here, since every
 * decimal is a plain field. SaldoAtual and CustoMedioAtual hold whatever the caller assigns and
 * are not derived from SaldoAnterior, Entradas, Saidas or CustoMedioAnterior.
 */
using System;

namespace Modelo.Comercial
{
    public class Kardex
    {
        public string ProdutoCod { get; set; } = "";
        public string ProdutoNome { get; set; } = "";
        /// <summary>
        /// Data defaults to today at midnight and every decimal to zero, so an unfilled line
        /// carries zero balances.
        /// </summary>
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public string Fato { get; set; } = "";
        public string Controle { get; set; } = "";
        public string Ocorrencia { get; set; } = "";
        public string Unidade { get; set; } = "";
        decimal wg = 0M;
        public decimal Custo { get { return wg; } set { wg = value; } }
        decimal wh = 0M;
        public decimal CustoMedioAnterior { get { return wh; } set { wh = value; } }
        decimal wi = 0M;
        public decimal CustoMedioAtual { get { return wi; } set { wi = value; } }
        decimal wj = 0M;
        public decimal PrecoUnit { get { return wj; } set { wj = value; } }
        decimal wk = 0M;
        public decimal Quantidade { get { return wk; } set { wk = value; } }
        decimal wl = 0M;
        public decimal SaldoAnterior { get { return wl; } set { wl = value; } }
        decimal wm = 0M;
        public decimal SaldoInicial { get { return wm; } set { wm = value; } }
        decimal wn = 0M;
        public decimal Entradas { get { return wn; } set { wn = value; } }
        decimal wo = 0M;
        public decimal Saidas { get { return wo; } set { wo = value; } }
        decimal wp = 0M;
        public decimal SaldoAtual { get { return wp; } set { wp = value; } }

        public string CliforCod { get; set; } = "";
        public string CliforNome { get; set; } = "";
        public string FilialCod { get; set; } = "";
        public string NotaCompleta { get; set; } = "";
    }
}
