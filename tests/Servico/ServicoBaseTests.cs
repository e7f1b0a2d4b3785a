/*
 * Tests the notice display of ServicoBase and the access check of the generic base. Each Exibe
 * method returns only the notices of its kind and clears what it returned. That is why a second
 * call in a row yields an empty string while notices of other kinds stay pending.
 */
using Modelo.Configuracao;
using Servico.Base;
using Xunit;

namespace Tests.Servico;

// The notices the base services keep for their callers.
public class ServicoBaseTests
{
    /// <summary>
    /// A minimal concrete subclass, because the generic base needs a type argument; it passes null
    /// as the base's second argument.
    /// </summary>
    class ServicoGenerico : ServicoGenericsBase<CodigoNomeModelo>
    {
        public ServicoGenerico(string programa) : base(programa, null) { }
    }

    [Fact]
    public void ExibeInfos_MantemOsErrosPendentesELimpaOQueMostrou()
    {
        var servico = new ServicoBase("Teste");
        servico.Notificacoes.AdicionaErro("Falha na gravação", "Gravar");
        servico.Notificacoes.AdicionaInformacao("Pedido gravado", "Gravar");

        // Showing the information leaves the earlier error pending for ExibeErros.
        Assert.StartsWith("Pedido gravado", servico.ExibeInfos());
        Assert.Equal("", servico.ExibeInfos());
        Assert.StartsWith("Falha na gravação", servico.ExibeErros());

        servico.Notificacoes.AdicionaInformacao("Pedido enviado", "Enviar");
        // ExibeNotificacoes marks each notice with its kind, here "[Info]".
        Assert.StartsWith("[Info] Pedido enviado", servico.ExibeNotificacoes());
        Assert.Equal("", servico.ExibeNotificacoes());
    }

    [Fact]
    public void SemNomeDePrograma_NegaOAcessoEmVezDeFalhar()
    {
        var servico = new ServicoGenerico("");

        // With an empty program name, Ler returns null and records a permission error instead of
        // throwing.
        Assert.Null(servico.Ler("1"));
        Assert.Contains("sem permissão para ACESSAR", servico.Notificacoes.ExibeErros);
    }
}
