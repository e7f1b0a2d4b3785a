/*
 * Wraps one covenant code string, defaulting to empty, for use in a workspace's covenant list.
 */
namespace Modelo.API.Santander
{
    public class CovenantCodeSantanderAPI
    {
        public string Code { get; set; } = "";

        public CovenantCodeSantanderAPI()
        {

        }

        public CovenantCodeSantanderAPI(string codigoConvenio)
        {
            this.Code = codigoConvenio;
        }
    }
}
