/*
 * Holds the CodigoVendedor and CodigoUsuario filters on top of ParametrosPesquisaBase, each
 * started by the constructor as a default ValorClausulaSQL, so neither is null.
 */
using Modelo._Util.Enums;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaUsuarioVendedor : ParametrosPesquisaBase
    {
        public ValorClausulaSQL CodigoVendedor { get; set; }
        public ValorClausulaSQL CodigoUsuario { get; set; }

        public ParametrosPesquisaUsuarioVendedor()
        {
            CodigoVendedor = new ValorClausulaSQL();
            CodigoUsuario = new ValorClausulaSQL();
        }
    }
}
