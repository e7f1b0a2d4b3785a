/*
 * Defines the two publication-channel codes and pairs each with a display label.
 * ListaCodigosCanais maps those pairs back to their codes, giving ["marketplace", "mshops"].
 */
using Modelo.Configuracao;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.APIExternas.MercadoLivre
{
    public static class MercadoLivreCanaisPublicacao
    {
        public static string Marketplace => "marketplace";
        public static string MercadoShops => "mshops";

        /// <summary>
        /// Expression-bodied, so each read builds a new list and callers never share or alter a
        /// common copy.
        /// </summary>
        public static List<CodigoNomeModelo> ListaCanaisPublicacao => new()
        {
            new CodigoNomeModelo(Marketplace, "Marketplace"),
            new CodigoNomeModelo(MercadoShops, "Mercado Shops"),
        };
        public static List<string> ListaCodigosCanais() => ListaCanaisPublicacao.Select(x => x.Codigo).ToList();
    }
}
