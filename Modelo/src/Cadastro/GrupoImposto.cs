/*
 * Id is read from Generico.GrupoImpostos when each instance is built, and that value is null until
 * some Generico has been constructed.
 */
namespace Modelo.Cadastro {
    public class GrupoImposto {
        public string Id { get; set; } = Generico.GrupoImpostos;
        public string Nome { get; set; } = "Generico";
    }
}
