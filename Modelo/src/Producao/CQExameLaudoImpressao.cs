/*
 * Flattens one exam result of a quality-control report into plain fields for printing. The copy
 * constructor takes a PcpCQLaudoExame and copies its values, renaming CodExame to Codigo and
 * NomeExame to Nome. The parameterless constructor leaves every string empty and the number at 0.
 */
using Modelo.Cadastro;

namespace Modelo.Producao
{
    public class CQExameLaudoImpressao
    {
        public string Codigo { get; set; } = string.Empty;
        public string Nome { get; set; } = string.Empty;
        public string Metodologia { get; set; } = string.Empty;
        public string Descricao { get; set; } = string.Empty;
        public string Resultado { get; set; } = string.Empty;
        public string Especificacao { get; set; } = string.Empty;

        private decimal fResultadoNumerico = 0;
        public decimal ResultadoNumerico { get => fResultadoNumerico; set => fResultadoNumerico = value; }
        public string ResultadoDescritivo { get; set; } = string.Empty;



        public CQExameLaudoImpressao()
        {
        }


        /// <summary>
        /// exame must not be null, or the first assignment throws NullReferenceException. Any null
        /// string on exame overwrites the empty default here.
        /// </summary>
        public CQExameLaudoImpressao(PcpCQLaudoExame exame)
        {
            this.Codigo = exame.CodExame;
            this.Nome = exame.NomeExame;
            this.Metodologia = exame.Metodologia;
            this.Descricao = exame.Descricao;
            this.Resultado = exame.Resultado;
            this.Especificacao = exame.Especificacao;
            this.ResultadoNumerico = exame.ResultadoNumerico;
            this.ResultadoDescritivo = exame.ResultadoDescritivo;
        }
    }
}
