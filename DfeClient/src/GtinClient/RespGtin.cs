/*
 * Pairs product lookup data with the general service result; both come in through the constructor
 * and can be replaced later.
 */
namespace DfeClient.GtinClient
{
    public class RespGtin
    {        
        public RetornoGtin retornoGtin { get; set; }
        public RetornoDfe retornoDfe { get; set; }

        public RespGtin(RetornoGtin retornoGtin, RetornoDfe retornoDfe)
        {
            this.retornoGtin = retornoGtin;
            this.retornoDfe = retornoDfe;
        }
    }
}
