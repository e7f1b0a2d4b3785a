/*
 * Holds the issuing party's data for boletos: name, CNPJ and address, bank, agency and account
 * with their check digits, CNAB and file layout versions, and a Pix key. RespBoleto pairs it with
 * a list of titles.
 */
namespace DfeClient.BoletoClient.Modelos
{
    public class BoletoCedente
    {
        /// <summary>
        /// String fields start as empty strings rather than null, so an unset field serializes as
        /// "".
        /// </summary>
        public string Nome { get; set; } = string.Empty;
        public string CNPJ { get; set; } = string.Empty;
        public string Logradouro { get; set; } = string.Empty;
        public string Numero { get; set; } = string.Empty;
        public string Bairro { get; set; } = string.Empty;
        public string Cidade { get; set; } = string.Empty;
        public string CEP { get; set; } = string.Empty;
        public string Complemento { get; set; } = string.Empty;
        public string UF { get; set; } = string.Empty;
        /// <summary>
        /// Numeric codes start at 0 when not set.
        /// </summary>
        public int TipoPessoa { get; set; } = 0;
        public int ResponsavelEmissao { get; set; } = 0;
        public string CodigoCedente { get; set; } = string.Empty;
        public string DigitoVerificadorCodigoCedente { get; set; } = string.Empty;
        public int LayoutBoleto { get; set; } = 0;
        public int CaracTitulo { get; set; } = 0;
        public int TipoCarteira { get; set; } = 0;
        public int TipoDocumento { get; set; } = 0;
        public string Modalidade { get; set; } = string.Empty;
        public string CodigoTransmissao { get; set; } = string.Empty;
        public string Convenio { get; set; } = string.Empty;
        public string Conta { get; set; } = string.Empty;
        public string ContaDigito { get; set; } = string.Empty;
        public string Agencia { get; set; } = string.Empty;
        public string AgenciaDigito { get; set; } = string.Empty;
        public string DigitoVerificadorAgenciaConta { get; set; } = string.Empty;
        public string BancoCodigo { get; set; } = string.Empty;
        /// <summary>
        /// The CNAB layout is held as a plain number.
        /// </summary>
        public int CNAB { get; set; } = 0;
        public int TipoCobranca { get; set; } = 0;
        public string NumeroCorrespondente { get; set; } = string.Empty;
        public int VersaoArquivo { get; set; } = 0;
        public int VersaoLote { get; set; } = 0;
        /// <summary>
        /// The Pix key text goes together with its kind code in TipoChavePix.
        /// </summary>
        public string ChavePix { get; set; } = string.Empty;
        public int TipoChavePix { get; set; } = 0;
    }
}
