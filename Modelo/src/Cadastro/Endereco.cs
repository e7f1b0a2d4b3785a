/*
 * Represents an address that is either filled field by field or copied from a CliforEndereco by
 * Converte. ToString renders it as one readable line. Tipos lists the accepted Tipo codes, and "E"
 * is the default.
 */
using Modelo.Comercial;
using Modelo._Util;

namespace Modelo.Cadastro
{
  public class Endereco
  {
    public Endereco()
    {
    }

    public string Tipo { get; set; } = "E";
    public string Logradouro { get; set; } = "";
    public int Numero { get; set; } = 0;
    public string Complemento { get; set; } = "";
    public string Bairro { get; set; } = "";
    public string Cidade { get; set; } = "";
    public string CEP { get; set; } = "";
    public string Estado { get; set; } = "MG";
    public string Pais { get; set; } = "BRASIL";
    public string PontoReferencia { get; set; } = "";
    public string Distrito { get; set; } = "";
    public string CodigoMunicipio { get; set; } = "3106200";
    public string HorarioEntrega { get; set; } = "";
    public string Contato { get; set; } = "";
    public string Telefone { get; set; } = "";
    public string TelefoneWhatsApp { get; set; } = "";
    public string TelefoneOutros { get; set; } = "";
    public decimal TaxaEntrega { get; set; } = 0m;
    public Rota Rota { get; set; } = new();
    public DateTime DataPrevistaEntrega { get; set; } = DateTime.Now;

    /// <summary>
    /// Copies the shared address fields, with Telefone taken from TelefonePrincipal. The WhatsApp
    /// and other phones stay empty, and Tipo, TaxaEntrega, Rota and the delivery date are reset
    /// rather than copied. A null argument throws NullReferenceException.
    /// </summary>
    public static Endereco Converte(CliforEndereco secundario)
    {
      Endereco a = new Endereco();
      a.Tipo = "E";
      a.Logradouro = secundario.Logradouro;
      a.Numero = secundario.Numero;
      a.Complemento = secundario.Complemento;
      a.Bairro = secundario.Bairro;
      a.Cidade = secundario.Cidade;
      a.CEP = secundario.CEP;
      a.Estado = secundario.Estado;
      a.Pais = secundario.Pais;
      a.PontoReferencia = secundario.PontoReferencia;
      a.Distrito = secundario.Distrito;
      a.CodigoMunicipio = secundario.CodigoMunicipio;
      a.HorarioEntrega = secundario.HorarioEntrega;
      a.Contato = secundario.Contato;
      a.Telefone = secundario.TelefonePrincipal;
      a.TaxaEntrega = 0m;
      a.Rota = new();
      a.DataPrevistaEntrega = DateTime.Now;
      return a;
    }

    /// <summary>
    /// Complemento, Distrito and PontoReferencia appear only when Util.StringVaziaNulaEmBranco is
    /// false for them. Example: Logradouro "Rua A", Numero 10, Complemento "Sala 2", Distrito "D",
    /// no reference, Bairro "Centro", Cidade "X", Estado "MG" gives "Rua A, 10 - Sala 2. Distrito
    /// D. Bairro Centro. X / MG.". A Numero of 0 prints as 0.
    /// </summary>
    public override string ToString()
    {
      var comp = Util.StringVaziaNulaEmBranco(Complemento) ? "" : " - " + Complemento;
      var dist = Util.StringVaziaNulaEmBranco(Distrito) ? "" : " Distrito " + Distrito + ".";
      var pref = Util.StringVaziaNulaEmBranco(PontoReferencia) ? "" : " - Ponto Referência: " + PontoReferencia;
      return $"{Logradouro}, {Numero}{comp}{pref}.{dist} Bairro {Bairro}. {Cidade} / {Estado}.";
    }

    public static Tupla[] Tipos = [
      new Tupla("E", "Entrega"),
      new Tupla("C", "Cobrança"),
      new Tupla("X", "Outro")
      ];
  }
}
