/*
 * Holds a salesperson code's target value for a date; it starts with an empty code, today's date
 * and zero.
 */
using System;

namespace Modelo.Cadastro
{
	public class VendedorMeta
	{
		#region "Propriedades"

		public string CodVendedor { get; set; } = "";
		public DateTime Data { get; set; } = DateTime.Now.Date;

		private decimal _valor = 0;

        public decimal Valor { get => _valor; set => _valor=value; }
        #endregion

    }
}
