/*
 * Holds a nature group's id and name, both starting empty.
 */
namespace Modelo.Cadastro
{
    public class NaturezaGrupo
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";

        public NaturezaGrupo()
        {
        }
    }
}
