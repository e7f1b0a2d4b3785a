/*
 * Maps four kinds of party records (Filial, CliFor, Agente and Vendedor) onto one PessoaAPI shape
 * through explicit cast operators. Each cast starts from a new instance whose property
 * initializers already supply defaults, then overwrites the fields its source can provide. It
 * builds a principal address through EnderecoAPI.Converte, stores that address in both Endereco
 * and the Enderecos list, and fills Contatos. Most text fields are trimmed with a "" fallback for
 * null. Sexo, Essencia and the group codes are copied as they come.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo.Cadastro.Enums;

namespace Modelo.API.V1
{
    public class PessoaAPI
    {
        // Base
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        public string NomeReduzido { get; set; } = "";
        public string CPFCNPJ { get; set; } = "";
        public string RGIE { get; set; } = "";
        public string IM { get; set; } = "";

        /// <summary>
        /// Both lists start empty, never null, so the casts can call Add on them directly.
        /// </summary>
        public List<EnderecoAPI> Enderecos { get; set; } = new List<EnderecoAPI>();
        public List<ContatoAPI> Contatos { get; set; } = new List<ContatoAPI>();

        // Extra
        public EnderecoAPI Endereco { get; set; } = null;
        /// <summary>
        /// Endereco, EnderecoEntrega and EnderecoCobranca start null. Of the casts here, only the
        /// CliFor cast fills EnderecoEntrega and EnderecoCobranca, and only when a matching address
        /// exists.
        /// </summary>
        public EnderecoAPI EnderecoEntrega { get; set; } = null;
        public EnderecoAPI EnderecoCobranca { get; set; } = null;

        public string Ativo { get; set; } = "S";    // S/N => S
        public string Tipo { get; set; } = "J";     // F/J => J
        public string Essencia { get; set; } = "C"; // C/A => C
        public string Sexo { get; set; } = "J";     // M/F/J => J
        /// <summary>
        /// The default is the moment of construction. The Agente and Vendedor casts also assign
        /// DateTime.Now, so for them the field holds the conversion time.
        /// </summary>
        public DateTime DataNascimento { get; set; } = DateTime.Now;
        public string DadosAdicionais { get; set; } = "";
        public string CodGrupoImposto { get; set; } = "";
        public string GrupoPreco { get; set; } = "";
        public string CategoriaCredito { get; set; } = "";
        public string Territorio { get; set; } = "";


        /// <summary>
        /// All defaults come from the property initializers, which run before this empty body.
        /// </summary>
        public PessoaAPI()
        {

        }

        /// <summary>
        /// Treats a Filial as Tipo and Sexo "J" with Essencia "A" and no short name. DataNascimento
        /// takes DataConstituicao.Date, which drops the time of day. Filial.Variante must be
        /// non-null because its contact fields are read without a null check.
        /// </summary>
        public static explicit operator PessoaAPI(Filial filial)
        {
            PessoaAPI retorno = new PessoaAPI();

            retorno.Codigo = filial.Codigo?.Trim() ?? "";
            retorno.Nome = filial.Nome?.Trim() ?? "";
            retorno.NomeReduzido = "";
            retorno.CPFCNPJ = filial.CNPJ?.Trim() ?? "";
            retorno.RGIE = filial.InscricaoEstadual?.Trim() ?? "";
            retorno.IM = filial.InscMunicipal?.Trim() ?? "";
            retorno.Ativo = filial.Status == "A" ? "S" : "N";
            retorno.Tipo = "J";
            retorno.Essencia = "A";
            retorno.Sexo = "J";
            retorno.DataNascimento = filial.DataConstituicao.Date;

            EnderecoAPI enderecoPrincipal = EnderecoAPI.Converte(filial.Endereco);
            // The address code is PRINCIPAL's string form, a hyphen, the trimmed Codigo and a
            // trailing space. The CliFor and Agente casts instead build the code as Codigo plus
            // "PRI".
            enderecoPrincipal.Codigo = $"{EnumTipoEnderecoAPI.PRINCIPAL}-{retorno.Codigo?.Trim()} ";
            enderecoPrincipal.Tipo = EnumTipoEnderecoAPI.PRINCIPAL;
            // Contact details are copied onto the address as well as into the separate ContatoAPI
            // below.
            enderecoPrincipal.ContatoTelefone = filial.Variante.TelefonePrincipal?.Trim() ?? "";
            enderecoPrincipal.ContatoCelular = filial.Variante.TelefoneWhatsApp?.Trim() ?? "";
            enderecoPrincipal.ContatoEmail = filial.Variante.EMail?.Trim() ?? "";
            enderecoPrincipal.ContatoNome = filial.Variante.Contato?.Trim() ?? "";
            retorno.Endereco = enderecoPrincipal;
            retorno.Enderecos.Add(enderecoPrincipal);

            ContatoAPI contatoApi = new ContatoAPI();
            contatoApi.Titulo = "ContatoFilial";
            contatoApi.Nome = filial.Variante.Contato?.Trim() ?? "";
            contatoApi.Email = filial.Variante.EMail?.Trim() ?? "";
            contatoApi.TelefoneFixo = filial.Variante.TelefonePrincipal?.Trim() ?? "";
            contatoApi.TelefoneCelular = filial.Variante.TelefoneWhatsApp?.Trim() ?? "";
            contatoApi.DadosAdicionais = "";
            // Contatos is replaced by a new one-item list rather than appended to. This cast never
            // sets the contact's Codigo.
            retorno.Contatos = new List<ContatoAPI>() { contatoApi };

            retorno.CodGrupoImposto = "";
            retorno.GrupoPreco = "";
            retorno.CategoriaCredito = "";
            retorno.Territorio = filial.CodTerritorio?.Trim() ?? "";
            return retorno;
        }

        /// <summary>
        /// Only this cast reads separate delivery and billing addresses and carries over the
        /// source's own list of contacts.
        /// </summary>
        public static explicit operator PessoaAPI(CliFor clifor)
        {
            PessoaAPI retorno = new PessoaAPI();

            retorno.Codigo = clifor.Codigo?.Trim() ?? "";
            retorno.Nome = clifor.Nome?.Trim() ?? "";
            retorno.NomeReduzido = clifor.NomeReduzido?.Trim() ?? "";
            retorno.CPFCNPJ = clifor.CNPJ?.Trim() ?? "";
            retorno.RGIE = clifor.InscricaoEstadual?.Trim() ?? "";
            retorno.IM = "";
            retorno.Ativo = clifor.Status == "A" ? "S" : "N";
            // Any Pessoa other than "J", including null, yields "F".
            retorno.Tipo = clifor.Pessoa == "J" ? "J" : "F";
            retorno.Essencia = clifor.Essencia;
            // Sexo and Essencia get no "" fallback, so a null source leaves them null and
            // overrides the initializer defaults.
            retorno.Sexo = clifor.Sexo?.Trim();
            retorno.DataNascimento = clifor.DataNascimento;
            // enderecos

            // endereco principal
            EnderecoAPI enderecoPrincipal = EnderecoAPI.Converte(clifor.Secundario);
            // For example, Codigo "C123" gives "C123PRI".
            enderecoPrincipal.Codigo = retorno.Codigo?.Trim() + "PRI";
            enderecoPrincipal.Tipo = EnumTipoEnderecoAPI.PRINCIPAL;
            retorno.Endereco = enderecoPrincipal;
            retorno.Enderecos.Add(enderecoPrincipal);

            // endereco entrega/cobranca
            var enderecoTemp = clifor.Enderecos.FirstOrDefault(x => x.Tipo == "E");
            var enderecoTemp2 = clifor.Enderecos.FirstOrDefault(x => x.Tipo == "C");
            if (enderecoTemp != null)
            {
                retorno.EnderecoEntrega = EnderecoAPI.Converte(enderecoTemp);
                retorno.Enderecos.Add(retorno.EnderecoEntrega);
            }

            if (enderecoTemp2 != null)
            {
                retorno.EnderecoCobranca = EnderecoAPI.Converte(enderecoTemp2);
                retorno.Enderecos.Add(retorno.EnderecoCobranca);
            }

            // contatos
            ContatoAPI contatoPrincipal = (ContatoAPI)clifor.Secundario;
            contatoPrincipal.Codigo = string.IsNullOrEmpty(contatoPrincipal.Codigo) ? retorno.Codigo : contatoPrincipal.Codigo;

            // Contatos is rebuilt from the source contacts, and the principal contact is appended
            // last.
            retorno.Contatos = clifor.Contatos.Select(x => (ContatoAPI)x).ToList();
            retorno.Contatos.Add(contatoPrincipal);

            // These three codes are copied untrimmed and may be null.
            retorno.CodGrupoImposto = clifor.CodGrupoImposto;
            retorno.GrupoPreco = clifor.CodGrupoPreco;
            retorno.CategoriaCredito = clifor.CodCatCredito;
            retorno.Territorio = clifor.CodTerritorio?.Trim() ?? "";
            return retorno;
        }

        public static explicit operator PessoaAPI(Agente agente)
        {
            PessoaAPI retorno = new PessoaAPI();

            retorno.Codigo = agente.Codigo?.Trim() ?? "";
            retorno.Nome = agente.Nome?.Trim() ?? "";
            retorno.NomeReduzido = "";
            retorno.CPFCNPJ = agente.CNPJ?.Trim() ?? "";
            retorno.RGIE = agente.InscricaoEstadual?.Trim() ?? "";
            retorno.IM = "";
            retorno.Ativo = agente.Status == "A" ? "S" : "N";
            // Tipo comes from the length of the trimmed document: more than 11 characters gives
            // "J", otherwise "F". For example, an 11-digit CPF gives "F" and a 14-digit CNPJ gives
            // "J". An empty document also gives "F".
            retorno.Tipo = retorno.CPFCNPJ.Length > 11 ? "J" : "F";
            retorno.Essencia = "C";
            retorno.Sexo = "J";
            retorno.DataNascimento = DateTime.Now;

            // Agente.Variante feeds both the address and the contact, so it must be non-null.
            EnderecoAPI enderecoPrincipal = EnderecoAPI.Converte(agente.Variante);
            enderecoPrincipal.Codigo = retorno.Codigo?.Trim() + "PRI";
            enderecoPrincipal.Tipo = EnumTipoEnderecoAPI.PRINCIPAL;
            enderecoPrincipal.ContatoTelefone = agente.Variante.TelefonePrincipal?.Trim() ?? "";
            enderecoPrincipal.ContatoCelular = agente.Variante.TelefoneWhatsApp?.Trim() ?? "";
            enderecoPrincipal.ContatoEmail = agente.Variante.EMail?.Trim() ?? "";
            enderecoPrincipal.ContatoNome = agente.Variante.Contato?.Trim() ?? "";
            retorno.Endereco = enderecoPrincipal;
            retorno.Enderecos.Add(enderecoPrincipal);

            ContatoAPI contatoApi = new ContatoAPI();
            // The contact gets the person's Codigo and is appended to the still-empty list,
            // leaving exactly one contact.
            contatoApi.Codigo = retorno.Codigo;
            contatoApi.Titulo = "ContatoAgente";
            contatoApi.Nome = agente.Variante.Contato?.Trim() ?? "";
            contatoApi.Email = agente.Variante.EMail?.Trim() ?? "";
            contatoApi.TelefoneFixo = agente.Variante.TelefonePrincipal?.Trim() ?? "";
            contatoApi.TelefoneCelular = agente.Variante.TelefoneWhatsApp?.Trim() ?? "";
            contatoApi.DadosAdicionais = "";
            retorno.Contatos.Add(contatoApi);

            retorno.CodGrupoImposto = agente.CodGrupoImposto;
            retorno.GrupoPreco = agente.CodGrupoPreco;
            retorno.CategoriaCredito = agente.CodCategoriaCredito;
            retorno.Territorio = agente.CodTerritorio?.Trim() ?? "";
            return retorno;
        }

        /// <summary>
        /// Ativo is never set here, so every converted Vendedor keeps the default "S". RGIE comes
        /// from Doc.
        /// </summary>
        public static explicit operator PessoaAPI(Vendedor vendedor)
        {
            PessoaAPI retorno = new PessoaAPI();

            retorno.Codigo = vendedor.Codigo?.Trim() ?? "";
            retorno.Nome = vendedor.Nome?.Trim() ?? "";
            retorno.NomeReduzido = "";
            retorno.CPFCNPJ = vendedor.CNPJ?.Trim() ?? "";
            retorno.RGIE = vendedor.Doc?.Trim() ?? "";
            retorno.IM = "";
            retorno.Tipo = vendedor.Pessoa == "J" ? "J" : "F";
            retorno.Essencia = "A";
            retorno.Sexo = "J";
            retorno.DataNascimento = DateTime.Now;

            // The address keeps whatever Codigo and Tipo EnderecoAPI.Converte gives it. Unlike the
            // other casts, this one overwrites neither.
            retorno.Endereco = EnderecoAPI.Converte(vendedor.Endereco);
            retorno.Enderecos.Add(retorno.Endereco);

            ContatoAPI contatoApi = new ContatoAPI();
            contatoApi.Codigo = retorno.Codigo;
            contatoApi.Titulo = "ContatoVendedor";
            // Contact data are read from vendedor.Endereco directly, so vendedor.Endereco must be
            // non-null.
            contatoApi.Nome = vendedor.Endereco.Contato?.Trim() ?? "";
            contatoApi.Email = vendedor.Endereco.EMail?.Trim() ?? "";
            contatoApi.TelefoneFixo = vendedor.Endereco.TelefonePrincipal?.Trim() ?? "";
            contatoApi.TelefoneCelular = vendedor.Endereco.TelefoneWhatsApp?.Trim() ?? "";
            contatoApi.DadosAdicionais = "";
            retorno.Contatos.Add(contatoApi);

            // A Vendedor carries no tax, price or credit group, so all three are set to "".
            retorno.CodGrupoImposto = "";
            retorno.GrupoPreco = "";
            retorno.CategoriaCredito = "";
            retorno.Territorio = vendedor.CodTerritorio?.Trim() ?? "";
            return retorno;
        }
    }
}
