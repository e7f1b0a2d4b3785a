/*
 * Represents a digital certificate tied to a branch: the file bytes as base64, the encrypted
 * password, the file path, the expiry date and the branch code. Carregar opens the file with
 * X509Certificate2, reads its raw bytes and fills a new instance through the Insere* methods. It
 * then compares the CNPJ found in the certificate subject with the branch's CNPJ. The Insere* and
 * *Invalido methods record messages in the private listaErros instead of throwing. A rejected
 * Insere* call keeps the previous value. ExibeErros returns the messages and empties the list,
 * while TemErros only reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Modelo._Util;
using Modelo.Cadastro;
using Newtonsoft.Json;
using System.Text.Json;

namespace Modelo.Configuracao
{
    public class Certificado
    {
        // Id da Filial que o certificado será vinculado
        public Filial? Filial { get; set; } = new Filial();
        /// <summary>
        /// Base64 text of the certificate file's bytes, as set by Carregar.
        /// </summary>
        public string Conteudo { get; set; } = "";

        // Senha criptografada, armazenada no banco
        // Senha descriptografa, exibida no sistema
        public string Senha { get; set; } = "";

        // Caminho onde tem o certificado salvo no computador
        // Informação útil na hora de carregar novamente um certificado
        public string? Caminho { get; set; } = "";

        // Data validade do certificado
        public DateTime DataValidade { get; set; } = Util.PadraoDataEmBrancoInf();

        /// <summary>
        /// Private error list filled by AdicionaErro. It is replaced, not cleared, by ExibeErros.
        /// </summary>
        List<string> listaErros = new List<string>();

        public Certificado()
        {
            // Construtor padrão para evitar erros quando carregar via API
        }

        /// <summary>
        /// A blank code keeps the default empty Filial and records an error.
        /// </summary>
        public Certificado(string codigoFilial)
        {
            InsereFilialCodigo(codigoFilial);
        }


        /// <summary>
        /// Monta dados do certificado (CNPJ, validade e conteúdo) e retorna o certificado armazenado em bytes
        /// e retorna a string do certificado já convertido com base64
        /// </summary>
        public static Certificado Carregar(string caminhoCertificado, string senha, string codigoFilial, string cnpjFilial)
        {
            // Any exception, including a wrong password, is turned into a Certificado that carries
            // an error message, so callers must check TemErros instead of catching.
            try
            {
                // The file is read twice: here to parse it and get the subject and expiry, and
                // again below for the raw bytes. Exportable and PersistKeySet make the private key
                // exportable and keep it in the key store.
                var certificado = new X509Certificate2(caminhoCertificado, senha, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                if (certificado == null)
                {
                    var cert = new Certificado();
                    cert.AdicionaErro(
                        $"Não foi possível carregar o certificado com os dados abaixo: {Environment.NewLine}{caminhoCertificado}{codigoFilial}");
                    return cert;
                }

                // Puxa bytes do certificado
                var bytesCertificado = File.ReadAllBytes(caminhoCertificado);
                if (bytesCertificado == null || bytesCertificado.Length == 0)
                {
                    var cert = new Certificado();
                    cert.AdicionaErro(
                        $"Erro ao ler e conveter o certificado em bytes.{Environment.NewLine}{caminhoCertificado}{codigoFilial}");
                    return cert;
                }

                // Converte bytes para string em base64
                var transformadocertificado = Convert.ToBase64String(bytesCertificado);

                // An expired certificate is still returned. InsereDataValidade records the error
                // and leaves DataValidade at its blank default.
                var certificadoRetorno = new Certificado();
                certificadoRetorno.InsereCaminho(caminhoCertificado);
                certificadoRetorno.InsereSenha(senha);
                certificadoRetorno.InsereFilialCodigo(codigoFilial);
                certificadoRetorno.InsereConteudo(transformadocertificado);
                certificadoRetorno.InsereDataValidade(certificado.NotAfter);
                // The boolean result is ignored. A CNPJ mismatch reaches the caller only as a
                // message in the error list.
                certificadoRetorno.ConsisteCNPJDeOutraFilial(cnpjFilial, certificado.Subject);
                return certificadoRetorno;
            }
            catch(Exception ex)
            {
                // Only an exact match of this message is turned into "Senha incorreta."; any other
                // message is passed on as it is.
                var erro = "A senha de rede especificada não está correta." == ex.Message ? "Senha incorreta." : ex.Message;
                var cert = new Certificado();
                cert.AdicionaErro("Erro ao carregar certificado." + Environment.NewLine + erro);
                return cert;
            }
        }

        /// <summary>
        /// Takes the text before the first "OU=", splits it on ':' and passes the second piece to
        /// Util.RetornaNumeros. For example, "CN=EMPRESA X:12345678000199, OU=..." yields the piece
        /// "12345678000199, ". The subject must contain a comma. Each failure records a message and
        /// returns null.
        /// </summary>
        private string? RetornaCNPJClienteDoCertificado(string campoSubjectCertificado)
        {
            if (Util.StringVaziaNulaEmBranco(campoSubjectCertificado) || !campoSubjectCertificado.Contains(","))
            {
                AdicionaErro("Valor do campo Subject - certificado - inválido. Em branco ou nulo.");
                return null;
            }

            var arquivoCerificado = campoSubjectCertificado.Split("OU=").ToList();

            if (arquivoCerificado.Count == 0)
            {
                AdicionaErro("Valor do campo Subject - certificado - inválido. Não foi possível formatar o campo.");
                return null;
            }

            var cnpjCertificado = arquivoCerificado[0].Split(":").ToList();
            var cnpj = cnpjCertificado != null && cnpjCertificado.Count > 1 ? Util.RetornaNumeros(cnpjCertificado[1].Trim()) : "";

            if (Util.StringVaziaNulaEmBranco(cnpj))
            {
                AdicionaErro("Não foi possível localizar o CNPJ da filial no certificado.");
                return null;
            }

            return cnpj;
        }



        /// <summary>
        /// Replaces Filial with a new object holding only the code, so any other Filial data set
        /// earlier is lost.
        /// </summary>
        public void InsereFilialCodigo(string? codigoFilial)
        {
            if (CodigoFilialInvalido(codigoFilial))
                return;

            Filial = new Filial();
            Filial.Codigo = codigoFilial;
        }

        public void InsereConteudo(string? conteudo)
        {
            if (ConteudoInvalido(conteudo))
                return;

            Conteudo = conteudo;
        }

        /// <summary>
        /// Only the encrypted text is stored, so Senha holds the encrypted value after this call.
        /// </summary>
        public void InsereSenha(string? senha)
        {
            if (SenhaInvalida(senha))
                return;

            Senha = Util.ProtegeString.Encrypt(senha, "CHAVE_CRIPTOGRAFIA_PLACEHOLDER");
        }

        public void InsereCaminho(string? caminho)
        {
            if (CaminhoInvalido(caminho))
                return;

            Caminho = caminho;
        }

        public void InsereDataValidade(DateTime dataValidade)
        {
            if (DataValidadeInvalida(dataValidade))
                return;

            DataValidade = dataValidade;
        }

        /// <summary>
        /// The &amp;&amp; operator stops at the first invalid field, so only that field's error is
        /// recorded. Filial is dereferenced without a null check.
        /// </summary>
        public bool ConsisteCampos()
        {
            return (
                !ConteudoInvalido(Conteudo) &&
                !CodigoFilialInvalido(Filial.Codigo) &&
                !SenhaInvalida(Senha) &&
                !CaminhoInvalido(Caminho) &&
                !DataValidadeInvalida(DataValidade));
        }
        /// <summary>
        /// Same checks without the expiry date.
        /// </summary>
        public bool ConsisteCamposSemDataValidade()
        {
            return (
                !ConteudoInvalido(Conteudo) &&
                !CodigoFilialInvalido(Filial.Codigo) &&
                !SenhaInvalida(Senha) &&
                !CaminhoInvalido(Caminho));
        }

        /// <summary>
        /// Same checks without the expiry date and the content.
        /// </summary>
        public bool ConsisteCamposSemDataValidadeConteudo()
        {
            return (
                !CodigoFilialInvalido(Filial.Codigo) &&
                !SenhaInvalida(Senha) &&
                !CaminhoInvalido(Caminho));
        }

        /// <summary>
        /// The message includes the rejected value.
        /// </summary>
        public bool ConteudoInvalido(string? conteudo)
        {
            if (Util.StringVaziaNulaEmBranco(conteudo))
            {
                AdicionaErro("Conteúdo inválido. " + conteudo);
                return true;
            }
            return false;
        }

        public bool CodigoFilialInvalido(string? codigoFilial)
        {
            if (Util.StringVaziaNulaEmBranco(codigoFilial))
            {
                AdicionaErro("Código Filial inválido. " + codigoFilial);
                return true;
            }
            return false;
        }

        public bool SenhaInvalida(string? senha)
        {
            if (Util.StringVaziaNulaEmBranco(senha))
            {
                AdicionaErro("Senha inválida. " + senha);
                return true;
            }
            return false;
        }

        public bool CaminhoInvalido(string? caminho)
        {
            if (Util.StringVaziaNulaEmBranco(caminho))
            {
                AdicionaErro("Caminho inválido. " + caminho);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rejects the blank default date and any moment before DateTime.Now in local time, so a
        /// certificate that expires later today still passes.
        /// </summary>
        public bool DataValidadeInvalida(DateTime dataValidade)
        {
            if (Util.PadraoDataEmBrancoInf() == dataValidade || dataValidade < DateTime.Now)
            {
                AdicionaErro("Data validade expirada. " + dataValidade);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when a problem was found and false when the CNPJs agree. It also returns
        /// false when the subject could not be parsed, after recording that error.
        /// </summary>
        public bool ConsisteCNPJDeOutraFilial(string? cnpjFilial, string campoSubjectCertificado)
        {
            // This local list hides the field of the same name; its messages reach the field only
            // through AdicionaErro below.
            var listaErros = new List<string>();
            var cnpjCertificado = RetornaCNPJClienteDoCertificado(campoSubjectCertificado);

            if (cnpjCertificado is null)
                return false;

            if (Util.StringVaziaNulaEmBranco(cnpjFilial))
            {
                listaErros.Add("CNPJ da filial - informada - inválida. " + cnpjFilial);
            }

            if (Util.StringVaziaNulaEmBranco(cnpjCertificado))
            {
                listaErros.Add("CNPJ informada no certificado inválida. " + cnpjCertificado);
            }

            // Either exact equality or the same first 8 characters is accepted. Those 8 digits are
            // the CNPJ root shared by every branch of one company, so "12345678000199" matches
            // "12345678000270". A blank branch CNPJ gets both the blank message and the mismatch
            // message.
            if (cnpjFilial != cnpjCertificado)
            {
                if (cnpjFilial == null || cnpjFilial.Length < 8 || cnpjCertificado.Length < 8 ||
                    cnpjFilial.Substring(0, 8) != cnpjCertificado.Substring(0, 8))
                    listaErros.Add(
                        $"CNPJ da filial e do certificado são diferentes.{Environment.NewLine}Filial: {cnpjFilial}{Environment.NewLine}Certificado: {cnpjCertificado}");
            }

            if (listaErros.Count > 0)
            {
                AdicionaErro(listaErros);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Blank messages are ignored and not stored.
        /// </summary>
        private string AdicionaErro(string mensagem)
        {
            if (Util.StringVaziaNulaEmBranco(mensagem))
                return "";

            listaErros.Add(mensagem);
            return mensagem;
        }

        private string AdicionaErro(List<string> listaMensagens)
        {
            if (listaMensagens.Count == 0)
                return "";

            listaErros.AddRange(listaMensagens);
            return string.Join(Environment.NewLine, listaMensagens);
        }

        /// <summary>
        /// Clears the list after reading it, so a second call returns "" unless new errors were
        /// recorded in between.
        /// </summary>
        public string ExibeErros()
        {
            var mensagem = string.Join(Environment.NewLine, listaErros);
            listaErros = new List<string>();
            return mensagem;
        }

        public bool TemErros()
        {
            return listaErros.Count > 0;
        }
    }
}
