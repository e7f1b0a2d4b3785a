/*
 * Plain data holder with an Id, an Existe flag, a name, a Funcao text and a decimal PercComissao,
 * defaulting to empty, false or zero.
 */
using Modelo.Cadastro;

namespace Modelo.Comissao
{
    public class Comissionado
    {
        public string Id { get; set; } = "";
        public bool Existe { get; set; } = false;
        public string Nome { get; set; } = "";
        public string Funcao { get; set; } = "";
        private decimal percComissao = decimal.Zero;
        public decimal PercComissao { get { return percComissao; } set { percComissao = value; } }
    }
}
