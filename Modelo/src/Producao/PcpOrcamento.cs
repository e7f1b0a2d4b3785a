/*
 * Holds one production budget as a mutable object: header codes, product, client, dates, amounts,
 * free texts, links to the OS, Nota, Pedido, Requisicao and Condicao objects, and lists of items,
 * notes and purchase requests. Every reference and list starts as a new empty object and every
 * string starts with text, so callers can read members without null checks unless something later
 * assigns null. No amount is computed here. PcpOrcamentoImpressao reads these values to build the
 * printable copy.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo.Comercial;

namespace Modelo.Producao
{
    public class PcpOrcamento
    {
        public int Id { get; set; } = 0;
        /// <summary>
        /// Comum.CodFilial is read when the instance is created, so later changes to it do not
        /// affect an existing budget.
        /// </summary>
        public string CodFilial { get; set; } = Comum.CodFilial;
        /// <summary>
        /// Tipo/TipoNome and Status/StatusNome are separate properties with matching defaults;
        /// nothing here keeps them in step, so code that changes a code must also set its name, for
        /// example from Tipos or Statuss.
        /// </summary>
        public string Tipo { get; set; } = "P";
        public string TipoNome { get; set; } = "Padrão";
        public string Status { get; set; } = "A";
        public string StatusNome { get; set; } = "Aberto";
        public Produto Produto { get; set; } = new();
        public string ProdutoNome { get; set; } = "";
        public DateTime DataOrcamento { get; set; } = DateTime.Now;
        /// <summary>
        /// Uses its own DateTime.Now call, so it is thirty days after construction and does not
        /// follow later changes to DataOrcamento.
        /// </summary>
        public DateTime DataValidade { get; set; } = DateTime.Now.AddDays(30);
        public CliFor Cliente { get; set; } = new();
        public string CodVendedor { get; set; } = "";
        public string CodCorretor { get; set; } = "";
        public string CodCCusto { get; set; } = "";
        private decimal _Quantidade = 0;
        public decimal Quantidade { get => _Quantidade; set => _Quantidade = value; }
        private decimal _VrUnitario = 0;
        public decimal VrUnitario { get => _VrUnitario; set => _VrUnitario = value; }
        private decimal _VrPecas = 0;
        public decimal VrPecas { get => _VrPecas; set => _VrPecas = value; }
        private decimal _VrServico = 0;
        public decimal VrServico { get => _VrServico; set => _VrServico = value; }
        private decimal _Acrescimo = 0;
        public decimal Acrescimo { get => _Acrescimo; set => _Acrescimo = value; }
        private decimal _AcrescimoPerc = 0;
        public decimal AcrescimoPerc { get => _AcrescimoPerc; set => _AcrescimoPerc = value; }
        private decimal _Desconto = 0;
        public decimal Desconto { get => _Desconto; set => _Desconto = value; }
        private decimal _DescontoPerc = 0;
        public decimal DescontoPerc { get => _DescontoPerc; set => _DescontoPerc = value; }
        /// <summary>
        /// Valor is stored as given and is not derived from Quantidade, VrUnitario, the parts and
        /// service values or the surcharge and discount fields.
        /// </summary>
        private decimal _Valor = 0;
        public decimal Valor { get => _Valor; set => _Valor = value; }
        public string Descricao { get; set; } = "";
        public string TextoMotivo { get; set; } = "";
        public string TextoDiagnostico { get; set; } = "";
        public string TextoAcao { get; set; } = "";
        public PcpOS OS { get; set; } = new();
        public MV Nota { get; set; } = new();
        public Pedido Pedido { get; set; } = new();
        public Pedido Requisicao { get; set; } = new();
        public CondicaoPagamento Condicao { get; set; } = new();
        public string Series { get; set; } = "";
        public Configuracao.Modelum Modelo { get; set; } = new();
        /// <summary>
        /// Itens, Apontamentos and Solicitacoes are public fields rather than properties; they
        /// start empty but can be replaced, even with null.
        /// </summary>
        public IList<PcpOrcamentoItem> Itens = new List<PcpOrcamentoItem>();
        public IList<PcpOrcamentoApontamento> Apontamentos = new List<PcpOrcamentoApontamento>();
        public IList<CompraSolicitacao> Solicitacoes = new List<CompraSolicitacao>();
        public PcpOrcamento() { }
        /// <summary>
        /// Lookup pairs of one-letter code and display name for Tipo and Status; the defaults above
        /// match the first entry of each.
        /// </summary>
        public static Tupla[] 
            Tipos = {
                new Tupla("P","Padrão"),
                new Tupla("O","Oficina"),
                new Tupla("M","Manutenção"),
                new Tupla("G","Garantia")
                },
            Statuss = {
                new Tupla("A", "Aberto"),
                new Tupla("F", "Fechado")
            };
    }
}
