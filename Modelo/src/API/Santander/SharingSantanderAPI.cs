/*
 * Holds a sharing entry as a code and an amount.
 */
namespace Modelo.API.Santander
{
    public class SharingSantanderAPI
    {
        public string Code { get; set; }

        public decimal Value { get; set; }

        public SharingSantanderAPI()
        {

        }
    }
}
