/*
 * Describes a billing workspace: its covenant codes, a description, a webhook URL and two webhook
 * switches.
 */
using System.Collections.Generic;

namespace Modelo.API.Santander
{
    public class WorkSpaceSantanderAPI
    {
        public string Id { get; set; } = null;

        public string Status { get; set; } = "ACTIVE";

        public string Type { get; set; } = "BILLING";

        public List<CovenantCodeSantanderAPI> Covenants { get; set; } = new List<CovenantCodeSantanderAPI>();

        public string Description { get; set; } = "";

        public string WebhookURL { get; set; } = "";

        public bool BankSlipBillingWebhookActive { get; set; } = false;

        public bool PixBillingWebhookActive { get; set; } = false;

        public WorkSpaceSantanderAPI()
        {

        }

        /// <summary>
        /// Wraps each code string, in order, as a covenant entry, without checking for duplicates
        /// or blanks. listaCodigoConvenios must not be null. The description is trimmed, and null
        /// becomes "". The webhook URL is stored untrimmed, even if null. Id, Status "ACTIVE" and
        /// Type "BILLING" keep their initializer values.
        /// </summary>
        public WorkSpaceSantanderAPI(List<string> listaCodigoConvenios, string descricaoWorkspace, string webHookUrl = "", bool notificaPagamentosBoletos = false, bool notificaPagamentosPix = false)
        {
            var listaConvenioCodido = new List<CovenantCodeSantanderAPI>();

            for (int i = 0; i < listaCodigoConvenios.Count; i++)
            {
                var codigoConvenio = listaCodigoConvenios[i];

                var convenioCodigo = new CovenantCodeSantanderAPI(codigoConvenio);

                listaConvenioCodido.Add(convenioCodigo);
            }

            this.Covenants = listaConvenioCodido;
            this.Description = descricaoWorkspace?.Trim() ?? "";
            this.WebhookURL = webHookUrl;
            this.BankSlipBillingWebhookActive = notificaPagamentosBoletos;
            this.PixBillingWebhookActive = notificaPagamentosPix;
        }
    }
}
