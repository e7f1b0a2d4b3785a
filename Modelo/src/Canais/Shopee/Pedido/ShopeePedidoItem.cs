/*
 * Maps one Shopee order line to a PedidoItem. As a side effect, it adds the line's weight to the
 * order it is given.
 */
using Modelo.Cadastro;
using Modelo._Util;

namespace Modelo.Canais.Shopee.Pedido
{
    public class ShopeePedidoItem
    {
        public long item_id { get; set; }
        public string item_name { get; set; }
        public string item_sku { get; set; }
        public long model_id { get; set; }
        public string model_name { get; set; }
        public string model_sku { get; set; }
        public int model_quantity_purchased { get; set; }
        public decimal model_original_price { get; set; }
        public decimal model_discounted_price { get; set; }
        public bool wholesale { get; set; }
        public decimal weight { get; set; }
        public bool add_on_deal { get; set; }
        public bool main_item { get; set; }
        public long add_on_deal_id { get; set; }
        public string promotion_type { get; set; }
        public long promotion_id { get; set; }
        public long order_item_id { get; set; }
        public int promotion_group_id { get; set; }
        public string product_location_id { get; set; }
        public bool is_prescription_item { get; set; }
        public bool is_b2c_owned_item { get; set; }
        /// <summary>
        /// pedido must not be null, since its weights are updated. A null converter returns null
        /// and leaves pedido untouched. The model SKU serves as both the alternative code and the
        /// product code, and the unit price is the original price, not the discounted one.
        /// </summary>
        public static PedidoItem Converte(ShopeePedidoItem converter, Modelo.Cadastro.Pedido pedido)
        {
            if (converter == null) return null;
            PedidoItem objeto = new PedidoItem();
            objeto.CodAlternativo = converter.model_sku;
            objeto.Produto = new Produto();
            objeto.Produto.Codigo = converter.model_sku;
            objeto.QPedida = converter.model_quantity_purchased;
            objeto.QReal = converter.model_quantity_purchased;
            objeto.VrUnit = converter.model_original_price;
            // Valor is unit price times quantity, passed through Truncar(8); for example, 10.50 ×
            // 3 gives 31.50.
            objeto.Valor = (converter.model_original_price * converter.model_quantity_purchased).Truncar(8);
            // Both weights are unit weight times quantity, passed through Truncar(2); for example,
            // 0.25 × 3 gives 0.75. The same values are then summed into the order's totals.
            objeto.PesoBruto = (converter.weight * converter.model_quantity_purchased).Truncar(2);
            objeto.PesoLiquido = (converter.weight * converter.model_quantity_purchased).Truncar(2);
            pedido.PesoBruto += objeto.PesoBruto;
            pedido.PesoLiquido += objeto.PesoLiquido;
            return objeto;
        }
    }
}
