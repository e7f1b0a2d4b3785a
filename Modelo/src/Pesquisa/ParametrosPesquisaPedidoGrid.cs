/*
 * Filter set for the order grid, not derived from ParametrosPesquisaBase; it starts with every
 * clause empty except NumeroMaior.
 */
using Modelo._Util;
using Modelo._Util.Enums;

namespace Modelo.Pesquisa;

public class ParametrosPesquisaPedidoGrid
{
    public ValorClausulaSQL NumeroMaior { get; set; }
    public ValorClausulaSQL Tipos { get; set; }
    public ValorClausulaSQL Fatos { get; set; }
    public ValorClausulaSQL Liberacao { get; set; }
    public ValorClausulaSQL Status { get; set; }
    public ValorClausulaSQL Origem { get; set; }

    public ParametrosPesquisaPedidoGrid()
    {
        // NumeroMaior is preset to a GreaterThan clause on 0, i.e. number > 0, with an empty third
        // argument.
        NumeroMaior = new ValorClausulaSQL(0, EnumSQLClausulaOperador.GreaterThan, "");
        Tipos = new ValorClausulaSQL();
        Fatos = new ValorClausulaSQL();
        Liberacao = new ValorClausulaSQL();
        Status = new ValorClausulaSQL();
        Origem = new ValorClausulaSQL();
    }
}
