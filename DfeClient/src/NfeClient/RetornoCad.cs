/*
 * Taxpayer registry record decoded from the ConsultarCad reply. DataIniAtiv is a plain DateTime
 * and becomes DateTime.MinValue when absent, while DataUltSit is nullable, so a missing
 * last-status date stays null. Numero is an int, so the reply must give the street number as a
 * JSON number.
 */
namespace DfeClient.NfeClient;

public class RetornoCad
{
    public string Cep { get; set; }
    public string Cnae { get; set; }
    public string CnpjCpf { get; set; }
    public string Ie { get; set; }
    public string IeAtual { get; set; }
    public string IeUnica { get; set; }
    public string Uf { get; set; }
    public string Arquivo { get; set; }
    public string CodMunicipio { get; set; }
    public string CodSituacao { get; set; }
    public DateTime DataIniAtiv { get; set; }
    public DateTime? DataUltSit { get; set; }
    public string Nome { get; set; }
    public string NomeFantasia { get; set; }
    public int Numero { get; set; }
    public string Bairro { get; set; }
    public string Complemento { get; set; }
    public string Logradouro { get; set; }
    public string Municipio { get; set; }
    public string RegimeApuracao { get; set; }
}
