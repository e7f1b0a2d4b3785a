/*
 * Holds a carrier with its supplier link, address variant, vehicle data, volume details and
 * weights. Every property starts at a default, so nested objects can be written to without null
 * checks. The static arrays pair display labels with codes for status, transport mode and freight
 * type. Each is followed by a string array listing the same codes in the same order.
 */
using System;
using System.Text.Json.Serialization;

namespace Modelo.Cadastro
{
	//TABELA/CLASSE: transpor
	//PK: Codigo
	//FKs: Fornecedor, Endereco
	public class Transportadora
	{
        #region "Atributos"

        #region "PK"
        public string Codigo { get; set; } = Generico.Transportadora;
        #endregion

        #region "FK"
        /// <summary>
        /// Created up front because TransportadorAPI.Converte reads and writes Fornecedor.Codigo,
        /// Nome and CNPJ directly.
        /// </summary>
        public CliFor Fornecedor { get; set; } = new CliFor();
        #endregion

        #endregion

        #region "Propriedades"

        public string Nome { get; set; } = "";
        public string Placa { get; set; } = "";
        /// <summary>
        /// Also created up front; TransportadorAPI.Converte fills its address and contact fields
        /// from the API object's nested Endereco.
        /// </summary>
        public CliforEndereco Variante { get; set; } = new CliforEndereco();
        public Endereco Endereco { get; set; } = new Endereco();
        public string Via { get; set; } = "R";
        public string ViaNome { get; set; } = "Rodoviária";
        public string Status { get; set; } = "A";
        public string StatusNome { get; set; } = "Ativa";
        public string TipoFrete { get; set; } = "C";
        public string TipoNome { get; set; } = "Cliente";
        /// <summary>
        /// Cifob starts at code 9 with its matching description; no code list for it is kept in
        /// this class.
        /// </summary>
        public string Cifob { get; set; } = "9";
        public string CifobNome { get; set; } = "Sem ocorrência de transporte";
        public string CNPJ { get; set; } = "";
        public string InscEst { get; set; } = "";
        public string EspecieVeiculo { get; set; } = "";
        public string TipoVeiculo { get; set; } = "";
        public string MarcaVeiculo { get; set; } = "";
        public string ModeloVeiculo { get; set; } = "";
        public string CorVeiculo { get; set; } = "";
        public string AnoVeiculo { get; set; } = "2024";
        public string ANTT { get; set; } = "";
        public int Volumes { get; set; } = 0;
        /// <summary>
        /// The initializer runs for each instance, so every new object gets the local date at
        /// construction, with the time set to midnight.
        /// </summary>
        public DateTime DataPrevEntrega { get; set; } = DateTime.Now.Date;
        public string MarcaVolume { get; set; } = "";
        public string EspecieVolume { get; set; } = "";
        public string NumeracaoVolume { get; set; } = "";
        public string Conhecimento { get; set; } = "";
        private decimal _PesoLiquido = 0;
        public decimal PesoLiquido
        {
            get => _PesoLiquido;
            set => _PesoLiquido = value;
        }
        private decimal _PesoBruto = 0;
        public decimal PesoBruto
        {
            get => _PesoBruto;
            set => _PesoBruto = value;
        }
        private decimal _Cubagem = 0;
        public decimal Cubagem
        {
            get => _Cubagem;
            set => _Cubagem = value;
        }

        #endregion

        #region "Coleções Tipadas"
        public static object Statuss = new (string, string)[] {
				("Ativo", "A"),
				("Inativo", "I"),
		};

		public static string[] StatusValidos = { "A", "I" };

		/// <summary>
		/// Mode codes are R, A, M and F; Via and ViaNome start at the first pair.
		/// </summary>
		public static object ViasTransporte = new (string, string)[] {
				("Rodoviária", "R"),
				("Aérea", "A"),
				("Marítma", "M"),
				("Ferroviária", "F"),
		};

		public static string[] ViasTransporteValidas = { "R", "A", "M", "F" };

		public static object TiposFrete = new (string, string)[] {
			("Cliente/Sem Frete", "C"),
			("Transportadora", "T"),
			("Autônomo", "A"),
			("Próprio", "P"),
		};

		public static string[] TiposFreteValidos = { "C", "T", "A", "P" };
        #endregion
    }
}
