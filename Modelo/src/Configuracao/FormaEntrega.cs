namespace Modelo.Configuracao
{
    /// <summary>
    /// Delivery form (table FormasEntregas). CifFob holds the freight-responsibility code and
    /// CifFobNome its label.
    /// </summary>
    public class FormaEntrega
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string CifFob { get; set; } = "";
        public string CifFobNome { get; set; } = "";
    }
}
