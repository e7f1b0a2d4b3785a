/*
 * Seller shape for the PDV. The converter from Vendedor fills both code fields with the seller's
 * code passed to Util.Truncar at 14 and the name at 50.
 */
using Modelo._Util;
using Modelo.Cadastro;
using System;

namespace Modelo.API.V1
{
    public class VendedorPdvAPI
    {
        public string Codigo { get; set; }

        public string CodigoImportado { get; set; }

        public string Nome { get; set; }

        public DateTime Edicao { get; set; }

        public string Operador { get; set; }

        public VendedorPdvAPI()
        {
            Codigo = "";
            CodigoImportado = "";
            Nome = "";
            Edicao = DateTime.Now;
            Operador = "";
        }

        /// <summary>
        /// Edicao takes the current local time on each call. Operador is fixed at 1313, the same
        /// value ProdutoPdvAPI uses. A null Vendedor throws NullReferenceException.
        /// </summary>
        public static VendedorPdvAPI Converter(Vendedor v)
        {
            var vendedorApi = new VendedorPdvAPI
            {
                Codigo = Util.Truncar(v.Codigo, 14),
                CodigoImportado = Util.Truncar(v.Codigo, 14),
                Nome = Util.Truncar(v.Nome, 50),
                Edicao = DateTime.Now,
                Operador = "1313"
            };

            return vendedorApi;
        }

    }
}
