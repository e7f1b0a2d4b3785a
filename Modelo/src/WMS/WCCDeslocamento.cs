/*
 * Describes moving a quantity of one product from one cost centre to another. Origem, Destino and
 * Produto each start as new instances, so none is null by default.
 */
using Modelo.Cadastro;
 
 

namespace Modelo.WMS
{
   public class WCCDeslocamento 
   {
      public CCusto Origem { get; set; } = new CCusto();
      public CCusto Destino { get; set; } = new CCusto();
      public Produto Produto { get; set; } = new Produto();
      private decimal quantidade = 0;
      public decimal Quantidade { get {return quantidade;} set {quantidade = value;} }
   }
}
