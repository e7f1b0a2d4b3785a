/*
 * Exposes seven listing-type codes as static properties and pairs each with a Portuguese label.
 * The class itself is not static, but all its members are, so no instance is needed.
 */
using Modelo.Configuracao;
using System.Collections.Generic;

namespace Modelo.APIExternas.MercadoLivre
{
    /// <summary>
    /// Fonte: https://developers.mercadolivre.com.br/en_us/site-list/81/listing-types
    /// </summary>
    public class MercadoLivreTiposAnuncios
    {
        public static string Gratis => "free";
        public static string Bronze => "bronze";
        public static string Prata => "silver";
        public static string Ouro => "gold";
        public static string Classico => "gold_special";
        public static string Diamante => "gold_premium";
        public static string Premium => "gold_pro";
        /// <summary>
        /// Rebuilt on each read, in order from Gratis to Premium. Each code keeps the label beside
        /// it; for example, Classico is "gold_special" labelled "Clássico".
        /// </summary>
        public static List<CodigoNomeModelo> ListaTiposAnuncios => new()
        {
            new CodigoNomeModelo(Gratis, "Grátis"),
            new CodigoNomeModelo(Bronze, "Bronze"),
            new CodigoNomeModelo(Prata, "Prata"),
            new CodigoNomeModelo(Ouro, "Ouro"),
            new CodigoNomeModelo(Classico, "Clássico"),
            new CodigoNomeModelo(Diamante, "Diamante"),
            new CodigoNomeModelo(Premium, "Premium"),
        };
    }
}
