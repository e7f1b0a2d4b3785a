/*
 * Per-Nota record of a Vendedor code, a name, a base amount, a percentage, a commission value,
 * Desconto and Acrescimo, all stored without calculation.
 */
using Modelo.Cadastro;
using System.Runtime.Versioning;

namespace Modelo.Comissoes
{
    public class ComissaoNota
    {
        public string Vendedor { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Nota { get; set; } = "";
        /// <summary>
        /// The backing field is named valorBase because base is a C# keyword; Comissao is not
        /// computed from Base and Percentual.
        /// </summary>
        private decimal valorBase = decimal.Zero;
        public decimal Base { get { return valorBase; } set { valorBase = value; } }
        private decimal percentual = decimal.Zero;
        public decimal Percentual { get { return percentual; } set { percentual = value; } }
        private decimal comissao = decimal.Zero;
        public decimal Comissao { get { return comissao; } set { comissao = value; } }
        private decimal desconto = decimal.Zero;
        public decimal Desconto { get { return desconto; } set { desconto = value; } }
        private decimal acrescimo = decimal.Zero;
        public decimal Acrescimo { get { return acrescimo; } set { acrescimo = value; } }
    }
}
