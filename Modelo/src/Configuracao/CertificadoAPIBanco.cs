using System;
using Modelo._Util;

namespace Modelo.Configuracao
{
    /// <summary>
    /// Certificate data in the form sent to or received from the bank API, keyed by branch CNPJ
    /// rather than by a Filial object.
    /// </summary>
    public class CertificadoAPIBanco
    {
        // CNPJ da Filial que o certificado será vinculado
        public string FilialCNPJ { get; set; } = "";

        // Conteúdo de bytes array em base64
        public string? Conteudo { get; set; } = "";

        // Senha criptografada, armazenada no banco
        // Senha descriptografa, exibida no sistema
        public string Senha { get; set; } = "";

        // Caminho onde tem o certificado salvo no computador
        // Informação útil na hora de carregar novamente um certificado
        public string? Caminho { get; set; } = "";

        // Data validade do certificado
        public DateTime DataValidade { get; set; } = Util.PadraoDataEmBrancoInf();

        // Preenchido de acordo com a filial
        public string? BancoCodigo { get; set; } = "";
        public string? BancoAgencia { get; set; } = "";
        public string? BancoConvenio { get; set; } = "";
    }
}
