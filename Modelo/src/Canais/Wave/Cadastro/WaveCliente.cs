/*
 * Maps a Wave store customer onto the system's CliFor registration and wraps it as an Agente.
 * Converte fills the CliFor and chooses person or company fields by whether Cpf is filled. It
 * calls WaveEndereco.Converte for the main address and ConverteParaSecundario for a second address
 * built from the same Endereco plus contact and phone. ConverteParaAgente runs Converte and hands
 * the result to the Agente constructor, and WavePedido.Converte uses it for an order's customer.
 * Properties default to empty strings, zero or an empty address rather than null.
 */
using Modelo.Cadastro;
using Modelo._Util;
using System;

namespace Modelo.Canais.Wave.Cadastro
{
    public class WaveCliente
    {
        public int CdCadastro { get; set; } = 0;

        public bool Status { get; set; } = false;

        public string Tipo { get; set; } = "C";

        public string Email { get; set; } = string.Empty;

        public string Cpf { get; set; } = string.Empty;

        public string Cnpj { get; set; } = string.Empty;

        public string RazaoSocial { get; set; } = string.Empty;

        public string NomeFantasia { get; set; } = string.Empty;

        public string InscEstadual { get; set; } = string.Empty;

        public string InscMunicipal { get; set; } = string.Empty;

        public string Telefone { get; set; } = string.Empty;

        public string Nascimento { get; set; } = string.Empty;

        public string Responsavel { get; set; } = string.Empty;

        public decimal ValorFrete { get; set; } = 0;

        public WaveEndereco Endereco { get; set; } = new WaveEndereco();

        public WaveCliente() { }

        /// <summary>
        /// Builds the whole CliFor through Converte and passes it to the Agente constructor.
        /// </summary>
        public static Agente ConverteParaAgente(WaveCliente converter)
        {
            CliFor cliFor = WaveCliente.Converte(converter);
            Agente agente = new Agente(cliFor);
            return agente;
        }

        /// <summary>
        /// Builds a second address from the same Endereco as the main one and adds the contact
        /// person (Responsavel) and the phone as digits. Converte stores it as Secundario, so main
        /// and secondary carry the same street data.
        /// </summary>
        public static CliforEndereco ConverteParaSecundario(WaveCliente converter)
        {
            CliforEndereco endereco = new CliforEndereco();
            endereco.Tipo = "E";
            endereco.Logradouro = converter.Endereco.Logradouro;
            endereco.Numero = Util.ConverteParaInteiro(Util.RetornaNumeros(converter.Endereco.Numero));
            // Keeps the original house-number text in the complement whenever the parsed integer
            // does not read back the same, as WaveEndereco.Converte does.
            endereco.Complemento = converter.Endereco.Numero != endereco.Numero.ToString() ? $"Núm.: {converter.Endereco.Numero}. {converter.Endereco.Complemento}" : converter.Endereco.Complemento;
            endereco.Bairro = converter.Endereco.Bairro;
            endereco.CodigoMunicipio = string.Empty;
            endereco.Cidade = converter.Endereco.Cidade;
            endereco.Estado = converter.Endereco.Uf;
            endereco.CEP = Util.RetornaNumeros(converter.Endereco.Cep);
            endereco.Contato = converter.Responsavel;
            endereco.TelefonePrincipal = Util.RetornaNumeros(converter.Telefone);
            return endereco;
        }

        /// <summary>
        /// Fills the CliFor field by field. Most registration, credit and tax fields are set to
        /// empty or zero, while carteira, territory and credit category come from Generico.
        /// </summary>
        public static CliFor Converte(WaveCliente converter)
        {
            CliFor agente = new CliFor();
            // The code is the Wave registration number with a WAVE prefix, e.g. CdCadastro 42
            // gives "WAVE42".
            agente.Codigo = $"WAVE{converter.CdCadastro}";
            agente.Nome = converter.RazaoSocial;
            // With no trade name the short name is the company name truncated to 10 characters;
            // with one, the trade name is used.
            agente.NomeReduzido = Util.StringVaziaNulaEmBranco(converter.NomeFantasia) ? Util.Truncar(converter.RazaoSocial, 10) : converter.NomeFantasia;
            // A filled Cpf takes precedence: the record becomes a natural person, and the CPF goes
            // into the CNPJ field even when Cnpj is also set.
            if (!Util.StringVaziaNulaEmBranco(converter.Cpf))
            {
                agente.CNPJ = converter.Cpf;
                agente.InscricaoEstadual = "ISENTO";
                agente.Pessoa = "F";
                agente.PessoaNome = "Física";
                agente.Sexo = "M";
                agente.SexoNome = "Masculino";
                agente.HabilitacaoSituacao = "N";
                agente.HabilitacaoSituacaoNome = "";
                agente.HabilitacaoData = DateTime.Now;
                agente.HabilitacaoCodigo = "";
            }
            else
            {
                agente.CNPJ = converter.Cnpj;
                agente.InscricaoEstadual = Util.StringVaziaNulaEmBranco(converter.InscEstadual) ? "ISENTO" : converter.InscEstadual;
                agente.InscMunicipal = Util.StringVaziaNulaEmBranco(converter.InscMunicipal) ? "" : converter.InscMunicipal;
                agente.Pessoa = "J";
                agente.PessoaNome = "Juridica";
                agente.Sexo = "J";
                agente.SexoNome = "Jurídico";
                // Marked as habilitated ("S") only when a municipal registration is present.
                agente.HabilitacaoSituacao = Util.StringVaziaNulaEmBranco(converter.InscMunicipal) ? "N" : "S";
                agente.HabilitacaoSituacaoNome = "";
                agente.HabilitacaoData = DateTime.Now;
                agente.HabilitacaoCodigo = "";
            }
            agente.TipoDocumento = "";
            agente.Documento = "";
            agente.CodCarteira = Generico.Carteira;
            // Taxpayer type is "9" for a CPF customer. Otherwise it is "2" without a state
            // registration and "1" with one, e.g. a Cnpj customer with a blank InscEstadual gives
            // "2".
            agente.TipoContribuinte = (!Util.StringVaziaNulaEmBranco(converter.Cpf) ? "9" : (Util.StringVaziaNulaEmBranco(converter.InscEstadual) ? "2" : "1"));
            agente.CodCentralizadora = "";
            agente.CentralizadoraNome = "";
            agente.Status = "A";
            agente.StatusNome = converter.Status ? "ATIVO" : "INATIVO";
            agente.Vendedor = new Vendedor();
            agente.VendedorLista = "";
            agente.CodPromotor = "";
            agente.CodEquipe = "";
            agente.CodTerritorio = Generico.Territorio;
            agente.CodGrupoImposto = "";
            agente.CodGrupoPreco = "";
            agente.CNAE = "";
            agente.NIRE = "";
            agente.XComissao = 1;
            agente.RegimeTributario = "";
            agente.CodPerfil = "1";
            agente.CodCatCredito = Generico.CatCredito;
            agente.CodContabil = "";
            agente.Endereco = WaveEndereco.Converte(converter.Endereco);
            agente.Secundario = WaveCliente.ConverteParaSecundario(converter);
            agente.Renda = 0;
            agente.Compras = 0;
            agente.DiasAtraso = 0;
            agente.UltimaCompra = DateTime.Now;
            agente.MorAtraso = 0;
            agente.EMailNFe = converter.Email;
            agente.EMailFinanceiro = converter.Email;
            // HabilitacaoData and UltimaCompra keep the current time, while Data and DataInclusao
            // keep only today's date.
            agente.Data = DateTime.Now.Date;
            agente.DataInclusao = DateTime.Now.Date;
            // Nascimento arrives as text and is turned into a date by Util.ConverteParaData.
            agente.DataNascimento = Util.ConverteParaData(converter.Nascimento);
            agente.XComissao = 0;
            agente.Texto = "Cadastro realizado na loja virtual Wave";
            agente.Arquivo = "";
            agente.Filiacao = "";
            agente.Ficha = "";
            agente.XCusto = 1;
            agente.Qualidade = 0;
            agente.Essencia = "C";
            agente.EssenciaNome = "Cliente";
            agente.CodContabil = "";
            agente.Atraso = 0;
            agente.Debito = 0;
            agente.DebitoAtraso = 0;
            agente.LimiteCredito = 0;
            agente.DescIncondicional = 0;
            agente.PercRedBaseISS = 0;
            agente.PercRedBasePIS = 0;
            agente.PercRedBaseCOFINS = 0;
            agente.PercRedBaseCSLL = 0;
            agente.PercRedBasePCC = 0;
            agente.Anotacoes = new System.Collections.Generic.List<CliForAnotacao>();
            return agente;
        }
    }
}
