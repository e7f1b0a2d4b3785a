/*
 * Intermediary record with an id, a name, a login and a CNPJ, all starting as empty strings
 * instead of null.
 */
namespace Modelo.Cadastro {

    public class Intermediador {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Login { get; set; } = "";
        public string CNPJ { get; set; } = "";
    }


}
