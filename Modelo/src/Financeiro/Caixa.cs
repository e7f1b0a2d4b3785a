/*
 * Holds cash and bank account records with their balances and filial, and per-species balance
 * rows. Defaults come from the shared Generico and Comum values. Tiposs lists the account type
 * codes with their display names.
 */
using Modelo.Cadastro;

namespace Modelo.Financeiro
{
    public class Caixa
    {
        public string Codigo { get; set; } = Generico.ContaCaixa;
        public string Nome { get; set; } = "" ;
        public decimal Saldo { get; set; } = 0;
        public decimal SaldoBloqueado { get; set; } = 0;
        public decimal LimiteCredito { get; set; } = 0;
        /// <summary>
        /// The default type "C" matches the default TipoNome "Caixa" in Tiposs, and the two should
        /// be changed together.
        /// </summary>
        public string Tipo { get; set; } = "C" ;
        public string TipoNome { get; set; } = "Caixa";
        public string CodFilial { get; set; } = Comum.CodFilial;
        /// <summary>
        /// This defaults to the filial code, not a name, until it is set.
        /// </summary>
        public string NomeFilial { get; set; } = Comum.CodFilial;
        public string CodCaixaUsuario { get; set; } = "";

        public Caixa() { }

        public static Modelo.Cadastro.Tupla[] Tiposs = new Modelo.Cadastro.Tupla[]
        {
                new ("T", "Tesouraria"),
                new ("B", "Bancária"),
                new ("C", "Caixa"),
                new ("I", "Investimento"),
                new ("P", "Poupança"),
        };
    }

    /// <summary>
    /// One species' movement and balance figures for a cash account, keyed by CodCaixa and
    /// CodEspecie.
    /// </summary>
    public class CaixaEspecie
    {
        public string CodCaixa { get; set; } = ""; 
        public string CodEspecie { get; set; } = "";
        public string NomeEspecie { get; set; } = "";
        public decimal Anterior { get; set; } = 0;
        public decimal Posterior { get; set; } = 0;
        public decimal Saques { get; set; } = 0;
        public decimal Depositos { get; set; } = 0;
        public decimal Atual { get; set; } = 0;
        public decimal Saldo { get; set; } = 0;

        public CaixaEspecie() { }
        
    }
}
