/*
 * Holds one product's stock turnover and replenishment figures: cost, balances, averages, turnover
 * rates, incoming and outgoing quantities, minimum and maximum, quantity to replenish and its
 * kilogram equivalents, plus the related product, supplier and payment condition. Every instance
 * creates its own Produto, CliFor and CondicaoPagamento, so these references start non-null. Data
 * takes the local date at the moment of construction.
 */
using System;

using Modelo;

namespace Modelo.Cadastro
{
    public class ProdutoGiro
    {
        public decimal Custo { get; set; } = 0;
        public decimal Saldo { get; set; } = 0;
        public decimal SaldoCD { get; set; } = 0;
        public decimal Valor { get; set; } = 0;
        public decimal Media { get; set; } = 0;
        public decimal Media30 { get; set; } = 0;
        public decimal Giro { get; set; } = 0;
        public decimal GiroPrazo { get; set; } = 0;
        public decimal GiroDiario { get; set; } = 0;
        public decimal Duracao { get; set; } = 0;
        public decimal AChegar { get; set; } = 0;
        public decimal AAbastecer { get; set; } = 0;
        public decimal ASair { get; set; } = 0;
        public decimal Disponivel { get; set; } = 0;
        public decimal Minimo { get; set; } = 0;
        public decimal Maximo { get; set; } = 0;
        public decimal ARepor { get; set; } = 0;
        public decimal JaSolicitado { get; set; } = 0;
        public decimal Excesso { get; set; } = 0;
        public decimal Quantidade { get; set; } = 0;
        public decimal Preco { get; set; } = 0;
        public decimal SaldoKg { get; set; } = 0;
        public decimal AChegarKg { get; set; } = 0;
        public decimal ASairKg { get; set; } = 0;
        public decimal DisponivelKg { get; set; } = 0;
        public Produto Produto { get; set; } = new Produto();
        public string Unidade { get; set; } = "";
        public string CurvaABC { get; set; } = "A";
        public CliFor Fornecedor { get; set; } = new CliFor();
        public string IdCategoria { get; set; } = "";
        public string NomeCategoria { get; set; } = "";
        public string Endereco { get; set; } = "";
        public string Status { get; set; } = "";
        public int Similar { get; set; } = 0;
        /// <summary>
        /// DateTime.Now.Date drops the time part, so an instance built at 15:40 gets midnight of
        /// that day.
        /// </summary>
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public decimal AReporKg { get; set; } = 0;
        public string Assimilado { get; set; } = "N";
        /// <summary>
        /// Default text stored with each request this object produces unless overwritten.
        /// </summary>
        public string Observacao { get; set; } = "Solicitação gerada pela reposição";
        public CondicaoPagamento CPG { get; set; } = new CondicaoPagamento();
        public int PrazoEntrega { get; set; } = 0;
    }
}
