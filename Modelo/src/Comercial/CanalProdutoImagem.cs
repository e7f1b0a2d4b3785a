/*
 * Links a product in a channel to an image, holding a string Id alongside the numeric IdImagem.
 */
namespace Modelo.Comercial {
    public class CanalProdutoImagem {
        public string IdCanal { get; set; } = "";
        public string IdProduto { get; set; } = "";
        public string Id { get; set; } = "";
        public int IdImagem { get; set; } = 0;
    }
}
