/*
 * Models a full address. Property names mirror the API's snake_case JSON keys, as in the error
 * example in this namespace. City, state, country, neighborhood and municipality are id/name
 * pairs, while street parts stay plain strings.
 */
using System.Collections.Generic;

namespace Modelo.APIExternas.MercadoLivre
{
    public class MercadoLivreEndereco
    {
        public string Id { get; set; }
        public string Address_Line { get; set; }
        public string Street_Name { get; set; }
        public string Street_Number { get; set; }
        public string Comment { get; set; }
        public string Zip_Code { get; set; }
        public MercadoLivreModeloIDName City { get; set; }
        public MercadoLivreModeloIDName State { get; set; }
        public MercadoLivreModeloIDName Country { get; set; }
        public MercadoLivreModeloIDName Neighborhood { get; set; }
        public MercadoLivreModeloIDName Municipality { get; set; }
        public List<string> Types { get; set; }
        /// <summary>
        /// Latitude and Longitude are non-nullable decimals, so an address with no coordinates
        /// reads 0, 0, the same as a real point at 0, 0.
        /// </summary>
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public string Geolocation_Type { get; set; }
        /// <summary>
        /// Kept as text; no date parsing happens here.
        /// </summary>
        public string Geolocation_Last_Updated { get; set; }
        public string Geolocation_Source { get; set; }
        public string Delivery_Preference { get; set; }
        public string Receiver_Name { get; set; }
        public string Receiver_Phone { get; set; }
    }
}
