/*
 * Holds the filter criteria for searching purchase requests. These are a date range, several text
 * lists of ids, products, approvals, requesters, origins and cost centers, and four status flags.
 * By default every list is empty and every status flag is true.
 */
using System;

namespace Modelo.Comercial
{
    public class CompraSolicitacaoSelecao
    {
        public DateTime DataInferior { get; set; } = DateTime.Now.Date;
        public DateTime DataSuperior { get; set; } = DateTime.Now.Date;

        public string IdsLista { get; set; } = "";
        public string ProdutosLista { get; set; } = "";
        public string LiberacoesLista { get; set; } = "";
        public string SolicitantesLista { get; set; } = "";
        public string IdOrigemLista { get; set; } = "";
        public string CCustosLista { get; set; } = "";


        /// <summary>
        /// All four flags start true.
        /// </summary>
        public bool StatusAberto { get; set; } = true;
        public bool StatusCotado { get; set; } = true;
        public bool StatusPedido { get; set; } = true;
        public bool StatusRecebido { get; set; } = true;
    }
}
