/*
 * Balance of one product lot at one address code. Produto and Lote start as new instances and
 * Saldo starts at 0, so no reference is null on creation.
 */
using Modelo.Cadastro;
 

namespace Modelo.WMS
{
   public class WMSEnderecoLote
   {
      public Produto Produto { get; set; }
      public ProdutoLote Lote { get; set; }
      public string CodEndereco { get; set; }
      public decimal Saldo { get; set; }
      
      public WMSEnderecoLote()
      {
         Produto = new Produto();
         Lote = new ProdutoLote();
         CodEndereco = "";
         Saldo = 0;
      }
   }
}
