/*
 * Wraps a list of string results, which stays null until assigned.
 */
using System.Collections.Generic;

namespace Modelo.APIExternas.MercadoLivre
{
    public class MercadoLivreRetornoConsultaGenerico
    {
        public List<string> Results { get; set; }
    }
}
