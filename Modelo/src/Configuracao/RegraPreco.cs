/*
 * RegraPreco is a plain mutable description of a price rule. It holds a code, an order, a name and
 * a base price, the X* correction and limit factors, and a number of decimals. It also holds
 * filter fields in single-value and "Lista" pairs, tax and cost percentages with matching Cab*
 * strings, and four unit-price results. Precoss is a static table of base-price codes and labels
 * that every instance shares. RegraPrecoAPI is a smaller variant whose properties start with
 * usable defaults. Neither class contains logic, so any validation or calculation has to happen
 * wherever these objects are filled in.
 */
using System;
using Modelo.Cadastro;

namespace Modelo.Configuracao
{
    public class RegraPreco
    {
        public String Codigo { get; set; }
        public int Ordem { get; set; }
        public String Nome { get; set; }
        public String PrecoBase { get; set; }
        /// <summary>
        /// None of these factors has an initializer, so in a new RegraPreco they all read as 0. Its
        /// strings read as null, and its DateTime fields read as DateTime.MinValue.
        /// </summary>
        public decimal XCorrecao { get; set; }
        public decimal XMinimo { get; set; }
        public decimal XMinimoBloqueio { get; set; }
        public decimal XMaximo { get; set; }
        public int Decimais { get; set; }
        public String CodTabPreco { get; set; }

        /// <summary>
        /// Each criterion comes as a pair: a single value such as IdAgente and a companion list
        /// such as AgenteLista. The format of the list strings is not defined in this class.
        /// </summary>
        public String Fato { get; set; }
        public String FatoLista { get; set; }
        public DateTime Data { get; set; }
        public DateTime Validade { get; set; }
        public String IdAgente { get; set; }
        public String AgenteLista { get; set; }
        public String TipoNota { get; set; }
        public String TipoNotaLista { get; set; }
        public String IdGrupoPrecoAgente { get; set; }
        public String GrupoPrecoAgenteLista { get; set; }
        public String IdNCM { get; set; }
        public String NCMLista { get; set; }
        public String IdUsuario { get; set; }
        public String UsuarioLista { get; set; }
        public String Destinacao { get; set; }
        public String DestinacaoLista { get; set; }
        public String IdFilial { get; set; }
        public String FilialLista { get; set; }
        public String EstadoOrigem { get; set; }
        public String EstadoOrigemLista { get; set; }
        public String EstadoDestino { get; set; }
        public String EstadoDestinoLista { get; set; }
        public String IdOperacao { get; set; }
        public String OperacaoLista { get; set; }
        public String IdCategoria { get; set; }
        public String CategoriaLista { get; set; }
        public String IdProduto { get; set; }
        public String ProdutoLista { get; set; }
        public String IdFornecedor { get; set; }
        public String FornecedorLista { get; set; }
        public String IdNatureza { get; set; }
        public String NaturezaLista { get; set; }
        public String IdVendedor { get; set; }
        public String VendedorLista { get; set; }
        public String IdTerritorio { get; set; }
        public String TerritorioLista { get; set; }
        public String IdGrupoPreco { get; set; }
        public String GrupoPrecoLista { get; set; }
        public String TipoProduto { get; set; }
        public String TipoProdutoLista { get; set; }
        public String CodTributacao { get; set; }
        public String CodTributacaoLista { get; set; }
        public String CodGrupoImposto { get; set; }
        public String GrupoImpostoLista { get; set; }
        /// <summary>
        /// These are the percentages and multiplier for the rule, all stored as decimals. Each tax
        /// or cost item from Comissao through Outros has a Cab* string field with the same suffix,
        /// but Markup, Margem and Multiplicador do not.
        /// </summary>
        public decimal Markup { get; set; }
        public decimal Margem { get; set; }
        public decimal Comissao { get; set; }
        public decimal CustoFixo { get; set; }
        public decimal IPI { get; set; }
        public decimal ICMS { get; set; }
        public decimal ST { get; set; }
        public decimal MVA { get; set; }
        public decimal PIS { get; set; }
        public decimal COFINS { get; set; }
        public decimal Outros { get; set; }
        public decimal Multiplicador { get; set; }
        public String CabComissao { get; set; }
        public String CabCustoFixo { get; set; }
        public String CabIPI { get; set; }
        public String CabICMS { get; set; }
        public String CabST { get; set; }
        public String CabMVA { get; set; }
        public String CabPIS { get; set; }
        public String CabCOFINS { get; set; }
        public String CabOutros { get; set; }
        /// <summary>
        /// These four results follow the naming pattern of XCorrecao, XMinimo, XMinimoBloqueio and
        /// XMaximo. Nothing in this class computes them, so they stay at 0 until a caller sets
        /// them.
        /// </summary>
        public decimal PrecoUnitTab { get; set; }
        public decimal PrecoUnitTabMin { get; set; }
        public decimal PrecoUnitTabBloqueio { get; set; }
        public decimal PrecoUnitTabMax { get; set; }

        /// <summary>
        /// This is a public static array of ten code and label entries that all instances share.
        /// Because it is an array field, any caller can replace an element, and every other reader
        /// in the process will see that change.
        /// </summary>
        public static Tupla[] Precoss = {
            new Tupla("PVD1", "Preço 1"),
            new Tupla("PVD2", "Preço 2"),
            new Tupla("PVD3", "Preço 3"),
            new Tupla("PVD4", "Preço 4"),
            new Tupla("CST", "Custo"),
            new Tupla("CMD", "Custo Médio"),
            new Tupla("CVD", "Custo de Venda"),
            new Tupla("PENT", "Preço de Entrada"),
            new Tupla("TAB", "Tabela de Preços"), 
            new Tupla("CONT", "Contrato") 
        };
         
    }

    /// <summary>
    /// This is a reduced shape of a price rule, where strings default to empty rather than null.
    /// FatorCorrecaoPreco defaults to 1, FatorDescontoMaximo to 0 and FatorAcrescimoPreco to 999,
    /// so a new object starts with those values before any caller sets them.
    /// </summary>
    public class RegraPrecoAPI
    {
        public string Codigo { get; set; } = string.Empty;
        public string Nome { get; set; } = string.Empty;
        public string PrecoBase { get; set; } = string.Empty;
        public string TabelaPrecoCodigo { get; set; } = string.Empty;
        public decimal FatorCorrecaoPreco { get; set; } = 1;
        public decimal FatorDescontoMaximo { get; set; } = 0;
        public decimal FatorAcrescimoPreco { get; set; } = 999;
        public Int32 Ordem { get; set; }
        /// <summary>
        /// DateTime.Now is read each time an instance is created, so every object gets its own
        /// local time plus one year. AddYears moves a leap-day start to the last valid day of that
        /// month in the target year.
        /// </summary>
        public DateTime Validade { get; set; } = DateTime.Now.AddYears(1);

        // Aqui iremos armazenar as concatenações do 
        //campo de multilista

        public string AgenteLista { get; set; } = string.Empty;
        /// <summary>
        /// These list fields start as empty strings, so concatenating onto them never starts from
        /// null.
        /// </summary>
        public string GrupoPrecoAgenteLista { get; set; } = string.Empty;
        public string NCMLista { get; set; } = string.Empty;
        public string EstadoDestinoLista { get; set; } = string.Empty;
        public string ProdutoLista { get; set; } = string.Empty;
        public string VendedorLista { get; set; } = string.Empty;
        public string TerritorioLista { get; set; } = string.Empty;
        public string TipoProdutoLista { get; set; } = string.Empty;
        
    }
}
