/*
 * Describes a payment kind. It holds a code, a meio code taken from Meios with its display name,
 * and S/N flags that are each paired with a text name. The defaults match the "01" entry of Meios
 * and set every flag to "S".
 */
namespace Modelo.Cadastro
{
  public class Especie
  {
    public Especie()
    {
    }

    public string Codigo { get; set; } = "";
    public bool Existe { get; set; } = false;
    /// <summary>
    /// Each Nome property is a separate string. Nothing here updates it when the matching code or
    /// flag changes, so callers must set both.
    /// </summary>
    public string MeioPagamento { get; set; } = "01";
    public string MeioPagamentoNome { get; set; } = "Dinheiro";
    public string MeioDestino { get; set; } = "01";
    public string MeioDestinoNome { get; set; } = "Dinheiro";
    public string Nome { get; set; } = "Dinheiro";
    public string EndTef { get; set; } = "";
    public string PermitePrazo { get; set; } = "S";
    public string PermitePrazoNome { get; set; } = "Sim";

    public string FlagCaixa { get; set; } = "S";
    public string FlagCaixaNome { get; set; } = "Sim";

    public string FlagPDV { get; set; } = "S";
    public string FlagPDVNome { get; set; } = "Sim";

    public string FlagPagamento { get; set; } = "S";
    public string FlagPagamentoNome { get; set; } = "Sim";

    public string FlagRecebimento { get; set; } = "S";
    public string FlagRecebimentoNome { get; set; } = "Sim";

    /// <summary>
    /// Code-to-label pairs, with the code first. The two-digit codes are not contiguous, so look
    /// entries up by value, not by position.
    /// </summary>
    public static Tupla[] Meios = [
    new Tupla("01", "Dinheiro"),
    new Tupla("02", "Cheque"),
    new Tupla("03", "Cartão de Crédito"),
    new Tupla("04", "Cartão de Débito"),
    new Tupla("05", "Crediário"),
    new Tupla("10", "Vale Refeição"),
    new Tupla("12", "Vale Presente"),
    new Tupla("13", "Vale Combustível"),
    new Tupla("14", "Duplicata Mercantil"),
    new Tupla("15", "Boleto Bancário"),
    new Tupla("16", "Depósito Bancário"),
    new Tupla("17", "Pix Dinâmico"),
    new Tupla("18", "Transf. Bancária"),
    new Tupla("19", "Fidelidade, Cashback"),
    new Tupla("20", "Pix Estático"),
    new Tupla("21", "Crédito em Loja"),
    new Tupla("22", "Pag Eletrônico Não Inf"),
    new Tupla("90", "Sem Pagamento"),
    new Tupla("99", "Outros")
  ];

    public class EspecieMeio
    {
      /// <summary>
      /// The only constructor sets both properties, so the initializer defaults are always
      /// replaced.
      /// </summary>
      public EspecieMeio(string id, string nome)
      {
        Id = id;
        Nome = nome;
      }
      public string Id { get; set; } = "01";
      public string Nome { get; set; } = "Dinheiro";
    }
  }
}
