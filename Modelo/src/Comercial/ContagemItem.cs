/*
 * Holds one line of a stock count: the product and lot, counted and recounted quantities, the
 * difference, the costs, and the balance at collection and at application. It is a plain property
 * bag, and no value is derived from another.
 */
using System;

namespace Modelo.Comercial
{
    public class ContagemItem
    {
        public int NumContagem { get; set; } = 0;
        public int Item { get; set; } = 0;
        public string CodProduto { get; set; } = "";
        public string CodLote { get; set; } = "";
        public string NomeProduto { get; set; } = "";

        private decimal _contagem = 0;
        private decimal _recontagem = 0;
        private decimal _diferenca = 0;

        /// <summary>
        /// Defaults to today's date with the time dropped, taken when the object is built.
        /// </summary>
        public DateTime DataColeta { get; set; } = DateTime.Now.Date;


        private decimal _custo = 0;
        private decimal _custoMedio = 0;
        private decimal _saldoNaColeta = 0;
        private decimal _saldoNaAplicacao = 0;

        public decimal Contagem { get => _contagem; set => _contagem = value; }
        public decimal Recontagem { get => _recontagem; set => _recontagem = value; }
        /// <summary>
        /// Diferenca is stored, not computed from Contagem or Recontagem, so whoever sets the
        /// counts must also set it.
        /// </summary>
        public decimal Diferenca { get => _diferenca; set => _diferenca = value; }


        public decimal Custo { get => _custo; set => _custo = value; }
        public decimal CustoMedio { get => _custoMedio; set => _custoMedio = value; }
        public decimal SaldoNaColeta { get => _saldoNaColeta; set => _saldoNaColeta = value; }
        public decimal SaldoNaAplicacao { get => _saldoNaAplicacao; set => _saldoNaAplicacao = value; }


    }
}
