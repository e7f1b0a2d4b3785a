/*
 * Holds one flat row of received-document summary data: sequence number, issuer name, tax id and
 * state registration, issue date, type, value, schema number and access key, with no behaviour
 * beyond its auto-properties.
 */
using System;

namespace DfeClient.DistribuicaoDFeClient.Modelos
{
    public class DfeResumoGrid
    {
        /// <summary>
        /// Kept as a string, so a sequence number keeps any leading zeros it arrives with and is
        /// compared as text, not as a number.
        /// </summary>
        public string NSU { get; set; }
        public string NOME { get; set; }
        public string CNPJCPF { get; set; }
        public string IE { get; set; }
        /// <summary>
        /// A non-nullable DateTime: a row never given a date holds DateTime.MinValue, not null.
        /// </summary>
        public DateTime EMISSAO { get; set; }
        public TipoNFe TIPO { get; set; }
        public decimal VALOR { get; set; }
        public int SCHEMA { get; set; }
        public string CHAVE { get; set; }

        private string sql =
            "CREATE TABLE DfesManifestar\r\n" +
            "(\r\n" +
            "    NSU bigInt not null,\r\n" +
            "    Chave varchar(50) not null,\r\n" +
            "    FilialCNPJ varchar(14) not null,\r\n" +
            "    Emissor varchar(60) not null,\r\n" +
            "    EmissorCNPJ varchar(14) not null,\r\n" +
            "    EmissorIE varchar(12) not null,\r\n" +
            "    Emissao datetime not null,\r\n" +
            "    Valor numeric(16,2) not null,\r\n" +
            "    XmlCompleto char(1) not null,\r\n" +
            "    DataConsulta datetime not null\r\n" +
            ")\r\n" +
            "\r\n" +
            "CREATE TABLE DfesEventosManifestacao\r\n" +
            "(\r\n" +
            "    Chave varchar(50) not null,\r\n" +
            "    TipoEvento int not null,\r\n" +
            "    Emissao datetime not null,\r\n" +
            "    NumEvento bigint not null,\r\n" +
            "    CodRetorno int not null,\r\n" +
            "    MsgRetorno varchar(200) not null\r\n" +
            ")";

    }
}
