/*
 * Flat copy of one PcpOrcamentoApontamento for printing, with Seq exposed as Id; the copying
 * constructor and Converter give the same result and both need a non-null argument.
 */
using System;

namespace Modelo.Producao
{
    public class PcpOrcamentoApontamentoImpressao
    {
        public int Id { get; set; } = 0;
        /// <summary>
        /// Only the parameterless constructor leaves this at DateTime.MinValue; copies take the
        /// source's Data.
        /// </summary>
        public DateTime Data { get; set; } = DateTime.MinValue;
        public string Responsavel { get; set; } = "";
        public string Observacao { get; set; } = "";
        #region Métodos
        public PcpOrcamentoApontamentoImpressao() { }
        public PcpOrcamentoApontamentoImpressao(PcpOrcamentoApontamento apontamento)
        {
            Id = apontamento.Seq;
            Data = apontamento.Data;
            Responsavel = apontamento.Responsavel;
            Observacao = apontamento.Observacao;
        }

        public static PcpOrcamentoApontamentoImpressao Converter(PcpOrcamentoApontamento apontamento)
        {
            PcpOrcamentoApontamentoImpressao imp = new PcpOrcamentoApontamentoImpressao(apontamento);
            return imp;
        }
        #endregion
    }
}
