/*
 * Holds one discount entry: a type string, an amount and a limit date.
 */
using System;

namespace Modelo.API.Santander
{
    public class DiscountSantanderAPI
    {
        public string Type { get; set; }

        public decimal Value { get; set; }

        public DateTime LimitDate { get; set; }

        public DiscountSantanderAPI()
        {

        }
    }
}
