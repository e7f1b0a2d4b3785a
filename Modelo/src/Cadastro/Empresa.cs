/*
 * Holds one company's settings, each with a default set by an initializer. It also keeps a shared
 * list pairing the S/N codes accepted for Contabilizacao with their labels.
 */
using Modelo._Util;

namespace Modelo.Cadastro
{
  public class Empresa
  {
    public Empresa()
    {
    }

    public string Codigo { get; set; } = "001";
    public string RazaoSocial { get; set; } = "";
    public string NomeComercial { get; set; } = "";
    public string SenhaDistribuicao { get; set; } = "";

    public decimal PercComissao { get; set; } = 1m;
    public string Contabilizacao { get; set; } = "N";


    public DateTime DataInicioAbertura { get; set; } = DateTime.Now.Date;
    public DateTime DataFinalAbertura { get; set; } = DateTime.Now.Date;
    public string Contrato { get; set; } = "";
    public int Versao { get; set; } = 0;
    public DateTime DataBloqueio { get; set; } = DateTime.Now.AddYears(-30);
    /// <summary>
    /// Both dates are relative to construction time. DataExcecaoInf starts 30 years ahead and
    /// DataExcecaoSup 30 years back, so the pair begins as an inverted interval that holds no date.
    /// </summary>
    public DateTime DataExcecaoInf { get; set; } = DateTime.Now.AddYears(30);
    public DateTime DataExcecaoSup { get; set; } = DateTime.Now.AddYears(-30);
    public string UsuarioExcecao { get; set; } = "";

    public static Tupla[] Contabilizacoes = [
    new Tupla("S", "Sim"),
    new Tupla("N", "Não"),
    ];
  }
}
