/*
 * Checks how ParametrosPrograma splits the semicolon-separated command-line string into screen,
 * user, password and a trailing connection string. It also checks how StringConexao reads that
 * connection string and rebuilds it. Missing keys come back as empty strings, and a value
 * containing '=' stays whole.
 */
using TortaVio.Ferramentas;
using Xunit;

namespace Tests.TortaVio;

// The command-line parameter string and the connection strings it carries.
public class ParametrosProgramaTests
{
    [Fact]
    public void ParameterStringGivesScreenUserPasswordAndConnection()
    {
        // The spaces in ' Usuario = ADM ' are there on purpose: the asserted 'ADM' shows that keys
        // and values are trimmed.
        var p = new ParametrosPrograma("Tela=FmProdutos; Usuario = ADM ;Senha=segredo;" +
            "Data Source=localhost,55432;Initial Catalog=tortavio;User ID=tortavio;Password=pw");

        Assert.Equal("FmProdutos", p.Tela);
        Assert.Equal("ADM", p.Usuario);
        Assert.Equal("segredo", p.Senha);
        // Everything from Data Source on is carried as the connection string, which StringConexao
        // splits back into its four parts.
        var conexao = new StringConexao(p.StringConexao);
        Assert.Equal(("localhost,55432", "tortavio", "tortavio", "pw"),
            (conexao.Instancia, conexao.Banco, conexao.Usuario, conexao.Senha));
        // as Program.Main completes it, the services' connection reader takes it
        Assert.True(Modelo.Configuracao.BancoStringConexao.RetornaValorMultipleActiveResultSets(p.StringConexao + ";MultipleActiveResultSets=True;"));
    }

    [Fact]
    public void WithoutDataSourceTheConnectionStaysBlank()
    {
        // Program.cs then takes the connection from the settings, and with no screen opens FmAAB.
        Assert.Equal("", new ParametrosPrograma("Tela=FmProdutos;Usuario=ADM;Senha=x").StringConexao);
        // An empty parameter string gives empty strings, not nulls, for all four properties.
        var vazio = new ParametrosPrograma("");
        Assert.Equal(("", "", "", ""), (vazio.StringConexao, vazio.Tela, vazio.Usuario, vazio.Senha));
    }

    [Fact]
    public void StringConexaoReadsKeysInAnyOrderAndLeavesMissingOnesEmpty()
    {
        var conexao = new StringConexao("Password=p ;Initial Catalog = db;Data Source = srv01 ");

        Assert.Equal(("srv01", "db", "", "p"), (conexao.Instancia, conexao.Banco, conexao.Usuario, conexao.Senha));
        // ToString writes the keys in a fixed order whatever the input order was, adds Persist
        // Security Info and MultipleActiveResultSets, and keeps the missing User ID as an empty
        // value.
        Assert.Equal("Data Source=srv01;Initial Catalog=db;Persist Security Info=True;User ID=;Password=p;MultipleActiveResultSets=True",
            conexao.ToString());
    }

    [Fact]
    public void ConnectionPasswordWithAnEqualsSignIsKeptWhole()
    {
        // Password=a=b checks that only the first '=' separates a key from its value.
        var p = new ParametrosPrograma("Tela=FmProdutos;Usuario=ADM;Senha=x;Data Source=srv01;Initial Catalog=db;User ID=u;Password=a=b");

        Assert.Equal("Data Source=srv01;Initial Catalog=db;User ID=u;Password=a=b", p.StringConexao);
    }
}
