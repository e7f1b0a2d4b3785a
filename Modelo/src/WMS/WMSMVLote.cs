/*
 * One lot line of a movement, holding a line number, a lot and a quantity. These start as 0, a new
 * lot and 0.
 */
using Modelo.Cadastro;
using Modelo.WMS;
 

namespace Modelo.WMS
{
   public class WMSMVLote
   {
      public int Numero { get; set; }
      public ProdutoLote Lote { get; set; }
      public decimal Quantidade { get; set; }
      
      public WMSMVLote()
      {
         Numero = 0;
         Lote = new ProdutoLote();
         Quantidade = 0;
      }
   }
}
