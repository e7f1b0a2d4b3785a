/*
 * Carries the result of a boleto service call: an outcome code, the generated file as Base64 with
 * its name, and the results for each account. The parameterless constructor gives neutral
 * defaults; the string constructor gives the failure form used by BoletoClient's error paths.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace DfeClient.BoletoClient
{
    public enum Result
    {
        Ok = 0,
        Falha = 1,
        Rejeicao = 2,
        Indefinido = 9
    }
    public class RetornoBoleto
    {
        public string Base64 { get; set; } = "";
        public string NomeArquivoGerado { get; set; } = "";
        public List<RetornosPorContaDTO> ListaRetornosPorConta { get; set; } = new List<RetornosPorContaDTO>();

        /// <summary>
        /// Stays Indefinido until the service response or the calling code sets another value.
        /// </summary>
        public Result Resultado { get; set; } = Result.Indefinido;

        public string Erro { get; set; } = "";

        /// <summary>
        /// Stamped in local time when the object is built.
        /// </summary>
        public DateTime DataInicioTransferencia { get; set; } = DateTime.Now;
        public RetornoBoleto()
        {

        }
        /// <summary>
        /// The failure form nulls Base64 and ListaRetornosPorConta, so callers must check for null
        /// before reading them.
        /// </summary>
        public RetornoBoleto(string mensagemErro)
        {
            Base64 = null;
            ListaRetornosPorConta = null;
            Resultado = Result.Falha;
            Erro = mensagemErro;
            DataInicioTransferencia = DateTime.Now;
        }

    }

    public class RetornosPorContaDTO
    {
        public string ContaNumero { get; set; }

        public string NossoNumeroBanco { get; set; }
        public string CNPJCliente { get; set; }
        public string Base64 { get; set; }
        public string LinhaDigitavel { get; set; }
        public string CodigoBarras { get; set; }
        public string QrCodeTXID { get; set; }
        public string QrCodeEMV { get; set; }
        public string QrCodeURLPix { get; set; }
        public DateTime? DataBaixa { get; set; }
        public DateTime? DataPagamento { get; set; }
        public DateTime? DataCredito { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorAcrescimos { get; set; }
        public decimal ValorDescontos { get; set; }
        public decimal ValorTaxaBanco { get; set; }
        public string Observacoes { get; set; }
        public string MensagensErros { get; set; }
        /// <summary>
        /// True for any non-empty MensagensErros, even whitespace only.
        /// </summary>
        public bool TemErros
        {
            get
            {
                return !string.IsNullOrEmpty(MensagensErros);
            }
        }

    }

}
