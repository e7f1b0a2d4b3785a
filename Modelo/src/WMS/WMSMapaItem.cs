/*
 * One line of a map, holding its line and map numbers, order item, address, product, lot and
 * quantity. Every reference starts as a new instance.
 */
using Modelo.Cadastro;
using Modelo.WMS;
 

namespace Modelo.WMS
{
   public class WMSMapaItem
   {
      public int Numero { get; set; }
      public int NumMapa { get; set; }
      public PedidoItem PedidoItem { get; set; }
      public WMSEndereco Endereco { get; set; }
      public Produto Produto { get; set; }
      public ProdutoLote Lote { get; set; }
      /// <summary>
      /// A second PedidoItem, constructed separately from PedidoItem, so the two are distinct
      /// objects and nothing keeps them equal.
      /// </summary>
      public PedidoItem Item { get; set; }
      public decimal Quantidade { get; set; }
      
      public WMSMapaItem()
      {
         Numero = 0;
         NumMapa = 0;
         PedidoItem = new PedidoItem();
         Endereco = new WMSEndereco();
         Produto = new Produto();
         Lote = new ProdutoLote();
         Item = new PedidoItem();
         Quantidade = 0;
      }
   }
}
