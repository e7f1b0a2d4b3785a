/*
 * Unit tests of MensagemEmail's address handling and validation that use no database. They cover a
 * message built from a subject and body and one built from a CRMOS task.
 */
using Servico.Ferramenta.Email.Modelo;
using Xunit;

namespace Tests.Servico;

// The checks a message passes before EmailServico sends it.
public class MensagemEmailTests
{
    [Fact]
    public void InvalidAddressIsRefusedAndLeavesTheMessageInvalid()
    {
        var msg = new MensagemEmail("Pedido 10", "Corpo");
        Assert.True(msg.AdicionaDestinatario("cliente@exemplo.com.br"));
        Assert.True(msg.ValidaDados());

        // One bad address in a copy list refuses the whole list and keeps the earlier one.
        Assert.True(msg.AdicionaComCopia("a@exemplo.com, b@exemplo.com"));
        // Addresses given with comma and space are stored joined by semicolons without spaces.
        Assert.Equal("a@exemplo.com;b@exemplo.com", msg.ComCopia);
        Assert.False(msg.AdicionaComCopia("c@exemplo.com;sem-arroba"));
        Assert.Equal("a@exemplo.com;b@exemplo.com", msg.ComCopia);

        // An address without an @ is refused.
        Assert.False(msg.AdicionaDestinatario("cliente.exemplo.com"));
        // An empty first constructor argument makes the message fail validation even with a body.
        Assert.False(new MensagemEmail("", "Corpo").ValidaDados());
    }

    [Fact]
    public void TaskNoticeToItsExecutorCarriesNoNotice()
    {
        var tarefa = new global::Modelo.Chat.CRMOS { Id = 7, Detalhamento = "Trocar a impressora" };
        tarefa.Executor.Nome = "Ana";
        tarefa.Executor.EMail = "ana@exemplo.com.br";

        var msg = new MensagemEmail(tarefa);
        // The notices text is the assertion message, so a failure shows what the message
        // complained about.
        Assert.False(msg.TemNotificacoes, msg.Notificacoes);
        Assert.True(msg.ValidaDados(), msg.Notificacoes);
    }
}
