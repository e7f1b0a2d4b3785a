using System;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Transfer output note (fact STF) made from a transfer order; the same work as the internal
    /// output note, under the transfer fact.
    /// </summary>
    public class FmMVSTF : FmMVSIN
    {
        public FmMVSTF() : this(0)
        {
        }

        public FmMVSTF(int idPedido) : base(idPedido)
        {
            Name = "FmMVSTF";
            fato = "STF";
            fatoNome = "Saída Transferência";
        }
    }
}
