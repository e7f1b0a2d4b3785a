/*
 * Holds one rule record: decimal values for markup, margin, commission, fixed cost, taxes and
 * other costs, a cost base chosen by code, caption text for each value, and paired Cod and Lista
 * properties for Filial, NCM, Categoria, Produto, Fornecedor, origin and destination states and
 * GrupoPreco. The decimals live in zero-initialized private fields behind pass-through properties,
 * so they behave like auto-properties. Every string starts non-null, and each Lista starts as "*".
 */
using Modelo.Cadastro;

namespace Modelo.Configuracao;

public class RegraQualidade
{
    public string Codigo { get; set; } = "";
    /// <summary>
    /// No validation or rounding happens on set, so negative or oversized values are stored as
    /// given.
    /// </summary>
    public decimal Markup { get => _markup; set => _markup = value; }
    public decimal Margem { get => _margem; set => _margem = value; }
    public decimal Comissao { get => _comissao; set => _comissao = value; }
    public decimal CustoFixo { get => _custoFixo; set => _custoFixo = value; }
    public decimal IPI { get => _ipi; set => _ipi = value; }
    public decimal ICMS { get => _icms; set => _icms = value; }
    public decimal ST { get => _st; set => _st = value; }
    public decimal MVA { get => _mva; set => _mva = value; }
    public decimal PIS { get => _pis; set => _pis = value; }
    public decimal COFINS { get => _cofins; set => _cofins = value; }
    public decimal Outros { get => _outros; set => _outros = value; }
    public decimal SomaDespesas { get => _somadespesas; set => _somadespesas = value; }

    public int Ordem { get; set; } = 0;
    public string Nome { get; set; } = "";
    /// <summary>
    /// Setting Base does not update BaseNome; keeping the two matched to a pair in Bases is left to
    /// the caller.
    /// </summary>
    public string Base { get; set; } = "CM";
    public string BaseNome { get; set; } = "Custo Médio";

    /// <summary>
    /// These caption strings have no link to the value properties they label.
    /// </summary>
    public string CabComissao { get; set; } = "Comissão";
    public string CabCustoFixo { get; set; } = "Custo Fixo";
    public string CabIPI { get; set; } = "IPI";
    public string CabICMS { get; set; } = "ICMS";
    public string CabST { get; set; } = "ST";
    public string CabMVA { get; set; } = "MVA";
    public string CabPIS { get; set; } = "PIS";
    public string CabCOFINS { get; set; } = "COFINS";
    public string CabOutros { get; set; } = "Outros";

    public string CodFilial { get; set; } = "";
    public string FilialLista { get; set; } = "*";

    public string CodNCM { get; set; } = "";
    public string NCMLista { get; set; } = "*";

    public string CodCategoria { get; set; } = "";
    public string CategoriaLista { get; set; } = "*";

    public string CodProduto { get; set; } = "";
    public string ProdutoLista { get; set; } = "*";

    public string CodFornecedor { get; set; } = "";
    public string FornecedorLista { get; set; } = "*";

    public string EstadoOrigem { get; set; } = "";
    public string EstadoOrigemLista { get; set; } = "*";

    public string EstadoDestino { get; set; } = "";
    public string EstadoDestinoLista { get; set; } = "*";

    public string GrupoPreco { get; set; } = "";
    public string GrupoPrecoLista { get; set; } = "*";


    private decimal _markup = 0.00M;
    private decimal _margem = 0.00M;
    private decimal _comissao = 0.00M;
    private decimal _custoFixo = 0.00M;
    private decimal _ipi = 0.00M;
    private decimal _icms = 0.00M;
    private decimal _st = 0.00M;
    private decimal _mva = 0.00M;
    private decimal _pis = 0.00M;
    private decimal _cofins = 0.00M;
    private decimal _outros = 0.00M;
    private decimal _somadespesas = 0.00M;

    /// <summary>
    /// Static, so one array is shared by every instance; the Base and BaseNome defaults equal its
    /// first pair, "CM" and "Custo Médio".
    /// </summary>
    public static Tupla[] Bases =
    {
        new("CM", "Custo Médio"),
        new("CT","Últ Custo"),
        new("UC","Últ Pr Compra")
    };


}
