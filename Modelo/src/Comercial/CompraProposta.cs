/*
 * Represents one supplier's price proposal for one product in a quotation, covering price,
 * quantities, charges, payment term, validity and status, plus the stock figures also found on
 * CompraCotacaoProduto. CompraCotacaoImpressao turns lists of these into print items through an
 * explicit cast. Only the two totals are computed; every other member is stored as set.
 */
using Modelo.Cadastro;
using System;

namespace Modelo.Comercial
{
    public class CompraProposta
    {
        /// <summary>
        /// Pairs each status code with its label: N is Sem Proposta, D is Escolhida, P is Com
        /// Proposta. The field is typed object over an array of anonymous types, so callers cannot
        /// reach Status or Codigo by ordinary member access, only through reflection, dynamic or
        /// data binding.
        /// </summary>
        public static object Statuss = new[] { new { Status = "Sem Proposta", Codigo = "N" }, new { Status = "Escolhida", Codigo = "D" }, new { Status = "Com Proposta", Codigo = "P" } };
        /// <summary>
        /// Lists the same three codes. Nothing in this class checks Status against this list, so
        /// any string can be assigned.
        /// </summary>
        public static string[] StatusValidos = { "D", "P", "N" };
        public int CodCotacao { get; set; } = 0;
        public string CodFornecedor { get; set; } = "";
        public string NomeFornecedor { get; set; } = "";
        public string CodProduto { get; set; } = "";
        public string NomeProduto { get; set; } = "";
        public string NomeExtraProduto { get; set; } = "";
        public string Unidade { get; set; } = "UNID";
        public string Marca { get; set; } = "";
        public string ProdutoCodigoFornecedor { get; set; } = "";
        /// <summary>
        /// DataProposta and DataValidade default to the creation date at midnight, so a fresh
        /// proposal is valid only for that day unless DataValidade is set.
        /// </summary>
        public DateTime DataProposta { get; set; } = DateTime.Now.Date;
        private decimal pPrecoUnit = 0;
        public decimal PrecoUnit { get => pPrecoUnit; set => pPrecoUnit = value; }
        private decimal pPrecoUnitFinal = 0;
        public decimal PrecoUnitFinal { get => pPrecoUnitFinal; set => pPrecoUnitFinal = value; }
        /// <summary>
        /// Recomputed on every read as PrecoUnit times Quantidade, not QuantidadeReal, with taxes,
        /// charges and freight left out. For example, 2.50 times 4 gives 10.00.
        /// </summary>
        public decimal Total
        {
            get { return this.PrecoUnit * this.Quantidade; }
        }
        /// <summary>
        /// Uses the same multiplication with PrecoUnitFinal in place of PrecoUnit.
        /// </summary>
        public decimal TotalFinal
        {
            get { return this.PrecoUnitFinal * this.Quantidade; }
        }
        private decimal pQuantidade = 0;
        public decimal Quantidade { get => pQuantidade; set => pQuantidade = value; }
        private decimal pMultiplicador = 0;
        public decimal Multiplicador { get => pMultiplicador; set => pMultiplicador = value; }
        private decimal pQuantidadeReal = 0;
        public decimal QuantidadeReal { get => pQuantidadeReal; set => pQuantidadeReal = value; }
        public int PrazoEntrega { get; set; } = 0;
        private decimal pImpostos = 0;
        public decimal Impostos { get => pImpostos; set => pImpostos = value; }
        private decimal pAcrescimos = 0;
        public decimal Acrescimos { get => pAcrescimos; set => pAcrescimos = value; }
        private decimal pFrete = 0;
        public decimal Frete { get => pFrete; set => pFrete = value; }
        private decimal pDifAliquota = 0;
        public decimal DifAliquota { get => pDifAliquota; set => pDifAliquota = value; }
        /// <summary>
        /// CodCPG and CodComprador read Generico.CPG and Generico.Comprador when each instance is
        /// created, so later reassignments of those values do not reach existing proposals.
        /// </summary>
        public string CodCPG { get; set; } = Generico.CPG;
        public string NomeCPG { get; set; } = "";
        public DateTime DataValidade { get; set; } = DateTime.Now.Date;
        public string CodComprador { get; set; } = Generico.Comprador;
        public string Observacao { get; set; } = "";
        /// <summary>
        /// Status starts as the code N. StatusNome also starts as the code N, not the label Sem
        /// Proposta.
        /// </summary>
        public string Status { get; set; } = "N";
        public string StatusNome { get; set; } = "N";
        public int SeqPedidoItem { get; set; } = 0;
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
