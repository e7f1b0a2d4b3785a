/*
 * Holds a list of Tupla entries stored for one user code and one feature name.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace Modelo.Cadastro {
    public class Memoria {
        public List<Tupla> Memorias;
        public string CodUsuario { get; set; }
        public string Funcionalidade { get; set; }
        /// <summary>
        /// Takes the user code from Comum.CodUsuario at construction time and leaves the feature
        /// name empty.
        /// </summary>
        public Memoria() {
            CodUsuario = Comum.CodUsuario;
            Funcionalidade = "";
            Memorias = new List<Tupla>();
        }
        /// <summary>
        /// Stores both arguments exactly as given, with no trimming or null check.
        /// </summary>
        public Memoria(string usuario, string funcionalidade) {
            CodUsuario = usuario;
            Funcionalidade = funcionalidade;
            Memorias = new List<Tupla>();
        }
    }
}
