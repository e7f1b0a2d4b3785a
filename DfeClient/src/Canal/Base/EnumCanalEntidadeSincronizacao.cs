/*
 * Lists the entity kinds a channel sync can target, with 0 meaning none set.
 */
namespace DfeClient.Canal.Base
{
    public enum EnumCanalEntidadeSincronizacao
    {
        NaoDefinida = 0,
        Pedido = 1,
        Produto = 2,
        Estoque = 3,
        PosicaoPedido = 4
    }

}
