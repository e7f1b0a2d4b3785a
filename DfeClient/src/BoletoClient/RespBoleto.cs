/*
 * Pairs one cedente with its list of titles; both properties start as null.
 */
using System.Collections.Generic;
using System.Text.Json;
using Modelo;
using System.Net.Sockets;

namespace DfeClient.BoletoClient
{
    public class RespBoleto
    {
        public Modelos.BoletoCedente Cedente { get; set; }

        public List<Modelos.BoletoTitulo> ListaBoletos { get; set; }
    }
}
