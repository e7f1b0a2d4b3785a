/*
 * Describes a phase template, holding its sequence, phase code and name, and template code and
 * name, with every value defaulted. Two static lookup arrays sit alongside it: labelled template
 * choices and a set of accepted template codes.
 */
namespace Modelo.Producao;

public class PcpOSModelo
{
    public int SeqFase { get; set; } = 0;
    public string CodFase { get; set; } = "";
    public string NomeFase { get; set; } = "";
    public string Modelo { get; set; } = "";
    public string ModeloNome { get; set; } = "";

    public PcpOSModelo()
    {
    }

    /// <summary>
    /// Sets everything except NomeFase, which stays an empty string.
    /// </summary>
    public PcpOSModelo(int seqFase, string codFase, string modelo, string modeloNome)
    {
        SeqFase = seqFase;
        CodFase = codFase;
        Modelo = modelo;
        ModeloNome = modeloNome;
    }

    /// <summary>
    /// Declared as object, so callers can't see the anonymous element type and must use reflection,
    /// dynamic or data binding to read Texto and Codigo. The first entry pairs a label with an
    /// empty Codigo. Two codes are shortened forms of their labels.
    /// </summary>
    public static object Modelos = new[]
    {
        new { Texto = "Não Definido", Codigo = "" },
        new { Texto = "Fase Padrão", Codigo = "Fase Padrão" },
        new { Texto = "Orientação Ficha/Processo", Codigo = "Orientação Ficha/Processo" },
        new { Texto = "Pesagem Materiais", Codigo = "Pesagem Materiais" },
        new { Texto = "Sanitização", Codigo = "Sanitização" },
        new { Texto = "Manipulação", Codigo = "Manipulação" },
        new { Texto = "Controle Qualidade", Codigo = "Controle Qualidade" },
        new { Texto = "Requisição Materiais Embalagem", Codigo = "Req Materiais Embalagem" },
        new { Texto = "Rotulagem", Codigo = "Rotulagem" },
        new { Texto = "Gravação", Codigo = "Gravação" },
        new { Texto = "Envase", Codigo = "Envase" },
        new { Texto = "Análise, Controle e Amostra Produto Acabado", Codigo = "An, Controle e Amostra PAC" },
        new { Texto = "Encaixotamento", Codigo = "Encaixotamento" },
        new { Texto = "Laudo Fisico-químico", Codigo = "Laudo Fisico-químico" },
    };

    /// <summary>
    /// The 17 accepted codes are an empty string followed by "01" through "16", all zero-padded to
    /// two digits.
    /// </summary>
    public static string[] ModelosValidos = new[]
    {
        "",
        "01",
        "02",
        "03",
        "04",
        "05",
        "06",
        "07",
        "08",
        "09",
        "10",
        "11",
        "12",
        "13",
        "14",
        "15",
        "16",
    };
}
