/*
 * Order position with id, name and a Bloqueio flag; Bloqueios lists "N" and "S" with labels.
 */
namespace Modelo.Cadastro;
public class PedidoPosicao
{
    public string Id { get; set; } = "ND";

    public string Nome { get; set; } = "Não Definida";

    public string Bloqueio { get; set; } = "N";

    public static Tupla[] Bloqueios = {
        new Tupla("N","Sem Bloqueio"),
        new Tupla("S","Com Bloqueio"),
    };
}
