/*
 * Plain data holders for a Shopee order's invoice and its shipping packages. Each ShopeePacote
 * carries logistics details and an item_list of ShopeePacoteItem entries, each giving an item, a
 * model and a quantity. The classes hold no logic, and property names keep the snake_case form as
 * written.
 */
using System.Collections.Generic;

namespace Modelo.Canais.Shopee.Pedido
{
    public class ShopeeFatura
    {
        public string number { get; set; }

        public string series_number { get; set; }

        public string access_key { get; set; }

        public long issue_date { get; set; } //Timestamp in seconds

        public decimal total_value { get; set; }

        public decimal products_total_value { get; set; }

        public string tax_code { get; set; }
    }

    public class ShopeePacote
    {
        public string package_number { get; set; }

        public string logistics_status { get; set; }

        public long logistics_channel_id { get; set; }

        public string shipping_carrier { get; set; }

        public bool allow_self_design_awb { get; set; }

        /// <summary>
        /// Items shipped in this package; it has no initializer, so it stays null until set.
        /// </summary>
        public List<ShopeePacoteItem> item_list { get; set; }

        public int parcel_chargeable_weight { get; set; } //Logistic volume grams

        public long group_shipment_id { get; set; }

        public string virtual_contact_number { get; set; }

        public string package_query_number { get; set; }
    }

    public class ShopeePacoteItem
    {
        public long item_id { get; set; }

        public long model_id { get; set; }

        public int model_quantity { get; set; }

        public long order_item_id { get; set; }

        public  int promotion_group_id { get; set; }

        public string product_location_id { get; set; }
    }
}
