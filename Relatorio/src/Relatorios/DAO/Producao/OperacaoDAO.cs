/*
 * Holds one timed operation of a production phase for a report, repeating the phase's code, name,
 * product and description beside the operation's code, start, end, minutes and description, all as
 * text.
 */
namespace Relatorios.DAO.Producao;

public class OperacaoDAO
{
    public string? CodigoFase { get; set; }
    public string? NomeFase { get; set; }
    public string? CodigoProdutoFase { get; set; }
    public string? NomeProdutoFase { get; set; }
    public string? QuantidadeProdutoFase { get; set; }
    public string? UnidadeProdutoFase { get; set; }
    public string? DescricaoFase { get; set; }
    public string? Codigo { get; set; }
    public string? Inicio { get; set; }
    public string? Termino { get; set; }
    public string? Minutos { get; set; }
    public string? Descricao { get; set; }
}
