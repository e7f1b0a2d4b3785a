/*
 * Holds a brand registration record. The parameterless constructor keeps the defaults. The string
 * constructor fills placeholder contact data from DateTime.Now.Ticks and a slug of razaoSocial,
 * and leaves RazaoSocial and NomeFantasia empty.
 */
using System;
using Modelo._Util;

namespace Modelo.Canais.Wave.Produto
{
    public class WaveProdutoMarca
    {
        public int CdCadastro { get; set; } = 0;
        public string Tipo { get; set; } = "F";
        public string RazaoSocial { get; set; } = string.Empty;
        public string NomeFantasia { get; set; } = string.Empty;
        public string Telefone { get; set; } = string.Empty;
        public string Nascimento { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string CPF { get; set; } = string.Empty;

        public WaveProdutoMarca()
        {
        }

        /// <summary>
        /// Each Ticks read comes from a separate DateTime.Now call. With ticks 638000000123456789,
        /// Telefone is "1123456789" (digits 9 to 17) and CPF is "00001234567" (digits 5 to 15).
        /// </summary>
        public WaveProdutoMarca(string razaoSocial)
        {
            string nomeFormatado = Util.GeraSlug(razaoSocial, 45);

            CdCadastro = 0;
            Tipo = "F";
            RazaoSocial = "";
            NomeFantasia = "";
            Telefone = "1" + DateTime.Now.Ticks.ToString().Substring(9, 9);
            Nascimento = "01/01/1900";
            Email = $"{nomeFormatado}.{DateTime.Now.Ticks}@email{nomeFormatado}.com.br";
            CPF = DateTime.Now.Ticks.ToString().Substring(5, 11) ?? "";
        }
    }
}
