/*
 * Brand with an id and a name, both starting as empty strings.
 */
namespace Modelo.Cadastro
{
    public class ProdutoMarca
    {

        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        
    }
}
