/*
 * Exposes the fields of one fixed-width order header record as typed, read-only properties over
 * the text given to the constructor. Each getter reads its slice by start position and length
 * through the base class's Pesquisa methods. It then passes the field name and value to the base's
 * Valida methods for mandatory, allowed-value, date or CNPJ checks. Nothing is cached, so every
 * property read extracts and checks its field again, and a field's checks run only when that
 * property is read. Slices never overlap and span positions 2 to 314.
 */
using ServicoTortaVioNeogrid.PadraoNeogrid;
using System;

namespace ServicoTortaVioNeogrid.PadraoNeogrid
{
    public class CabecalhoNeogrid : MetodosPesquisaConsistenciaStringBase
    {
        public string FuncaoMensagem
        {
            get
            {
                // Covers positions 2 to 4. Each next field starts at the previous start plus its
                // length (here 2 + 3 = 5), and this chaining holds up to TabelaPrecos and again
                // from CNPJFilial onward.
                var retorno = PesquisaString(2, 3);
                ValidaStringObrigatorio("FuncaoMensagem", retorno);
                // Only these five codes pass. The value compared is exactly what PesquisaString
                // returned, so any padding it keeps would affect the match.
                string[] opcoes = { "9", "16", "31", "42", "46" };
                return ValidaFaixaStrings("FuncaoMensagem", retorno, opcoes);
            }
        }
        public string TipoPedido
        {
            get
            {
                var retorno = PesquisaString(5, 3);
                ValidaStringObrigatorio("TipoPedido", retorno);
                string[] opcoes = { "000", "001", "002", "003", "004", "005", "006" };
                return ValidaFaixaStrings("TipoPedido", retorno, opcoes);
            }
        }
        public string NumeroPedidoComprador
        {
            get
            {
                var retorno = PesquisaString(8, 20);
                ValidaStringObrigatorio("NumeroPedidoComprador", retorno);
                return retorno;
            }
        }
        public string NumeroPedidoSistemaEmissor
        {
            get
            {
                // Optional: unlike NumeroPedidoComprador it gets no mandatory check, so a blank
                // value is returned as read.
                var retorno = PesquisaString(28, 20);
                return retorno;
            }
        }
        public DateTime DataEmissao
        {
            get
            {
                // The three 12-character date fields sit back to back at 48, 60 and 72, ending at
                // 84, where NumeroContrato begins.
                var retorno = PesquisaDataHora(48, 12);
                return ValidaData("DataEmissao", retorno);
            }
        }
        public DateTime DataEntregaInicio
        {
            get
            {
                var retorno = PesquisaDataHora(60, 12);
                return ValidaData("DataEntregaInicio", retorno);
            }
        }
        public DateTime DataEntregaFim
        {
            get
            {
                var retorno = PesquisaDataHora(72, 12);
                return ValidaData("DataEntregaFim", retorno);
            }
        }
        public string NumeroContrato
        {
            get
            {
                // Both optional 15-character fields are returned unchecked: 84 to 98 here and 99
                // to 113 for TabelaPrecos.
                var retorno = PesquisaString(84, 15);
                return retorno;
            }
        }
        public string TabelaPrecos
        {
            get
            {
                var retorno = PesquisaString(99, 15);
                return retorno;
            }
        }
        public string CNPJFilial
        {
            get
            {
                // Reading jumps from 114, the end of TabelaPrecos, to 166, so characters 114 to
                // 165 are exposed by no property. The four 14-character CNPJ fields then start at
                // 166, 180, 194 and 208.
                var retorno = PesquisaString(166, 14);
                ValidaStringObrigatorio("CNPJFilial", retorno);
                return ValidaCNPJ("CNPJFilial", retorno);
            }
        }
        public string CNPJCliente
        {
            get
            {
                var retorno = PesquisaString(180, 14);
                ValidaStringObrigatorio("CNPJCliente", retorno);
                return ValidaCNPJ("CNPJCliente", retorno);
            }
        }
        public string CNPJCobranca
        {
            get
            {
                var retorno = PesquisaString(194, 14);
                ValidaStringObrigatorio("CNPJCobranca", retorno);
                return ValidaCNPJ("CNPJCobranca", retorno);
            }
        }
        public string CNPJLocalEntrega
        {
            get
            {
                var retorno = PesquisaString(208, 14);
                ValidaStringObrigatorio("CNPJLocalEntrega", retorno);
                return ValidaCNPJ("CNPJLocalEntrega", retorno);
            }
        }
        public string TipoCodigoTransportadora
        {
            get
            {
                var retorno = PesquisaString(222, 3);
                // The empty string is in the allowed list and there is no mandatory check, so a
                // blank value passes. "9" and "251" are the only non-blank codes accepted.
                string[] opcoes = { "9", "251", "" };
                return ValidaFaixaStrings("TipoCodigoTransportadora", retorno, opcoes);
            }
        }
        public string CodigoTransportadora
        {
            get
            {
                var retorno = PesquisaString(225, 14);
                return retorno;
            }
        }
        public string NomeTransportadora
        {
            get
            {
                var retorno = PesquisaString(239, 30);
                return retorno;
            }
        }
        public string CondicaoEntrega
        {
            get
            {
                var retorno = PesquisaString(269, 3);
                ValidaStringObrigatorio("CondicaoEntrega", retorno);
                // After the mandatory check, only "CIF" or "FOB" are accepted.
                string[] opcoes = { "CIF", "FOB" };
                return ValidaFaixaStrings("CondicaoEntrega", retorno, opcoes);
            }
        }
        public string SecaoPedido
        {
            get
            {
                var retorno = PesquisaString(272, 3);
                ValidaStringObrigatorio("SecaoPedido", retorno);
                return retorno;
            }
        }
        public string ObservacaoPedido
        {
            get
            {
                // Last field: 40 characters from 275, so the record is read up to position 314.
                var retorno = PesquisaString(275, 40);
                return retorno;
            }
        }

        /// <summary>
        /// Only forwards the raw record text to the base. This constructor parses and checks no
        /// field itself.
        /// </summary>
        public CabecalhoNeogrid(string pedidoNeogridTxt) : base(pedidoNeogridTxt)
        {

        }
    }
}
