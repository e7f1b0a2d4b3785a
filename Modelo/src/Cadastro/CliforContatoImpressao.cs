/*
 * Holds one flat row for printing that joins a customer's code, name, CNPJ and location with one
 * contact's name, sector, e-mail and phones.
 */
using System;

namespace Modelo.Cadastro
{
    public class CliforContatoImpressao
    {
        /// <summary>
        /// Every property starts as an empty string, so a row holds null only where a caller sets
        /// one.
        /// </summary>
        public String ClienteCodigo { get; set; } = "";
        public String ClienteNome { get; set; } = "";
        public String ClienteCNPJ { get; set; } = "";
        public String SetorNome { get; set; } = "";
        public String ContatoNomePessoa { get; set; } = "";
        public String ContatoEmail { get; set; } = "";
        public String ContatoTelefone { get; set; } = "";
        public String ContatoCelular { get; set; } = "";
        public String ClienteTipo { get; set; } = "";
        public String ClientePerfil { get; set; } = "";
        public String ClienteBairro { get; set; } = "";
        public String ClienteEstado { get; set; } = "";
        public String ClientePais { get; set; } = "";

        public CliforContatoImpressao() { }
    }
}
