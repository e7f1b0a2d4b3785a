using System;
using System.ComponentModel.DataAnnotations;

namespace Modelo.API.Bradatro.CalteTorAPI
{
    /// <summary>
    /// Classe com informações sobre empresa
    /// Usada para quem usa o dbtagapi
    /// </summary>
    public class EmpresaCalteTorAPI : EmpresaCalteTorAPIBase
    {

        /// <summary>
        /// IE
        /// </summary>
        public string IE { get; set; }

        #region endereco

        /// <summary>
        /// CEP
        /// </summary>
        public string CEP { get; set; }

        /// <summary>
        /// Logradouro
        /// </summary>
        public string Logradouro { get; set; }

        /// <summary>
        /// Bairro
        /// </summary>
        public string Bairro { get; set; }

        /// <summary>
        /// Numero
        /// </summary>
        public string Numero { get; set; }

        /// <summary>
        /// Complemento
        /// </summary>
        public string Complemento { get; set; }

        /// <summary>
        /// Cidade
        /// </summary>
        public string Cidade { get; set; }

        /// <summary>
        /// UF
        /// </summary>
        public string UF { get; set; }

        #endregion

        #region contatos

        /// <summary>
        /// Telefone
        /// </summary>
        public string Telefone { get; set; }

        /// <summary>
        /// EmailComercial
        /// </summary>
        public string EmailComercial { get; set; }

        /// <summary>
        /// EmailFiscal
        /// </summary>
        public string EmailFiscal { get; set; }

        /// <summary>
        /// EmailFinanceiro
        /// </summary>
        public string EmailFinanceiro { get; set; }

        #endregion

        /// <summary>
        /// Replaces every string with "" so callers need no null checks. Email comes from the base
        /// class, is not assigned here, and stays null.
        /// </summary>
        public EmpresaCalteTorAPI()
        {
            FilialCodigo = "";
            CNPJ = "";
            Nome = "";
            IE = "";

            CEP = "";
            Logradouro = "";
            Bairro = "";
            Numero = "";
            Complemento = "";
            Cidade = "";
            UF = "";

            Telefone = "";
            EmailComercial = "";
            EmailFiscal = "";
            EmailFinanceiro = "";

            BancoNome = "";
            DataCadastro = DateTime.Now;
            // New records start as "I". DataCadastro is set again to the moment of construction.
            Status = "I";
        }
    }
}
