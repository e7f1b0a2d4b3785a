/*
 * Converts carrier records both ways between the Transportadora entity and a flat API shape, using
 * two static Converte overloads. Entity to API copies the vehicle data and the supplier's code,
 * name and CNPJ, and leaves the nested Transportadora property null. API to entity reads address,
 * contact and documents from that nested PessoaAPI, not from the flat TransportadoraCodigo,
 * TransportadoraNome and TransportadoraCNPJ fields. So the output of the first overload needs
 * Transportadora filled in before it can go back through the second.
 */
using Modelo.API.V1;
using Modelo.Cadastro;
using System.Text.Json.Serialization;

namespace Modelo.Cadastro
{
    public class TransportadorAPI
    {
        #region "Atributos"

        #region "PK"
        /// <summary>
        /// New instances start with the code from Generico.Transportadora, as the entity does,
        /// until Converte or a caller replaces it.
        /// </summary>
        public string Codigo { get; set; } = Generico.Transportadora;
        #endregion

        #region "FK"
        public string TransportadoraCodigo { get; set; } = "";
        #endregion

        #endregion

        #region "Propriedades"
        public string Nome { get; set; } = "";
        public string Placa { get; set; } = "";
        public string TransportadoraCNPJ { get; set; } = "";
        public string TransportadoraNome { get; set; } = "";
        /// <summary>
        /// Stays null until a caller sets it. The API-to-entity Converte reads this object and its
        /// Endereco, so both must be non-null there or a NullReferenceException is thrown.
        /// </summary>
        public PessoaAPI Transportadora { get; set; } = null;
        public string Status { get; set; } = "A";
        public string StatusNome { get; set; } = "Ativa";
        public string TipoVeiculo { get; set; } = "";
        public string MarcaVeiculo { get; set; } = "";
        public string ModeloVeiculo { get; set; } = "";
        public string CorVeiculo { get; set; } = "";
        public string AnoVeiculo { get; set; } = "";
        private decimal _CapacidadeCargaKg = 0;
        public decimal CapacidadeCargaKg
        {
            get => _CapacidadeCargaKg;
            set => _CapacidadeCargaKg = value;
        }
        private decimal _Cubagem = 0;
        public decimal Cubagem
        {
            get => _Cubagem;
            set => _Cubagem = value;
        }
        #endregion

        /// <summary>
        /// Needs the entity's Fornecedor to be non-null. The entity initializes it to a new CliFor,
        /// so that holds unless a caller sets it to null. Strings are copied as they are, with no
        /// trimming or null checks.
        /// </summary>
        static public TransportadorAPI Converte(Transportadora transportadora)
        {
            TransportadorAPI transportadoraAPI = new TransportadorAPI();

            transportadoraAPI.Codigo = transportadora.Codigo;
            transportadoraAPI.Nome = transportadora.Nome;
            transportadoraAPI.Placa = transportadora.Placa;
            transportadoraAPI.TransportadoraCodigo = transportadora.Fornecedor.Codigo;
            transportadoraAPI.TransportadoraNome = transportadora.Fornecedor.Nome;
            transportadoraAPI.TransportadoraCNPJ = transportadora.Fornecedor.CNPJ;
            transportadoraAPI.Status = transportadora.Status;
            transportadoraAPI.StatusNome = transportadora.StatusNome;
            transportadoraAPI.TipoVeiculo = transportadora.TipoVeiculo;
            transportadoraAPI.MarcaVeiculo = transportadora.MarcaVeiculo;
            transportadoraAPI.ModeloVeiculo = transportadora.ModeloVeiculo;
            transportadoraAPI.CorVeiculo = transportadora.CorVeiculo;
            transportadoraAPI.AnoVeiculo = transportadora.AnoVeiculo;
            // Load capacity is filled from PesoLiquido here, the same field the reverse conversion
            // writes it to.
            transportadoraAPI.CapacidadeCargaKg = transportadora.PesoLiquido;
            transportadoraAPI.Cubagem = transportadora.Cubagem;

            return transportadoraAPI;
        }

        /// <summary>
        /// Builds a fresh entity, so every property not assigned here keeps the entity's default,
        /// such as Cifob 9 and an empty InscEst. Status is forced to A/Ativa and TipoFrete to
        /// C/Cliente whatever the API object holds, and Via is always R.
        /// </summary>
        static public Transportadora Converte(TransportadorAPI transportadoraAPI)
        {
            Transportadora transportadora = new Transportadora();

            transportadora.Codigo = transportadoraAPI.Codigo;
            // Only Nome goes through Util.Truncar, with a limit of 35; the other strings are
            // passed as given.
            transportadora.Nome = Modelo._Util.Util.Truncar(transportadoraAPI.Nome, 35);
            transportadora.Placa = transportadoraAPI.Placa;
            transportadora.Variante.Logradouro = transportadoraAPI.Transportadora.Endereco.Logradouro;
            transportadora.Variante.Cidade = transportadoraAPI.Transportadora.Endereco.Cidade;
            transportadora.Variante.Estado = transportadoraAPI.Transportadora.Endereco.Estado;
            transportadora.Variante.Complemento = transportadoraAPI.Transportadora.Endereco.Complemento;
            transportadora.Variante.Numero = transportadoraAPI.Transportadora.Endereco.Numero;
            transportadora.Variante.Pais = transportadoraAPI.Transportadora.Endereco.Pais;
            transportadora.Variante.Contato= transportadoraAPI.Transportadora.Endereco.ContatoNome;
            transportadora.Variante.EMail= transportadoraAPI.Transportadora.Endereco.ContatoEmail;
            transportadora.Variante.TelefonePrincipal= transportadoraAPI.Transportadora.Endereco.ContatoTelefone;
            transportadora.Variante.TelefoneWhatsApp= transportadoraAPI.Transportadora.Endereco.ContatoCelular;
            transportadora.Via = "R";
            transportadora.ViaNome = "Rodoviária";
            // The entity CNPJ and the supplier CNPJ both take the nested person's CPFCNPJ.
            transportadora.CNPJ = transportadoraAPI.Transportadora.CPFCNPJ;
            transportadora.Fornecedor.Codigo = transportadoraAPI.Transportadora.Codigo;
            transportadora.Fornecedor.Nome = transportadoraAPI.Transportadora.Nome;
            transportadora.Fornecedor.CNPJ = transportadoraAPI.Transportadora.CPFCNPJ;
            transportadora.Status = "A";
            transportadora.StatusNome = "Ativa";
            transportadora.TipoFrete = "C";
            transportadora.TipoNome = "Cliente";
            transportadora.EspecieVeiculo = "";
            transportadora.TipoVeiculo = transportadoraAPI.TipoVeiculo;
            transportadora.MarcaVeiculo = transportadoraAPI.MarcaVeiculo;
            transportadora.ModeloVeiculo = transportadoraAPI.ModeloVeiculo;
            transportadora.CorVeiculo = transportadoraAPI.CorVeiculo;
            transportadora.AnoVeiculo = transportadoraAPI.AnoVeiculo;
            transportadora.ANTT = "";
            transportadora.PesoLiquido = transportadoraAPI.CapacidadeCargaKg;
            transportadora.Cubagem = transportadoraAPI.Cubagem;

            return transportadora;
        }

    }
}
