/*
 * Holds the CodigoCaixa and CodigoUsuario filters on top of ParametrosPesquisaBase, each started
 * by the constructor as a default ValorClausulaSQL, so neither is null.
 */
using Modelo._Util.Enums;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaUsuarioCaixa : ParametrosPesquisaBase
    {
        public ValorClausulaSQL CodigoCaixa { get; set; }
        public ValorClausulaSQL CodigoUsuario { get; set; }

        public ParametrosPesquisaUsuarioCaixa()
        {
            CodigoCaixa = new ValorClausulaSQL();
            CodigoUsuario = new ValorClausulaSQL();
        }
    }
}
