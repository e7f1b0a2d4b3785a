/*
 * Plain data classes for orçamentos and the records that follow them: modules and items, OS and
 * their items, OPM, romaneios, and the Financeiro, Faturamento, Requisicao and Historico records.
 * Records refer to each other by integer or string keys such as Orcamento and OS. The exceptions
 * are that MarmoOrcamento holds its Modulos, each module holds its Itens, and each item holds a
 * MarmoProduto. Code-valued string members come with two static lists: an Object holding code and
 * label KeyValuePairs for display, and a string array of valid codes. There are no methods. Only
 * the DataAnnotations attributes on MarmoOrcamentoModulo and MarmoOS express rules, and they apply
 * only when a validator runs.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Modelo.Cadastro;

namespace Modelo.Marmoraria
{
    /**************************************  DOMÍNIOS **************************************/


    public class MarmoFaturamento
    {
        /// <summary>
        /// Orcamento and SeqNota default to 0, so a link that was never set reads as 0 rather than
        /// as missing.
        /// </summary>
        public int Orcamento { get; set; }      = 0;
        public int SeqNota { get; set; }        = 0;
        public string Observacao { get; set; }  = "";
    }

    /// <summary>
    /// A financial entry tied to an Orcamento by number. FlagDebCred starts at D and CodEspecie at
    /// $.
    /// </summary>
    public class MarmoFinanceiro
    {
        public int Orcamento { get; set; } = 0;
        public string Parcela { get; set; } = "";
        /// <summary>
        /// The getter and setter pass _Valor through without rounding or checking, so any decimal,
        /// negative ones included, is stored as given.
        /// </summary>
        public decimal Valor { get => this._Valor; set => this._Valor = value; }
        private decimal _Valor = 0m;
        /// <summary>
        /// DataVencimento and the other DateTime.Now.Date defaults in this file are evaluated when
        /// each instance is built, giving the local date at midnight. Two objects created on either
        /// side of midnight get different dates.
        /// </summary>
        public DateTime DataVencimento { get; set; } = DateTime.Now.Date;
        public string CodEspecie { get; set; } = "$";
        public string Observacao { get; set; } = "";
        public string FlagDebCred { get; set; } = "D";
        public int AditivoContratual { get; set; } = 0;
        /// <summary>
        /// FlagsDebCred pairs each code with its label for display. It is typed as Object, so
        /// readers must cast it to KeyValuePair&lt;string, string&gt;[]. FlagsDebCredValidos, on
        /// the same line, holds only the codes for membership checks.
        /// </summary>
        public static Object FlagsDebCred = new[] { new KeyValuePair<string, string>("C", "Crédito"), 
        new KeyValuePair<string, string>("D", "Débito") }; public static string[] FlagsDebCredValidos = { "C", "D" };
    }

    /// <summary>
    /// One history event. Evento starts as Criação Orçamento, which is one of the EventosValidos,
    /// while OPM, OS and Responsavel start at 0.
    /// </summary>
    public class MarmoHistorico
    {

        public int Numero { get; set; } = 0;
        public int Orcamento { get; set; } = 0;
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public string Evento { get; set; } = "Criação Orçamento";
        public int Responsavel { get; set; } = 0;
        public string Texto { get; set; } = "";
        public int OPM { get; set; } = 0;
        public int OS { get; set; } = 0;
        /// <summary>
        /// Eventos uses the same text as key and label for all twenty events, and EventosValidos
        /// lists the same twenty keys in a different order. Checks should compare against the key,
        /// because for Ordem de Pré-Medição the label differs from the key in letter case.
        /// </summary>
        public static Object Eventos = new[] { new KeyValuePair<string, string>("Inicialização OS", "Inicialização OS"),
        new KeyValuePair<string, string>("Impressão OS","Impressão OS"),
        new KeyValuePair<string, string>("Renegociação OS","Renegociação OS"),
        new KeyValuePair<string, string>("Liberação","Liberação"),
        new KeyValuePair<string, string>("Fim de projeto OPM","Fim de projeto OPM"),
        new KeyValuePair<string, string>("Início de projeto OPM","Início de projeto OPM"),
        new KeyValuePair<string, string>("Agendamento de OPM","Agendamento de OPM"),
        new KeyValuePair<string, string>("Liberação de OPM","Liberação de OPM"),
        new KeyValuePair<string, string>("Exclusão de OPM","Exclusão de OPM"),
        new KeyValuePair<string, string>("Ordem de Pré-Medição","Ordem de Pré-medição"),
        new KeyValuePair<string, string>("Faturamento","Faturamento"),
        new KeyValuePair<string, string>("Remessa","Remessa"),
        new KeyValuePair<string, string>("Finalização OS","Finalização OS"),
        new KeyValuePair<string, string>("Edição Romaneio","Edição Romaneio"),
        new KeyValuePair<string, string>("Edição OS","Edição OS"),
        new KeyValuePair<string, string>("Finalização Orçamento","Finalização Orçamento"),
        new KeyValuePair<string, string>("Criação Orçamento","Criação Orçamento"),
        new KeyValuePair<string, string>("Edição Orçamento","Edição Orçamento"),
        new KeyValuePair<string, string>("Aprovação","Aprovação"),
        new KeyValuePair<string, string>("Versão","Versão") }; public static string[] EventosValidos = { "Inicialização OS", "Impressão OS", "Renegociação OS", "Liberação", "Fim de projeto OPM", "Início de projeto OPM", "Agendamento de OPM",
            "Liberação de OPM", "Exclusão de OPM", "Ordem de Pré-Medição", "Faturamento", "Remessa", "Finalização OS", "Edição Romaneio", "Edição OS", "Finalização Orçamento",
            "Aprovação", "Versão", "Edição Orçamento", "Criação Orçamento"};
    }

    /// <summary>
    /// All four dates default to today, so an unset DataInicio or DataFim cannot be told apart from
    /// one that was set to today.
    /// </summary>
    public class MarmoOPM
    {
        public int Numero { get; set; } = 0;
        public int Orcamento { get; set; } = 0;
        public DateTime DataLiberada { get; set; } = DateTime.Now.Date;
        public DateTime DataAgendada { get; set; } = DateTime.Now.Date;
        public DateTime DataInicio { get; set; } = DateTime.Now.Date;
        public DateTime DataFim { get; set; } = DateTime.Now.Date;
        public int ResponsavelMedicao { get; set; } = 0;
    }

    /// <summary>
    /// Status and StatusNome are separate strings that the class does not keep in step. The
    /// defaults AB and Aberto match an entry of Statuss, so whoever changes Status must also update
    /// StatusNome.
    /// </summary>
    public class MarmoOrcamento
    {
        public int Id { get; set; } = 0;
        public string Nome { get; set; } = "";
        public int Versao { get; set; } = 0;
        public string Status { get; set; } = "AB";
        public string StatusNome { get; set; } = "Aberto";
        public int Original { get; set; } = 0;
        /// <summary>
        /// Cliente, Vendedor and Indicador start as new objects rather than null, so each orçamento
        /// has its own instances and member access on them does not throw before they are filled.
        /// </summary>
        public CliFor Cliente { get; set; } = new CliFor();
        public Vendedor Vendedor { get; set; } = new Vendedor();
        public Vendedor Indicador { get; set; } = new Vendedor();
        public DateTime DataOrcamento { get; set; } = DateTime.Now.Date;
        public DateTime DataValidade { get; set; } = DateTime.Now.Date;
        public string Contrato { get; set; } = "";
        public string IdModelo { get; set; } = "";
        public string Texto { get; set; } = "";
        public string ObservacoesCliente { get; set; } = "";
        public string Personalidade { get; set; } = "J";
        public int AditivoContratual { get; set; } = 0;
        /// <summary>
        /// The Vr amounts and Valor are stored independently. Nothing in the class adds VrPedras,
        /// VrAcessorios and VrServicos or applies VrDesconto and VrAcrescimo to produce Valor, so
        /// callers must keep these values consistent.
        /// </summary>
        public decimal VrPedras
        {
            get => this._VrPedras;
            set => this._VrPedras = value;
        }
        private decimal _VrPedras = 0m;
        public decimal VrAcessorios
        {
            get => this._VrAcessorios;
            set => this._VrAcessorios = value;
        }
        private decimal _VrAcessorios = 0m;
        public decimal VrServicos
        {
            get => this._VrServicos;
            set => this._VrServicos = value;
        }
        private decimal _VrServicos = 0m;
        public decimal VrDesconto
        {
            get => this._VrDesconto;
            set => this._VrDesconto = value;
        }
        private decimal _VrDesconto = 0m;
        public decimal VrAcrescimo
        {
            get => this._VrAcrescimo;
            set => this._VrAcrescimo = value;
        }
        private decimal _VrAcrescimo = 0m;
        public decimal Valor
        {
            get => this._Valor;
            set => this._Valor = value;
        }
        private decimal _Valor = 0m;
        public decimal PercComissao
        {
            get => this._PercComissao;
            set => this._PercComissao = value;
        }
        private decimal _PercComissao = 0m;
        public decimal PercComissaoRT
        {
            get => this._PercComissaoRT;
            set => this._PercComissaoRT = value;
        }
        private decimal _PercComissaoRT = 0m;
        public DateTime DataUltimaAlteracao { get; set; } = DateTime.Now.Date;
        /// <summary>
        /// Modulos is a public field, not a property, so binding or serialization that looks only
        /// at properties may not see it. Each instance starts with its own empty list.
        /// </summary>
        public IList<MarmoOrcamentoModulo> Modulos = new List<MarmoOrcamentoModulo>();
        public static Object Personalidades = new[] { new KeyValuePair<string, string>("F", "Física "), new KeyValuePair<string, string>("J", "Jurídica ") };
        /// <summary>
        /// Personalidade must be one of these codes, F or J, and defaults to J.
        /// </summary>
        public static string[] PersonalidadesValidas = { "F", "J" };
        /// <summary>
        /// Statuss lists four statuses as code and label, and StatussValidos below holds the same
        /// four codes in the same order.
        /// </summary>
        public static Object Statuss = new[] { new KeyValuePair<string, string>("AB", "Aberto"), new KeyValuePair<string, string>("AP", "Aprovado"),
        new KeyValuePair<string, string>("FC", "Fechado"), new KeyValuePair<string, string>("CA", "Cancelado")};
        public static string[] StatussValidos = { "AB", "AP", "FC", "CA" };

    }

    public class MarmoOrcamentoItem
    {
        public int IdOrcamento { get; set; } = 0;
        public string IdModulo { get; set; } = "";
        public int Item { get; set; } = 0;
        /// <summary>
        /// A new MarmoProduto is built for every item, and that in turn builds its own Produto, so
        /// each item owns a separate product graph.
        /// </summary>
        public MarmoProduto Produto { get; set; } = new MarmoProduto();
        public string Nome { get; set; } = "";
        public string Denominacao { get; set; } = "";
        public decimal PrecoUnitario
        {
            get => this._PrecoUnitario;
            set => this._PrecoUnitario = value;
        }
        private decimal _PrecoUnitario = 0m;
        public string Numeracao { get; set; } = "";
        public string Observacao { get; set; } = "";
        /// <summary>
        /// Largura, Altura and Espessura default to 1 rather than 0, so multiplying the three unset
        /// members gives 1, not 0. MarmoPadraoItem defaults the same members to 0.
        /// </summary>
        public decimal Largura { get; set; } = 1;
        public decimal Altura { get; set; } = 1;
        public decimal Espessura { get; set; } = 1;
        public decimal Quantidade
        {
            get => this._Quantidade;
            set => this._Quantidade = value;
        }
        private decimal _Quantidade = 0m;
        /// <summary>
        /// FlagCancelado is an S or N string, not a bool. It starts at N.
        /// </summary>
        public string FlagCancelado { get; set; } = "N";
        public static Object FlagsCancelado = new[] { new KeyValuePair<string, string>("S", "Sim"),
        new KeyValuePair<string, string>("N", "Não") };
        public static string[] FlagsCanceladoValidos = { "S", "N" };
        public int AditivoContratual { get; set; } = 0;
    }

    /// <summary>
    /// The DataAnnotations attributes below take effect only when a validator such as
    /// Validator.TryValidateObject runs with all properties checked. Assigning a value that breaks
    /// them is not stopped.
    /// </summary>
    public class MarmoOrcamentoModulo
    {
        /// <summary>
        /// Range is inclusive: 0 and 99999 pass, while 100000 or any negative value fails.
        /// </summary>
        [Display(Name = "Id Orçamento", Description = "Id do Orçamento")]
        [Range(0, 99999, ErrorMessage = "Código inválido.")]
        public int IdOrcamento { get; set; } = 0;
        /// <summary>
        /// With AllowEmptyStrings set to false, the empty default Id fails Required, so a new
        /// module is invalid until Id is set. StringLength then requires 5 to 16 characters.
        /// </summary>
        [Display(Name = "Id", Description = "Id do Módulo")]
        [Required(ErrorMessage = "O id do módulo é obrigatório.", AllowEmptyStrings = false)]
        [StringLength(16, MinimumLength = 5, ErrorMessage = "O código do módulo é obrigatório e deve ter no mínimo 1 e no máximo 16 caracteres.")]
        public string Id { get; set; } = "";
        /// <summary>
        /// Nome works the same way: an empty name fails Required, and a four-character name such as
        /// Pia1 fails the StringLength minimum of 5.
        /// </summary>
        [Display(Name = "Nome", Description = "Nome do Módulo")]
        [Required(ErrorMessage = "O nome do módulo é obrigatório.", AllowEmptyStrings = false)]
        [StringLength(60, MinimumLength = 5, ErrorMessage = "O nome do módulo é obrigatório e deve ter no mínimo 5 e no máximo 60 caracteres.")]
        public string Nome { get; set; } = "";
        /// <summary>
        /// AllowEmptyStrings set to true lets the empty default pass Required, so Descricao fails
        /// only on null or when it exceeds 1800 characters.
        /// </summary>
        [Display(Name = "Descrição", Description = "Descrição do Módulo")]
        [Required(ErrorMessage = "A descrição do módulo é obrigatório.", AllowEmptyStrings = true)]
        [StringLength(1800, ErrorMessage = "O descrição do módulo deve ter no máximo 1800 caracteres.")]
        public string Descricao { get; set; } = "";
        /// <summary>
        /// Itens is a public field, like Modulos, and each module starts with its own empty list.
        /// </summary>
        public IList<MarmoOrcamentoItem> Itens = new List<MarmoOrcamentoItem>();
    }

    public class MarmoOSItem
    {
        public int OS { get; set; } = 0;
        public int Ordem { get; set; } = 0;
        public int Orcamento { get; set; } = 0;
        public string Divisao { get; set; } = "";
        public string Modulo { get; set; } = "";
        public int Item { get; set; } = 0;
        public int Subitem { get; set; } = 0;
        public string Peca { get; set; } = "";
        public string CodProduto { get; set; } = "";
        public string NomeProduto { get; set; } = "";
        public string Denominacao { get; set; } = "";
        public decimal PrecoUnitario
        {
            get => this._PrecoUnitario;
            set => this._PrecoUnitario = value;
        }
        private decimal _PrecoUnitario = 0m;

        public decimal Largura { get; set; } = 1;
        public decimal Altura { get; set; } = 1;
        public decimal Espessura { get; set; } = 1;

        public decimal Quantidade
        {
            get => this._Quantidade;
            set => this._Quantidade = value;
        }
        private decimal _Quantidade = 0m;
        public string Observacao { get; set; } = "";
        public int Agrupamento { get; set; } = 0;
        public string FlagCancelado { get; set; } = "N";
        public int Versao { get; set; } = 0;
        public int AditivoContratual { get; set; } = 0;
        /// <summary>
        /// Status holds a full word rather than a short code. These are masculine forms such as
        /// Aberto, while MarmoOS uses feminine forms such as Aberta, so values cannot be copied
        /// between the two unchanged.
        /// </summary>
        public string Status { get; set; } = "Aberto";
        /// <summary>
        /// Keys and labels are identical here. StatussValidos holds the same seven words, with
        /// Renegociação and Requisição in swapped order.
        /// </summary>
        public static Object Statuss = new[] { new KeyValuePair<string, string>("Aberto", "Aberto"),
        new KeyValuePair<string, string>("Produção", "Produção"), new KeyValuePair<string, string>("Pendente", "Pendente"),
        new KeyValuePair<string, string>("Requisição", "Requisição"),
        new KeyValuePair<string, string>("Renegociação", "Renegociação"),
        new KeyValuePair<string, string>("Produzido", "Produzido"),
        new KeyValuePair<string, string>("Pronto", "Pronto")}; public static string[] StatussValidos = { "Aberto", "Produção", "Pendente",
            "Renegociação","Requisição", "Produzido","Pronto"};
    }

    /// <summary>
    /// Unlike the other classes here, MarmoOS has no initializers. Its strings start as null and
    /// its dates as DateTime.MinValue, so the Required checks on its string members fail until
    /// those members are set.
    /// </summary>
    public class MarmoOS
    {
        [Required]
        public int Id { get; set; }
        [Required]
        public int Orcamento { get; set; }
        /// <summary>
        /// StringLength allows up to 12 characters, the longest of StatussValidos ("Renegociação").
        /// </summary>
        [Required(ErrorMessage = "Status deve ser informado.", AllowEmptyStrings = false), StringLength(12, MinimumLength = 1)]
        public string Status { get; set; }
        /// <summary>
        /// StatusNome is Required separately from Status, so both must be filled for the object to
        /// validate.
        /// </summary>
        [Required]
        public string StatusNome { get; set; }
        [Required]
        public string CodModelo { get; set; }
        public string Observacao { get; set; }
        [Required]
        public string CodCCusto { get; set; }
        /// <summary>
        /// OPM and the DateTime members carry no attributes. Value types always hold a value, so an
        /// unset OPM reads as 0 and unset dates read as DateTime.MinValue.
        /// </summary>
        public int OPM { get; set; }
        public DateTime DataInicioPrev { get; set; }
        public DateTime DataTerminoPrev { get; set; }
        public int Versao { get; set; }
        public DateTime DataUltimaAlteracao { get; set; }
        public string CodUsuario { get; set; }
        public DateTime DataAprovacao { get; set; }
        public DateTime DataMedicao { get; set; }

        /// <summary>
        /// Six codes with the same six in StatussValidos, in the same order. There is no Requisição
        /// entry, unlike MarmoOSItem.
        /// </summary>
        public static Object Statuss = new[] { new KeyValuePair<string, string>("Aberta", "Aberta"),
        new KeyValuePair<string, string>("Produção", "Produção"), new KeyValuePair<string, string>("Pendente", "Pendente"),
        new KeyValuePair<string, string>("Renegociação", "Renegociação"),
        new KeyValuePair<string, string>("Produzida", "Produzida"),
        new KeyValuePair<string, string>("Pronta", "Pronta")
        }; public static string[] StatussValidos = { "Aberta", "Produção", "Pendente", "Renegociação", "Produzida", "Pronta" };
    }

    public class MarmoOSMedida
    {
        public int OS { get; set; } = 0;
        public int Orcamento { get; set; } = 0;
        public string Divisao { get; set; } = "";
        public string Modulo { get; set; } = "";
        public string Denominacao { get; set; } = "";
    }

    public class MarmoPadrao
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Descricao { get; set; } = "";
    }

    public class MarmoPadraoItem
    {
        public string Padrao { get; set; } = "";
        public string Modulo { get; set; } = "";
        public int Item { get; set; } = 0;
        public string CodProduto { get; set; } = "";
        public string NomeProduto { get; set; } = "";
        /// <summary>
        /// Dimensions and Quantidade default to 0 here, so multiplying values that were never set
        /// gives 0.
        /// </summary>
        public decimal Largura 
        {
            get => this._Largura;
            set => this._Largura= value;
        }
        private decimal _Largura = 0m;
        public decimal Altura
        {
            get => this._Altura;
            set => this._Altura = value;
        }
        private decimal _Altura  = 0m;
        public decimal Espessura
        {
            get => this._Espessura;
            set => this._Espessura = value;
        }
        private decimal _Espessura = 0m;
        public decimal Quantidade
        {
            get => this._Quantidade;
            set => this._Quantidade = value;
        }
        private decimal _Quantidade = 0m;
        public string Observacao { get; set; } = "";
    }

    public class MarmoPadraoModulo
    {
        public string Padrao { get; set; } = "";
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Descricao { get; set; } = "";
    }

    /// <summary>
    /// Wraps a Produto that is created fresh for each instance, and adds its own Status, Preco,
    /// Tipo and TipoMedida codes, each with a matching Validos array.
    /// </summary>
    public class MarmoProduto
    {
        public string Id { get; set; } = "";
        public Produto Produto { get; set; } = new Produto();
        public string Status { get; set; } = "A";
        public string Nome { get; set; } = "";
        public decimal Preco
        {
            get => this._Preco;
            set => this._Preco = value;
        }
        private decimal _Preco = 0m;
        public string Tipo { get; set; } = "P";
        public string TipoNome { get; set; } = "Peça";
        public string FlagExpedivel { get; set; } = "S";
        /// <summary>
        /// TipoMedida and TipoMedidaNome are separate strings. The defaults M and Metro Linear
        /// match the first entry of Medidas, and changing one does not change the other.
        /// </summary>
        public string TipoMedida { get; set; } = "M";
        public string TipoMedidaNome { get; set; } = "Metro Linear";

        public static Object Statuss = new[] { new KeyValuePair<string, string>("A", "Ativo"),
        new KeyValuePair<string, string>("I", "Inativo") };
        public static string[] StatussValidos = { "A", "I" };
        public static Object Expediveis = new[] { new KeyValuePair<string, string>("S", "Sim"),
        new KeyValuePair<string, string>("N", "Não") };
        public static string[] ExpediveisValidos = { "S", "N" };
        public static Object Tipos = new[] { new KeyValuePair<string, string>("P", "Pedra"),
        new KeyValuePair<string, string>("A", "Acessório"),
        new KeyValuePair<string, string>("S", "Serviço")};
        /// <summary>
        /// TiposValidos holds the codes of Tipos in reverse order, which makes no difference to a
        /// membership check.
        /// </summary>
        public static string[] TiposValidos = { "S", "A", "P" };
        /// <summary>
        /// Not every code is one character: M2 and M3 take two, so anything storing TipoMedida
        /// needs room for at least two characters.
        /// </summary>
        public static Object Medidas = new[] { new KeyValuePair<string, string>("M", "Metro Linear"),
        new KeyValuePair<string, string>("M2", "Metro Quadrado"),
        new KeyValuePair<string, string>("M3", "Metro Cúbico"),
        new KeyValuePair<string, string>("X", "Outra")};
        public static string[] MedidasValidas = { "M", "M2", "M3", "X" };
    }

    public class MarmoProdutoTipo
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
    }

    public class MarmoRequisicao
    {
        public int OS { get; set; } = 0;
        public int SeqNota { get; set; } = 0;
    }

    public class MarmoResponsavel
    {
        public int Id { get; set; } = 0;
        public string Nome { get; set; } = "";
        /// <summary>
        /// CodUsuario is copied from Cadastro.Comum.CodUsuario when each instance is built, so
        /// later changes to that value do not reach existing objects. All four Flag members start
        /// at S.
        /// </summary>
        public string CodUsuario { get; set; } = Cadastro.Comum.CodUsuario;
        public string CodVendedor { get; set; } = "";
        public string FlagFinanceiro { get; set; } = "S";
        public string FlagComercial { get; set; } = "S";
        public string FlagFaturamento { get; set; } = "S";
        public string FlagMedicao { get; set; } = "S";
        public string Status { get; set; } = "A";
        public string EMail { get; set; } = "";

        /// <summary>
        /// These pairs run the other way from the rest of the file: the key is the label, such as
        /// Ativo, and the value is the code, such as A. A binding that reads the key therefore gets
        /// the label, while StatussValidos holds the codes.
        /// </summary>
        public static Object Statuss = new[] { new KeyValuePair<string, string>("Ativo", "A"),
        new KeyValuePair<string, string>("Inativo", "I") };
        public static string[] StatussValidos = { "A", "I"};
        /// <summary>
        /// Flags follows the same label-then-code order, and FlagsValidos holds the codes S and N.
        /// </summary>
        public static Object Flags = new[] { new KeyValuePair<string, string>("Sim", "S"),
        new KeyValuePair<string, string>("Não", "N") };
        public static string[] FlagsValidos = {"S", "N"};
    }

    public class MarmoRomaneio
    {
        public int Id { get; set; } = 0;
        public int Orcamento { get; set; } = 0;
        public int SeqNota { get; set; } = 0;
        public string CodModelo { get; set; } = "S";
        public string Observacao { get; set; } = "";
        /// <summary>
        /// Codusuario is copied from Cadastro.Comum.CodUsuario at construction and Data is set from
        /// today's date, while CodModelo starts as S.
        /// </summary>
        public string Codusuario { get; set; } = Cadastro.Comum.CodUsuario;
        public DateTime Data { get; set; } = DateTime.Now.Date;
    }

    public class MarmoRomaneioItem
    {
        public int Romaneio { get; set; } = 0;
        public int Item { get; set; } = 0;
        public int OS { get; set; } = 0;
        public int OSOrdem { get; set; } = 0;
        /// <summary>
        /// Quantidade is a decimal, so fractional amounts are kept exactly. No check stops zero or
        /// negative values.
        /// </summary>
        public decimal Quantidade
        {
            get => this._Quantidade;
            set => this._Quantidade = value;
        }
        private decimal _Quantidade = 0m;
        public string Observacao { get; set; } = "";
    }





}
