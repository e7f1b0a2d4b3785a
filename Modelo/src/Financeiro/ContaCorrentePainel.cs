/*
 * Holds the input and output of a running-account panel. ContaCorrenteSelecao keeps the filter
 * options and the row list, and each ContaCorrentePainel row carries one party's totals, address
 * and note.
 */
using Modelo.Cadastro;
using System.Collections.Generic;

namespace Modelo.Financeiro
{
    public class ContaCorrenteSelecao
    {
        /// <summary>
        /// The status flags are "S"/"N" strings, and only StatusAberto starts as "S".
        /// </summary>
        public string StatusAberto { get; set; } = "S";
        public string StatusFechado { get; set; } = "N";
        public string StatusSoComDebitoAberto { get; set; } = "N";
        public string CliforLista { get; set; } = "";
        /// <summary>
        /// ValorMinimo defaults to -999,999,999,999 rather than to zero.
        /// </summary>
        public decimal ValorMinimo { get; set; } = -999999999999m;

        /// <summary>
        /// contas is a public field that starts as an empty list for each selection.
        /// </summary>
        public List<ContaCorrentePainel> contas = new List<ContaCorrentePainel>();
    }


    public class ContaCorrentePainel
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public decimal Remetido { get; set; } = 0;
        public decimal Recebido { get; set; } = 0;
        public decimal Aplicado { get; set; } = 0;
        public decimal SaldoAAplicar { get; set; } = 0;
        public decimal APagar { get; set; } = 0;
        public decimal AReceber { get; set; } = 0;
        public int IdPedido { get; set; } = 0;
        public Endereco Endereco { get; set; } = new Endereco();
        public string Observacao { get; set; } = "";

        public ContaCorrentePainel()
        {
        }
    }
}
