/*
 * Describes a print or listing model: its origin and type codes with display names, its layout,
 * logos, header texts, columns, totals and permissions. New models get an empty column list and
 * their own copy of the shared default totals. The explicit conversion from ModelumLayout builds a
 * ready model whose columns are ModelumColuna's defaults for the layout's origin. The static
 * members are lookup tables; those declared without an initialiser stay null until other code
 * fills them.
 */
using Modelo.Cadastro;
using System.Collections.Generic;
using Modelo.Configuracao.Enums;
using Modelo._Util;

namespace Modelo.Configuracao
{
    public class Modelum
    {
        public string Codigo { get; set; }
        public string Origem { get; set; }
        public string OrigemNome { get; set; }
        public string Tipo { get; set; }
        public string TipoNome { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public ModelumLayout Layout { get; set; }

        /// <summary>
        /// Only Logomarca gets an empty Imagem from the constructors and the conversion; Logomarca2
        /// is left null.
        /// </summary>
        public Imagem Logomarca { get; set; }
        public Imagem Logomarca2 { get; set; }

        public string Titulo { get; set; }
        public string PrimeiroTexto { get; set; }
        public string SegundoTexto { get; set; }
        public string TerceiroTexto { get; set; }

        public List<ModelumColuna> Colunas { get; set; }
        /// <summary>
        /// TemColunas and TemTotalizadores start false, and nothing in this class sets them from
        /// the lists, so they do not follow the list contents by themselves.
        /// </summary>
        public bool TemColunas { get; set; } = false;

        /// <summary>
        /// The constructors assign a copy of the shared ListaTotalizadoresPadrao list, so adding to
        /// one model's list leaves the others alone. It is null until that static list is set.
        /// </summary>
        public List<string> Totalizadores { get; set; }
        public bool TemTotalizadores { get; set; } = false;

        public List<ModelumPermissao> Permissoes { get; set;}

        public static List<string> ListaTotalizadores { get; set; }

        /// <summary>
        /// Origens offers enum values, while OrigensValidas lists text codes. Of those, NOTA,
        /// PEDIDO, ORCAMENTO, ORDEM and FASE match enum names used in Origens; the others, such as
        /// NFCE or CEDULA, have no entry there.
        /// </summary>
        public static object Origens = new[] { new { Nome = "Nota Fiscal", Valor = EnumModelumOrigem.NOTA }, new { Nome = "Pedido de Venda", Valor = EnumModelumOrigem.PEDIDO }, new { Nome = "Orçamento", Valor = EnumModelumOrigem.ORCAMENTO }, new { Nome = "Conta a Receber", Valor = EnumModelumOrigem.CONTA }, new { Nome = "Ordem de Servikço/Cedula", Valor = EnumModelumOrigem.ORDEM }, new { Nome = "Fase da Ordem", Valor = EnumModelumOrigem.FASE } };
        public static List<CodigoNomeModelo> ListaOrigens;
        public static List<CodigoNomeModelo> ListaTipos;
        public static List<CodigoNomeDescricaoModelo> ListaTotalizadoresNova;
        public static List<string> ListaTotalizadoresPadrao;
        public static string[] OrigensValidas = {"NOTA", "NFCE", "PEDIDO", "ORCAMENTO", "ORDEM", "FASE", "CONTAS", "CONTASPAGAR", "CONTASRECEBER", "OS", "CEDULA" };
        /// <summary>
        /// TiposValidos holds F and L, the same keys as ModelumLayout.Tipos (Formulário and
        /// Listagem).
        /// </summary>
        public static string[] TiposValidos = { "F", "L" };

        /// <summary>
        /// ColunasPedidos and ColunasOrcamentos list the same nine names.
        /// </summary>
        public static string[] ColunasNotas = { "Codigo","Nome", "Numero", "Serie", "DataEmissao", "DataFaturamento", "Vr_Liquido", "Modelo", "Quantidade", "Especie", "Volume", "Valor", "VrUnit", "Referencia", "Peso" };
        public static string[] ColunasPedidos = { "Codigo", "Nome", "NPedido", "DataPedido", "Valor", "VrUnit", "Quantidade", "PesoLiquido", "PesoBruto" };
        public static string[] ColunasContas = { "Numero", "Parcela", "Vencimento", "ClieFor", "Valor" };
        public static string[] ColunasOrdens = { "Codigo", "Nome", "Ordem", "CodFase", "DataHoraInicio", "JornadaPrevista", "Valor", "VrUnit", "Quantidade", "Referencia", "Peso" };
        public static string[] ColunasFases = { "Figura", "Codigo", "Nome", "Refer", "Descricao", "Ordem", "DataHoraInicio", "DataHoraFim", "Departamento", "PercComercial", "Prontificacao", "Apontamentos", "Servico", "FlagStatus", "CentroCustoPadrao", "CentroCustoHora", "FlagCausa", "FlagFalha" };
        public static string[] ColunasOrcamentos = { "Codigo", "Nome", "NPedido", "DataPedido", "Valor", "VrUnit", "Quantidade", "PesoLiquido", "PesoBruto" };

        /// <summary>
        /// Both constructors set identical defaults apart from Codigo, which the second one stores
        /// untrimmed. Tipo starts at F while TipoNome stays empty.
        /// </summary>
        public Modelum()
        {
            Codigo = "";
            Origem = ""; OrigemNome = "";
            Tipo = "F"; TipoNome = "";
            Nome = ""; Descricao = "";
            Layout = new ModelumLayout();
            Logomarca = new Imagem();
            Titulo = "";
            PrimeiroTexto = ""; SegundoTexto = ""; TerceiroTexto = "";
            Colunas = new List<ModelumColuna>();
            Totalizadores = ListaTotalizadoresPadrao?.ToList();
            Permissoes = new List<ModelumPermissao>();
        }

        public Modelum(string codigo)
        {
            Codigo = codigo;
            Origem = ""; OrigemNome = "";
            Tipo = "F"; TipoNome = "";
            Nome = ""; Descricao = "";
            Layout = new ModelumLayout();
            Logomarca = new Imagem();
            Titulo = "";
            PrimeiroTexto = ""; SegundoTexto = ""; TerceiroTexto = "";
            Colunas = new List<ModelumColuna>();
            Totalizadores = ListaTotalizadoresPadrao?.ToList();
            Permissoes = new List<ModelumPermissao>();
        }

        /// <summary>
        /// Turns a layout into a printable model. Identity fields are copied, Layout keeps the very
        /// same instance so later edits show through both, header texts get sample placeholders,
        /// and columns come from the origin defaults. Example: a layout with Origem "NOTA" gets the
        /// seven MV item columns, while "FASE" gets an empty list. A null layout throws on the
        /// first field read.
        /// </summary>
        public static explicit operator Modelum(ModelumLayout v)
        {
            return new Modelum()
            {
                Codigo = v.Codigo,
                Origem = v.Origem,
                OrigemNome = v.OrigemNome,
                Tipo = v.Tipo,
                TipoNome = v.TipoNome,
                Nome = v.Nome,
                Descricao = v.Descricao,
                Layout = v,
                Logomarca = new Imagem(),
                Titulo = "Titulo Modelo", PrimeiroTexto = "Primeiro Texto no modelo", SegundoTexto = "Segundo Texto no modelo", TerceiroTexto = "Terceiro Texto no modelo",
                Colunas = ModelumColuna.RetornaListaColunasPadraoPorTipoOrigem(v.Origem),
                Totalizadores = ListaTotalizadoresPadrao?.ToList(),
                Permissoes = new List<ModelumPermissao>()
            };     
        }
    }
}
