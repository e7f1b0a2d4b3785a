using System.Collections.Generic;

namespace Modelo.APIExternas.MercadoLivre.Produto
{
    /// <summary>
    /// Category settings returned by the marketplace. The trailing comments give example values and
    /// the options listed for each one.
    /// </summary>
    public class MercadoLivreDefinicoes
    {

        public bool Adult_Content { get; set; }
        public bool Buying_Allowed { get; set; }
        /// <summary>
        /// Lists the buying modes this category allows. Per the trailing comment, an item uses
        /// exactly one of them.
        /// </summary>
        public List<string> Buying_Modes { get; set; } // ["buy_it_now", "classified", "auction"] (available options ="classified","auction" and "buy_it_now" and they're mutually exclusive)
        public string Catalog_Domain { get; set; } // MLB-CELL_PHONES (this is the categor_id value)
        public string Coverage_Areas { get; set; }
        public List<string> Currencies { get; set; } // ["USD","BRL"] (available options= "BRL" and "USD". Must specify which currencies the seller accepts)
        public bool Fragile { get; set; }
        public string Immediate_Payment { get; set; } // required (available options= "required" and "optional". "Required" if seller doesn't accept the payment on the shipping device)
        public List<string> Item_Conditions { get; set; } // ["new","used","not_specified"] (available options= "new", "used", "not_specified". Item condition (conditional required))
        public bool Items_Reviews_Allowed { get; set; } // true
        public bool Listing_Allowed { get; set; } // true
        /// <summary>
        /// The limits in this block cap description, picture and title sizes, so content should be
        /// checked against them before publishing.
        /// </summary>
        public int Max_Description_Length { get; set; } // 50000
        public int Max_Pictures_Per_Item { get; set; } // 12
        public int Max_Pictures_Per_Item_Var { get; set; } // 12
        public int Max_Sub_Title_Length { get; set; } // 70
        public int Max_Title_Length { get; set; } // 60
        /// <summary>
        /// Price bounds arrive as strings and may be null. A currency is needed only when bounds
        /// are present.
        /// </summary>
        public string Maximum_Price { get; set; } // null 
        public string Maximum_Price_Currency { get; set; } // null (available options= "BRL" and "USD"). If minimum_price adn maximum_price were informed, then it's required
        public string Minimum_Price { get; set; } // null
        public string Minimum_Price_Currency { get; set; } // null (available options= "BRL" and "USD") If minimum_price adn maximum_price were informed, then it's required
        public string Mirror_Category { get; set; } // null
        public string Mirror_Master_Category { get; set; } // (Read Only) null 
        public List<string> Mirror_Slave_Categories { get; set; } // (Read only) [] 
        /// <summary>
        /// The string settings in this class take the values "required", "optional" or
        /// "not_allowed", each of which decides whether the related field must be sent.
        /// </summary>
        public string Price { get; set; } // required (available options= "required", "not_allowed", "optional")"Required" if it's mandatory to include the price when creating an item
        public string Reservation_Allowed { get; set; } // not_allowed (available options= "not_allowed" and "required") "Required" if it posible to make reservations without purchasing
        public List<string> Restrictions { get; set; } // [] (Restrictions available on the seller’s location)
        public bool Rounded_Address { get; set; } // false (true if the sender has configured a fuzzy address)
        public string Seller_Contact { get; set; } // not_allowed (available options= "not_allowed" and "optional")
        public List<string> Shipping_Modes { get; set; } // ["me2", "custom", "not_specified"] (available options= "me2", "not_specified" and "custom".Shipping modes)
        public List<string> Shipping_Options { get; set; } // ["LOCAL_PICKUP","SELF_SERVICE",""FREE_SHIPPING"","CROSS_DOCKING","DROP_OFF","ME2_AGENCIES","LAST_MILE", "SELLERS_FACILITIES" ] (available options: "LOCAL_PICKUP", "FREE_SHIPPING", "SELF_SERVICE", "CROSS_DOCKING", "DROP_OFF", "ME2_AGENCIES", "LAST_MILE", "SELLERS_FACILITIES". Shipping options when mode is ME2)
        public string Shipping_Profile { get; set; }  // required (available options = "required" and "optional".)
        public bool Show_Contact_Information { get; set; } // false 
        public string Simple_Shipping { get; set; } // optional (available option: "required", "optional", and "not_allowed". "Required" if the seller must inform an NOTA FISCAL.If no fiscal note is required, you have to inform that this product has an invoice for simple delivery.)
        public string Stock { get; set; } // required (available options = "required", "optional", "not_allowed". Availability and quantity)
        public string Sub_Vertical { get; set; }  //(Read only) CELL_PHONES 
        public bool Subscribable { get; set; } // false
        public List<string> Tags { get; set; } //[] (Avaialable options: "best_seller", "secondary_category", "popular_supply", "poor_supply", "must_show_even_if_to_old,"vertical_driver" and "variations_migration_source". Ma be set by sellers on the advanced tab or set by the system)
        public string Vertical { get; set; } //CELL_PHONES (Only categories which are verticals)
        public string Vip_Subdomain { get; set; } // mobilephones
        public List<string> Buyer_Protection_Programs { get; set; } // (Read Only) ["delivered", "undelivered", "partial_refund", "manual_refund"]
        /// <summary>
        /// One of active, paused, closed, under_review, inactive or not_yet_active.
        /// </summary>
        public string Status { get; set; } //active | paused | closed | under_review | inactive | not_yet_active   
    }
}
