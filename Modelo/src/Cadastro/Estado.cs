/*
 * Holds a state's abbreviation, name and interstate rate, defaulting to MG. Static helpers turn a
 * state name or an abbreviation into a code. The static lists start null and must be assigned
 * before RetornaUF runs.
 */
using Modelo.Configuracao;
using Modelo._Util;

namespace Modelo.Cadastro
{
  public class Estado
  {
    public Estado()
    {
      Sigla = "MG";
      Nome = "Minas Gerais";
      AliquotaInterestadual = 18;
    }

    public string Sigla { get; set; }
    public string Nome { get; set; }
    public decimal AliquotaInterestadual { get; set; }
    public static List<CodigoNomeModelo> Siglas { get; set; }
    public static string[] SiglasValidas;
    public static string[] SiglasIBGE;
    public static string[] SiglasIBGEValidas;

    /// <summary>
    /// Applies Util.RemoveAcentos and ToUpper to both the input and each entry's Nome, so case
    /// differences don't matter. Returns the Codigo of the first match, or "" when nothing matches.
    /// </summary>
    public static string RetornaUF(string nomeEstado)
    {
      string nomeEstadoSanitizado = Util.RemoveAcentos(nomeEstado).ToUpper();
      var estado = Siglas.FirstOrDefault(x => Util.RemoveAcentos(x.Nome).ToUpper() == nomeEstadoSanitizado);
      string uf = estado?.Codigo ?? "";
      return uf;
    }

    /// <summary>
    /// Uses exact, case-sensitive comparison. "MG" returns 31, while "mg", " MG" or null return 0.
    /// </summary>
    public static int CodigoEstado(string uf)
    {
      int retorno = 0;
      if (uf == "AC") retorno = 12;
      else if (uf == "AL") retorno = 27;
      else if (uf == "AM") retorno = 13;
      else if (uf == "AP") retorno = 16;
      else if (uf == "BA") retorno = 29;
      else if (uf == "CE") retorno = 23;
      else if (uf == "DF") retorno = 53;
      else if (uf == "ES") retorno = 32;
      else if (uf == "GO") retorno = 52;
      else if (uf == "MA") retorno = 21;
      else if (uf == "MG") retorno = 31;
      else if (uf == "MS") retorno = 50;
      else if (uf == "MT") retorno = 51;
      else if (uf == "PA") retorno = 15;
      else if (uf == "PB") retorno = 25;
      else if (uf == "PE") retorno = 26;
      else if (uf == "PI") retorno = 22;
      else if (uf == "PR") retorno = 41;
      else if (uf == "RJ") retorno = 33;
      else if (uf == "RN") retorno = 24;
      else if (uf == "RO") retorno = 11;
      else if (uf == "RR") retorno = 14;
      else if (uf == "RS") retorno = 43;
      else if (uf == "SC") retorno = 42;
      else if (uf == "SE") retorno = 28;
      else if (uf == "SP") retorno = 35;
      else if (uf == "TO") retorno = 17;
      return retorno;
    }

  }
}
