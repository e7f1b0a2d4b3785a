/*
 * Holds one tax rule as a plain data object with no behaviour of its own: identity and validity
 * fields, the tax data it carries, per-item amounts, and a long run of filter fields. Every member
 * is a public auto-property except Impostos, which is a field. Nothing here validates or links the
 * values, so any matching or applying of a rule happens in the code that reads them.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;

namespace Modelo.Configuracao
{
    /// <summary>
    /// One tax rule. Each filter pairs a single value with a "Lista" companion for several accepted
    /// values, such as CodNCM with NCMLista.
    /// </summary>
    public class RegraImposto
    {
        /// <summary>
        /// Existe is a plain flag that defaults to false, and nothing in this class sets it.
        /// </summary>
        public Boolean Existe { get; set; }
        public String Codigo { get; set; }
        public int Ordem { get; set; }
        public String Nome { get; set; }
        /// <summary>
        /// Imposto starts as a fresh instance rather than null, so callers can fill its members on
        /// a new rule without creating one first.
        /// </summary>
        public Imposto Imposto { get; set; } = new Imposto();
        public String CodTexto { get; set; }
        public String TextoTexto { get; set; }
        /// <summary>
        /// Data is kept apart from the validity dates and, like them, defaults to
        /// DateTime.MinValue.
        /// </summary>
        public DateTime Data { get; set; }
        /// <summary>
        /// Together with DataVigenciaFinal this marks when the rule is in force; both default to
        /// DateTime.MinValue if never set.
        /// </summary>
        public DateTime DataVigenciaInicial { set; get; }
        public DateTime DataVigenciaFinal { set; get; }
        public String SubstituidaPor { get; set; }
        /// <summary>
        /// Impostos is a public field, not a property, and starts as an empty list rather than
        /// null, so items can be added to it at once.
        /// </summary>
        public List<MVImposto> Impostos = new List<MVImposto>();
        /// <summary>
        /// Item, Valor, Desconto and MVA all start at zero until a caller sets them.
        /// </summary>
        public int Item { get; set; }
        public decimal Valor { get; set; }
        public decimal Desconto { get; set; }
        public decimal MVA { get; set; }
        public String Fato { get; set; }
        public String FatoLista { get; set; }
        public String Agente { get; set; }
        /// <summary>
        /// UFAgente has no "Lista" companion of its own, even though it sits between Agente and
        /// AgenteLista.
        /// </summary>
        public String UFAgente { get; set; }
        public String AgenteLista { get; set; }
        public String TipoNota { get; set; }
        /// <summary>
        /// TipoNotaLista is the only "Lista" string given a default, an empty string. Every other
        /// "Lista" field starts as null, so a fresh rule holds "" here but null in the others.
        /// </summary>
        public String TipoNotaLista { get; set; } = "";
        public String CodGrupoImposto { get; set; }
        public String GrupoImpostoLista { get; set; }
        public String CodTributacao { get; set; }
        public String CodTributacaoLista { get; set; }
        public String CodNCM { get; set; }
        public String NCMLista { get; set; }
        public String OrigemFiscal { get; set; }
        public String OrigemFiscalLista { get; set; }
        public String CodCFOP { get; set; }
        public String CFOPLista { get; set; }
        public String FlagDentroFora { get; set; }
        public String FlagDentroForaLista { get; set; }
        public String CodCCT { get; set; }
        public String CCTLista { get; set; }
        public String CodOperador { get; set; }
        public String OperadorLista { get; set; }
        public String Destinacao { get; set; }
        public String DestinacaoLista { get; set; }
        public String CodFilial { get; set; }
        public String FilialLista { get; set; }
        public String EstadoOrigem { get; set; }
        public String EstadoOrigemLista { get; set; }
        /// <summary>
        /// Unlike the other filters, MunicipioOrigem has no "Lista" companion and can hold only one
        /// value.
        /// </summary>
        public String MunicipioOrigem { get; set; }
        public String EstadoDestino { get; set; }
        public String EstadoDestinoLista { get; set; }
        public String Operacao { get; set; }
        public String OperacaoLista { get; set; }
        public String Categoria { get; set; }
        public String CategoriaLista { get; set; }
        public String CodProduto { get; set; }
        public String ProdutoLista { get; set; }
        public String Natureza { get; set; }
        public String NaturezaLista { get; set; }
        public String PerfilAgente { get; set; }
        public String PerfilAgenteLista { get; set; }
        public String Cest { get; set; }
        public String CestLista { get; set; }
        public String TipoContribuinte { get; set; }
        public String TipoContribuinteLista { get; set; }
        /// <summary>
        /// This class sets no format for the "Lista" strings, so how several values are separated
        /// is left to the code that fills and reads them.
        /// </summary>
        public String CSTPISCOFINS { get; set; }
        public String CSTPISCOFINSLista { get; set; }
    }
}
