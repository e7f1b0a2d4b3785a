/*
 * Transfer shape for a credit category. The constructor fills permissive defaults, and an explicit
 * cast copies a CatCredito's fields across under longer property names.
 */
using Modelo.Cadastro;

namespace Modelo.API.V1.Cadastro
{
    public class CategoriaCreditoAPI
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public decimal PercentualDescontoMaximo { get; set; }
        public decimal PercentualDescontoMinimo { get; set; }
        public decimal ValorDescontoMaximo { get; set; }
        public decimal LimiteMensal { get; set; }

        public CategoriaCreditoAPI()
        {
            Codigo = "";
            Nome = "";
            // The defaults allow any discount from 0 to 100 percent and set the value cap and
            // monthly limit to 999999999, so an instance that is never filled in restricts almost
            // nothing.
            PercentualDescontoMaximo = 100;
            PercentualDescontoMinimo = 0;
            ValorDescontoMaximo = 999999999;
            LimiteMensal = 999999999;
        }        

        /// <summary>
        /// A null CatCredito throws NullReferenceException, because its members are read directly.
        /// </summary>
        public static explicit operator CategoriaCreditoAPI(CatCredito v)
        {
            return new CategoriaCreditoAPI
            {
                Codigo = v.Codigo,
                Nome = v.Nome,
                PercentualDescontoMaximo = v.PercDescMax,
                PercentualDescontoMinimo = v.PercDescMin,
                ValorDescontoMaximo = v.VrDescMax,
                LimiteMensal = v.LimiteMensal
            };
        }
    }
}
