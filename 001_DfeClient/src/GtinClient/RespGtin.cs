namespace DfeClient.GtinClient
{
    /// <summary>
    /// Pairs the barcode data with the general service result.
    /// </summary>
    public class RespGtin
    {        
        /// <summary>
        /// These are public fields, not properties.
        /// </summary>
        public RetornoGtin retornoGtin;
        public RetornoDfe retornoDfe;

        public RespGtin(RetornoGtin retornoGtin, RetornoDfe retornoDfe)
        {
            this.retornoGtin = retornoGtin;
            this.retornoDfe = retornoDfe;
        }
    }
}
