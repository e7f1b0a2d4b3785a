/*
 * Municipality with a code, a name, a state and a country, keyed by its code.
 */
namespace Modelo.Cadastro {
    // CHAVE = CODIGO 
    public class Municipio {
        public string Codigo { get; set; }              //	PK_CODMUNICIPIO	VARCHAR2(7 CHAR)
        public string Nome { get; set; }                //	MUNICIPIO	VARCHAR2(50 CHAR)
        public string Estado { get; set; }              //	FK_ESTADO	VARCHAR2(4 CHAR)
        public string Pais { get; set; }  
        /// <summary>
        /// With no arguments, fills in one fixed municipality in MG.
        /// </summary>
        public Municipio() {
            Codigo = "3107406";
            Nome = "Bom Despacho";
            Estado = "MG";
            Pais = "BRASIL";
        }
        /// <summary>
        /// Trims the code, and a null code stays null because of ?. ; name and state start empty.
        /// </summary>
        public Municipio(string codigo) {
            Codigo = codigo?.Trim();
            Nome = "";
            Estado = "";
            Pais = "BRASIL";
        }
        /// <summary>
        /// Strips accents from the name and upper-cases it, and trims and upper-cases uf, with a
        /// null uf giving "". Pais is never set here, so it stays null, unlike in the other two
        /// constructors.
        /// </summary>
        public Municipio(string nome, string uf) {
            Codigo = "";
            Nome = Modelo._Util.Util.RemoveAcentos(nome)?.ToUpper();
            Estado = uf?.Trim().ToUpper() ?? "";
        }
        /// <summary>
        /// Pais is not included in the text.
        /// </summary>
        public override string ToString() {
            return $"Cod.: {Codigo}; Nome: {Nome}; UF: {Estado}.";
        }
        
    }
}
