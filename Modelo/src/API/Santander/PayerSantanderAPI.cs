/*
 * Builds the payer section of a Santander slip from a CliFor. Each ConsisteAdiciona method trims
 * and length-checks one field and stores it on success. On failure the field keeps its earlier
 * value, the message is appended to ListaErros, and the method returns the message, so "" means
 * success. After construction, a caller checks TemErros and reads ExibeErros to get all messages
 * joined by newlines. Two exceptions to the keep-earlier-value rule: DocumentType and ZipCode are
 * stored before their final zero check, so they can hold a value that was rejected.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo._Util;

namespace Modelo.API.Santander
{
    /// <summary>
    /// Payer block for the slip. It validates the client's name, document and address with the same
    /// error-collecting contract as the slip.
    /// </summary>
    public class PayerSantanderAPI
    {
        /// <summary>
        /// Errors build up across every call and nothing in this class clears them, so calling a
        /// ConsisteAdiciona method twice with bad input records the message twice.
        /// </summary>
        private List<string> ListaErros { get; set; } = new List<string>();

        /// <summary>Nome da razão social do pagador</summary>
        public string Name { get; set; } = "";

        /// <summary>Tipo do documento CPF OU CNPJ do pagador</summary>
        public string DocumentType { get; set; } = "";

        /// <summary>CPF / ou documento CNPJ do pagador</summary>
        public long DocumentNumber { get; set; } = 0;

        /// <summary>Logradouro (RUA) do pagador</summary>
        public string Address { get; set; } = "";

        /// <summary>Bairro do pagador</summary>
        public string Neighborhood { get; set; } = "";

        /// <summary>Cidade do pagador</summary>
        public string City { get; set; } = "";

        /// <summary>Estado (UF) do pagador</summary>
        public string State { get; set; } = "";

        /// <summary>CEP do pagador</summary>
        public string ZipCode { get; set; } = "";

        /// <summary>
        /// Leaves the defaults ("" and 0) with no errors recorded, so a caller can fill the fields
        /// one by one through the ConsisteAdiciona methods.
        /// </summary>
        public PayerSantanderAPI()
        {

        }

        /// <summary>
        /// Throws if cliente or cliente.Secundario is null. Each field check runs independently, so
        /// one failure does not stop the others.
        /// </summary>
        public PayerSantanderAPI(CliFor cliente)
        {
            // Messages are recorded in call order, so ExibeErros lists name, document, address,
            // neighborhood, city, UF and then CEP problems.
            this.ConsisteAdicionaNome(cliente.Nome);
            this.ConsisteAdicionaDocumento(cliente.Documento, cliente.TipoDocumento);
            this.ConsisteAdicionaLogradouro(cliente.Secundario.Logradouro);
            this.ConsisteAdicionaBairro(cliente.Secundario.Bairro);
            this.ConsisteAdicionaCidade(cliente.Secundario.Cidade);
            this.ConsisteAdicionaUF(cliente.Secundario.Estado);
            this.ConsisteAdicionaCEP(cliente.Secundario.CEP);
        }

        public string ConsisteAdicionaNome(string nomeClifor)
        {
            if (Util.StringVaziaNulaEmBranco(nomeClifor))
            {
                var mensagem = "Nome do pagador inválido - " + nomeClifor + " em branco ou nulo.";

                return AdicionaErro(mensagem);
            }

            // The name is trimmed and truncated to 40 characters rather than rejected, unlike the
            // address fields, which fail when too long.
            this.Name = Util.Truncar(nomeClifor.Trim(), 40);

            return "";
        }

        public string ConsisteAdicionaDocumento(string documento, string tipoDocumento = "CNPJ")
        {
            if (Util.StringVaziaNulaEmBranco(documento))
            {
                var mensagem = "Documento CPF / CNPJ inválido - " + documento + " em branco ou nulo.";

                return AdicionaErro(mensagem);
            }

            documento = documento.Trim();

            // The 15-character limit applies after trimming. A bare 14-digit CNPJ passes, but a
            // punctuated "12.345.678/0001-90" is 18 characters and is rejected before any
            // conversion.
            if (documento.Length > 15)
            {
                var mensagem = "Documento inválido - acima de 15 caracteres.";

                return AdicionaErro(mensagem);
            }

            // Stored as a long, so leading zeros are lost: a CPF "01234567890" is held as
            // 1234567890.
            this.DocumentNumber = Util.ConverteParaInteiro64(documento);

            // The type is set before the zero check, so it stays set even when the number is
            // rejected.
            this.DocumentType = tipoDocumento;

            // Any conversion result of 0 is rejected, whatever caused it. DocumentNumber is then
            // left holding 0.
            if (this.DocumentNumber == 0)
            {
                var mensagem = "Documento inválido - conversão de " + documento + " para inteiro retornou valor zero.";

                return AdicionaErro(mensagem);
            }

            return "";
        }

        public string ConsisteAdicionaLogradouro(string logradouro)
        {
            if (Util.StringVaziaNulaEmBranco(logradouro))
            {
                var mensagem = "Logradouro inválido - em branco ou nulo.";

                return AdicionaErro(mensagem);
            }

            logradouro = logradouro.Trim();

            // The limit is checked on the trimmed text; an over-long street is rejected, never
            // truncated, and Address keeps its previous value.
            if (logradouro.Length > 40)
            {
                var mensagem = "Logradouro inválido - acima de 40 caracteres.";

                return AdicionaErro(mensagem);
            }

            this.Address = logradouro;

            return "";
        }

        public string ConsisteAdicionaBairro(string bairro)
        {
            if (Util.StringVaziaNulaEmBranco(bairro))
            {
                var mensagem = "Bairro inválido - em branco ou nulo.";

                return AdicionaErro(mensagem);
            }

            bairro = bairro.Trim();

            // The neighborhood limit is 30 characters after trimming, checked the same way as the
            // street.
            if (bairro.Length > 30)
            {
                var mensagem = "Bairro inválido - acima de 30 caracteres.";

                return AdicionaErro(mensagem);
            }

            this.Neighborhood = bairro;

            return "";
        }

        public string ConsisteAdicionaCidade(string cidade)
        {
            if (Util.StringVaziaNulaEmBranco(cidade))
            {
                var mensagem = "Cidade inválida- em branco ou nulo.";

                return AdicionaErro(mensagem);
            }

            cidade = cidade.Trim();

            // The city limit is 20 characters after trimming, so longer city names are rejected
            // rather than shortened.
            if (cidade.Length > 20)
            {
                var mensagem = "Cidade inválida - acima de 20 caracteres.";

                return AdicionaErro(mensagem);
            }

            this.City = cidade;

            return "";
        }

        public string ConsisteAdicionaUF(string uf)
        {
            if (Util.StringVaziaNulaEmBranco(uf))
            {
                var mensagem = "Estado (UF) inválido - em branco ou nulo.";

                return AdicionaErro(mensagem);
            }

            uf = uf.Trim();

            // Only the upper bound is enforced, so a one-character UF passes.
            if (uf.Length > 2)
            {
                var mensagem = "Estado (UF) inválido - acima de 2 caracteres.";

                return AdicionaErro(mensagem);
            }

            this.State = uf;

            return "";
        }

        public string ConsisteAdicionaCEP(string cep)
        {
            if (Util.StringVaziaNulaEmBranco(cep))
            {
                var mensagem = "CEP inválido - em branco ou nulo.";

                return AdicionaErro(mensagem);
            }

            cep = cep.Trim();

            // The 8-character limit expects a bare CEP: "01310-100" is 9 characters and is
            // rejected.
            if (cep.Length > 8)
            {
                var mensagem = "CEP inválido - acima de 8 caracteres.";

                return AdicionaErro(mensagem);
            }

            // Kept as text, so leading zeros stay: "01310100" is sent as "01310100".
            this.ZipCode = cep;

            // The numeric check runs after ZipCode is assigned, so a non-numeric CEP stays in
            // ZipCode even though an error is recorded.
            if (Util.ConverteParaInteiro(cep) == 0)
            {
                var mensagem = "CEP inválido - conversão de " + cep + " para inteiro retornou valor zero.";

                return AdicionaErro(mensagem);
            }

            return "";
        }

        public bool TemErros()
        {
            return ListaErros.Count > 0;
        }

        public string ExibeErros()
        {
            return string.Join(Environment.NewLine, ListaErros);
        }

        /// <summary>
        /// Blank messages are dropped and "" is returned, which matches the success value of the
        /// ConsisteAdiciona methods, so an empty message never turns into an error.
        /// </summary>
        public string AdicionaErro(string mensagem)
        {
            if (Util.StringVaziaNulaEmBranco(mensagem)) return "";

            ListaErros.Add(mensagem);

            return mensagem;
        }

        /// <summary>
        /// Unlike AdicionaErro, this does not filter out blank entries, so a blank message added
        /// here still makes TemErros return true. A null list throws when its Count is read.
        /// </summary>
        public string AdicionaErros(List<string> listaMensagens)
        {
            if (listaMensagens.Count == 0) return "";

            ListaErros.AddRange(listaMensagens);

            return string.Join(Environment.NewLine, listaMensagens);
        }
    }
}
