/*
 * Builds a print view of a quality-control report from a PcpCQLaudo, with product, lot, people,
 * status, dates and one CQExameLaudoImpressao per exam. The form fields FormularioCodigo,
 * FormularioNome, Elaborado, Revisado, Aprovado and Versao mirror PcpCQFormularios. The
 * constructor does not fill them, so callers set them afterwards.
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Producao
{
    public class CQLaudoImpressao
    {
        public int Numero { get; set; } = 0;
        public string ProdutoCodigo { get; set; } = string.Empty;
        public string ProdutoNome { get; set; } = string.Empty;
        public string LoteNumero { get; set; } = string.Empty;
        /// <summary>
        /// With the parameterless constructor every date reads as DateTime.MinValue until set.
        /// </summary>
        public DateTime LoteDataFabricacao { get; set; } = DateTime.MinValue;
        public DateTime LoteDataValidade { get; set; } = DateTime.MinValue;
        public string ResponsavelNome { get; set; } = string.Empty;
        public string AnalistaNome { get; set; } = string.Empty;
        public string Status { get; set; } = string.Empty;
        public DateTime DataEmissao { get; set; } = DateTime.MinValue;
        public DateTime DataAnalise { get; set; } = DateTime.MinValue;
        public DateTime DataLiberacao { get; set; } = DateTime.MinValue;
        public string Descricao { get; set; } = string.Empty;
        public string FormularioCodigo { get; set; } = string.Empty;
        public string FormularioNome { get; set; } = string.Empty;
        public string Elaborado { get; set; } = string.Empty;
        public string Revisado { get; set; } = string.Empty;
        public string Aprovado { get; set; } = string.Empty;
        public string Versao { get; set; } = string.Empty;

        public List<CQExameLaudoImpressao> ListaExames { get; set;} = new List<CQExameLaudoImpressao>();



        public CQLaudoImpressao()
        {

        }

        /// <summary>
        /// laudo, laudo.Lote and laudo.Exames must all be non-null, or this throws. The laudo's
        /// Numeracao, Revisor and Modelo are not carried over.
        /// </summary>
        public CQLaudoImpressao(PcpCQLaudo laudo)
        {
            this.Numero = laudo.Id;
            this.ProdutoCodigo = laudo.CodProduto;
            this.ProdutoNome = laudo.ProdutoNome;
            this.LoteNumero = laudo.Lote.CodLote;
            this.LoteDataFabricacao = laudo.Lote.DataFabricacao;
            this.LoteDataValidade = laudo.Lote.DataValidade;
            this.ResponsavelNome = laudo.Responsavel;
            this.AnalistaNome = laudo.Analista;
            // The laudo's Resultado code, such as "APROVADO", becomes Status, and its Data becomes
            // DataEmissao.
            this.Status = laudo.Resultado;
            this.DataEmissao = laudo.Data;
            this.DataLiberacao = laudo.DataLiberacao;
            this.DataAnalise = laudo.DataAnalise;
            this.Descricao = laudo.Descricao;
            // Select builds a new list of new exam objects, keeping the exam order. Later
            // additions to or removals from laudo.Exames do not show up here.
            this.ListaExames = laudo.Exames.Select(x=>new CQExameLaudoImpressao(x)).ToList();
        }
    }
}
