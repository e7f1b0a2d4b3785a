/*
 * Pairs a seller code and name with a commission percentage and amount.
 */
namespace Modelo.Comissao;

public class ComissaoVendedorSimplificada
{
    public string? Codigo { get; set; }
    public string? Nome { get; set; }

    public decimal Porcentagem { get; set; }
    public decimal Comissao { get; set; }
}
