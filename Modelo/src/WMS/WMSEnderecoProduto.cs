/*
 * Product balance at one address code, without lot detail. It starts with a new Produto, an empty
 * code and a zero balance.
 */
using Modelo.Cadastro;
 

namespace Modelo.WMS
{
   public class WMSEnderecoProduto
   {
      public Produto Produto { get; set; }
      public string CodEndereco { get; set; }
      public decimal Saldo { get; set; }
      
      public WMSEnderecoProduto()
      {
         Produto = new Produto();
         CodEndereco = "";
         Saldo = 0;
      }
   }
}
