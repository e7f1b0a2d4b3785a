/*
 * Holds one product line of a purchase quotation together with stock and demand figures, such as
 * balances, incoming and outgoing quantities, average, turnover and amount to replenish. It
 * carries the same product and stock fields as CompraProposta, but no supplier, price or status
 * data. Every member is a plain property, and no figure is derived from another.
 */
using Modelo.Cadastro;

namespace Modelo.Comercial
{
    public class CompraCotacaoProduto
    {
        public int CodCotacao { get; set; } = 0;
        public string CodProduto { get; set; } = "";
        public string NomeProduto { get; set; } = "";
        /// <summary>
        /// Unidade defaults to "UNID" and the numeric fields default to zero, except Margem, which
        /// starts at 1.
        /// </summary>
        public string Unidade { get; set; } = "UNID";
        public string Marca { get; set; } = "";
        private decimal pQuantidade = 0;
        /// <summary>
        /// The private backing fields add no checks. Each property therefore behaves like an
        /// auto-property and accepts negative values or any scale.
        /// </summary>
        public decimal Quantidade { get => pQuantidade; set => pQuantidade = value; }
        private decimal pMultiplicador = 0;
        public decimal Multiplicador { get => pMultiplicador; set => pMultiplicador = value; }
        private decimal pQuantidadeReal = 0;
        public decimal QuantidadeReal { get => pQuantidadeReal; set => pQuantidadeReal = value; }
        public string Observacao { get; set; } = "";
        private decimal pSaldo = 0;
        public decimal Saldo { get => pSaldo; set => pSaldo = value; }
        private decimal pSaldoLiquido = 0;
        public decimal SaldoLiquido { get => pSaldoLiquido; set => pSaldoLiquido = value; }
        private decimal pMinimo = 0;
        public decimal Minimo { get => pMinimo; set => pMinimo = value; }
        private decimal pAChegar = 0;
        public decimal AChegar { get => pAChegar; set => pAChegar = value; }
        private decimal pASair = 0;
        public decimal ASair { get => pASair; set => pASair = value; }
        private decimal pMedia = 0;
        public decimal Media { get => pMedia; set => pMedia = value; }
        private decimal pPrazo = 0;
        public decimal Prazo { get => pPrazo; set => pPrazo = value; }
        private decimal pGiro = 0;
        public decimal Giro { get => pGiro; set => pGiro = value; }
        private decimal pNegativo = 0;
        public decimal Negativo { get => pNegativo; set => pNegativo = value; }
        private decimal pARepor = 0;
        public decimal ARepor { get => pARepor; set => pARepor = value; }
        public decimal Margem { get; set; } = 1;
    }
}
