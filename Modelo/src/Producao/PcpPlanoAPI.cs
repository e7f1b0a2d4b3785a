/*
 * Translates production plans between the internal model and the API shape. Going outward, it maps
 * plan and item fields directly. Coming inward, it folds several API text fields into one
 * description and rebuilds the cost center.
 */
namespace Modelo.Producao;

using Modelo.API.V1.Cadastro;
using Modelo.Cadastro;

public class PcpPlanoAPI
{
    public int Id { get; set; } = 0;
    public string NumeroInterno { get; set; } = string.Empty;
    public string Responsavel { get; set; } = string.Empty;
    public string Descricao { get; set; } = string.Empty;
    public CentroCustoAPI CentroCusto { get; set; } = null;
    public string CodigoCentroCusto { get; set; } = string.Empty;
    public List<PcpPlanoItemAPI> Itens { get; set; } = new List<PcpPlanoItemAPI>();
    public string Origem { get; set; } = string.Empty;

    /// <summary>
    /// Returns null for a null plan. Responsavel, NumeroInterno and Origem stay empty because the
    /// model has no separate fields for them. converter.CCusto must be non-null, because its Codigo
    /// is read directly.
    /// </summary>
    public static PcpPlanoAPI Converte(PcpPlano converter)
    {
        if (converter == null) return null;

        PcpPlanoAPI objAPI = new PcpPlanoAPI();
        objAPI.Id = converter.Seq;
        objAPI.Descricao = converter.Descricao;
        objAPI.CentroCusto = CentroCustoAPI.Converte(converter.CCusto);
        
        objAPI.CodigoCentroCusto = converter.CCusto.Codigo;
        objAPI.Itens = converter.Itens.Select(x => PcpPlanoItemAPI.Converte(x)).ToList();
        return objAPI;
    }

    /// <summary>
    /// Joins the non-empty text parts with " | ". For example, Descricao "Lote 5" and Responsavel
    /// "R1" give "Lote 5 | Responsável: R1". Data takes the current time, including the time of
    /// day. A null Itens throws.
    /// </summary>
    public static PcpPlano Converte(PcpPlanoAPI converter)
    {
        if (converter == null) return null;

        PcpPlano objAPI = new PcpPlano();
        List<string> lista = new List<string>();
        if (!string.IsNullOrEmpty(converter.Descricao))
            lista.Add(converter.Descricao);
        if (!string.IsNullOrEmpty(converter.Responsavel))
            lista.Add("Responsável: " + converter.Responsavel);
        if (!string.IsNullOrEmpty(converter.Origem))
            lista.Add("Origem: " + converter.Origem);
        if (!string.IsNullOrEmpty(converter.NumeroInterno))
            lista.Add("Número Int.: " + converter.NumeroInterno);
        objAPI.Seq = converter.Id;
        objAPI.Descricao = string.Join(" | ", lista);
        objAPI.Data = DateTime.Now;
        objAPI.Status = "A";
        // A full CentroCusto object takes priority. Without one, a non-empty code yields a CCusto
        // holding only that code. Otherwise CCusto is null, which replaces the model's default
        // empty instance.
        objAPI.CCusto = converter.CentroCusto == null ? (String.IsNullOrEmpty(converter.CodigoCentroCusto) ? null : new CCusto(){ Codigo = converter.CodigoCentroCusto}) : CentroCustoAPI.Converte(converter.CentroCusto);
        objAPI.Itens = converter.Itens.Select(x => PcpPlanoItemAPI.Converte(x)).ToList();
        return objAPI;
    }
}
