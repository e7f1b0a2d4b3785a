/*
 * Holds one contract attachment: id, date, file reference and an optional observation.
 */
using System;

namespace Modelo.Comercial
{
    public class ContratoAnexo
    {
        public string Id { get; set; } = "";
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public string Arquivo { get; set; } = "";
        public string? Observacao { get; set; } = "";
    }
}
