/*
 * Holds one production order in memory: its product and quantity, planned and actual dates, status
 * code, print model, lot, cost, and lists of its phases and time entries. The constructor gives
 * every field a default, so a new order starts in status IN with a fresh empty Produto. The static
 * dictionaries map status codes and print-model keys to display names.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;

namespace Modelo.Producao
{
    public class PcpOS
    {
        /// <summary>
        /// Maps each two-letter status code to its display name, so a Status value can be turned
        /// into text by indexing this dictionary with the code.
        /// </summary>
        public static Dictionary<string, string> Statuss = new Dictionary<string, string>()
        {
            { "IN", "Indefinido" },
            { "AT", "Ativada" },
            { "EX", "Execução" },
            { "CN", "Concluída" },
            { "CC", "Cancelada" },
            { "PZ", "Paralizada" }
        };

        public int Id { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public string CodFilial { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataTermino { get; set; }
        public DateTime DataPrevistaInicio { get; set; }
        public DateTime DataPrevistaTermino { get; set; }
        public Produto Produto { get; set; }
        public decimal Quantidade { get; set; }
        public string Status { get; set; }
        public string StatusNome { get; set; }
        public string Ordem { get; set; }
        public static Dictionary<string, string> Modelos = new Dictionary<string, string>()
        {
            { "", "Não Definido" },
            { "naoimprimir", "Não Imprimir" },
            { "OS Padrão", "OS Padrão" },
            { "OS Padrão + Fases Juntas", "OS Padrão + Fases Juntas" },
            { "OS Padrão + Fases em Mod Próp", "OS Padrão + Fases Modelos Próprios" },
            { "Laudo Fisico-químico", "Laudo Fisico-químico" }
        };
        public string Modelo { get; set; }
        public string CodLote { get; set; }
        public string Posicao { get; set; }
        public decimal CustoMedio { get; set; }
        public decimal Proporcao { get; set; }
        public string SeqPedidoItem { get; set; }
        /// <summary>
        /// These are public fields, not properties, and each order gets its own empty lists.
        /// </summary>
        public IList<PcpOSFase> Fases = new List<PcpOSFase>();
        public IList<PcpOSApontamento> Apontamentos = new List<PcpOSApontamento>();
        public PcpOS()
        {
            this.Id = 0;
            this.Nome = "";
            this.Descricao = "";
            // Copied from the shared Comum value at construction, so a later change there affects
            // only orders created afterwards.
            this.CodFilial = Comum.CodFilial;
            // Day and month are both 01, so the string parses to 1 January 1900 whether the
            // culture reads the day or the month first.
            this.DataInicio = Convert.ToDateTime("01/01/1900");
            this.DataTermino = Convert.ToDateTime("01/01/1900");
            this.DataPrevistaInicio = DateTime.Now;
            this.DataPrevistaTermino = DateTime.Now;
            this.Quantidade = 0;
            this.Status = "IN";
            // Set directly rather than looked up in Statuss.
            this.StatusNome = "Inicial";
            this.Ordem = "";
            this.Modelo = "";
            this.CodLote = "";
            this.Posicao = "ND";
            this.CustoMedio = 0;
            this.Proporcao = 1;
            this.SeqPedidoItem = "";
            this.Produto = new Produto();
        }
    }
}
