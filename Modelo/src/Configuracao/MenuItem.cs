/*
 * Describes one menu entry: its place in the menu tree through Codigo and CodigoSuperior, the
 * program it opens, and the S/N flags for including, changing, deleting and editing. Operacoes and
 * Tipos offer the codes to choose from.
 */
using Modelo.Cadastro;

namespace Modelo.Configuracao
{
    public class MenuItem
    {
        public string CodMenu { get; set; } = "";
        public int Grau { get; set; }
        public string Codigo { get; set; } = ""; // 1.0.3.1.1
        public string CodigoSuperior { get; set; } = ""; // Codigo do menu superior
        public string Tipo { get; set; } = "A"; //A - Analítico, S-Sintetico
        public string NomeTipo { get; set; } = "Analítico"; // Analítico, Sintético
        public string Funcionalidade { get; set; } = "";
        public string Programa { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Descricao { get; set; } = "";
        public string Incluir { get; set; } = "N"; // S, N
        public string Alterar { get; set; } = "N"; // S, N
        public string Excluir { get; set; } = "N"; // S, N
        public string Editar { get; set; } = "S"; // S, N

        public string Permissoes { get; set; } = "";
        public bool Existe { get; set; } = false;
     
        public MenuItem() { }

        public static Tupla[] Operacoes = { new Tupla("S", "Sim"), new Tupla("N", "Não") };
        /// <summary>
        /// Besides A and S, Tipos also offers F with the label Fantasma. NomeTipo is not derived
        /// from Tipo, so the matching label is set alongside it.
        /// </summary>
        public static Tupla[] Tipos = { new Tupla("A", "Analítico"), new Tupla("S", "Sintético"), new Tupla("F", "Fantasma") };
    }
}
