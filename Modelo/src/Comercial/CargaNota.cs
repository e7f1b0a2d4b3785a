/*
 * Places a note (MV) on a load with a delivery order, and Entra starts as "N". The int constructor
 * writes seqNota into the Seq of the MV created by the Nota initializer and leaves OrdemEntrega at
 * 0.
 */
using Modelo.Cadastro;

namespace Modelo.Comercial {
    public class CargaNota {
        public string Entra { get; set; } = "N";

        public int Id { get; set; } = 0;
        public MV Nota { get; set; } = new();
        public MVItem MVItem { get; set; } = new();
        public int OrdemEntrega { get; set; } = 0;

        #region Construtores
        public CargaNota() { }

        public CargaNota(int seqNota) {
            this.Nota.Seq = seqNota;
            this.OrdemEntrega = 0;
        }
        #endregion
    }
}
