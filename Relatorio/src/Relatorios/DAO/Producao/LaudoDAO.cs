/*
 * Carries one quality-control result summary as text: the result, product, internal lot, analyst,
 * and the entry, manufacture, expiry and analysis dates.
 */
namespace Relatorios.DAO.Producao;

public class LaudoDAO
{
    public string? Resultado { get; set; }
    public string? NomeProduto { get; set; }
    public string? CodProduto { get; set; }
    public string? LoteInterno { get; set; }
    public string? DataEntrada { get; set; }
    public string? DataFabricacao { get; set; }
    public string? DataValidade { get; set; }
    public string? DataAnalise { get; set; }
    public string? NomeAnalista { get; set; }
    /// <summary>
    /// Stores each argument unchanged, with no trimming or null defaulting, so callers must format
    /// dates and clean text before building it.
    /// </summary>
    public LaudoDAO(string? resultado, string? nomeProduto, string? codProduto, string? loteInterno, string? dataEntrada, string? dataFabricacao, string? dataValidade, string? dataAnalise, string? nomeAnalista)
    {        
        Resultado = resultado;
        NomeProduto = nomeProduto;
        CodProduto = codProduto;
        LoteInterno = loteInterno;
        DataEntrada = dataEntrada;
        DataFabricacao = dataFabricacao;
        DataValidade = dataValidade;
        DataAnalise = dataAnalise;
        NomeAnalista = nomeAnalista;
    }
}
