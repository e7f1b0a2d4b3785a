/*
 * Describes one phase of a production order: the product it makes, planned and produced
 * quantities, non-conformity, status, cost center, dates, where the output goes, and its inputs,
 * operations and print models. Static arrays list the destination and status codes, and four more
 * arrays group the status codes by a prior status. The constructor leaves every list empty and
 * every string non-null.
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Producao
{
    public class PcpOSFase
    {
        /// <summary>
        /// Object-typed list of Nome/Codigo pairs, readable only through reflection or dynamic
        /// access; DestinosValidos repeats its codes for lookups.
        /// </summary>
        public static object Destinos = new[]
        {
            new { Nome = "Estoque", Codigo = "E" },
            new { Nome = "Própria OS", Codigo = "P" },
        };
        public static string[] DestinosValidos = { "E", "P" };
        public static object Statuss = new[]
        {
            new { Nome = "Inicial", Codigo = "IN" },
            new { Nome = "Ativada", Codigo = "AT" },
            new { Nome = "Execução", Codigo = "EX" },
            new { Nome = "Concluída", Codigo = "CN" },
            new { Nome = "Cancelada", Codigo = "CC" },
            new { Nome = "Paralizada", Codigo = "PZ" },
        };
        public static string[] StatussValidos = { "IN", "AT", "EX", "CN", "CC", "PZ" };

        /// <summary>
        /// Each of these four arrays holds a subset of StatussValidos. None exists for CN or CC,
        /// and the Paralizada array holds only EX and CC, so it leaves out CN.
        /// </summary>
        public static string[] StatussPosInicializada = { "AT", "CC" };
        public static string[] StatussPosAtivada = { "EX", "CN", "CC", "PZ" };
        public static string[] StatussPosExecutada = { "CN", "CC", "PZ" };
        public static string[] StatussPosParalizada = { "EX", "CC" };

        public int Seq { get; set; }
        public string CodFase { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public Produto Produto { get; set; }
        public decimal Quantidade { get; set; }
        public decimal QuantidadeProduzida { get; set; }
        private decimal quantidadeOriginal = 0;
        public decimal QuantidadeOriginal
        {
            get { return quantidadeOriginal; }
            set { quantidadeOriginal = value; }
        }
        public decimal QuantidadeNaoConformidade { get; set; }
        public string MotivoNaoConformidade { get; set; }
        public string Ordem { get; set; }
        public string Status { get; set; }
        public string StatusNome { get; set; }
        public string CodCCusto { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataTermino { get; set; }
        public DateTime DataPrevistaInicio { get; set; }
        public DateTime DataPrevistaTermino { get; set; }
        public string Destino { get; set; }
        public string DestinoNome { get; set; }
        public List<PcpOSInsumo> Insumos { get; set; }
        public List<PcpOSOperacao> Operacoes { get; set; }
        public string Posicao { get; set; }
        /// <summary>
        /// Built on each read from ListaFaseModelos, so adding to the returned list doesn't change
        /// the phase. When ListaFaseModelos is null, this returns an empty list instead of
        /// throwing.
        /// </summary>
        public List<String> Modelos => ListaFaseModelos != null ? ListaFaseModelos.Select(x => x.Modelo).ToList() : new List<string>();
        public List<PcpOSFaseModelo> ListaFaseModelos { get; set; }

        public PcpOSFase()
        {
            Seq = default(int);
            CodFase = "";
            Nome = "";
            Descricao = "";
            Quantidade = default(decimal);
            QuantidadeProduzida = default(decimal);
            QuantidadeNaoConformidade = default(decimal);
            MotivoNaoConformidade = "";
            Ordem = "";
            Status = "IN";
            StatusNome = "Inicial";
            CodCCusto = Generico.CCusto;
            // Dates here are cut to midnight with Date, unlike the order's planned dates, which
            // keep the time of construction.
            DataInicio = Convert.ToDateTime("01/01/1900").Date;
            DataTermino = Convert.ToDateTime("01/01/1900").Date;
            DataPrevistaInicio = DateTime.Now.Date;
            DataPrevistaTermino = DateTime.Now.Date;
            // Code E matches the Estoque entry in Destinos, so the code and the name agree by
            // default.
            Destino = "E";
            DestinoNome = "Estoque";
            Posicao = "ND";
            Produto = new Produto();
            Insumos = new List<PcpOSInsumo>();
            Operacoes = new List<PcpOSOperacao>();
            ListaFaseModelos = new List<PcpOSFaseModelo>();
        }

    }
}
