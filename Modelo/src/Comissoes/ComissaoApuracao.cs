/*
 * Groups a list of Comissao objects with a date range, code/name pairs for origin and status, list
 * strings and two day counts.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;

namespace Modelo.Comissoes
{
    public class ComissaoApuracao
    {
        public static Tupla[] Origens = new Tupla[3] { new Tupla("V", "Venda"), new Tupla("R", "Recebimento"), new Tupla("M", "Meta") };
        public static Tupla[] Statuss = new Tupla[2] { new Tupla("A", "Aberta"), new Tupla("F", "Fechada") };
        /// <summary>
        /// Nothing here has an initializer, so Comissoes and the string properties start as null
        /// and the dates as DateTime.MinValue, unlike the empty defaults in the other classes.
        /// </summary>
        public List<Comissao> Comissoes;
        public long id { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public String Origem { get; set; }
        public String OrigemNome { get; set; }
        public String Status { get; set; }
        public String StatusNome { get; set; }
        public String FiliaisLista { get; set; }
        public String VendedoresLista { get; set; }
        public String TiposLista { get; set; }
        public int DiasUteis { get; set; }
        public int DiasUteisMeta { get; set; }
    }
}
