/*
 * Builds a search command with only physical persons selected, passes it to CliforDAL.FiltraQuery,
 * and checks the parameter values and the text that the call added.
 */
using System.Linq;
using Microsoft.Data.SqlClient;
using Modelo.Pesquisa;
using Persistencia.Cadastro;
using Xunit;

namespace Tests.Persistencia;

// The customer search filters that CliforDAL adds to its command.
public class CliforFiltroTests
{
    [Fact]
    public void PessoaFiltraSoOsTiposPedidos()
    {
        var parametros = new ParametrosPesquisaClifor();
        parametros.MostrarPessoaFisica = true;
        parametros.MostrarPessoaJuridica = false;
        var command = new SqlCommand("select Clifor.Codigo from Clifor where 1 = 1 ");

        CliforDAL.FiltraQuery(command, parametros);

        // Values are compared as strings, and a null value stays null instead of throwing.
        var valores = command.Parameters.Cast<SqlParameter>().Select(p => p.Value?.ToString()).ToList();
        Assert.Contains("F", valores);
        Assert.DoesNotContain("J", valores);
        Assert.Contains("Clifor.Pessoa", command.CommandText);
    }
}
