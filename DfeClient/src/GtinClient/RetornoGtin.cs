/*
 * Holds the product data a GTIN lookup returns: CEST, NCM, response time, GTIN type and product
 * name.
 */
using System;

namespace DfeClient.GtinClient
{
    public class RetornoGtin
    {        
        public string Cest { get; set; }
        public string Ncm { get; set; }
        public DateTime DhResp { get; set; }
        public string TpGtin { get; set; }
        public string Nome { get; set; }
    }
}
