/*
 * A flat row for a grid of material requisitions per phase, combining movement header, product
 * line and order fields. With no initializers, strings start null and MVDataEmissao starts at
 * DateOnly.MinValue.
 */
namespace Modelo.Producao;

public class PcpOsRequisicoesGrid
{
    public string FaseId { get; set; }
    public string FaseNome { get; set; }
    public string MVId { get; set; }
    public string MVSerie { get; set; }
    public string MVNumero { get; set; }
    public DateOnly MVDataEmissao { get; set; }
    public string MVFilial { get; set; }
    public string MVFato { get; set; }
    public string MVCentroCusto { get; set; }
    public int ProdutoOrdem { get; set; }
    public string ProdutoCodigo { get; set; }
    public string ProdutoNome { get; set; }
    public decimal ProdutoQuantidade { get; set; }
    public decimal ProdutoPrecoUnitario { get; set; }
    public decimal ProdutoValor { get; set; }
    public string PedidoId { get; set; }
    public string Lote { get; set; }

    public PcpOsRequisicoesGrid()
    {
    }
}
