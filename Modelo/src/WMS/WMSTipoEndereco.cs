/*
 * A code-and-name pair; both values start empty rather than null.
 */
namespace Modelo.WMS
{ 
    public class WMSTipoEndereco
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

       public WMSTipoEndereco()
       {
          Codigo = "";
          Nome = "";
       }
    }
}
