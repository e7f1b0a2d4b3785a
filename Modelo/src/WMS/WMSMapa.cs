/*
 * A map header tied to an order, with a status, a workflow stage, an address code and item lines,
 * plus static code lists for status and stage. A new map starts open, in stage NV, dated today at
 * midnight, with no items.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo.WMS;
 
 

namespace Modelo.WMS
{
   public class WMSMapa
   {
      public int Id { get; set; }
      public string Fato { get; set; }
      public string Status { get; set; }
      public string StatusNome { get; set; }
      public string Fluxo { get; set; }
      public string FluxoNome { get; set; }
      public DateTime Data { get; set; }
      public Pedido Pedido { get; set; }
      public string CodEndereco { get; set; }

      public List<WMSMapaItem> Itens;

      public WMSMapa()
      {
         Id = 0;
         Fato = "";
         // Status/StatusNome and Fluxo/FluxoNome are separate properties. Setting a code does not
         // update its name, so the two must be set together.
         Status = "A";
         StatusNome = "Aberto";
         Fluxo = "NV";
         FluxoNome = "Novo";
         Data = DateTime.Now.Date;
         Pedido = new Pedido();
         CodEndereco = "";
         Itens = new List<WMSMapaItem>();
      }


      /// <summary>
      /// Typed as object, so these anonymous Nome/Codigo entries are reachable only through
      /// reflection, dynamic, or binding by property name.
      /// </summary>
      public static object Statuss = new[]
      {
         new { Nome = "Aberto", Codigo = "A" },
         new { Nome = "Fechado", Codigo = "F" },
      };

      public static object Fluxos = new[]
      {
         new { Nome = "Novo", Codigo = "NV" },
         new { Nome = "Em Separação", Codigo = "ES" },
         new { Nome = "Separado", Codigo = "SP" },
         new { Nome = "Em Armazenamento", Codigo = "EA" },
         new { Nome = "Armazenado", Codigo = "AR" },
         new { Nome = "Expedido", Codigo = "EX" },
         new { Nome = "Cancelado", Codigo = "CC" },
      };

      public static string[] StatussValidos = new string[]
      {
         "A", 
         "F",
      };

      /// <summary>
      /// Holds the same seven codes as Fluxos, listed in reverse order. A code added to one array
      /// must also be added to the other.
      /// </summary>
      public static string[] FluxosValidos = new string[]
      {
         "CC", 
         "EX",
         "AR",
         "EA",
         "SP",
         "ES",
         "NV",
      };

   }
}
