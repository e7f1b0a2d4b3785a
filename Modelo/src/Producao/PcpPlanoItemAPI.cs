/*
 * The API form of a plan item. Its converters map Id, product code and name, quantity and date in
 * both directions.
 */
using Modelo.Cadastro;

namespace Modelo.Producao;

public class PcpPlanoItemAPI
{
    public int Id { get; set; } = 0;
    public string Codigo { get; set; } = string.Empty;
    public string Nome { get; set; } = string.Empty;
    public decimal Quantidade { get; set; } = 0m;
    public DateTime DataPrevista { get; set; } = DateTime.Now;
    /// <summary>
    /// Neither Converte fills this list, so it stays empty after conversion.
    /// </summary>
    public List<ProdutoComponenteAPI> ListaComponentes { get; set; } = new();
    
    public static PcpPlanoItemAPI Converte(PcpPlanoItem converter)
    {
        if (converter == null) return null;

        PcpPlanoItemAPI objAPI = new PcpPlanoItemAPI();
        objAPI.Id = converter.Seq;
        objAPI.Nome = converter.Produto.Nome;
        objAPI.Codigo = converter.Produto.Codigo;
        objAPI.Quantidade = converter.Quantidade;
        objAPI.DataPrevista = converter.Data;
        return objAPI;
    }

    /// <summary>
    /// Writes code and name into the Produto that PcpPlanoItem creates by default. Every other
    /// product field keeps its default.
    /// </summary>
    public static PcpPlanoItem Converte(PcpPlanoItemAPI converter)
    {
        if (converter == null) return null;

        PcpPlanoItem objAPI = new PcpPlanoItem();
        objAPI.Seq = converter.Id;
        objAPI.Produto.Codigo = converter.Codigo;
        objAPI.Produto.Nome = converter.Nome;
        objAPI.Quantidade = converter.Quantidade;
        objAPI.Data = converter.DataPrevista;

        return objAPI;
    }
}
