/*
 * Describes a cost center with its contact details, address and warehouse flags, and keeps the
 * static code lists that screens use to fill its Status, Tipo and Armazenador choices.
 */
using System;

namespace Modelo.Cadastro
{
    /// <summary>
    /// Cost center. Code and name both default to Modelo.Cadastro.Generico.CCusto, and the branch code is
    /// taken from Comum.CodFilial when the object is built.
    /// </summary>
    public class CCusto
    {
        public String Codigo { get; set; } = Modelo.Cadastro.Generico.CCusto;
        public String Nome { get; set; } = Modelo.Cadastro.Generico.CCusto;
        public String NomeReduzido { get; set; } = "";
        public Decimal Limite { get; set; } = 0;
        public CliforEndereco Variante { get; set; } = new CliforEndereco();
        public Endereco Endereco { get; set; } = new Endereco();
        public String Status { get; set; } = "A";
        public String StatusNome { get; set; } = "Ativo";
        public String Tipo { get; set; } = "A";
        public String TipoNome { get; set; } = "Administrativo";
        public String CodFilial { get; set; } = Comum.CodFilial;
        public String Responsavel { get; set; } = "";
        public String Contato { get; set; } = "";
        public String Telefone { get; set; } = "";
        public String EnderecoWMS { get; set; } = "";
        public String Estado { get; set; } = "MG";
        public String Armazenador { get; set; } = "S";
        public String Fantasma { get; set; } = "";

        public CCusto()
        {
        }

        /// <summary>
        /// Code and name of the cost center, for lists.
        /// </summary>
        public static explicit operator Configuracao.CodigoNomeModelo(CCusto c)
        {
            // A null c throws NullReferenceException here, since nothing checks it before the
            // member reads.
            return new Configuracao.CodigoNomeModelo(c.Codigo, c.Nome);
        }

        /// <summary>
        /// Typed as Object, so callers cannot see the anonymous Nome/Valor element type without a
        /// cast or serialization; its codes must stay the same as those in ArmazenadoresValidos.
        /// </summary>
        public static Object Armazenadores = new[]
		{
			new { Nome = "Sim", Valor = "S" },
			new { Nome = "Não", Valor = "N" }
		};

        public static String[] ArmazenadoresValidos = new[]
		{
			"S", "N"
		};

        /// <summary>
        /// Has the same shape as Armazenadores; the default Status "A" and StatusNome "Ativo" match
        /// its first entry, and StatussValidos lists the same codes.
        /// </summary>
        public static Object Statuss = new[]
		{
			new { Nome = "Ativo", Valor = "A" },
			new { Nome = "Inativo", Valor = "I" }
		};

        public static String[] StatussValidos = new[]
		{
			"A", "I"
		};

        /// <summary>
        /// The default Tipo "A" with TipoNome "Administrativo" is the first pair here; if the Tipo
        /// default changes, TipoNome must change with it.
        /// </summary>
        public static Tupla[] Tipos = new Tupla[]
	    {
		    new Tupla("A", "Administrativo"),
		    new Tupla("P", "Produtivo"),
		    new Tupla("T", "Terceiros"),
		    new Tupla("S", "Segregador")
	    };
    }
}
