/*
 * Holds a Wave address as plain strings and turns it into the system's Endereco with an integer
 * house number and a digits-only CEP. ToString gives the one-line text that WavePedidoEntrega puts
 * into order notes.
 */
using Modelo.Cadastro;
using Modelo._Util;

namespace Modelo.Canais.Wave.Cadastro
{
    public class WaveEndereco
    {
        public string Logradouro { get; set; } = string.Empty;

        public string Numero { get; set; } = string.Empty;

        public string Complemento { get; set; } = string.Empty;

        public string Bairro { get; set; } = string.Empty;

        public string Cidade { get; set; } = string.Empty;

        public string Uf { get; set; } = string.Empty;

        public string Cep { get; set; } = string.Empty;

        public WaveEndereco() { }

        public static Endereco Converte(WaveEndereco converter)
        {
            Endereco endereco = new Endereco();
            endereco.Tipo = "E";
            endereco.Logradouro = converter.Logradouro;
            endereco.Numero = Util.ConverteParaInteiro(Util.RetornaNumeros(converter.Numero));
            // If the number text does not survive the integer round trip, the raw text is kept in
            // the complement. For example, "12-B" parsed as 12 gives "12" != "12-B", so
            // Complemento becomes "Núm.: 12-B. " followed by the old complement.
            endereco.Complemento = endereco.Numero.ToString() != converter.Numero ? $"Núm.: {converter.Numero}. {converter.Complemento}" : converter.Complemento;
            endereco.Bairro = converter.Bairro;
            endereco.CodigoMunicipio = string.Empty;
            endereco.Cidade = converter.Cidade;
            endereco.Estado = converter.Uf;
            endereco.CEP = Util.RetornaNumeros(converter.Cep);
            return endereco;
        }

        public override string ToString()
        {
            // Uses Numero and Cep as typed, not the digit-only forms that Converte produces.
            return $"Rua {Logradouro}, nº {Numero} {Complemento}. Bairro {Bairro}. {Cidade} - {Uf}. CEP: {Cep}.";
        }
    }
}
