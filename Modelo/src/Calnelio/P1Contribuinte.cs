/*
 * Describes a taxpayer record: identity and tax registration, address, contacts, the responsible
 * person and accountant, a Simples percentage with its validity date, IPI/ST flags, and
 * mail-server settings. The constructor fills most text fields with empty strings. Its code
 * defaults match entries of the static lookup tables at the bottom, so a fresh object is an
 * active, normal-regime contributor. Each lookup pairs an object array of Nome/Codigo items for
 * display with a string array of accepted codes, and the two hold the same set of codes.
 */
using Modelo.Cadastro;
using System;

namespace Modelo.Calnelio
{
    public class P1Contribuinte
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string NomeFantasia { get; set; }
        public string Status { get; set; }
        public string StatusNome { get; set; }
        public string CodGrupoImposto { get; set; }
        public string CodGrupoPreco { get; set; }
        public string CNPJ { get; set; }
        public string InscricaoEstadual { get; set; }
        public string CNAE { get; set; }
        public string NIRE { get; set; }
        public decimal XComissao { get; set; }
        public string RegimeTributario { get; set; }
        public string TipoContribuinte { get; set; }
        public string Tipo { get; set; }
        public string TipoNome { get; set; }
        public string CodCatCredito { get; set; }
        public string CodigoContabil { get; set; }
        public string Logradouro { get; set; }
        public int Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string CEP { get; set; }
        public string Estado { get; set; }
        public string Pais { get; set; }
        public string Contato { get; set; }
        public string Telefone { get; set; }
        public string Celular { get; set; }
        public string Fax { get; set; }
        public string EMail { get; set; }
        public string CodPlanoOficial { get; set; }
        public string RazaoFiscal { get; set; }
        public string InscMunicipal { get; set; }
        public string CodigoMunicipio { get; set; }

        public string NomeResponsavel { get; set; }
        public string CodigoResponsavel { get; set; }
        public string CPFResponsavel { get; set; }

        public string CPFContador { get; set; }
        public string NomeContador { get; set; }
        public string EMailFiscal { get; set; }

        public decimal XCustoVenda { get; set; }

        public decimal PercSimples { get; set; }
        public DateTime DataValidadePercSimples { get; set; }
        public DateTime DataConstituicao { get; set; }

        public string ContribuinteIPI { get; set; }  // emitente é contribuinte do ipi?
        public string ContribuinteST { get; set; }   // emitente é contribuinte da st?

        public string Logomarca { get; set; }
        public string SMTP { get; set; }
        public string Senha { get; set; }
        public string Porta { get; set; }
        public bool TLS { get; set; }
        public bool SSL { get; set; }
        public string Host { get; set; }
        public string Usuário { get; set; }

        /// <summary>
        /// Properties not assigned here start as null. These include TipoNome, Contato, Telefone,
        /// Celular, Fax, EMail, CodPlanoOficial, Logomarca and the mail-server fields, while TLS
        /// and SSL start as false. Callers must not assume every string is non-null.
        /// </summary>
        public P1Contribuinte()
        {
            this.Codigo = "";
            this.Nome = "";
            this.CNPJ = "";
            // InscricaoEstadual starts as the literal "ISENTO" rather than empty.
            this.InscricaoEstadual = "ISENTO";
            this.Status = "A";
            this.StatusNome = "Ativo";
            this.RazaoFiscal = "";
            this.CNAE = "";
            this.InscMunicipal = "";
            this.CodigoMunicipio = "";

            this.NomeResponsavel = "";
            this.CodigoResponsavel = "";
            this.CPFResponsavel = "";

            this.CPFContador = "";
            this.NomeContador = "";
            this.EMailFiscal = "";
            this.Logradouro = "";
            this.Numero = 0;
            this.Complemento = "";
            this.Bairro = "";
            this.Cidade = "";
            this.CEP = "";
            this.Estado = "MG"; // estado padrão = MG
            this.Pais = "BRASIL";
            this.NIRE = "";
            // XCustoVenda and XComissao both start at 1, not 0.
            this.XCustoVenda = 1;
            this.XComissao = 1;
            this.PercSimples = 0;
            // The validity of PercSimples defaults to 30 years after the day of construction, with
            // the time of day cut off by .Date. DataConstituicao is that same day, and both depend
            // on the local clock when the object is built.
            this.DataValidadePercSimples = DateTime.Now.AddYears(30).Date;
            this.DataConstituicao = DateTime.Now.Date;

            // "3" is the Normal entry of RegimesTributarios, and the IPI/ST flag "N" is the Não
            // entry of both of their lists.
            this.RegimeTributario = "3";
            this.ContribuinteIPI = "N";
            this.ContribuinteST = "N";

            this.NomeFantasia = "";
            this.CodGrupoImposto = "";
            this.CodGrupoPreco = "";
            this.Estado = "MG"; // estado padrão = MG
            this.CNPJ = "";
            this.InscricaoEstadual = "ISENTO";
            this.CNAE = "";
            this.NIRE = "";
            this.XComissao = 1;
            this.RegimeTributario = "3";
            // "1" is the Contribuinte entry of TiposContribuintes. Tipo also starts as "1", though
            // no list here names its codes.
            this.TipoContribuinte = "1";
            this.Tipo = "1";
            this.CodCatCredito = "";
            this.CodigoContabil = "";
        }

        /// <summary>
        /// These lookups are typed object over anonymous types, so callers can reach Nome and
        /// Codigo only through reflection, dynamic or data binding. The matching *Validos arrays
        /// give the same codes as plain strings for membership checks.
        /// </summary>
        public static object ContribuintesIPI = new[] { new { Nome = "Sim", Codigo = "S" },new { Nome = "Não", Codigo = "N" } };
        public static string[] ContribuintesIPIValidos = { "S", "N" };

        public static object ContribuintesST = new[] { new { Nome = "Sim", Codigo = "S" }, new { Nome = "Não", Codigo = "N" } };
        public static string[] ContribuintesSTValidos = { "S", "N" };
        /// <summary>
        /// The constructor's Status "A" and StatusNome "Ativo" correspond to the first entry here.
        /// Changing Status later does not update StatusNome.
        /// </summary>
        public static object Statuss = new[] { new { Nome = "Ativo", Codigo = "A" }, new { Nome = "Inativo", Codigo = "I" } };
        public static string[] StatussValidos = { "A", "I" };
        public static object TiposContribuintes = new[] { new { Nome = "Contribuinte", Codigo = "1" }, new { Nome = "Isento", Codigo = "2" }, new { Nome = "Não Contribuinte", Codigo = "9" } };
        public static string[] TiposContribuintesValidos = { "1", "2", "9" };
        public static object RegimesTributarios = new[] { new { Nome = "Simples", Codigo = "1" }, new { Nome = "Simples Excesso", Codigo = "2" }, new { Nome = "Normal", Codigo = "3" } };
        public static string[] RegimesTributarioValidos = { "1", "2", "3" };
    }
}
