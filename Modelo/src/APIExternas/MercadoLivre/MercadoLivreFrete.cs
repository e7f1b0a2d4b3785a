/*
 * Describes a listing's shipping options. The constructor and MercadoLivre2 both set Mode to "me2"
 * and differ only in where pickup and free shipping come from.
 */
namespace Modelo.APIExternas.MercadoLivre
{
    public class MercadoLivreFrete
    {
        public string Mode { get; set; }
        public bool Local_Pick_Up { get; set; }
        public bool Free_Shipping { get; set; }

        public MercadoLivreFrete()
        {
            Mode = "me2";
            Local_Pick_Up = true;
            Free_Shipping = false;
        }
        /// <summary>
        /// Returns a new object and leaves this instance unchanged. With no arguments it equals a
        /// default-constructed one: pickup true, free shipping false.
        /// </summary>
        public MercadoLivreFrete MercadoLivre2(bool retiradaLocal = true, bool freteGratis = false)
        {
            MercadoLivreFrete mercadoLivreFrete = new()
            {
                Mode = "me2",
                Local_Pick_Up = retiradaLocal,
                Free_Shipping = freteGratis,
            };
            return mercadoLivreFrete;
        }
    }
}
