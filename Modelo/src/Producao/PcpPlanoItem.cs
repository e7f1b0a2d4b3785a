/*
 * A single product line in a plan. Produto starts as a new instance, so callers can set its fields
 * directly without creating one.
 */
namespace Modelo.Producao;

using Modelo.Cadastro;

public class PcpPlanoItem
{
    public int Seq { get; set; } = 0;
    public Produto Produto { get; set; } = new Produto();
    public string Ordem { get; set; } = "";
    public decimal Quantidade { get; set; } = 0;
    public DateTime Data { get; set; } = DateTime.Now.Date;
    public decimal Disponivel { get; set; } = 0;
    public decimal Falta { get; set; } = 0;
    public decimal ASair { get; set; } = 0;
    public decimal AChegar { get; set; } = 0;
    public decimal Solicitada { get; set; } = 0;
}
