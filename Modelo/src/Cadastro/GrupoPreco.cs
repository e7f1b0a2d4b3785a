/*
 * Id is read from Generico.GrupoPrecos when each instance is built, and that value is null until
 * some Generico has been constructed.
 */
namespace Modelo.Cadastro {
    public class GrupoPreco {
        public string Id { get; set; } = Generico.GrupoPrecos;
        public string Nome { get; set; } = "Genérico";
    }
}
