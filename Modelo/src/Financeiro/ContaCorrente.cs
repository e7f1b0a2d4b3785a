/*
 * Carries one party's running account: the amounts received, remitted and applied, the balances,
 * and lists of related account numbers and entry identifiers. Statuss gives the labels for its
 * status codes.
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;

namespace Modelo.Financeiro
{
    public class ContaCorrente
    {
        public string IdClifor { get; set; } = "";
        public string CliforNome { get; set; } = "";
        public string Operacao { get; set; } = "APL";
        public string Status { get; set; } = "A";
        public string StatusNome { get; set; } = "Aberta";
        public string Marcada { get; set; } = "N";
        /// <summary>
        /// DC defaults to the full label "Crédito" rather than to a short code like the other
        /// flags.
        /// </summary>
        public string DC { get; set; } = "Crédito";
        /// <summary>
        /// Contas and Lancamentos are public fields, and each instance starts with its own new
        /// empty list.
        /// </summary>
        public List<int> Contas = new List<int>();
        public List<string> Lancamentos = new List<string>();
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public decimal ValorRecebido { get; set; } = 0;
        public decimal ValorRemetido { get; set; } = 0;
        public decimal ValorAplicado { get; set; } = 0;
        public decimal SaldoAAplicar { get; set; } = 0;
        public decimal Saldo { get; set; } = 0;

        public ContaCorrente()
        {
        }

        public static Tupla[] Statuss = {
            new Tupla ("A", "Aberto"),
            new Tupla ("F", "Fechado")
        };

    }
}
