/*
 * Builds the twelve months in calendar order, each with a two-digit numeral, a full Portuguese
 * name and a three-letter abbreviation.
 */
using System.Collections.Generic;

namespace Modelo.Cadastro {
    public class Mes {
        public List<MesDefinicoes> Meses;

        /// <summary>
        /// Each Mes instance builds its own new list, so changing one instance's Meses leaves the
        /// others untouched.
        /// </summary>
        public Mes() {
            List<MesDefinicoes> m = new List<MesDefinicoes>();
            // A month's index in Meses is its number minus one; for example, Meses[2].Numeral is
            // "03" and Meses[2].Nome is "Março".
            m.Add(new MesDefinicoes("01", "Janeiro", "Jan"));
            m.Add(new MesDefinicoes("02", "Fevereiro", "Fev"));
            m.Add(new MesDefinicoes("03", "Março", "Mar"));
            m.Add(new MesDefinicoes("04", "Abril", "Abr"));
            m.Add(new MesDefinicoes("05", "Maio", "Mai"));
            m.Add(new MesDefinicoes("06", "Junho", "Jun"));
            m.Add(new MesDefinicoes("07", "Julho", "Jul"));
            m.Add(new MesDefinicoes("08", "Agosto", "Ago"));
            m.Add(new MesDefinicoes("09", "Setembro", "Set"));
            m.Add(new MesDefinicoes("10", "Outubro", "Out"));
            m.Add(new MesDefinicoes("11", "Novembro", "Nov"));
            m.Add(new MesDefinicoes("12", "Dezembro", "Dez"));
            Meses = m;
        }
    }
    public class MesDefinicoes {
        public string Numeral { get; set; }
        public string Abreviado { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// The parameters come in the order numeral, name, abbreviation, unlike the property order,
        /// so a call is new MesDefinicoes("03", "Março", "Mar").
        /// </summary>
        public MesDefinicoes(string numeral, string nome, string abreviado) {
            Numeral = numeral;
            Nome = nome;
            Abreviado = abreviado;
        }
    }
}
