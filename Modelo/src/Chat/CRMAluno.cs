/*
 * Defines CRM data models: a validated student record, subjects, customer contacts, negotiations
 * with follow-ups, work orders with progress entries, prospects and their qualification. No
 * methods are defined; CRMAtividade alone uses a constructor, and the rest rely on property
 * initializers. Coded fields are plain strings that nothing here checks. Where a class defines
 * them, a static label/code pair array and a static array of accepted codes sit beside the field,
 * whose default is one of those codes. Reference properties start as new instances, so a fresh
 * object carries a whole default graph instead of nulls.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Modelo.Chat
{
    /// <summary>
    /// Validated through data-annotation attributes. The defaults for Email, Idade and
    /// DataMatricula satisfy their rules, but the default Id 0 and the empty Nome do not, so both
    /// must be set before validation passes.
    /// </summary>
    public class CRMAluno
    {
        [Display(Name = "Código", Description = "Informe um inteiro entre 1 e 99999.")]
        [Range(minimum:1, maximum: 99999, ErrorMessage = "Código invpálido.")]
        public int Id { get; set; } = 0;

        /// <summary>
        /// Accepts 1 to 40 characters made of unaccented ASCII letters, apostrophes and whitespace.
        /// The ''-' part is a one-character range holding only the apostrophe, so a hyphen is not
        /// accepted. "Ana Maria" passes, while "João", "Ana-Maria" and "Ana2" fail.
        /// </summary>
        [Display(Name = "Nome Completo", Description = "Nome e Sobrenome.")]
        [Required(ErrorMessage = "O nome completo é obrigatório.")]
        [RegularExpression(@"^[a-zA-Z''-'\s]{1,40}$", ErrorMessage = "Números e caracteres especiais não são permitidos no nome.")]
        public string Nome { get; set; } = "";

        [Display(Name = "EMail", Description = "EMail do Aluno")]
        [Required(ErrorMessage = "O Email é obrigatório.", AllowEmptyStrings = false)]
        [StringLength(100, MinimumLength = 5, ErrorMessage = "O Email deve ter no mínimo 5 e no máximo 100 caracteres.")]
        public string Email { get;set; } = "a@a.co.br";

        [Display(Name = "Idade", Description = "Idade do aluno que deve estar entre 15 e 24 anos.")]
        [Range(minimum: 15, maximum: 24, ErrorMessage = "Idade fora do intervalo válido de 15 a 24 anos.")]
        public int Idade { get; set; } = 20;

        /// <summary>
        /// The bounds are strings converted to DateTime when validation runs. The default is
        /// today's date at midnight, taken when the object is built.
        /// </summary>
        [Display(Name = "DataMatricula", Description = "Data da matrícula do aluno.")]
        [Range(typeof(DateTime), minimum: "01/01/2001", maximum: "01/01/2040", ErrorMessage = "Data da matrícula fora do intervalo válido.")]
        public DateTime DataMatricula { get; set; } = DateTime.Now.Date;
    }

    /// <summary>
    /// A subject with a category code; its static arrays are shared by all instances.
    /// </summary>
    public class CRMAssunto
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Categoria { get; set; } = "T";
        public string Descricao { get; set; } = "";
        /// <summary>
        /// Typed as object, so code must cast it to KeyValuePair&lt;string, string&gt;[] before
        /// enumerating it. Each pair puts the label first and the code second.
        /// </summary>
        public static object Categorias = new[] {
            new KeyValuePair<string, string> ("Comercial", "C"),
            new KeyValuePair<string, string> ("Técnica", "T"),
            new KeyValuePair<string, string> ("Administrativa", "A")
        };
        public static string[] CategoriasValidas = {"T","C","A"};
        //* T=> técnico, C => comercial, A=> Administrativo */
    }

    /// <summary>
    /// A contact record. Clifor, Secundario, Consultor, Assunto and Agenda each start as a new
    /// instance, so they are non-null on a fresh object. Data takes the construction moment, time
    /// included.
    /// </summary>
    public class CRMAtendimento
    {
        public int Id { get; set; } = 0;
        public DateTime Data { get; set; } = DateTime.Now;
        public CliFor Clifor { get; set; } = new CliFor();
        public CliforEndereco Secundario { get; set; } = new CliforEndereco();
        public string Contatados { get; set; } = "";
        public Usuario Consultor { get; set; } = new Usuario();
        public int Duracao { get; set; } = 0;
        public CRMAssunto Assunto { get; set; } = new CRMAssunto();
        public CRMAgenda Agenda { get; set; } = new CRMAgenda();
        public string Motivo { get; set; } = "";
        public string Acao { get; set; } = "";
        public string MotivoAcao { get; set; } = "";
        public int Avaliacao { get; set; } = -1;

        //somente para chat
        public string CodCategoria { get; set; } = "";
        public int Contagem { get; set; } = 0;
    }

    public class CRMAtividade
    {
        public string Id { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Sets both strings to empty so a new instance has no nulls; the other classes here do the
        /// same through initializers.
        /// </summary>
        public CRMAtividade()
        {
            Id = "";
            Nome = "";
        }
    }

    public class CRMCategoria
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
    }

    /// <summary>
    /// A negotiation with a prospect. Data is the construction date at midnight, and Situacao and
    /// Status default to the first entries of their accepted-code arrays.
    /// </summary>
    public class CRMNegociacao
    {
        public int Id { get; set; } = 0;
        public CRMProspect Prospect { get; set; } = new CRMProspect();
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public Usuario Consultor { get; set; } = new();
        public string Situacao { get; set; } = "Em Prospecção";
        /// <summary>
        /// Each key equals its value, so the label is also the stored code; SituacoesValidas
        /// repeats the five in the same order.
        /// </summary>
        public static object Situacoes = new[] {
                new KeyValuePair<string, string> ("Em Prospecção", "Em Prospecção"),
                new KeyValuePair<string, string> ("Em Demonstração", "Em Demonstração"),
                new KeyValuePair<string, string> ("Em Negociação", "Em Negociação"),
                new KeyValuePair<string, string> ("Perdido", "Perdido"),
                new KeyValuePair<string, string> ("Fechado", "Fechado")
        };
        public static string[] SituacoesValidas = { "Em Prospecção", "Em Demonstração", "Em Negociação", "Perdido", "Fechado" };
        public string Status { get; set; } = "A";
        /// <summary>
        /// Unlike the label-first pairs in CRMAssunto and CRMOS, these put the code first: "A" maps
        /// to "Aberto".
        /// </summary>
        public static object Statuss = new[] {
            new KeyValuePair<string, string> ("A", "Aberto"),
            new KeyValuePair<string, string> ("F", "Fechado")
        };
        public static string[] StatussValidos = { "A", "F" };
        public string Detalhamento { get; set; } = "";
        /// <summary>
        /// A public field starting as an empty list; each CRMFollowUp in it carries its own
        /// consultant and timestamp.
        /// </summary>
        public IList<CRMFollowUp> Dinamica = new List<CRMFollowUp>();
    }
    /// <summary>
    /// Data keeps the full construction time, unlike CRMNegociacao.Data, which drops the time part.
    /// </summary>
    public class CRMFollowUp
    {
        public int Id { get; set; } = 0;
        public Usuario Consultor { get; set; } = new();
        public DateTime Data { get; set; } = DateTime.Now;
        public string Detalhamento { get; set; } = "";
    }

    /// <summary>
    /// Flat counterpart of CRMNegociacao, with consultant and prospect held as text plus an Origem
    /// string, and no follow-up list.
    /// </summary>
    public class CRMNegociacaoPainel
    {
        public int Id { get; set; } = 0;
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public string Situacao { get; set; } = "";
        public string Consultor { get; set; } = "";
        public string Prospect { get; set; } = "";
        public string Status { get; set; } = "A";
        public string Origem { get; set; } = "";
        public string Detalhamento { get; set; } = "";
    }

    /// <summary>
    /// A work order. Type, status, situation and priority default to accepted codes ("T", "A", "Em
    /// Execução", "5"), and both dates default to the construction moment.
    /// </summary>
    public class CRMOS
    {
        public int Id { get; set; } = 0;
        public string Tipo { get; set; } = "T";
        public static object Tipos = new[] {
            new KeyValuePair<string, string> ("Técnico ", "T"),
            new KeyValuePair<string, string> ("Comercial ", "C")
        };
        public static string[] TiposValidos = { "T", "C" };
        public string Status { get; set; } = "A";
        public static object Statuss = new[] {
            new KeyValuePair<string, string> ("Aberto ", "A"),
            new KeyValuePair<string, string> ("Fechado ", "F")
        };
        public static string[] StatussValidos = { "A", "F" };
        public string Situacao { get; set; } = "Em Execução";
        /// <summary>
        /// Label first, code second; compare stored values against the codes, which match
        /// SituacoesValidas exactly.
        /// </summary>
        public static object Situacoes = new[] {
                new KeyValuePair<string, string> ("Aguardando Autorização", "Aguardando Autorização"),
                new KeyValuePair<string, string> ("Autorizado ", "Autorizado"),
                new KeyValuePair<string, string> ("Não Autorizado", "Não Autorizado"),
                new KeyValuePair<string, string> ("Em Execução", "Em Execução"),
                new KeyValuePair<string, string> ("Em Validação", "Em Validação"),
                new KeyValuePair<string, string> ("Aguardando Clifor", "Aguardando Clifor"),
                new KeyValuePair<string, string> ("Pronto", "Pronto")
        };
        /// <summary>
        /// Holds the same seven situations as CodigoNomeModelo items, preceded by an entry whose
        /// Nome and Codigo are both empty. SituacoesValidas lacks that first entry, so a check
        /// against it rejects the entry.
        /// </summary>
        public static List<CodigoNomeModelo> ListaSituacoes = new List<CodigoNomeModelo>()
                {
                    new CodigoNomeModelo(){ Nome =  "", Codigo = "" },
                    new CodigoNomeModelo(){ Nome =  "Aguardando Autorização", Codigo = "Aguardando Autorização" },
                    new CodigoNomeModelo(){ Nome =  "Autorizado ", Codigo = "Autorizado" },
                    new CodigoNomeModelo(){ Nome =  "Não Autorizado", Codigo = "Não Autorizado" },
                    new CodigoNomeModelo(){ Nome =  "Em Execução", Codigo = "Em Execução" },
                    new CodigoNomeModelo(){ Nome =  "Em Validação", Codigo = "Em Validação" },
                    new CodigoNomeModelo(){ Nome =  "Aguardando Clifor", Codigo = "Aguardando Clifor" },
                    new CodigoNomeModelo(){ Nome =  "Pronto", Codigo = "Pronto" }
                };
        public static string[] SituacoesValidas = { "Aguardando Autorização", "Autorizado", "Não Autorizado", "Em Execução", "Em Validação", "Aguardando Clifor", "Pronto" };
        public CliFor Clifor { get; set; } = new();
        public CliforEndereco Secundario { get; set; } = new();
        public DateTime Data { get; set; } = DateTime.Now;
        public DateTime DataPrevTermino { get; set; } = DateTime.Now;
        public Usuario Consultor { get; set; } = new();
        public Usuario Executor { get; set; } = new();
        public CRMAssunto Assunto { get; set; } = new();
        public string Detalhamento { get; set; } = "";
        public string Prioridade { get; set; } = "5";
        /// <summary>
        /// Label first, code second: Baixa is "1", Média is "5" and Alta is "8", so the default "5"
        /// is Média.
        /// </summary>
        public static object Prioridades = new[] {
            new KeyValuePair<string, string> ("Baixa", "1"),
            new KeyValuePair<string, string> ("Média", "5"),
            new KeyValuePair<string, string> ("Alta", "8")
        };
        public static string[] PrioridadesValidas = { "1", "5", "8" };
        /// <summary>
        /// A public field starting empty. Each CRMOSApontamento also holds its own OS reference,
        /// and nothing here keeps the two directions in step.
        /// </summary>
        public IList<CRMOSApontamento> Apontamentos = new List<CRMOSApontamento>();
    }

    /// <summary>
    /// Building one also builds a full default CRMOS through the OS initializer, with that CRMOS's
    /// own CliFor, Usuario and CRMAssunto objects. Status and Situacao start at the same defaults
    /// as in CRMOS.
    /// </summary>
    public class CRMOSApontamento
    {
        public int Id { get; set; } = 0;
        public CRMOS OS { get; set; } = new();
        public string Status { get; set; } = "A";
        public string Situacao { get; set; } = "Em Execução";
        public DateTime Data { get; set; } = DateTime.Now;
        public Usuario Executor { get; set; } = new();
        public string Detalhamento { get; set; } = "";
    }
    /// <summary>
    /// StatusNome is a separate property, not derived from Status. Changing Status means setting
    /// StatusNome to the matching Dupla name by hand, e.g. "I" with "Inativo".
    /// </summary>
    public class CRMProspect
    {
        public int Id { get; set; } = 0;
        public CliFor Clifor { get; set; } = new();
        public string Nome { get; set; } = "";
        public string Contato { get; set; } = "";
        public string Telefone { get; set; } = "";
        public string EMail { get; set; } = "";
        public string Ficha { get; set; } = "";
        public string Qualificacao { get; set; } = "NQ";
        /// <summary>
        /// QualificacoesValidas lists these same four codes in the same order.
        /// </summary>
        public static Dupla[] Qualificacoes = {
            new Dupla (){ Codigo = "NQ", Nome = "Não Qualificado"},
            new Dupla (){ Codigo = "DQ", Nome = "Desqualificado"},
            new Dupla (){ Codigo = "EQ", Nome = "Em Qualificação"},
            new Dupla (){ Codigo = "QQ", Nome = "Qualificado"},
        };
        public static string[] QualificacoesValidas = {"NQ", "DQ", "EQ", "QQ" };
        public int Potencial { get; set; } = 0;
        public CRMAtividade Atividade { get; set; } = new();
        public static Dupla[] Statuss = {
            new Dupla (){ Codigo = "A", Nome = "Ativo"},
            new Dupla (){ Codigo = "I", Nome = "Inativo"},
            new Dupla (){ Codigo = "B", Nome = "Bloqueado"},
        };
        public static string[] StatussValidos = { "A", "I", "B" };
        public string Status { get; set; } = "A";
        public string StatusNome { get; set; } = "Ativo";
        public Territorio Territorio { get; set; } = new();
        public Usuario Consultor { get; set; } = new();
        public Modelo.Configuracao.Origem Origem { get; set; } = new();
        public string ConsultoresLista { get; set; } = "";
    }

    /// <summary>
    /// Repeats CRMProspect's qualification codes as Status, with StatusNome kept in step by hand.
    /// The defaults "NQ" and "Não Qualificado" match the first Statuss entry.
    /// </summary>
    public class CRMQualificacao
    {
        public string Origem { get; set; } = "";
        public string Status { get; set; } = "NQ";
        /// <summary>
        /// These are the same four pairs as CRMProspect.Qualificacoes, but built separately, so
        /// editing one array leaves the other unchanged.
        /// </summary>
        public static Dupla[] Statuss = {
            new Dupla (){ Codigo = "NQ", Nome = "Não Qualificado"},
            new Dupla (){ Codigo = "DQ", Nome = "Desqualificado"},
            new Dupla (){ Codigo = "EQ", Nome = "Em Qualificação"},
            new Dupla (){ Codigo = "QQ", Nome = "Qualificado"},
        };
        public static string[] StatusValidos = { "NQ", "DQ", "EQ", "QQ" };
        public string StatusNome { get; set; } = "Não Qualificado";
        public int Potencial { get; set; } = 0;
        public CRMAtividade Atividade { get; set; } = new();
        public Territorio Territorio { get; set; } = new();
        public Usuario Consultor { get; set; } = new();
        public string Detalhamento { get; set; } = "";
    }
}
