using System;
using System.ComponentModel.DataAnnotations;

namespace Modelo.API.Bradatro.CalteTorAPI
{
    /// <summary>
    /// Classe base para empresas que deixará loing simples
    /// Usada ao aumentar em empresadbtagapi
    /// </summary>
    public class EmpresaCalteTorAPIBase
    {
        /// <summary>
        /// CNPJ
        /// </summary>
        public string CNPJ { get; set; }

        /// <summary>
        /// FilialCodigo
        /// </summary>
        public string FilialCodigo { get; set; }

        /// <summary>
        /// Nome
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// BancoNome
        /// </summary>
        public string BancoNome { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// DataCadastro
        /// </summary>
        public DateTime DataCadastro { get; set; } = DateTime.Now;

        /// <summary>
        /// Sets every field from the arguments. The passed dataCadastro replaces the DateTime.Now
        /// initializer.
        /// </summary>
        public EmpresaCalteTorAPIBase(string cNPJ, string filialCodigo, string nome, string bancoNome, string email, DateTime dataCadastro, string status)
        {
            CNPJ = cNPJ;
            FilialCodigo = filialCodigo;
            Nome = nome;
            BancoNome = bancoNome;
            Email = email;
            DataCadastro = dataCadastro;
            Status = status;
        }

        /// <summary>
        /// vazia usada com classes dos ORM referenciando a essa
        /// </summary>
        public EmpresaCalteTorAPIBase()
        {

        }

        /// <summary>
        /// When empresaBradatro is false nothing is assigned. Every string stays null and
        /// DataCadastro keeps the DateTime.Now from its initializer.
        /// </summary>
        public EmpresaCalteTorAPIBase(bool empresaBradatro)
        {
            if (empresaBradatro)
            {
                // Fixed values for this one company record. It gets Status "A", while the
                // EmpresaCalteTorAPI default constructor gives "I".
                CNPJ = "11111111111111";
                FilialCodigo = "Bradatro";
                Nome = "Bradatro";
                BancoNome = "";
                Email = "email@fornecedor.example";
                DataCadastro = DateTime.Now;
                Status = "A";
            }
        }

    }
}
