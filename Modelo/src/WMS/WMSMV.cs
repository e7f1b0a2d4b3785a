/*
 * Records a movement of a product quantity from an exit address to an entry address, with per-lot
 * lines kept in Lotes.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo.WMS;
 
 

namespace Modelo.WMS
{
   public class WMSMV
   {
      public int Numero { get; set; }
      public DateTime Data { get; set; }
      public WMSEndereco EnderecoSaida { get; set; }
      public WMSEndereco EnderecoEntrada { get; set; }
      public Produto Produto { get; set; }
      public ProdutoLote Lote { get; set; }
      public decimal Quantidade { get; set; }

      /// <summary>
      /// A public field that starts as an empty list, separate from the single Lote property.
      /// Nothing here checks that the line quantities add up to Quantidade.
      /// </summary>
      public List<WMSMVLote> Lotes;

      public WMSMV()
      {
         Numero = 0;
         // Takes the full current local time, unlike WMSMapa, which keeps only the date.
         Data = DateTime.Now;
         EnderecoSaida = new WMSEndereco();
         EnderecoEntrada = new WMSEndereco();
         Produto = new Produto();
         Lote = new ProdutoLote();
         Quantidade = 0;
         Lotes = new List<WMSMVLote>();
      }
 
 
   }
}
