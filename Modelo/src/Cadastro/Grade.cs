/*
 * Holds one grid entry: a code, a name, color, size, gender and collection, plus one extra
 * attribute value in Outra with its label in OutraNome.
 */
namespace Modelo.Cadastro {
    public class Grade {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string Cor { get; set; }
        public string Tamanho { get; set; }
        public string Genero { get; set; }
        public string Colecao { get; set; }
        public string Outra { get; set; }
        public string OutraNome { get; set; }
        /// <summary>
        /// Every member starts as an empty string, so none is null.
        /// </summary>
        public Grade() {
            Codigo = "";
            Nome = "";
            Cor = "";
            Tamanho = "";
            Genero = "";
            Colecao = "";
            Outra = "";
            OutraNome = "";
        }
    }
}
