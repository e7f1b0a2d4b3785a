/*
 * Builds an Agente, a flat record of party data (codes, tax profile, location, delivery address).
 * It can be built from a CliFor, a CCusto, a Filial, price-rule parameters or a PessoaAPI. Each
 * constructor first calls Inicializacao, which fills the fields it covers with fallback values,
 * and then overwrites only the fields its source supplies. So anything a source lacks keeps the
 * fallback value. The static members pair display names with codes for status, contributor type
 * and tax regime, and each matching string array holds just those codes.
 */
using System;

namespace Modelo.Cadastro
{
    public class Agente
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string NomeReduzido { get; set; }
        public string Status { get; set; }
        public string StatusNome { get; set; }
        public Vendedor Vendedor { get; set; }
        public string VendedorLista { get; set; }
        public string CodPromotor { get; set; }
        public string CodEquipe { get; set; }
        public string CodTerritorio { get; set; }
        public string CodGrupoImposto { get; set; }
        public string CodGrupoPreco { get; set; }
        public string Estado { get; set; }
        /// <summary>
        /// Inicializacao does not set Municipio, so an Agente built with no source, or from
        /// price-rule parameters, keeps this empty string.
        /// </summary>
        public string Municipio { get; set; } = "";
        public string CNPJ { get; set; }
        public string InscricaoEstadual { get; set; }
        public string CNAE { get; set; }
        public string NIRE { get; set; }
        public decimal XComissao { get; set; }
        public string RegimeTributario { get; set; }
        public string TipoContribuinte { get; set; }
        public string CodPerfil { get; set; }
        public string TipoNome { get; set; }
        public string CodCategoriaCredito { get; set; }
        public string CodigoContabil { get; set; }
        public string ControleLote { get; set; }
        public string Email { get; set; }
        public CliforEndereco Variante { get; set; }
        public string FlagDeducaoPISCOFINS { get; set; }
        public string FlagDeducaoISS { get; set; }
        public int Atraso { get; set; }
        public string Texto { get; set; }
        /// <summary>
        /// Inicializacao leaves EnderecoEntrega alone, so the ParametrosRegrasPreco constructor
        /// keeps this freshly created Endereco.
        /// </summary>
        public Endereco EnderecoEntrega { get; set; } = new Endereco();
        static public object Statuss = new[] { new { Nome = "Ativo", Codigo = "A" }, new { Nome = "Inativo", Codigo = "I" } };
        static public string[] StatussValidos = { "A", "I" };
        static public object TiposContribuintes = new[] { new { Nome = "Contribuinte", Codigo = "1" }, new { Nome = "Isento", Codigo = "2" }, new { Nome = "Não Contribuinte", Codigo = "9" } };
        static public string[] TiposContribuintesValidos = { "1", "2", "9" };
        static public object RegimesTributarios = new[] { new { Nome = "Simples", Codigo = "1" }, new { Nome = "Simples Excesso", Codigo = "2" }, new { Nome = "Normal", Codigo = "3" } };
        static public string[] RegimesTributarioValidos = { "1", "2", "3" };
        public Agente()
        {
            Inicializacao();
        }
        /// <summary>
        /// Reads clifor.Endereco.Estado and clifor.Endereco.CodigoMunicipio, so clifor.Endereco
        /// must not be null. Some fields are renamed on the way: CodCatCredito goes to
        /// CodCategoriaCredito, CodContabil to CodigoContabil, Secundario to Variante and
        /// EMailFinanceiro to Email. ControleLote is fixed at S whatever the source holds.
        /// </summary>
        public Agente(CliFor clifor)
        {
            Inicializacao();
            Codigo = clifor.Codigo;
            Nome = clifor.Nome;
            NomeReduzido = clifor.NomeReduzido;
            Status = clifor.Status;
            StatusNome = clifor.StatusNome;
            Vendedor = clifor.Vendedor;
            VendedorLista = clifor.VendedorLista;
            CodPromotor = clifor.CodPromotor;
            CodTerritorio = clifor.CodTerritorio;
            CodGrupoImposto = clifor.CodGrupoImposto;
            CodGrupoPreco = clifor.CodGrupoPreco;
            Estado = clifor.Endereco.Estado;
            Municipio = clifor.Endereco.CodigoMunicipio;
            CNPJ = clifor.CNPJ;
            InscricaoEstadual = clifor.InscricaoEstadual;
            CNAE = clifor.CNAE;
            NIRE = clifor.NIRE;
            XComissao = clifor.XComissao;
            RegimeTributario = clifor.RegimeTributario;
            TipoContribuinte = clifor.TipoContribuinte;
            CodPerfil = clifor.CodPerfil;
            CodCategoriaCredito = clifor.CodCatCredito;
            CodigoContabil = clifor.CodContabil;
            Variante = clifor.Secundario;
            ControleLote = "S";
            FlagDeducaoPISCOFINS = clifor.FlagDeducaoPISCOFINS;
            FlagDeducaoISS = clifor.FlagDeducaoISS;
            Atraso = clifor.Atraso;
            Texto = clifor.Texto;
            Email = clifor.EMailFinanceiro;
            EnderecoEntrega = clifor.Endereco;
        }
        /// <summary>
        /// A cost centre carries no tax data, so CNPJ stays empty, InscricaoEstadual stays ISENTO,
        /// RegimeTributario stays 3 and TipoContribuinte stays 1, all from Inicializacao. The
        /// explicit Municipio, flag, Atraso and Texto assignments repeat those same fallback
        /// values.
        /// </summary>
        public Agente(CCusto ccusto)
        {
            Inicializacao();
            Codigo = ccusto.Codigo;
            Nome = ccusto.Nome;
            NomeReduzido = ccusto.NomeReduzido;
            Variante = ccusto.Variante;
            Status = ccusto.Status;
            StatusNome = ccusto.StatusNome;
            Estado = ccusto.Estado;
            Municipio = "";
            ControleLote = "S";
            FlagDeducaoPISCOFINS = "N";
            FlagDeducaoISS = "N";
            Atraso = 0;
            Texto = "";
            EnderecoEntrega = ccusto.Endereco;
        }
        /// <summary>
        /// RazaoFiscal becomes Nome, NomeFantasia becomes NomeReduzido and EMailFiscal becomes
        /// Email. Unlike the CliFor and CCusto constructors, ControleLote is taken from the filial
        /// rather than fixed at S.
        /// </summary>
        public Agente(Filial filial)
        {
            Inicializacao();
            Codigo = filial.Codigo;
            Nome = filial.RazaoFiscal;
            NomeReduzido = filial.NomeFantasia;
            Status = filial.Status;
            StatusNome = filial.StatusNome;
            CodTerritorio = filial.CodTerritorio;
            CodGrupoImposto = filial.CodGrupoImposto;
            CodGrupoPreco = filial.CodGrupoPreco;
            Estado = filial.Estado;
            Municipio = filial.CodigoMunicipio;
            CNPJ = filial.CNPJ;
            InscricaoEstadual = filial.InscricaoEstadual;
            CNAE = filial.CNAE;
            NIRE = filial.NIRE;
            XComissao = filial.XComissao;
            RegimeTributario = filial.RegimeTributario;
            TipoContribuinte = filial.TipoContribuinte;
            CodPerfil = filial.CodPerfil;
            CodCategoriaCredito = filial.CodCatCredito;
            CodigoContabil = filial.CodigoContabil;
            Variante = filial.Variante;
            ControleLote = filial.ControleLote;
            FlagDeducaoPISCOFINS = "N";
            FlagDeducaoISS = "N";
            Atraso = 0;
            Texto = "";
            Email = filial.EMailFiscal;
            EnderecoEntrega = filial.Endereco;
        }
        /// <summary>
        /// Fills only the fields that price rules read, with AgenteTipo going into CodPerfil. Nome
        /// stays empty and Status stays A.
        /// </summary>
        public Agente(ParametrosRegrasPreco parametros)
        {
            Inicializacao();
            Codigo = parametros.AgenteCodigo;
            CodGrupoPreco = parametros.AgenteCodigoGrupoPreco;
            Estado = parametros.AgenteEstado;
            CodTerritorio = parametros.AgenteCodigoTerritorio;
            CodGrupoImposto = parametros.AgenteCodGrupoImposto;
            CodPerfil = parametros.AgenteTipo;
            TipoContribuinte = parametros.AgenteTipoContribuinte;
        }
        /// <summary>
        /// Sets the fallback for every field it covers: Codigo, territory, tax group, price group
        /// and credit category from Generico, Estado MG, XComissao 1, RegimeTributario 3 (Normal in
        /// RegimesTributarios) and TipoContribuinte 1 (Contribuinte). It must run before any
        /// source-specific assignment, because it overwrites every one of these fields.
        /// </summary>
        private void Inicializacao()
        {
            Codigo = Modelo.Cadastro.Generico.Cliente;
            Nome = "";
            NomeReduzido = "";
            Status = "A";
            StatusNome = "Ativo";
            Vendedor = new Vendedor();
            VendedorLista = "";
            CodPromotor = "";
            CodTerritorio = Modelo.Cadastro.Generico.Territorio;
            CodGrupoImposto = Modelo.Cadastro.Generico.GrupoImpostos;
            CodGrupoPreco = Modelo.Cadastro.Generico.GrupoPrecos;
            Estado = "MG";
            CNPJ = "";
            InscricaoEstadual = "ISENTO";
            CNAE = "";
            NIRE = "";
            XComissao = 1;
            RegimeTributario = "3";
            TipoContribuinte = "1";
            CodPerfil = "1";
            CodCategoriaCredito = Modelo.Cadastro.Generico.CatCredito;
            CodigoContabil = "";
            Variante = new CliforEndereco();
            ControleLote = "S";
            FlagDeducaoPISCOFINS = "N";
            FlagDeducaoISS = "N";
            Atraso = 0;
            Texto = "";
        }
        /// <summary>
        /// Starts from the parameterless constructor, so fallbacks apply to everything not listed.
        /// Text fields are trimmed, and null becomes an empty string. CodGrupoImposto and
        /// CodGrupoPreco are copied untrimmed, so a null from the API replaces the generic group
        /// with null.
        /// </summary>
        public static explicit operator Agente(Modelo.API.V1.PessoaAPI converter)
        {
            Agente agente = new Agente();
            agente.Codigo = converter.Codigo?.Trim() ?? "";
            agente.Nome = converter.Nome?.Trim() ?? "";
            agente.NomeReduzido = converter.NomeReduzido?.Trim() ?? "";
            agente.CNPJ = converter.CPFCNPJ?.Trim() ?? "";
            agente.InscricaoEstadual = converter.RGIE?.Trim() ?? "";
            agente.EnderecoEntrega = Modelo.API.V1.EnderecoAPI.Converte(converter.EnderecoEntrega);
            agente.CodGrupoImposto = converter.CodGrupoImposto;
            agente.CodGrupoPreco = converter.GrupoPreco;
            return agente;
        }
    }
}
