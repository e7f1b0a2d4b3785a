/*
 * Plain data holder for a numbered range running from NumeroIni to NumeroFin, along with its
 * series, branch, model, date, reason text, operation code and protocol. The constructor gives
 * every field a starting value.
 */
using System;

namespace Modelo.Cadastro
{
    public class MVInutilizacao
    {
        public string Serie { get; set; }
        public string Filial { get; set; }
        public int NumeroIni { get; set; }
        public int NumeroFin { get; set; }
        public string Modelo { get; set; }
        public DateTime Data { get; set; }
        public string Justificativa { get; set; }
        public string Operacao { get; set; }
        public string Protocolo { get; set; }
        /// <summary>
        /// Serie and Filial are read from the shared Generico and Comum values when the object is
        /// built, so later changes to those values don't reach an existing instance. Data takes the
        /// local clock at creation.
        /// </summary>
        public MVInutilizacao()
        {
            Serie = Generico.SerieNFe;
            Filial = Comum.CodFilial;
            NumeroIni = 0;
            NumeroFin = 0;
            Modelo = "";
            Data = DateTime.Now;
            Justificativa = "";
            Operacao = "1";
            Protocolo = "";
        }
    }
}
