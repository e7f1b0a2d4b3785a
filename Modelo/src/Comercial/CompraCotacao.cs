/*
 * A purchase quotation: buyer identification and contact, collection and closing dates, a note,
 * and lists of invited suppliers, quoted products and received proposals. Both dates default to
 * the current date without time, evaluated when each instance is created. The lists are public
 * fields that start empty.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Comercial {
    public class CompraCotacao {
        public int Id { get; set; } = 0;
        public DateTime DataColeta { get; set; } = DateTime.Now.Date;
        public DateTime DataEncerramento { get; set; } = DateTime.Now.Date;
        public string CodComprador { get; set; } = "";
        public string ContatoComprador { get; set; } = "";
        public string TelefoneComprador { get; set; } = "";
        public string CidadeComprador { get; set; } = "";
        public string CompradorCompleto { get; set; } = "";
        public string Observacao { get; set; } = "";

        public List<CompraCotacaoFornecedor> Fornecedores = new();
        public List<CompraCotacaoProduto> Produtos = new();
        public List<CompraProposta> Propostas = new();
    }
}
