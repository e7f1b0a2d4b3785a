/*
 * Models a customer or supplier record with tax, credit, sales-team and address data, plus its
 * notes, contacts and images. Three paths build one. The parameterless constructor fills generic
 * defaults. The two-argument constructor derives a branch record from a parent customer and one of
 * its addresses. The explicit conversion from PessoaAPI starts from those defaults and overwrites
 * them from the API payload, converting its addresses along the way. The static Tupla tables give
 * the code/label pairs for Status, TipoContribuinte, RegimeTributario, Essencia, Sexo, Pessoa and
 * HabilitacaoSituacao.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Cadastro
{
    public class CliFor
    {
        public String Codigo { get; set; }
        public String Nome { get; set; }
        public String NomeReduzido { get; set; }
        public String Status { get; set; }
        public String StatusNome { get; set; }
        public Modelo.Cadastro.Vendedor Vendedor { get; set; }
        public String VendedorLista { get; set; }
        public String CodPromotor { get; set; }
        public String CodEquipe { get; set; }
        public String CodTerritorio { get; set; }
        public String CodGrupoImposto { get; set; }
        public String CodGrupoPreco { get; set; }
        public String Estado { get; set; }
        public String CNPJ { get; set; }
        public String InscricaoEstadual { get; set; }
        public String CNAE { get; set; }
        public String NIRE { get; set; }
        public Decimal XComissao { get; set; }
        public String RegimeTributario { get; set; }
        public String TipoContribuinte { get; set; }
        public String CodCatCredito { get; set; }
        public String CodContabil { get; set; }
        public Modelo.Cadastro.CliforEndereco Secundario { get; set; }
        public String TipoDocumento { get; set; }
        public String Documento { get; set; }
        public String CodCarteira { get; set; }
        public String CodCentralizadora { get; set; }
        public String CentralizadoraNome { get; set; }
        public String CodPerfil { get; set; }
        public Decimal Renda { get; set; }
        public Int32 Compras { get; set; }
        public Int32 DiasAtraso { get; set; }
        public DateTime UltimaCompra { get; set; }
        public Int32 MorAtraso { get; set; }
        public String Pessoa { get; set; }
        public String PessoaNome { get; set; }
        public String Sexo { get; set; }
        public String SexoNome { get; set; }
        public String EMailNFe { get; set; }
        public String EMailFinanceiro { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataInclusao { get; set; }
        public DateTime DataNascimento { get; set; }
        public String Texto { get; set; }
        public String Arquivo { get; set; }
        public String Filiacao { get; set; }
        public String Ficha { get; set; }
        public Decimal XCusto { get; set; }
        public String InscMunicipal { get; set; }
        public String HabilitacaoSituacao { get; set; }
        public String HabilitacaoSituacaoNome { get; set; }
        public DateTime HabilitacaoData { get; set; }
        public String HabilitacaoCodigo { get; set; }
        public Decimal Qualidade { get; set; }
        public String Essencia { get; set; }
        public String EssenciaNome { get; set; }
        public Int32 Atraso { get; set; }
        public Int32 AtrasoMaximo { get; set; }
        public Decimal Debito { get; set; }
        public Decimal DebitoAtraso { get; set; }
        public Decimal LimiteCredito { get; set; }
        public Decimal Adiantamento { get; set; }
        public Decimal VrPedidosAbertos { get; set; } = 0;
        public Decimal DescIncondicional { get; set; }
        public Modelo.Cadastro.Endereco Endereco { get; set; } = new Modelo.Cadastro.Endereco();

        public Decimal PercRedBaseISS { get; set; }
        public Decimal PercRedBasePIS { get; set; }
        public Decimal PercRedBaseCOFINS { get; set; }
        public Decimal PercRedBaseCSLL { get; set; }
        public Decimal PercRedBasePCC { get; set; }

        public DateTime DataEdicao { get; set; } = DateTime.Now;
        public String CodUsuarioEdicao { get; set; } = "";

        /// <summary>
        /// AtrasoPendente, the deduction flags, DataEdicao, CodUsuarioEdicao and VrPedidosAbertos
        /// keep these initializer values after both constructors and the PessoaAPI conversion,
        /// since none of them assigns these properties.
        /// </summary>
        public Int32 AtrasoPendente { get; set; } = 999999999;
        public String FlagDeducaoPISCOFINS { get; set; } = "N";
        public String FlagDeducaoISS { get; set; } = "N";
        public List<CliforEndereco> Enderecos { get; set; } = new List<CliforEndereco>();
        public List<CliforEndereco> EnderecosVelhos { get; set; } = new List<CliforEndereco>();
        public List<CliForAnotacao> Anotacoes { get; set; } = new List<CliForAnotacao>();
        public List<CliForContato> Contatos { get; set; } = new List<CliForContato>();
        /// <summary>
        /// Imagens is set only here; both constructors replace the other four lists with new empty
        /// ones but leave Imagens as this initializer's list.
        /// </summary>
        public List<CliforImagem> Imagens { get; set; } = new List<CliforImagem>();

        /// <summary>
        /// Builds the generic customer, an active individual in "MG", with group codes taken from
        /// Modelo.Cadastro.Generico.
        /// </summary>
        public CliFor()
        {
            this.Codigo = Modelo.Cadastro.Generico.Cliente;
            this.Nome = "";
            this.NomeReduzido = "";
            this.CNPJ = "";
            this.InscricaoEstadual = "";
            this.TipoDocumento = "";
            this.Documento = "";
            this.CodCarteira = Modelo.Cadastro.Generico.Carteira;
            this.TipoContribuinte = "1";
            this.CodCentralizadora = "";
            this.CentralizadoraNome = "";
            this.CodPerfil = "1";
            this.NomeReduzido = "";
            this.Status = "A";
            this.StatusNome = "Ativo";
            this.Vendedor = new Vendedor();
            this.VendedorLista = "";
            this.CodPromotor = Modelo.Cadastro.Generico.Vendedor;
            this.CodEquipe = Modelo.Cadastro.Generico.Equipe;
            this.CodTerritorio = Modelo.Cadastro.Generico.Territorio;
            this.CodGrupoImposto = Modelo.Cadastro.Generico.GrupoImpostos;
            this.CodGrupoPreco = Modelo.Cadastro.Generico.GrupoPrecos;
            this.Estado = "MG";
            this.CNPJ = "";
            this.InscricaoEstadual = "ISENTO";
            this.CNAE = "";
            this.NIRE = "";
            this.XComissao = 1;
            this.RegimeTributario = "3";
            this.TipoContribuinte = "1";
            this.CodCatCredito = Modelo.Cadastro.Generico.CatCredito;
            this.CodContabil = "";
            this.Secundario = new Modelo.Cadastro.CliforEndereco();
            this.Renda = 0;
            this.Compras = 0;
            this.DiasAtraso = 0;
            // UltimaCompra and HabilitacaoData get a fixed constant date in the past, while Data,
            // DataInclusao and DataNascimento get today's date without a time part.
            this.UltimaCompra = new DateTime(1900, 1, 1);
            this.MorAtraso = 0;
            this.Pessoa = "F";
            this.PessoaNome = "Física";
            this.Status = "A";
            this.StatusNome = "Ativo";
            this.Sexo = "M";
            this.SexoNome = "Masculino";
            this.EMailNFe = "";
            this.EMailFinanceiro = "";
            this.Data = DateTime.Now.Date;
            this.DataInclusao = DateTime.Now.Date;
            this.DataNascimento = DateTime.Now.Date;
            // XComissao ends at 0 because this assignment comes after the earlier one that set it
            // to 1; XCusto, set just below, stays 1.
            this.XComissao = 0;
            this.Texto = "";
            this.Arquivo = "";
            this.Filiacao = "";
            this.Ficha = "";
            this.XCusto = 1;
            this.InscMunicipal = "";
            this.HabilitacaoSituacao = "S";
            this.HabilitacaoSituacaoNome = "";
            this.HabilitacaoData = new DateTime(1900, 1, 1);
            this.HabilitacaoCodigo = "";
            this.Qualidade = 0;
            // Essencia "A" matches the "Ambos" entry in Essencias, so the generic record counts as
            // both client and supplier.
            this.Essencia = "A";
            this.EssenciaNome = "Ambos";
            this.CodContabil = "";
            this.Atraso = 0;
            this.Debito = 0;
            this.DebitoAtraso = 0;
            this.LimiteCredito = 0;
            this.DescIncondicional = 0;
            this.PercRedBaseISS = 0;
            this.PercRedBasePIS = 0;
            this.PercRedBaseCOFINS = 0;
            this.PercRedBaseCSLL = 0;
            this.PercRedBasePCC = 0;
            // These lists are created again after the property initializers already built them, so
            // every new CliFor has its own empty lists.
            this.Enderecos = new List<CliforEndereco>();
            this.EnderecosVelhos = new List<CliforEndereco>();
            this.Anotacoes = new List<CliForAnotacao>();
            this.Contatos = new List<CliForContato>();
        }

        /// <summary>
        /// Builds a record for one address of an existing customer. Identity, name, CNPJ, state,
        /// e-mails and Ficha come from secundario. Sales team, tax groups, profile, credit category
        /// and personal data come from clifor. Both arguments are used without checks, so a null
        /// for either throws NullReferenceException.
        /// </summary>
        public CliFor(CliFor clifor, CliforEndereco secundario)
        {
            this.Codigo = secundario.Id;
            this.Nome = secundario.Nome;
            // NomeReduzido gets the whole address Nome, not a shortened one.
            this.NomeReduzido = secundario.Nome;
            this.CNPJ = secundario.CNPJ;
            this.InscricaoEstadual = "ISENTO";
            this.TipoDocumento = "";
            this.Documento = "";
            this.CodCarteira = Modelo.Cadastro.Generico.Carteira;
            this.TipoContribuinte = "1";
            // The new record names the parent customer as its centralizer.
            this.CodCentralizadora = clifor.Codigo;
            this.CentralizadoraNome = clifor.Nome;
            this.CodPerfil = clifor.CodPerfil;
            this.Status = "A";
            this.StatusNome = "Ativo";
            // Vendedor is the same object as the parent's, so an edit through one shows in the
            // other; the code fields below are plain string copies.
            this.Vendedor = clifor.Vendedor;
            this.VendedorLista = clifor.VendedorLista;
            this.CodPromotor = clifor.CodPromotor;
            this.CodEquipe = clifor.CodEquipe;
            this.CodTerritorio = clifor.CodTerritorio;
            this.CodGrupoImposto = clifor.CodGrupoImposto;
            this.CodGrupoPreco = clifor.CodGrupoPreco;
            this.Estado = secundario.Estado;
            this.CNAE = clifor.CNAE;
            this.NIRE = clifor.NIRE;
            this.XComissao = 1;
            this.RegimeTributario = clifor.RegimeTributario;
            this.TipoContribuinte = clifor.TipoContribuinte;
            this.CodCatCredito = clifor.CodCatCredito;
            this.CodContabil = "";
            // Secundario is a new object filled field by field, so later changes to the passed
            // secundario do not reach it; fields not copied, such as Id, Nome, CNPJ and EMail,
            // keep the CliforEndereco defaults.
            this.Secundario = new Modelo.Cadastro.CliforEndereco();
            this.Secundario.Logradouro = secundario.Logradouro;
            this.Secundario.Numero = secundario.Numero;
            this.Secundario.Complemento = secundario.Complemento;
            this.Secundario.Bairro = secundario.Bairro;
            this.Secundario.Cidade = secundario.Cidade;
            this.Secundario.CEP = secundario.CEP;
            this.Secundario.Estado = secundario.Estado;
            this.Secundario.Pais = secundario.Pais;
            this.Secundario.Distrito = secundario.Distrito;
            this.Secundario.PontoReferencia = secundario.PontoReferencia;
            this.Secundario.HorarioEntrega = secundario.HorarioEntrega;
            this.Secundario.CodigoMunicipio = secundario.CodigoMunicipio;
            this.Secundario.TelefonePrincipal = secundario.TelefonePrincipal;
            this.Secundario.TelefoneWhatsApp = secundario.TelefoneWhatsApp;
            this.Secundario.TelefoneOutros = secundario.TelefoneOutros;
            this.Renda = 0;
            this.Compras = 0;
            this.DiasAtraso = 0;
            this.UltimaCompra = new DateTime(1900, 1, 1);
            this.MorAtraso = 0;
            this.Pessoa = clifor.Pessoa;
            this.PessoaNome = clifor.PessoaNome;
            this.Status = "A";
            this.StatusNome = "Ativo";
            this.Sexo = clifor.Sexo;
            this.SexoNome = clifor.SexoNome;
            this.EMailNFe = secundario.EMail;
            this.EMailFinanceiro = secundario.EMail;
            this.Data = DateTime.Now.Date;
            this.DataInclusao = DateTime.Now.Date;
            this.DataNascimento = clifor.DataNascimento;
            // Overrides the XComissao of 1 set above, so the branch ends with the parent's
            // XComissao.
            this.XComissao = clifor.XComissao;
            this.Texto = "";
            this.Arquivo = "";
            this.Filiacao = "";
            this.Ficha = secundario.Ficha;
            this.XCusto = 1;
            this.InscMunicipal = "";
            this.HabilitacaoSituacao = "S";
            this.HabilitacaoSituacaoNome = "";
            this.HabilitacaoData = new DateTime(1900, 1, 1);
            this.HabilitacaoCodigo = "";
            this.Qualidade = 0;
            this.Essencia = clifor.Essencia;
            this.EssenciaNome = clifor.EssenciaNome;
            this.Atraso = 0;
            this.Debito = 0;
            this.DebitoAtraso = 0;
            this.LimiteCredito = 0;
            this.DescIncondicional = 0;
            this.PercRedBaseISS = 0;
            this.PercRedBasePIS = 0;
            this.PercRedBaseCOFINS = 0;
            this.PercRedBaseCSLL = 0;
            this.PercRedBasePCC = 0;
            // The parent's addresses, notes and contacts are not carried over; the branch starts
            // with empty lists.
            this.Enderecos = new List<CliforEndereco>();
            this.EnderecosVelhos = new List<CliforEndereco>();
            this.Anotacoes = new List<CliForAnotacao>();
            this.Contatos = new List<CliForContato>();
        }

        /// <summary>
        /// Builds a CliFor from an API person by starting from the default constructor and
        /// overwriting its fields, so any field not set here keeps the value the constructor left.
        /// It also writes Tipo, Codigo and Titulo into the pessoa's own address objects before
        /// converting them, so the caller's PessoaAPI is changed. A null pessoa throws
        /// NullReferenceException at the first read.
        /// </summary>
        public static explicit operator CliFor(Modelo.API.V1.PessoaAPI pessoa)
        {
            Modelo.Cadastro.CliFor result = new CliFor();
            // A null Codigo becomes an empty string, and that value later prefixes the generated
            // address codes: "" gives "PRI" and "123" gives "123PRI".
            result.Codigo = pessoa.Codigo ?? "";
            result.Nome = pessoa.Nome;
            // When NomeReduzido is null, empty or blank, it is derived from Nome through
            // Util.Truncar with a length of 10.
            result.NomeReduzido = Modelo._Util.Util.StringVaziaNulaEmBranco(pessoa.NomeReduzido) ? Modelo._Util.Util.Truncar(pessoa.Nome, 10) : pessoa.NomeReduzido;
            result.CNPJ = pessoa.CPFCNPJ;
            // Only a legal person ("J") keeps RGIE as its state registration; any other Tipo,
            // including null, is recorded as "ISENTO", while RGIE still goes to Documento.
            result.InscricaoEstadual = pessoa.Tipo == "J" ? pessoa.RGIE : "ISENTO";
            result.TipoDocumento = "RG";
            result.Documento = pessoa.RGIE;
            result.CodCarteira = Modelo.Cadastro.Generico.Carteira;
            // Chooses a TiposContribuintes code: Tipo "J" with a blank RGIE gives "9", Tipo "J"
            // with an RGIE gives "1", and any other Tipo gives "2". For example, Tipo "F" yields
            // "2" whatever RGIE holds.
            result.TipoContribuinte = pessoa.Tipo == "J" && Modelo._Util.Util.StringVaziaNulaEmBranco(pessoa.RGIE) ? "9" : pessoa.Tipo == "J" && !Modelo._Util.Util.StringVaziaNulaEmBranco(pessoa.RGIE) ? "1" : "2";
            result.CodCentralizadora = "";
            result.CentralizadoraNome = "";
            // Status and StatusNome are assigned again further down with the same codes, and the
            // later mixed-case "Ativo"/"Inativo" is the StatusNome that remains; any Ativo value
            // other than "S", including null, counts as inactive.
            result.Status = "S" == pessoa.Ativo ? "A" : "I";
            result.StatusNome = "S" == pessoa.Ativo ? "ATIVO" : "INATIVO";
            result.Vendedor = new Vendedor();
            result.VendedorLista = "";
            result.CodPromotor = "";
            result.CodEquipe = "";
            result.CodTerritorio = pessoa.Territorio;
            result.CodGrupoImposto = "";
            result.CodGrupoPreco = "";
            result.CNAE = "";
            result.NIRE = "";
            result.XComissao = 1;
            result.RegimeTributario = "";
            result.CodPerfil = "1";
            result.CodCatCredito = Modelo.Cadastro.Generico.CatCredito;
            result.CodContabil = "";
            Modelo.API.V1.EnderecoAPI endPrincipal = pessoa.Endereco;
            Modelo.API.V1.EnderecoAPI endEntrega = pessoa.EnderecoEntrega;
            Modelo.API.V1.EnderecoAPI endCobranca = pessoa.EnderecoCobranca;
            // The principal address's contact e-mail, or "" when there is none, is the fallback
            // for both e-mail fields below.
            String emailcontato = endPrincipal?.ContatoEmail ?? "";

            // Without a principal address, Estado keeps the constructor's "MG".
            if (endPrincipal != null)
                result.Estado = endPrincipal.Estado;
            if (endPrincipal != null)
            {
                endPrincipal.Tipo = Modelo.Cadastro.Enums.EnumTipoEnderecoAPI.PRINCIPAL;
                endPrincipal.Codigo = Modelo._Util.Util.StringVaziaNulaEmBranco(endPrincipal.Codigo) ? result.Codigo + "PRI" : endPrincipal.Codigo;
                endPrincipal.Titulo = Modelo._Util.Util.StringVaziaNulaEmBranco(endPrincipal.Titulo) ? "End. Principal" : endPrincipal.Titulo;
                // Secundario and the first Enderecos entry are the same converted object, so a
                // change through either shows in the other; without a principal address,
                // Secundario stays the empty CliforEndereco from the constructor.
                result.Secundario = (Modelo.Cadastro.CliforEndereco)endPrincipal;
                result.Enderecos.Add(result.Secundario);
            }
            // Delivery and billing addresses are appended after the principal, so Enderecos holds
            // at most three entries, in the order principal, delivery, billing.
            if (endEntrega != null)
            {
                endEntrega.Tipo = Modelo.Cadastro.Enums.EnumTipoEnderecoAPI.ENTREGA;
                // Generated codes use the suffix "ENT" here and "COB" for billing, so the three
                // address codes stay distinct when the API leaves them blank.
                endEntrega.Codigo = Modelo._Util.Util.StringVaziaNulaEmBranco(endEntrega.Codigo) ? result.Codigo + "ENT" : endEntrega.Codigo;
                endEntrega.Titulo = Modelo._Util.Util.StringVaziaNulaEmBranco(endEntrega.Titulo) ? "End. Principal" : endEntrega.Titulo;
                result.Enderecos.Add((Modelo.Cadastro.CliforEndereco)endEntrega);
            }
            if (endCobranca != null)
            {
                endCobranca.Tipo = Modelo.Cadastro.Enums.EnumTipoEnderecoAPI.COBRANCA;
                endCobranca.Codigo = Modelo._Util.Util.StringVaziaNulaEmBranco(endCobranca.Codigo) ? result.Codigo + "COB" : endCobranca.Codigo;
                endCobranca.Titulo = Modelo._Util.Util.StringVaziaNulaEmBranco(endCobranca.Titulo) ? "End. Principal" : endCobranca.Titulo;
                result.Enderecos.Add((Modelo.Cadastro.CliforEndereco)endCobranca);
            }
            result.Renda = 0;
            result.Compras = 0;
            result.DiasAtraso = 0;
            // Unlike the constructors, a converted record takes the current time for UltimaCompra
            // and HabilitacaoData instead of a fixed past date.
            result.UltimaCompra = DateTime.Now;
            result.MorAtraso = 0;
            // Only "J" maps to a legal person and only "M" to male; any other value, including
            // null, becomes "F", so the "J" entry in Sexos is never produced here.
            result.Pessoa = pessoa.Tipo == "J" ? "J" : "F";
            result.PessoaNome = pessoa.Tipo == "J" ? "Juridica" : "Física";
            result.Status = pessoa.Ativo == "S" ? "A" : "I";
            result.StatusNome = pessoa.Ativo == "S" ? "Ativo" : "Inativo";
            result.Sexo = pessoa.Sexo == "M" ? "M" : "F";
            result.SexoNome = pessoa.Sexo == "M" ? "Masculino" : "Feminino";
            // E-mail order of preference: the billing contact e-mail, then the principal contact
            // e-mail, then "". For example, a billing address whose ContatoEmail is null falls
            // back to the principal's.
            result.EMailNFe = endCobranca?.ContatoEmail ?? emailcontato;
            result.EMailFinanceiro = endCobranca?.ContatoEmail ?? emailcontato;
            result.Data = DateTime.Now.Date;
            result.DataInclusao = DateTime.Now.Date;
            result.DataNascimento = pessoa.DataNascimento;
            result.XComissao = 0;
            result.Texto = pessoa.DadosAdicionais;
            result.Arquivo = "";
            result.Filiacao = "";
            result.Ficha = "";
            result.XCusto = 1;
            result.InscMunicipal = pessoa.IM;
            // HabilitacaoSituacao follows IM: "N" when IM is blank and "S" otherwise, which
            // matches the HabilitacoesSituacoes codes.
            result.HabilitacaoSituacao = Modelo._Util.Util.StringVaziaNulaEmBranco(pessoa.IM) ? "N" : "S";
            result.HabilitacaoSituacaoNome = "";
            result.HabilitacaoData = DateTime.Now;
            result.HabilitacaoCodigo = "";
            result.Qualidade = 0;
            // Converted records are always customers ("C"), whereas the default constructor uses
            // "A".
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
            // Anotacoes is replaced by another empty list; Contatos and Imagens keep the empty
            // lists from the constructor.
            result.Anotacoes = new List<CliForAnotacao>();

            return result;
        }

        public static Tupla[] Statuss = new Tupla[]
	    {
		    new Tupla("A", "Ativo"),
		    new Tupla("I", "Inativo")
	    };

        /// <summary>
        /// These are the codes the PessoaAPI conversion writes to TipoContribuinte: "1", "2" or
        /// "9".
        /// </summary>
        public static Tupla[] TiposContribuintes = new Tupla[]
	    {
		    new Tupla("1", "Contribuinte - 1"),
		    new Tupla("2", "Isento - 2"),
		    new Tupla("9", "Não Contribuinte - 9")
	    };

        /// <summary>
        /// The default constructor sets RegimeTributario to "3", the Normal entry here.
        /// </summary>
        public static Tupla[] RegimesTributarios = new Tupla[]
	    {
		    new Tupla("1", "Simples - 1"),
		    new Tupla("2", "Simples Excesso - 2"),
		    new Tupla("3", "Normal - 3")
	    };

        public static Tupla[] Essencias = new Tupla[]
	    {
		    new Tupla("C", "Cliente - C"),
		    new Tupla("F", "Fornecedor - F"),
		    new Tupla("A", "Ambos - A")
	    };

        /// <summary>
        /// Includes "J" for legal persons, a code the constructors and the conversion never assign;
        /// they set only "M", "F" or a copy of the parent's value.
        /// </summary>
        public static Tupla[] Sexos = new Tupla[]
	    {
		    new Tupla("M", "Masculino - M"),
		    new Tupla("F", "Feminino - F"),
		    new Tupla("J", "Jurídico - J")
	    };

        public static Tupla[] Pessoas = new Tupla[]
	    {
		    new Tupla("F", "Física - F"),
		    new Tupla("J", "Jurídica - J")
	    };

        public static Tupla[] HabilitacoesSituacoes = new Tupla[]
	    {
		    new Tupla("S", "Sim"),
		    new Tupla("N", "Não")
	    };
    }
}
