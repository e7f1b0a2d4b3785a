namespace TortaVio.Movimentacao
{
    partial class FmMVEntrada
    {

    }
}
