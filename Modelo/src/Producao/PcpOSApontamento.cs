/*
 * Records one time entry against a phase of a production order. It holds the order and phase
 * numbers, the consumption and production operation and nature codes, the quantities produced and
 * non-conforming, the responsible user, and the status before and after the entry. The constructor
 * takes its defaults from the shared Generico and Comum values and stamps the current time.
 */
using System;
using Modelo.Cadastro;

namespace Modelo.Producao
{
    public class PcpOSApontamento
    {

        /// <summary>
        /// Declared as object, so its Nome/Codigo pairs can be read only through reflection or
        /// dynamic access, as data binding does. It includes code TT, which the order and phase
        /// status lists don't have.
        /// </summary>
        public static object Statuss = new[]
        {
            new { Nome = "Inicial", Codigo = "IN" },
            new { Nome = "Ativada", Codigo = "AT" },
            new { Nome = "Todas Ativada", Codigo = "TT" },
            new { Nome = "Execução", Codigo = "EX" },
            new { Nome = "Concluída", Codigo = "CN" },
            new { Nome = "Cancelada", Codigo = "CC" },
            new { Nome = "Paralizada", Codigo = "PZ" },
        };
        /// <summary>
        /// Holds the same seven codes as Statuss, in the same order, as a plain array for
        /// membership checks.
        /// </summary>
        public static string[] StatussValidos = { "IN", "AT", "TT", "EX", "CN", "CC", "PZ" };

        public int Seq { get; set; }
        public int NumOS { get; set; }
        public int SeqFase { get; set; }
        public string CodFase { get; set; }
        public string CodOperacaoConsumo { get; set; }
        public string CodOperacaoProducao { get; set; }
        public string CodNaturezaConsumo { get; set; }
        public string CodNaturezaProducao { get; set; }
        public string CodPosicao { get; set; }
        public string CodSerie { get; set; }
        public DateTime Data { get; set; }
        public string Responsavel { get; set; }
        public decimal QuantidadeProduzida { get; set; }
        public decimal QuantidadeNConformidade { get; set; }
        public Produto Produto { get; set; }
        public string Lote { get; set; }
        public string Motivo { get; set; }
        public string Texto { get; set; }
        public string StatusAtual { get; set; }
        public string StatusAtualNome { get; set; }
        public string StatusAnterior { get; set; }
        public string StatusAnteriorNome { get; set; }
        public string PedidoGravado { get; set; }
        public PcpOSApontamento()
        {
            this.Seq = 0;
            this.NumOS = 0;
            this.SeqFase = 0;
            this.CodFase = "";
            // Consumption and production start with the same operation and nature codes, and each
            // one is read from Generico when the object is built.
            this.CodOperacaoConsumo = Generico.Operacao;
            this.CodOperacaoProducao = Generico.Operacao;
            this.CodNaturezaConsumo = Generico.Natureza;
            this.CodNaturezaProducao = Generico.Natureza;
            this.CodPosicao = "ND";
            this.CodSerie = Generico.SerieInterna;
            this.Data = DateTime.Now;
            this.Responsavel = Comum.CodUsuario;
            this.QuantidadeProduzida = 0;
            this.QuantidadeNConformidade = 0;
            this.Produto = new Produto();
            this.Lote = Generico.Lote;
            this.Motivo = "";
            this.Texto = "";
            this.StatusAtual = "IN";
            this.StatusAtualNome = "Inicial";
            // Both the current and the previous status start at IN.
            this.StatusAnterior = "IN";
            this.StatusAnteriorNome = "Inicial";
            this.PedidoGravado = "";
        }
    }
}
