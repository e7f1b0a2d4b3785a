/*
 * Same shape as ComissaoNota without the Nota, Desconto and Acrescimo fields: a Vendedor code, a
 * name, a base, a percentage and a commission value, each stored as set with no calculation.
 */
using Modelo.Cadastro;

namespace Modelo.Comissoes
{
    public class ComissaoVendedor
    {
        public string Vendedor { get; set; } = "";
        public string Nome { get; set; } = "";
        private decimal valorBase = decimal.Zero;
        public decimal Base { get { return valorBase; } set { valorBase = value; } }
        private decimal percentual = decimal.Zero;
        public decimal Percentual { get { return percentual; } set { percentual = value; } }
        private decimal comissao = decimal.Zero;
        public decimal Comissao { get { return comissao; } set { comissao = value; } }
    }
}
