/*
 * Holds a payment holder record (bank, cashier, collector and the like) with its address, and the
 * static code/label tables for its Pessoa, Status and Tipo fields.
 */
using System;

namespace Modelo.Cadastro
{
    /// <summary>
    /// Payment holder record. The parameterless constructor yields the default "Própria" holder, a
    /// legal-entity bank, keyed by Modelo.Cadastro.Generico.Carteira.
    /// </summary>
    public class Carteira
    {
        public String Codigo { get; set; } = "";
        public String Nome { get; set; }
        public String NomeReduzido { get; set; }
        public String Pessoa { get; set; }
        public String PessoaNome { get; set; }
        public String Status { get; set; }
        public String StatusNome { get; set; }
        public String Tipo { get; set; }
        public String TipoNome { get; set; }
        public String CNPJ { get; set; }
        public String InscEst { get; set; }
        public String TipoDoc { get; set; }
        public String Doc { get; set; }
        public Modelo.Cadastro.Endereco Endereco { get; set; } = new Modelo.Cadastro.Endereco();
        public String CodModelo { get; set; }

        public Carteira()
        {
            this.Codigo = Modelo.Cadastro.Generico.Carteira;
            this.Nome = "Própria";
            this.NomeReduzido = "";
            this.Pessoa = "J";
            this.PessoaNome = "Jurídica";
            this.Status = "A";
            this.StatusNome = "Ativo";
            this.Tipo = "B";
            this.TipoNome = "Banco";
            // The document fields start empty rather than null, so callers can compare or
            // concatenate them without null checks.
            this.CNPJ = "";
            this.InscEst = "";
            this.TipoDoc = "";
            this.Doc = "";
            // Replaces the Endereco the property initializer already built, so each Carteira owns
            // a separate address object.
            this.Endereco = new Cadastro.Endereco();
            this.CodModelo = "";
        }

        /// <summary>
        /// The default Pessoa "J" and PessoaNome "Jurídica" come from this table; a code and its
        /// name field must be changed together.
        /// </summary>
        public static Tupla[] Pessoas = new Tupla[]
		{
		    new Tupla("F", "Física"),
		    new Tupla("J", "Jurídica")
        };

        public static Tupla[] Statuss = new Tupla[]
	    {
		    new Tupla("A", "Ativo"),
		    new Tupla("I", "Inativo")
	    };

        /// <summary>
        /// The constructor's Tipo "B"/"Banco" is the third pair here; the code letters are not
        /// always initials, e.g. "R" is Cobrador and "X" is Caixa.
        /// </summary>
        public static Tupla[] Tipos = new Tupla[]
	    {
		    new Tupla("C", "Carteira"),
		    new Tupla("T", "Tesouraria"),
		    new Tupla("B", "Banco"),
		    new Tupla("R", "Cobrador"),
		    new Tupla("X", "Caixa"),
		    new Tupla("A", "Advogado"),
		    new Tupla("S", "SPC")
	    };
    }
}
