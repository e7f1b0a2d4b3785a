/*
 * Holds one CFOP selection rule: the CFOP it yields, a counterpart CFOP, an order and a set of
 * criteria, each stored as a value plus a Lista string. The constructor sets every criterion value
 * to "" and its Lista to "*", except PerfilAgente, which starts at "1". It also creates two empty
 * CFOP objects, so neither CFOP property is null. Convenio and FlagDentro get their defaults from
 * initializers instead, and Convenios lists the codes for Convenio.
 */
using Modelo.Cadastro;

namespace Modelo.Configuracao
{
    public class RegraCFOP
    {
        public string Codigo { get; set; }
        public CFOP CFOP { get; set; }
        public CFOP CFOPContraPartida { get; set; }
        public int Ordem { get; set; }
        public string Nome { get; set; }
        public string Fato { get; set; }
        public string FatoLista { get; set; }
        public string Agente { get; set; }
        public string AgenteLista { get; set; }
        public string TipoNota { get; set; }
        public string TipoNotaLista { get; set; }
        public string CodGrupoImposto { get; set; }
        public string GrupoImpostoLista { get; set; }
        public string CodTributacao { get; set; }
        public string CodTributacaoLista { get; set; }
        public string NCM { get; set; }
        public string NCMLista { get; set; }
        public string Filial { get; set; }
        public string FilialLista { get; set; }
        public string EstadoOrigem { get; set; }
        public string EstadoOrigemLista { get; set; }
        public string EstadoDestino { get; set; }
        public string EstadoDestinoLista { get; set; }
        public string Operacao { get; set; }
        public string OperacaoLista { get; set; }
        public string TipoProduto { get; set; }
        public string TipoProdutoLista { get; set; }
        public string Produto { get; set; }
        public string ProdutoLista { get; set; }
        public string Natureza { get; set; }
        public string NaturezaLista { get; set; }
        public string Cest { get; set; }
        public string CestLista { get; set; }
        public string PerfilAgente { get; set; }
        public string PerfilAgenteLista { get; set; }
        public string TipoContribuinte { get; set; }
        public string TipoContribuinteLista { get; set; }
        /// <summary>
        /// Initializers run before the constructor body, and the body does not touch these four
        /// properties. ConvenioLista starts at "", unlike the "*" that every Lista set in the
        /// constructor receives.
        /// </summary>
        public string Convenio { get; set; } = "";
        public string ConvenioLista { get; set; } = "";
        public string FlagDentro { get; set; } = "S";
        public string FlagDentroLista { get; set; } = "*";

        /// <summary>
        /// Code/description pairs for Convenio: "S" means the agreement exists and "N" means it
        /// does not.
        /// </summary>
        public static Modelo.Cadastro.Tupla[] Convenios = {
            new Modelo.Cadastro.Tupla("S", "Tem Convênio"),
            new Modelo.Cadastro.Tupla("N", "Não Tem Convênio"),
        };

        /// <summary>
        /// A criterion added to the class later needs its own assignment here or an initializer;
        /// without one it stays null, unlike the Convenio and FlagDentro properties above.
        /// </summary>
        public RegraCFOP()
        {
            this.Codigo = "";
            // Each new rule gets its own CFOP objects, so changing the CFOP members of one rule
            // does not affect another rule.
            this.CFOP = new CFOP();
            this.CFOPContraPartida = new CFOP();
            this.Ordem = 0;
            this.Nome = "";
            this.Fato = "";
            this.FatoLista = "*";
            this.Agente = "";
            this.AgenteLista = "*";
            this.TipoNota = "";
            this.TipoNotaLista = "*";
            this.CodGrupoImposto = "";
            this.GrupoImpostoLista = "*";
            this.CodTributacao = "";
            this.CodTributacaoLista = "*";
            this.NCM = "";
            this.NCMLista = "*";
            this.Filial = "";
            this.FilialLista = "*";
            this.EstadoOrigem = "";
            this.EstadoOrigemLista = "*";
            this.EstadoDestino = "";
            this.EstadoDestinoLista = "*";
            this.Operacao = "";
            this.OperacaoLista = "*";
            this.TipoProduto = "";
            this.TipoProdutoLista = "*";
            this.Produto = "";
            this.ProdutoLista = "*";
            this.Natureza = "";
            this.NaturezaLista = "*";
            this.Cest = "";
            this.CestLista = "*";
            this.PerfilAgente = "1";
            this.PerfilAgenteLista = "*";
            this.TipoContribuinte = "";
            this.TipoContribuinteLista = "*";
        }
    }
}
