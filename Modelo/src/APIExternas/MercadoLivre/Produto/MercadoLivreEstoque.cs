/*
 * Holds an item's available quantity and its status text. The constructors derive the status from
 * quantity and state, and DefinirComoPausado forces the item into a paused, empty state.
 */
using Modelo._Util.Enums;

namespace Modelo.APIExternas.MercadoLivre.Produto
{
    public class MercadoLivreEstoque
    {
        public int Available_Quantity { get; set; }
        public string Status { get; set; } //active paused

        public MercadoLivreEstoque() { }

        public MercadoLivreEstoque(int available_Quantity, string status)
        {
            Available_Quantity = available_Quantity;
            Status = status;
        }

        /// <summary>
        /// The status is "active" only for Ativo with stock above zero. For example, (5, Ativo)
        /// gives "active", while (0, Ativo) and (5, any other state) give "paused".
        /// </summary>
        public MercadoLivreEstoque(int estoque, EnumStatusAtivoInativo status)
        {
            Available_Quantity = estoque;
            Status = status == EnumStatusAtivoInativo.Ativo && estoque > 0 ? "active" : "paused";
        }
        /// <summary>
        /// A negative quantity is left unchanged; only a positive one drops to zero.
        /// </summary>
        public void DefinirComoPausado()
        {
            Status = "paused";
            if (Available_Quantity > 0) Available_Quantity = 0;
        }
    }
}
