/*
 * Pairs a production-order operation with its printable form. An explicit cast copies the
 * operation's core fields into the report type, and XMLReport lists the report type's columns.
 */
namespace Modelo.Producao;

public class PcpOSOperacao
{
    public string CodFase { get; set; } = "";
    public string NomeFase { get; set; } = "";
    public string Codigo { get; set; } = "";
    public string Descricao { get; set; } = "";
    /// <summary>
    /// Both dates default to midnight of the current local day, taken when the object is
    /// constructed.
    /// </summary>
    public DateTime DataInicio { get; set; } = DateTime.Now.Date;
    public DateTime DataTermino { get; set; } = DateTime.Now.Date;
    public int Minutos { get; set; } = 0;
    public int MinutosOriginais { get; set; } = 0;
}

public class PcpOSOperacaoImpressao
{
    public string Codigo { get; set; }
    public string Descricao { get; set; }
    public DateTime DataInicio { get; set; }
    public DateTime DataTermino { get; set; }
    public int Minutos { get; set; }
    public string FaseCodigo { get; set; }

    /// <summary>
    /// Trims the text fields, turning nulls into empty strings. NomeFase and MinutosOriginais are
    /// not carried over. A null v throws.
    /// </summary>
    public static explicit operator PcpOSOperacaoImpressao(PcpOSOperacao v)
    {
        return new PcpOSOperacaoImpressao()
        {
            Codigo = v.Codigo?.ToString().Trim() ?? "",
            Descricao = v.Descricao?.ToString().Trim() ?? "",
            DataInicio = v.DataInicio,
            DataTermino = v.DataTermino,
            Minutos = v.Minutos,
            FaseCodigo = v.CodFase?.ToString().Trim() ?? "",
        };
    }

    /// <summary>
    /// Lists each public property of the report type as a Column element with its CLR type name,
    /// one per line. For example, Minutos yields DataType="System.Int32".
    /// </summary>
    public string XMLReport()
    {
        var kiki = new List<string>();
        foreach (var s in this.GetType().GetProperties())
        {
            kiki.Add($"<Column Name=\"{s.Name}\" DataType=\"{s.PropertyType.FullName}\" />");
        }
        return string.Join(Environment.NewLine, kiki);
    }
}
