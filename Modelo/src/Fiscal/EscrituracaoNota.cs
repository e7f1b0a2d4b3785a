using System.Collections.Generic;

namespace Modelo.Fiscal
{
    /// <summary>
    /// Informações de escrituração por Nfe/Cte
    /// </summary>
    public class EscrituracaoNota
    {
        /// <summary>
        /// Sequencia da nota fiscal
        /// </summary>
        public int SeqNota { get; set; }
        /// <summary>
        /// Lista com os valores de escrituração p/ ICMS
        /// </summary>
        public List<ICMS> EscrituracaoIcms { get; set; }
        /// <summary>
        /// Lista com os valores de escrituração p/ Ipi
        /// </summary>
        public List<IPI> EscrituracaoIpi { get; set; }
        /// <summary>
        /// Lista com valores de escrituração p/ ICMR
        /// </summary>
        public List<ICMR> EscrituracaoIcmr { get; set; }


        /// <summary>
        /// The lists start empty, never null.
        /// </summary>
        public EscrituracaoNota()
        {
            SeqNota = 0;
            EscrituracaoIcms = new List<ICMS>();
            EscrituracaoIpi = new List<IPI>();
            EscrituracaoIcmr = new List<ICMR>();
        }

        /// <summary>
        /// Clears the existing lists instead of replacing them, so any external reference to a list
        /// sees it emptied.
        /// </summary>
        public void Limpa()
        {
            SeqNota = 0;
            EscrituracaoIcms.Clear();
            EscrituracaoIpi.Clear();
            EscrituracaoIcmr.Clear();
        }
    }
}
