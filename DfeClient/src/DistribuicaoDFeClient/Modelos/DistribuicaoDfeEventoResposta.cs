/*
 * Holds one event entry from the distribution response: who filed it, when, its type code and
 * description, sequence number, body code, receipt time and protocol.
 */
using System;

namespace DfeClient.DistribuicaoDFeClient.Modelos
{
    public class DistribuicaoDfeEventoResposta
    {
        public string CNPJCPF { get; set; }
        public DateTime dhEvento { get; set; }
        public int tpEvento { get; set; }
        public string xEvento { get; set; }
        public int nSeqEvento { get; set; }
        public int cOrgao { get; set; }
        public DateTime dhRecbto { get; set; }
        public string nProt { get; set; }
    }
}
