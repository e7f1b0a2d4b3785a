/*
 * Holds a credit category with limit, delay, term and discount bounds; the defaults set each
 * maximum high (9999 days, 99999999 in value, 100 percent) and each minimum to 0.
 */
using System;

namespace Modelo.Cadastro
{
    public class CatCredito
    {
        public String Codigo { get; set; } = Generico.CatCredito;
		public String Nome { get; set; } = "";
	    public Decimal Limite { get; set; } = 99999999;
	    public Int32 AtrasoMaximo { get; set; } = 9999;
	    public Int32 AtrasoPendente { get; set; } = 9999;
	    public Int32 PrazoMaximo { get; set; } = 9999;
	    public Int32 PrazoMinimo { get; set; } = 0;
	    public Int32 DiasSemCompras { get; set; } = 36000;
	    public Decimal PercDescMin { get; set; } = 0;
	    public Decimal PercDescMax { get; set; } = 100;
	    public Decimal VrDescMax { get; set; } = 99999999;
	    public String Status { get; set; } = "A";
	    public String StatusNome { get; set; } = "Ativo";
	    public String Classe { get; set; } = "N";
	    public String ClasseNome { get; set; } = "Normal";
	    public Decimal LimiteMensal { get; set; } = 99999999;

        public CatCredito()
        {
        }

        /// <summary>
        /// Unlike the other status tables, this one adds a third state, "B" for Bloqueada.
        /// </summary>
        public static Tupla[] Statuss = new Tupla[]
	    {
		    new Tupla("A", "Ativo"),
		    new Tupla("I", "Inativo"),
		    new Tupla("B", "Bloqueada")
	    };

        /// <summary>
        /// Classe defaults to "N", the first pair here, with ClasseNome "Normal".
        /// </summary>
        public static Tupla[] Classes = new Tupla[]
	    {
		    new Tupla("N", "Normal"),
		    new Tupla("E", "Especial"),
		    new Tupla("S", "Super Especial")
	    };
    }
}
