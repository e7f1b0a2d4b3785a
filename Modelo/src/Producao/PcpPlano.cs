/*
 * A production plan with a header of description, date, status and cost center, plus a list of
 * plan items. Status codes are listed in Statuss.
 */
using Modelo.Cadastro;

namespace Modelo.Producao;

public class PcpPlano
{
    public int Seq { get; set; } = 0;
    public string Descricao { get; set; } = "";
 
    public DateTime Data { get; set; } = DateTime.Now.Date;
    public string Status { get; set; } = "A";
    public CCusto CCusto { get; set; } = new CCusto();
    /// <summary>
    /// A public field, not a property, so reflection over properties does not see it.
    /// </summary>
    public IList<PcpPlanoItem> Itens = new List<PcpPlanoItem>();

    public static Tupla[] Statuss =
    [
        new("A", "Ativo"),
        new("I", "Inativo")
    ];
}
