/*
 * Maps cost centers between this flat API shape and the CCusto model in both directions, and can
 * also build a CliFor customer record from the same flat fields. Client identity and address
 * fields are flat here. On the way into CCusto they move into Variante, a CliforEndereco, and the
 * explicit cast reads them back out of it. The list overload and the null-checking CCusto overload
 * both route through the single-object conversions. Property initializers give every field a
 * non-null default: status A, Armazenador S and country BRASIL.
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.API.V1.Cadastro
{
    public class CentroCustoAPI
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        public string NomeReduzido { get; set; } = "";
        public string StatusCodigo { get; set; } = "A";
        public string FilialCNPJ { get; set; } = "";
        public string FilialCodigo { get; set; } = "";
        public string Responsavel { get; set; } = "";
        public string Contato { get; set; } = "";
        public string Telefone { get; set; } = "";
        public string Email { get; set; } = "";
        public decimal Limite { get; set; } = 0;
        public string EnderecoWMS { get; set; } = "";
        public string Armazenador { get; set; } = "S";

        public string ClienteCodigo { get; set; } = "";
        public string ClienteNome { get; set; } = "";
        public string ClienteCNPJ { get; set; } = "";
        public string ClienteIE { get; set; } = "";
        public string Logradouro { get; set; } = "";
        public int Numero { get; set; } = 0;
        public string Complemento { get; set; } = "";
        public string Bairro { get; set; } = "";
        public string Cidade { get; set; } = "";
        public string CEP { get; set; } = "";
        public string Estado { get; set; } = "";
        public string Pais { get; set; } = "BRASIL";

        public CentroCustoAPI()
        {

        }

        /// <summary>
        /// Builds a CCusto whose Variante address carries the client code, name, CNPJ, address
        /// parts and e-mail. A null argument throws NullReferenceException on the first property
        /// read, unlike the CCusto overload, which returns null.
        /// </summary>
        public static CCusto Converte(CentroCustoAPI centroCusto)
        {
            var result = new CCusto();
            result.Codigo = centroCusto.Codigo;
            result.Nome = centroCusto.Nome;
            result.NomeReduzido = centroCusto.NomeReduzido;
            result.Variante = new CliforEndereco
            {
                Id = centroCusto.ClienteCodigo,
                Nome = centroCusto.ClienteNome,
                CNPJ = centroCusto.ClienteCNPJ,
                Logradouro = centroCusto.Logradouro,
                Numero = centroCusto.Numero,
                Complemento = centroCusto.Complemento,
                Bairro = centroCusto.Bairro,
                Cidade = centroCusto.Cidade,
                CEP = centroCusto.CEP,
                Estado = centroCusto.Estado,
                Pais = centroCusto.Pais,
                EMail = centroCusto.Email,
            };
            // Only null falls back to A; an empty string passes through unchanged. StatusNome
            // receives the same raw status code, or empty when it is null.
            result.Status = centroCusto.StatusCodigo ?? "A";
            result.StatusNome = centroCusto.StatusCodigo ?? "";
            result.CodFilial = centroCusto.FilialCodigo ?? "";
            result.Responsavel = centroCusto.Responsavel;
            result.Contato = centroCusto.Contato;
            result.Telefone = centroCusto.Telefone;
            result.Limite = centroCusto.Limite;
            result.EnderecoWMS = centroCusto.EnderecoWMS;
            result.Estado = centroCusto.Estado;
            // Null falls back to S, matching the property default.
            result.Armazenador = centroCusto.Armazenador ?? "S";
            return result;
        }

        /// <summary>
        /// Returns null for null input; otherwise delegates to the explicit cast at the end of the
        /// class.
        /// </summary>
        public static CentroCustoAPI Converte(CCusto ccusto)
        {
            if (ccusto == null) return null;
            return (CentroCustoAPI)ccusto;
        }

        /// <summary>
        /// Converts each element with the CentroCustoAPI-to-CCusto overload, keeping order. A null
        /// list makes Select throw ArgumentNullException, and a null element throws inside
        /// Converte.
        /// </summary>
        public static List<CCusto> Converte(List<CentroCustoAPI> listaConverter)
        {
            return listaConverter.Select(x => CentroCustoAPI.Converte(x)).ToList();
        }

        /// <summary>
        /// Creates a customer from the client fields, filling everything the flat shape lacks with
        /// fixed defaults, and returns null for null input.
        /// </summary>
        public static CliFor ConverteParaCliFor(CentroCustoAPI centroCustoAPI)
        {
            if (centroCustoAPI == null) return null;
            var result = new CliFor();
            result.Codigo = centroCustoAPI.ClienteCodigo;
            result.Nome = centroCustoAPI.ClienteNome;
            result.NomeReduzido = centroCustoAPI.ClienteNome;
            result.CNPJ = centroCustoAPI.ClienteCNPJ;
            result.InscricaoEstadual = centroCustoAPI.ClienteIE;
            result.TipoDocumento = "RG";
            result.Documento = "";
            // Carteira and credit category come from the shared values on Generico.
            result.CodCarteira = Generico.Carteira;
            // A CNPJ of 14 or more characters is treated as a company: a 14-character value gives
            // TipoContribuinte 9, Pessoa J and Juridica, while an 11-character CPF gives 1, F and
            // Física. A null ClienteCNPJ throws here.
            result.TipoContribuinte = centroCustoAPI.ClienteCNPJ.Length >= 14 ? "9" : "1";
            result.CodCentralizadora = "";
            result.CentralizadoraNome = "";
            result.Status = "A";
            result.StatusNome = "ATIVO";
            result.Pessoa = centroCustoAPI.ClienteCNPJ.Length >= 14 ? "J" : "F";
            result.PessoaNome = centroCustoAPI.ClienteCNPJ.Length >= 14 ? "Juridica" : "Física";
            result.Sexo = "M";
            result.SexoNome = "Masculino";
            result.Vendedor = new Vendedor();
            result.VendedorLista = "";
            result.CodPromotor = "";
            result.CodEquipe = "";
            result.CodTerritorio = "";
            result.CodGrupoImposto = "";
            result.CodGrupoPreco = "";
            result.CNAE = "";
            result.NIRE = "";
            // XComissao is assigned 0 further down, so its final value is 0.
            result.XComissao = 1;
            result.RegimeTributario = "";
            result.CodPerfil = "1";
            result.CodCatCredito = Generico.CatCredito;
            result.CodContabil = "";
            result.Estado = centroCustoAPI.Estado;

            // The address gets an empty Id and a name built from the customer code, so code 123
            // yields "Endereco 123". The same instance is assigned to Secundario and added to
            // Enderecos.
            var endereco = new CliforEndereco();
            endereco.Id = "";
            endereco.Nome = "Endereco " + result.Codigo;
            endereco.Logradouro = centroCustoAPI.Logradouro;
            endereco.Numero = centroCustoAPI.Numero;
            endereco.CEP = centroCustoAPI.CEP;
            endereco.Bairro = centroCustoAPI.Bairro;
            endereco.Complemento = centroCustoAPI.Complemento;
            endereco.Cidade = centroCustoAPI.Cidade;
            endereco.Estado = centroCustoAPI.Estado;
            endereco.TelefonePrincipal = centroCustoAPI.Telefone;
            endereco.Contato = centroCustoAPI.Contato;
            endereco.EMail = centroCustoAPI.Email;
            result.Secundario = endereco;
            result.Renda = 0;
            result.Compras = 0;
            result.DiasAtraso = 0;
            result.UltimaCompra = DateTime.Now;
            result.MorAtraso = 0;
            // The NFe and financial e-mails reuse the address e-mail.
            result.EMailNFe = endereco.EMail;
            result.EMailFinanceiro = endereco.EMail;
            // Dates come from the local clock. Data, DataInclusao and DataNascimento get today's
            // date at midnight, while UltimaCompra and HabilitacaoData keep the current time of
            // day.
            result.Data = DateTime.Now.Date;
            result.DataInclusao = DateTime.Now.Date;
            result.DataNascimento = DateTime.Now.Date;
            result.XComissao = 0;
            result.Texto = "";
            result.Arquivo = "";
            result.Filiacao = "";
            result.Ficha = "";
            result.XCusto = 1;
            result.InscMunicipal = "";
            result.HabilitacaoSituacao = "N";
            result.HabilitacaoSituacaoNome = "";
            result.HabilitacaoData = DateTime.Now;
            result.HabilitacaoCodigo = "";
            result.Qualidade = 0;
            result.Essencia = "C";
            result.EssenciaNome = "Cliente";
            result.CodContabil = "";
            result.Atraso = 0;
            result.Debito = 0;
            result.DebitoAtraso = 0;
            result.LimiteCredito = 0;
            result.DescIncondicional = 0;
            result.PercRedBaseISS = 0;
            result.PercRedBasePIS = 0;
            result.PercRedBaseCOFINS = 0;
            result.PercRedBaseCSLL = 0;
            result.PercRedBasePCC = 0;
            result.Enderecos.Add(endereco);
            result.Anotacoes = new List<CliForAnotacao>();
            return result;
        }

        /// <summary>
        /// Reads every client and address field from Variante, so a CCusto whose Variante is null
        /// throws NullReferenceException. FilialCNPJ, ClienteIE and Email are not read and keep
        /// their empty defaults, so they are lost on a round trip.
        /// </summary>
        public static explicit operator CentroCustoAPI(CCusto v)
        {
            var result = new CentroCustoAPI();
            result.Codigo = v.Codigo;
            result.Nome = v.Nome;
            result.NomeReduzido = v.NomeReduzido;
            result.StatusCodigo = v.Status;
            result.FilialCodigo = v.CodFilial;
            result.Responsavel = v.Responsavel;
            result.Contato = v.Contato;
            result.Telefone = v.Telefone;
            result.Limite = v.Limite;
            result.EnderecoWMS = v.EnderecoWMS;
            result.Armazenador = v.Armazenador;

            result.ClienteCodigo = v.Variante.Id;
            result.ClienteNome = v.Variante.Nome;
            result.ClienteCNPJ = v.Variante.CNPJ;
            result.Logradouro = v.Variante.Logradouro;
            result.Numero = v.Variante.Numero;
            result.Complemento = v.Variante.Complemento;
            result.Bairro = v.Variante.Bairro;
            result.Cidade = v.Variante.Cidade;
            result.CEP = v.Variante.CEP;
            // Estado is taken from the address rather than from CCusto.Estado.
            result.Estado = v.Variante.Estado;
            result.Pais = v.Variante.Pais;

            return result;
        }
    }
}
