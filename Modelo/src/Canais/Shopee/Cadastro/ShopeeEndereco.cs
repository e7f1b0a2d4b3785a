/*
 * Turns a Shopee recipient address into the system's two address shapes: a main Endereco and a
 * secondary CliforEndereco of type E.
 */
using Modelo.Cadastro;
using Modelo._Util;

namespace Modelo.Canais.Shopee.Cadastro
{
    public class ShopeeEndereco
    {
        public string name { get; set; }
        public string phone { get; set; }
        public string town { get; set; }
        public string district { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string region { get; set; }
        public string zipcode { get; set; }
        public string full_address { get; set; }
        /// <summary>
        /// The whole full_address string goes into Logradouro, with Numero 0 and empty Complemento
        /// and Bairro. town, district and region are not read. A null converter throws as soon as
        /// its fields are read.
        /// </summary>
        public static Modelo.Cadastro.Endereco Converte(ShopeeEndereco converter)
        {
            Modelo.Cadastro.Endereco endereco = new Modelo.Cadastro.Endereco();
            endereco.Logradouro = converter.full_address;
            endereco.Numero = 0;
            endereco.Complemento = string.Empty;
            endereco.Bairro = string.Empty;
            endereco.Cidade = converter.city;
            endereco.Estado = converter.state;
            endereco.CEP = converter.zipcode;
            endereco.Telefone = converter.phone;
            return endereco;
        }
        /// <summary>
        /// Same mapping as Converte, plus the recipient name as both Nome and Contato and the phone
        /// as TelefonePrincipal.
        /// </summary>
        public static Modelo.Cadastro.CliforEndereco ConverteParaSecundario(ShopeeEndereco converter)
        {
            Modelo.Cadastro.CliforEndereco endereco = new Modelo.Cadastro.CliforEndereco();
            endereco.Tipo = "E";
            endereco.Nome = converter.name;
            endereco.Contato = converter.name;
            endereco.Logradouro = converter.full_address;
            endereco.Numero = 0;
            endereco.Complemento = string.Empty;
            endereco.Bairro = string.Empty;
            endereco.Cidade = converter.city;
            endereco.Estado = converter.state;
            endereco.CEP = converter.zipcode;
            endereco.TelefonePrincipal = converter.phone;
            return endereco;
        }
    }
}
