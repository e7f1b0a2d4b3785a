/*
 * Models an error response holding zero or more MercadoLivreCausaErro entries.
 */
using System.Collections.Generic;

namespace Modelo.APIExternas.MercadoLivre
{
    public class MercadoLivreRetornoErro
    {
        public string Message { get; set; }
        public string Error { get; set; }
        public string Status { get; set; }
        public List<MercadoLivreCausaErro> Cause { get; set; }

        /// <summary>
        /// Sets every field to a non-null value, so a freshly built instance can be read, or have
        /// Cause enumerated, without null checks.
        /// </summary>
        public MercadoLivreRetornoErro()
        {
            Message = "";
            Error = "";
            Status = "";
            Cause = new();
        }
    }
}
