/*
 * Defines two data shapes used by CertificadoClient. RespCertificado is both the body that
 * Cadastrar sends and the result type. RespCertificadoAPIBanco is the request body for
 * CadastrarAPIBanco, adding bank codes and API credentials. Strings default to empty and dates to
 * DateTime.MinValue, so unset fields serialize as those values rather than as null.
 */
using System;

namespace DfeClient.CertificadoClient
{

    public class RespCertificado
    {
        public DfeResult Resultado { get; set; }
        public string Conteudo { get; set; } = "";
        public string Senha { get; set; } = "";
        public string NomeArquivoCertificado { get; set; } = "";
        public DateTime DataValidade { get; set; } = DateTime.MinValue;
        public string WorkspaceID { get; set; } = "";
        public string Erro { get; set; } = "";
    }

    public class RespCertificadoAPIBanco
    {
        public DfeResult Resultado { get; set; }
        public string FilialCNPJ { get; set; } = "";
        public string Conteudo { get; set; } = "";
        public string Senha { get; set; } = "";
        public string NomeArquivoCertificado { get; set; } = "";
        public DateTime DataValidade { get; set; } = DateTime.MinValue;

        public string BancoCodigo { get; set; } = "";
        public string BancoAgencia { get; set; } = "";
        public string BancoConvenio { get; set; } = "";

        public string ClientID { get; set; } = "";
        public string ClientSecret { get; set; } = "";
        public string KeyUser { get; set; } = "";

        public string Erro { get; set; } = "";
    } 
}
