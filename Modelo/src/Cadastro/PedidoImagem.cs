/*
 * Links an image to an order by its text id, with a display order and a principal flag.
 */
namespace Modelo.Cadastro;

public class PedidoImagem
{
	public string IdPedido { get; set; } = "";

	public int Ordem { get; set; }

	public Configuracao.Imagem Imagem { get; set; } = new Configuracao.Imagem();

	public bool FlagPrincipal { get; set; } = false;

	/// <summary>
	/// Uses "S"/"N" codes, while FlagPrincipal itself is a bool.
	/// </summary>
	public static Tupla[] FlagsPrincipal = new Tupla[]
	{
		new ("S", "Sim"),
		new ("N", "Não"),
	};
}
