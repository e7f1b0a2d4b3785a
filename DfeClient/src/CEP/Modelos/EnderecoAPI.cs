/*
 * Holds one address as the CEP service returns it. Every field is a string, filled by name from
 * the JSON.
 */
namespace DfeClient.CEP.Modelos
{

	public class EnderecoAPI
	{
		public string Cep { get; set; }
		public string Logradouro { get; set; }
		public string Complemento { get; set; }
		public string Bairro { get; set; }
		public string Municipio { get; set; }
		public string Uf { get; set; }
		public string Ibge { get; set; }
		public string Gia { get; set; }
		public string Ddd { get; set; }
		public string Siafi { get; set; }
	}
}
