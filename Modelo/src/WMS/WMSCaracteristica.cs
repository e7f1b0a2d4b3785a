/*
 * A code-and-name pair; both values start empty rather than null.
 */
namespace Modelo.WMS
{ 
    public class WMSCaracteristica
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

       public WMSCaracteristica()
       {
          Codigo = "";
          Nome = "";
       }
    }
}
