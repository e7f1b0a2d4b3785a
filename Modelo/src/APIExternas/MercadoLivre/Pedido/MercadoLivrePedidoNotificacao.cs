/*
 * Builds a shipment status notification: the payload carries the comment and date, while the
 * status goes out as the lowercase enum name, for example Not_delivered becomes "not_delivered".
 */
namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    using System;

    public class MercadoLivrePedidoNotificacao
    {
        public MercadoLivrePedidoNotificacaoPayload payload { get; set; }
        public string status { get; set; }
        public string substatus { get; set; }

        public MercadoLivrePedidoNotificacao(string comentario, DateTime data, EnumMercadoLivreStatusEnvioPedido status, string substatus = null)
        {
            MercadoLivrePedidoNotificacaoPayload payload = new MercadoLivrePedidoNotificacaoPayload(comentario, data, status);
            this.payload = payload;
            this.status = status.ToString().ToLower();
            // Not_delivered always forces "returning_to_sender"; otherwise a missing substatus
            // becomes the literal text "null", not a null value.
            this.substatus = EnumMercadoLivreStatusEnvioPedido.Not_delivered == status ? "returning_to_sender" : substatus ?? "null";
        }
    }
    public class MercadoLivrePedidoNotificacaoPayload
    {
        public string comment { get; set; }
        public DateTime date { get; set; }

        public MercadoLivrePedidoNotificacaoPayload(string commentario, DateTime data, EnumMercadoLivreStatusEnvioPedido status)
        {
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(commentario))
            {
                // A null, empty or blank comment gets a default text by status; any status besides
                // Delivered and Not_delivered falls to the shipped text.
                commentario = EnumMercadoLivreStatusEnvioPedido.Delivered == status ? "Pedido Entregue." :
                              EnumMercadoLivreStatusEnvioPedido.Not_delivered == status ? "Não entregue - Retornando ao vendedor." : "Pedido despachado.";
            }
            this.comment = commentario;
            this.date = data;
        }
    }
}
