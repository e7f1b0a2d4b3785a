/*
 * Builds and validates the beneficiary block (name, document type, document number) from a branch
 * record, collecting messages instead of throwing. The Filial constructor runs the name check and
 * then the document check. Each check either sets properties and returns an empty string, or
 * records a message in the private error list and returns that message. Callers then ask TemErros
 * whether anything failed and call ExibeErros to get the messages joined by line breaks, while
 * AdicionaErros lets outside checks add to the same list.
 */
using Modelo.Cadastro;
using Modelo.Financeiro;
using System;
using System.Collections.Generic;
using System.Linq;
using static Modelo._Util.Util;

namespace Modelo.API.Santander
{
    public class BeneficiarySantanderAPI
    {
        public string Name
        { get; set; } = "";
        public string DocumentType
        { get; set; } = "";
        public long DocumentNumber
        { get; set; } = 0;
        private List<string> ListaErros
        { get; set; } = new List<string>();
        public BeneficiarySantanderAPI() { }
        public BeneficiarySantanderAPI(Filial filial)
        {
            //**FILIAL**
            //Nome
            ConsisteAdicionaNome(filial.Nome);
            //CNPJ
            ConsisteAdicionaDocumento(filial.CNPJ);
        }

        public string ConsisteAdicionaNome(
           string nomeFilial)
        {
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(nomeFilial))
            {
                string mensagem = "Nome da filial inválido - " + nomeFilial + " em branco ou nulo.";
                return AdicionaErro(mensagem);
            }
            // Names longer than 40 characters are cut after trimming; a rejected name leaves Name
            // at its empty default.
            this.Name = Modelo._Util.Util.Truncar(nomeFilial.Trim(), 40);
            return "";
        }
        public string ConsisteAdicionaDocumento(
           string documento)
        {
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(documento))
            {
                string mensagem = "Documento CPF / CNPJ inválido - " + documento + " em branco ou nulo.";
                return AdicionaErro(mensagem);
            }
            documento = documento.Trim();
            if (documento.Length > 15)
            {
                string mensagem = "Documento inválido - acima de 15 caracteres.";
                return AdicionaErro(mensagem);
            }
            this.DocumentNumber = Modelo._Util.Util.ConverteParaInteiro64(documento);
            // The type comes only from the trimmed length: "12345678000199" (14 characters) gives
            // CNPJ and "12345678909" (11) gives CPF. Both fields are assigned before the zero
            // check, so they keep these values even when that check records an error.
            this.DocumentType = documento.Length >= 14 ? "CNPJ" : "CPF";
            if (this.DocumentNumber == 0)
            {
                string mensagem = "Documento inválido - conversão de " + documento + " para inteiro retornou valor zero.";
                return AdicionaErro(mensagem);
            }
            return "";
        }
        public bool TemErros()
        {
            return this.ListaErros.Count > 0;
        }
        public string ExibeErros()
        {
            return String.Join(Environment.NewLine, this.ListaErros);
        }
        public string AdicionaErro(string mensagem)
        {
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(mensagem))
                return "";
            this.ListaErros.Add(mensagem);
            return mensagem;
        }

        /// <summary>
        /// Unlike AdicionaErro, blank entries are added as they are; an empty list adds nothing and
        /// returns an empty string, and the list itself must not be null because Count is read
        /// first.
        /// </summary>
        public string AdicionaErros(List<string> listaMensagens)
        {
            if (listaMensagens.Count == 0)
                return "";
            this.ListaErros.AddRange(listaMensagens);
            return String.Join(Environment.NewLine, listaMensagens);
        }
    }
}
