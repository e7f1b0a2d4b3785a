/*
 * Describes one listing layout: a code, a name, an origin and three lists of columns, permissions
 * and sub-functions, which the constructor creates empty. Static tables hold the accepted origin
 * codes, their display labels and, for most origins, the column names a layout may offer. The
 * tables are static and writable fields, so they are shared by every instance, and any change made
 * at run time is seen by all code that reads them.
 */
namespace Modelo.Cadastro
{
  /// <summary>
  /// Listing layout for one document origin, with its columns, permissions and sub-functions.
  /// </summary>
  public class Formato
  {
    /// <summary>
    /// Every member gets a value here, so a new layout never has null strings or lists, and callers
    /// can add to the lists without creating them first.
    /// </summary>
    public Formato()
    {
      Codigo = "";
      Nome = "";
      // Default is the notes code "NOTA" from OrigensValidas, so a new layout
      // starts with an origin inside the valid set.
      Origem = "NOTA";
      // Empty lists rather than null, so code can loop over Colunas and the other two lists of a
      // fresh layout without a null check.
      Colunas = new List<FormatoColuna>();
      Permissoes = new List<FormatoPermissao>();
      SubFuncoes = new List<FormatoSubFuncao>();
    }
    public string Codigo { get; set; }
    public string Nome { get; set; }
    /// <summary>
    /// The setter does no check, so any string is accepted; it is up to the caller to keep it
    /// inside OrigensValidas.
    /// </summary>
    public string Origem { get; set; }
    /// <summary>
    /// Public fields, not properties, so property-based serializers and binders skip them.
    /// </summary>
    public List<FormatoColuna> Colunas;
    /// <summary>
    /// Like Colunas, a public field that a caller can replace or set to null after construction.
    /// </summary>
    public List<FormatoPermissao> Permissoes;
    public List<FormatoSubFuncao> SubFuncoes;

    /// <summary>
    /// Label first, code second; the codes match OrigensValidas, listed there in a different order.
    /// </summary>
    public static object Origens = new (string, string)[]
      {
        new("Notas", "NOTA"),
        new("Pedidos", "PEDIDO"),
        new("Contas a Pagar", "CPAGAR"),
        new("Contas a Receber", "CRECEBER"),
        new("Clientes e Fornecedores", "CLIFOR"),
        new("Produtos", "PRODUTO"),
        new("Contatos SAC", "CHATCONTATO"),
        new("Caixa", "CAIXA"),
        new("Ordens", "ORDEM"),
        new("Compras", "COMPRA")
      };
    /// <summary>
    /// Codes must match exactly: a case-sensitive test such as Contains accepts "NOTA" but rejects
    /// "nota" or "Nota".
    /// </summary>
    public static string[] OrigensValidas = ["NOTA", "PEDIDO", "CRECEBER", "CPAGAR", "CLIFOR", "CAIXA", "PRODUTO", "ORDEM", "CHATCONTATO", "COMPRA"];


    /// <summary>
    /// Column names for each origin; FormatoColuna.Coluna is meant to hold one of these names, so
    /// renaming an entry breaks saved layouts that use it.
    /// </summary>
    public static string[] ColunasClifor = [
      "Nome",
    "Nome Reduzido",
    "Perfil",
    "CNPJ/CPF",
    "Status",
    "Telefone",
    "Celular",
    "Renda",
    "Compras",
    "Categ Crédito",
    "Endereço",
    "Bairro",
    "Cidade",
    "Vendedor",
    "Contato",
    "Território",
    "Centralizadora",
    "Carteira",
    "Últ Compra",
    "Pessoa",
    "Sexo",
    "Essência",
    "Data Nascimento",
    "Data Inclusão",
    "UF",
    "Email Financeiro",
    "Email Fiscal"

      ];

    /// <summary>
    /// Several names, such as "Nome" and "Status", also appear in other origins' lists, so a column
    /// name alone does not tell which list it came from; Origem does.
    /// </summary>
    public static string[] ColunasProduto = [
        "Nome",
        "Nome Extra",
        "Saldo",
        "Disponível",
        "Unidade",
        "Preço Venda 1",
        "Preço Venda 2",
        "Preço Venda 3",
        "Preço Venda 4",
        "Categoria",
        "Marca",
        "Fornecedor",
        "Nome Fornecedor",
        "Localização",
        "Texto",
        "Cód Principal",
        "Custo Médio",
        "Custo",
        "Preço Últ Entrada",
        "Lote?",
        "Série?",
        "Status",
        "Natureza",
        "NCM",
        "Cest",
        "CodTributacao",
        "GTIN",
        "Tipo",
        "Tipo Código",
        "Peso"

      ];

    /// <summary>
    /// Has 32 entries against 31 in ColunasCPagar: only this list has "CNPJ CPF do Cliente" and
    /// "Bandeira", and it has "Vendedor" where the payables list has "Comprador".
    /// </summary>
    public static string[] ColunasCReceber = [
        "Código do Cliente",
        "Nome do Cliente",
        "CNPJ CPF do Cliente",
        "Valor",
        "Data Vencimento",
        "Data Pagamento",
        "Valor Pago",
        "Atraso",
        "Situação",
        "Motivo",
        "Posição",
        "Carteira",
        "Espécie",
        "Natureza",
        "Vendedor",
        "C de Custo",
        "Borderô",
        "Documento",
        "Desconto",
        "Acréscimo",
        "Nota de Origem",
        "Número Externo",
        "Taxa Permanência",
        "Percentual Multa",
        "Texto",
        "Data de Emissão",
        "Vencimento Original",
        "Valor Original",
        "Bandeira",
        "Filial",
        "Parcela",
        "Prazo"
      ];

    /// <summary>
    /// Mirrors ColunasCReceber for payables, with "Tic" in the slot where the receivables list has
    /// "Bandeira".
    /// </summary>
    public static string[] ColunasCPagar = [
    "Código do Fornecedor",
    "Nome do Fornecedor",
    "Valor",
    "Data Vencimento",
    "Data Pagamento",
    "Valor Pago",
    "Atraso",
    "Situação",
    "Motivo",
    "Posição",
    "Carteira",
    "Espécie",
    "Natureza",
    "Comprador",
    "C de Custo",
    "Borderô",
    "Documento",
    "Desconto",
    "Acréscimo",
    "Nota de Origem",
    "Número Externo",
    "Taxa Permanência",
    "Percentual Multa",
    "Texto",
    "Data de Emissão",
    "Vencimento Original",
    "Valor Original",
    "Tic",
    "Filial",
    "Parcela",
    "Prazo"
    ];

    /// <summary>
    /// Header fields come first and the fields after "Item" carry the names of per-item values, so
    /// one layout can mix both kinds of column.
    /// </summary>
    public static string[] ColunasNotas = [
        "Filial",
        "Série",
        "Subsérie",
        "Número",
        "Fato",
        "Agente",
        "Nome do Agente",
        "Transação",
        "Natureza",
        "Vendedor",
        "C de Custo",
        "Tipo Nota",
        "Data de Emissão",
        "Data de Saída",
        "Status",
        "Tipo Emissão",
        "Valor da Nota",
        "Valor da Mercadoria",
        "Valor do Serviço",
        "CFOP",
        "Destinação",
        "Base da Comissão",
        "Valor da Comissão",
        "Percentual da Comissão",
        "Valor Desconto",
        "Valor Dedução",
        "Despesa Dentro",
        "Despesa Fora",
        "Protocolo NFe",
        "Chave NFe",
        "Motivo NFe",
        "Forma Emissão NFe",
        "Motivo",
        "Item",
        "Produto",
        "Nome do Produto",
        "Quantidade",
        "Unidade",
        "Proporção",
        "Preço Unit",
        "Vr Item",
        "OS",
        "Fase Produção",
        "Destinação Item",
        "Custo",
        "Custo Médio",
        "Qualidade",
        "Cidade" ];

    /// <summary>
    /// Some names here, such as "Data", "Operação" and the "Q" quantity columns, are found only in
    /// this list, so a saved layout that uses one of them matches no other origin's list.
    /// </summary>
    public static string[] ColunasPedidos = [
        "Filial",
        "Número Interno",
        "Número Externo",
        "Fato",
        "Agente",
        "Agente Reduzido",
        "Operação",
        "Natureza",
        "Vendedor",
        "C de Custo",
        "Tipo Pedido",
        "Data",
        "Data Prev Entrega",
        "Status",
        "Liberação",
        "Liberação Motivo",
        "Valor do Pedido",
        "CFOP",
        "Destinação",
        "Valor Desconto",
        "Valor Dedução",
        "Despesa Dentro",
        "Despesa Fora",
        "Item",
        "Produto",
        "Nome do Produto",
        "Nome Extra do Produto",
        "Q Pedida",
        "Q Faturada",
        "Q Expedida",
        "Q Cancelada",
        "Unidade",
        "Proporção",
        "Tipo Item",
        "Status Item",
        "Texto Item",
        "Entrega Item",
        "Preço Unit",
        "Vr Item",
        "Destinação Item",
        "Destinação",
        "Custo",
        "Custo Médio",
        "Qualidade",
        "OS",
        "Fase Produção",
        "Observação",
        "Cond Pagamento",
        "Rota"
      ];

    /// <summary>
    /// Ordem suffix entries repeat the base column names for the phase level.
    /// </summary>
    public static string[] ColunasOrdens = [
        "Nome",
        "Produto",
        "Nome do Produto",
        "Quantidade",
        "Data Prev Início",
        "Data prev Término",
        "Status",
        "Descrição",
        "Data de Início",
        "Data de Término",
        "Ordem",
        "Modelo",
        "Lote",
        "Posição",
        "Cód da Fase",
        "Nome da Fase",
        "Produto da Fase",
        "Quant da Fase",
        "Quant Prod da Fase",
        "Status da Fase",
        "Modelo da Fase",
        "Descrição da Fase"

      ];

    /// <summary>
    /// Only this list has "Chater", "Consultor" and "Duração"; it holds 12 names.
    /// </summary>
    public static string[] ColunasChatContatos = [
        "Tipo",
        "Nome do Tipo",
        "Data",
        "Chater",
        "Nome do Chater",
        "Contatados",
        "Consultor",
        "Duração",
        "Assunto",
        "Agenda",
        "Resultado",
        "Detalhamento"

      ];

    /// <summary>
    /// The trailing comma after the last entry is allowed in a collection expression and adds no
    /// element, so the array holds 13 names.
    /// </summary>
    public static string[] ColunasCompras = [
        "Número",
		"Usuário",
        "CCusto",
        "Liberação",
        "Produto",
        "Nome do Produto",
        "Data Solicitação",
        "Data Necessidade",
        "Quantidade",
        "Unidade",
        "Pedido de Origem",
        "Pedido de Compra",
        "Destinação",
      ];
  }
}
