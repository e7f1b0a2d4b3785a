/*
 * Holds a quality-control report for one product lot: the people involved, the overall result, its
 * dates, a Modelum and the list of exam results. Resultados pairs display names with the codes for
 * Resultado. ResultadosValidos holds the same three codes in a different order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Modelo.Configuracao;

namespace Modelo.Producao
{
    public class PcpCQLaudo
    {
        public int Id { get; set; } = 0;
        public string Numeracao { get; set; } = "";
        public string CodProduto { get; set; } = "";
        public string ProdutoNome { get; set; } = "";
        /// <summary>
        /// Lote starts as a new ProdutoLote, so code that reads Lote fields, such as
        /// CQLaudoImpressao, meets no null unless Lote is replaced.
        /// </summary>
        public Cadastro.ProdutoLote Lote { get; set; } = new Cadastro.ProdutoLote();
        public string Responsavel { get; set; } = "";
        public string Analista { get; set; } = "";
        public string Revisor { get; set; } = "";
        /// <summary>
        /// New reports start as "A FAZER", the first entry of Resultados.
        /// </summary>
        public string Resultado { get; set; } = "A FAZER";
        /// <summary>
        /// These dates take DateTime.Now including the time of day, unlike the date-only defaults
        /// elsewhere in the model.
        /// </summary>
        public DateTime Data { get; set; } = DateTime.Now;
        public DateTime DataLiberacao { get; set; } = DateTime.Now;
        public DateTime DataAnalise { get; set; } = DateTime.Now;
        public string Descricao { get; set; } = "";
        public Modelum Modelo { get; set; } = new Modelum();
        public IList<PcpCQLaudoExame> Exames = new List<PcpCQLaudoExame>();
      

        public PcpCQLaudo()
        {
        }

        public static object Resultados = new[]
        {
            new { Nome ="A Fazer", Codigo = "A FAZER"},
            new { Nome ="Reprovado", Codigo = "REPROVADO"},
            new { Nome ="Aprovado", Codigo = "APROVADO"},
        };
        public static string[] ResultadosValidos = { "A FAZER", "APROVADO", "REPROVADO" };
    }
}
