/*
 * Builds and validates the payload for registering or changing a bank slip (boleto) with
 * Santander. The usual path is the explicit cast from BoletoCobranca. It sets the environment,
 * runs each ConsisteAdiciona validator, fills the fixed payload fields, and then builds the payer
 * and beneficiary. Validators never throw. Each one returns "" on success or the error text, which
 * is also appended to the private error list. A field that fails validation keeps its default
 * value. Callers must check TemErros and read ExibeErros before sending the object. Define*
 * methods then pick the environment or the operation for later calls.
 */
using System;
using System.Collections.Generic;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Financeiro;

namespace Modelo.API.Santander
{
    public class BoletoSantanderAPI
    {
        /// <summary>
        /// Accumulates every validation message for this instance. It starts empty and only grows,
        /// and no member removes entries.
        /// </summary>
        private List<string> ListaErros { get; set; } = new List<string>();

        public string Operation { get; set; }

        public string Environment { get; set; }

        public string NsuCode { get; set; }

        public DateTime NsuDate { get; set; }

        public int CovenantCode { get; set; }

        public int BankNumber { get; set; }

        public string ClientNumber { get; set; }

        public DateTime DueDate { get; set; }

        public DateTime IssueDate { get; set; }

        public string ParticipantCode { get; set; }

        public decimal NominalValue { get; set; }

        public PayerSantanderAPI Payer { get; set; }

        public BeneficiarySantanderAPI Beneficiary { get; set; }

        public string DocumentKind { get; set; }

        public DiscountSantanderAPI Discount { get; set; }

        public DiscountSantanderAPI DiscountOne { get; set; }

        public DiscountSantanderAPI DiscountTwo { get; set; }

        public DiscountSantanderAPI DiscountThree { get; set; }

        public decimal? FinePercentage { get; set; }

        public int? FineQuantityDays { get; set; }

        public decimal? InterestPercentage { get; set; }

        public decimal? DeductionValue { get; set; }

        public string ProtestType { get; set; }

        /// <summary>
        /// ProtestQuatityDays is spelled as shown, so any serialized name follows that spelling.
        /// </summary>
        public int? ProtestQuatityDays { get; set; }

        public int? WriteOffQuantityDays { get; set; }

        public string PaymentType { get; set; }

        public int? ParcelsQuantity { get; set; }

        public int? ValueType { get; set; }

        public decimal? MinValueOrPercentage { get; set; }

        public decimal? MaxValueOrPercentage { get; set; }

        public decimal? IofPercentage { get; set; }

        public SharingSantanderAPI Sharing { get; set; }

        public KeyDICTSantanderAPI Key { get; set; }

        public string TxID { get; set; }

        public List<string> Messages { get; set; }

        public string BarCode { get; set; }

        public string DigitableLine { get; set; }

        public string EntryDate { get; set; }

        public string QrCodePix { get; set; }

        public string QrCodeUrl { get; set; }

        public BoletoSantanderAPI()
        {

        }

        /// <summary>
        /// Environment is a plain string. The cast sets "PRODUCAO", so switching to test must
        /// happen after the conversion.
        /// </summary>
        public void DefineComoProducao()
        {
            this.Environment = "PRODUCAO";
        }

        public void DefineComoTeste()
        {
            this.Environment = "TESTE";
        }

        /// <summary>
        /// Protest is allowed only once the current local time is later than DueDate. Otherwise
        /// Operation is left unchanged and an error is recorded. If DueDate was never set, it holds
        /// DateTime.MinValue, so the check passes.
        /// </summary>
        public void DefineProtestarBoleto()
        {
            if (DateTime.Now > this.DueDate)
            {
                this.Operation = "PROTESTAR";
            }
            else AdicionaErro("Não é possível protestar um boleto que não expirou a data de vencimento.");
            
        }

        public void DefineBaixarBoleto()
        {
            this.Operation = "BAIXAR";
        }

        public void DefineCancelarProtestarBoleto()
        {
            this.Operation = "CANCELAR_PROTESTO";
        }

        /// <summary>
        /// Joins five fields with dots. NsuDate is formatted with the current culture's default
        /// date-time text. For example, NsuCode "ABC", environment PRODUCAO, covenant 123 and bank
        /// number 45 give "ABC.&lt;date text&gt;.PRODUCAO.123.45".
        /// </summary>
        public string RetornaBankSlip()
        {
            return $"{NsuCode}.{NsuDate}.{Environment}.{CovenantCode}.{BankNumber}";
        }

        /// <summary>
        /// For example, covenant 123 and bank number 45 give "123.45".
        /// </summary>
        public string RetornaBillId()
        {
            return $"{CovenantCode}.{BankNumber}";
        }

        /// <summary>
        /// Input is trimmed before the length check. For example, "  12345  " is stored as "12345".
        /// The limit is 20 characters after trimming.
        /// </summary>
        public string ConsisteAdicionaNsuCode(string numeroDocumentoBanco)
        {
            if (Util.StringVaziaNulaEmBranco(numeroDocumentoBanco))
            {
                return AdicionaErro("Número documento NsuCode inválido - em branco ou nulo.");
            }

            numeroDocumentoBanco = numeroDocumentoBanco.Trim();

            if (numeroDocumentoBanco.Length > 20)
            {
                return AdicionaErro("Número documento NsuCode inválido - maior do que 20 caracteres.");
            }

            NsuCode = numeroDocumentoBanco;

            return "";
        }

        public string ConsisteAdicionaNsuDate(DateTime dataEmissao)
        {
            if (dataEmissao <= Util.PadraoDataEmBrancoInf())
            {
                return AdicionaErro($"Data emissão boleto NsuDate inválida - {dataEmissao} menor ou igual a data mínima do sistema {Util.PadraoDataEmBrancoInf()}");
            }

            NsuDate = dataEmissao;

            return "";
        }

        /// <summary>
        /// Checks for blank input, trims it, limits it to 9 characters, then converts it to int.
        /// Any value that converts to 0 is reported as a conversion error. In that case
        /// CovenantCode is still left holding 0.
        /// </summary>
        public string ConsisteAdicionaCovenantCode(string contratoConvenioBanco)
        {
            if (Util.StringVaziaNulaEmBranco(contratoConvenioBanco))
            {
                return AdicionaErro("Código contrato / convênio inválido - em branco ou nulo.");
            }

            contratoConvenioBanco = contratoConvenioBanco.Trim();

            if (contratoConvenioBanco.Length > 9)
            {
                return AdicionaErro("Código contrato / convênio inválido - acima de 9 caracteres.");
            }

            CovenantCode = Util.ConverteParaInteiro(contratoConvenioBanco);

            if (CovenantCode == 0)
            {
                return AdicionaErro("Código contrato / convênio inválido - erro ao converter o valor " + contratoConvenioBanco + " para inteiro.");
            }

            return "";
        }

        /// <summary>
        /// Receives the same NumeroDocumentoBanco as NsuCode but applies a tighter 13-character
        /// limit and requires an integer. So one source value can pass the NsuCode check and still
        /// fail here.
        /// </summary>
        public string ConsisteAdicionaBankNumber(string numeroDocumentoBanco)
        {
            if (Util.StringVaziaNulaEmBranco(numeroDocumentoBanco))
            {
                return AdicionaErro("Número documento banco inválido - em branco ou nulo.");
            }

            numeroDocumentoBanco = numeroDocumentoBanco.Trim();

            if (numeroDocumentoBanco.Length > 13)
            {
                return AdicionaErro("Número documento banco inválido - acima de 13 caracteres.");
            }

            // A zero result is rejected, and BankNumber keeps the 0 that was just assigned.
            BankNumber = Util.ConverteParaInteiro(numeroDocumentoBanco);

            if (BankNumber == 0)
            {
                return AdicionaErro("Número documento banco inválido - erro ao converter o valor " + numeroDocumentoBanco + " para inteiro.");
            }

            return "";
        }

        /// <summary>
        /// Stored as trimmed text, up to 15 characters, with no numeric conversion.
        /// </summary>
        public string ConsisteAdicionaClientNumber(string numeroDocumento)
        {
            if (Util.StringVaziaNulaEmBranco(numeroDocumento))
            {
                return AdicionaErro("Número documento inválido - em branco ou nulo.");
            }

            numeroDocumento = numeroDocumento.Trim();

            if (numeroDocumento.Length > 15)
            {
                return AdicionaErro("Número documento inválido - acima de 15 caracteres.");
            }

            ClientNumber = numeroDocumento;

            return "";
        }

        /// <summary>
        /// Only a due date strictly before the issue date is rejected, so a due date equal to the
        /// issue date is accepted. Time of day counts: a due date at 08:00 on the same day as an
        /// issue date at 09:00 fails.
        /// </summary>
        public string ConsisteAdicionaDueDate(DateTime dataVencimento, DateTime dataEmissao)
        {
            if (dataVencimento < dataEmissao)
            {
                var mensagem = $"Data vencimento boleto inválida - {dataVencimento} menor que data emissão {dataEmissao}";

                return AdicionaErro(mensagem);
            }

            DueDate = dataVencimento;

            return "";
        }

        /// <summary>
        /// Same minimum-date rule as ConsisteAdicionaNsuDate. The cast feeds both from DataEmissao,
        /// so they pass or fail together.
        /// </summary>
        public string ConsisteAdicionaIssueDate(DateTime dataEmissao)
        {
            if (dataEmissao <= Util.PadraoDataEmBrancoInf())
            {
                return AdicionaErro($"Data emissão boleto IssueDate inválida - {dataEmissao} menor ou igual a data mínima do sistema {Util.PadraoDataEmBrancoInf()}");
            }

            IssueDate = dataEmissao;

            return "";
        }

        /// <summary>
        /// Any amount is accepted, including zero or negative, and the method always returns "".
        /// </summary>
        public string ConsisteAdicionaNominalValue(decimal valorBoleto)
        {
            NominalValue = valorBoleto;

            return "";
        }

        public bool TemErros()
        {
            return ListaErros.Count > 0;
        }

        /// <summary>
        /// Returns one message per line, or "" when there are no errors.
        /// </summary>
        public string ExibeErros()
        {
            return string.Join(System.Environment.NewLine, ListaErros);
        }

        /// <summary>
        /// Blank or null messages are ignored and return "". Otherwise the message is both stored
        /// and returned, so validators can return it directly.
        /// </summary>
        public string AdicionaErro(string mensagem)
        {
            if (Util.StringVaziaNulaEmBranco(mensagem)) return "";

            ListaErros.Add(mensagem);

            return mensagem;
        }

        /// <summary>
        /// listaMensagens must not be null, since its Count is read first. Unlike AdicionaErro,
        /// entries are added without filtering out blanks.
        /// </summary>
        public string AdicionaErros(List<string> listaMensagens)
        {
            if (listaMensagens.Count == 0) return "";

            ListaErros.AddRange(listaMensagens);

            return string.Join(System.Environment.NewLine, listaMensagens);
        }

        /// <summary>
        /// Conversion never stops at the first failure. Every validator runs, so all problems are
        /// collected at once. A null boletoCobranca, or a null Conta, makes member access throw
        /// instead.
        /// </summary>
        public static explicit operator BoletoSantanderAPI(BoletoCobranca boletoCobranca)
        {
            var boletoSantander = new BoletoSantanderAPI();

            boletoSantander.DefineComoProducao();

            // NumeroDocumentoBanco feeds both NsuCode here and BankNumber below, each with its own
            // length and format rule.
            boletoSantander.ConsisteAdicionaNsuCode(boletoCobranca.NumeroDocumentoBanco);
            boletoSantander.ConsisteAdicionaNsuDate(boletoCobranca.DataEmissao);
            boletoSantander.ConsisteAdicionaCovenantCode(boletoCobranca.ContratoConvenioBanco);
            boletoSantander.ConsisteAdicionaBankNumber(boletoCobranca.NumeroDocumentoBanco);
            boletoSantander.ConsisteAdicionaClientNumber(boletoCobranca.NumeroDocumento);
            boletoSantander.ConsisteAdicionaDueDate(boletoCobranca.DataVencimento, boletoCobranca.DataEmissao);
            boletoSantander.ConsisteAdicionaIssueDate(boletoCobranca.DataEmissao);
            boletoSantander.ConsisteAdicionaNominalValue(boletoCobranca.ValorBoleto);
            boletoSantander.DocumentKind = "DUPLICATA_MERCANTIL";
            boletoSantander.ParticipantCode = "";
            boletoSantander.Discount = null;
            boletoSantander.DiscountOne = null;
            boletoSantander.DiscountTwo = null;
            boletoSantander.DiscountThree = null;
            boletoSantander.FinePercentage = boletoCobranca.PercentualMulta;
            boletoSantander.FineQuantityDays = 1;
            boletoSantander.InterestPercentage = boletoCobranca.PercentualMulta;
            boletoSantander.DeductionValue = 0;
            // If protest on non-payment is off, the result is "SEM_PROTESTO". If it is on, the
            // text "DiasCorridos" maps to "DIAS_CORRIDOS", and any other value, including null,
            // maps to "DIAS_UTEIS".
            boletoSantander.ProtestType = !boletoCobranca.ProtestarNaoPagamento ? "SEM_PROTESTO" : boletoCobranca.ProtestoConfiguracao == "DiasCorridos" ? "DIAS_CORRIDOS" : "DIAS_UTEIS";
            boletoSantander.ProtestQuatityDays = boletoCobranca.ProtestoDias;
            boletoSantander.WriteOffQuantityDays = boletoCobranca.BaixarAposVencimentoDias;
            boletoSantander.PaymentType = "REGISTRO";
            boletoSantander.ParcelsQuantity = 0;
            boletoSantander.ValueType = null;
            boletoSantander.MinValueOrPercentage = null;
            boletoSantander.MaxValueOrPercentage = null;
            boletoSantander.IofPercentage = null;
            boletoSantander.Sharing = null;
            // The PIX key object is created only when PIX receipt is enabled. Otherwise Key is
            // null.
            boletoSantander.Key = boletoCobranca.PIXHabilitaRecebimento ? new KeyDICTSantanderAPI(boletoCobranca.PIXChaveRecebimento, boletoCobranca.PIXTipoChaveRecebimento) : null;
            boletoSantander.TxID = null;
            boletoSantander.Messages = boletoCobranca.ListaMensagensBoleto;
            boletoSantander.BarCode = null;
            boletoSantander.DigitableLine = null;
            boletoSantander.EntryDate = null;
            boletoSantander.QrCodePix = null;
            boletoSantander.QrCodeUrl = null;

            // Payer and beneficiary run their own validations. Their messages are copied in as one
            // block under a heading, so TemErros here also reflects their failures.
            boletoSantander.Payer = new PayerSantanderAPI(boletoCobranca.Conta.Clifor);

            if (boletoSantander.Payer.TemErros())
            {
                boletoSantander.AdicionaErro(System.Environment.NewLine + "ERROS VALIDAÇÕES CLIENTE:" + System.Environment.NewLine + boletoSantander.Payer.ExibeErros());
            }

            boletoSantander.Beneficiary = new BeneficiarySantanderAPI(boletoCobranca.Conta.Filial);

            if (boletoSantander.Beneficiary.TemErros())
            {
                boletoSantander.AdicionaErro(System.Environment.NewLine + "ERROS VALIDAÇÕES FILIAL:" + System.Environment.NewLine + boletoSantander.Beneficiary.ExibeErros());
            }

            return boletoSantander;
        }
    }
}
