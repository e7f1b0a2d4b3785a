/*
 * Request body holding an order's numeric Id and a note text to update it with.
 */
using System;

namespace Modelo.API.V1.Cadastro
{
    public class AtualizaPedidoReq
    {
        public Int64 Id { get; set; }
        public string Nota { get; set; }    


        public AtualizaPedidoReq ()
        {

        }
    }
}
