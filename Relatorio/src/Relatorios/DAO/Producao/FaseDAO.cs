/*
 * Holds one production phase for a report as nullable strings, so quantities, balances and dates
 * arrive as text that is already formatted, and nothing is converted or checked here.
 */
namespace Relatorios.DAO.Producao;

public class FaseDAO
{
    public string? CodigoFase { get; set; }
    public string? Ordem { get; set; }
    public string? Nome { get; set; }
    public string? CodigoProduto { get; set; }    
    public string? NomeProduto { get; set; }    
    public string? SaldoProduto { get; set; }    
    public string? UnidadeProduto { get; set; }    
    public string? Quantidade { get; set; }    
    public string? QuantidadeProduzida { get; set; }    
    public string? QuantidadeNaoConformidade { get; set; }    
    public string? CodCCusto { get; set; }  
    public string? DestinoNome { get; set; }    
    public string? StatusNome { get; set; }    
    public string? Descricao { get; set; }    
    /// <summary>
    /// Planned and actual start and end dates are kept as separate pairs, so a report can show the
    /// schedule next to what happened.
    /// </summary>
    public string? DataPrevistaInicio { get; set; }
    public string? DataPrevistaTermino { get; set; }   
    public string? DataInicio { get; set; }
    public string? DataTermino { get; set; }
    
}
