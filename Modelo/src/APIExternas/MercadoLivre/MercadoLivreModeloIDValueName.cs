/*
 * Holds an attribute id and its value name, as in the summary example.
 */
namespace Modelo.APIExternas.MercadoLivre
{
    /// <summary>
    /// "Id":"PLATFORM","Value_Name":"PS4"
    /// </summary>
    public class MercadoLivreModeloIDValueName
    {
        public string Id { get; set; }
        public string Value_Name { get; set; }

        public MercadoLivreModeloIDValueName() { }

        /// <summary>
        /// Trims both arguments; a null argument stays null instead of throwing.
        /// </summary>
        public MercadoLivreModeloIDValueName(string id, string value_Name)
        {
            Id = id?.Trim();
            Value_Name = value_Name?.Trim();
        }
    }
}
