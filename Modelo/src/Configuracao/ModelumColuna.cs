/*
 * Describes one column of a model's item grid or listing: source field, header, format, alignment
 * code, width, data type name and visibility. A column is built in one of two ways. From a sample
 * value or a Type, the three private helpers derive format, alignment and width from the type
 * name. From stored settings, typed or all-text, blanks get defaults. The static methods pick the
 * default column set for an origin or item type, typing each column from the property values of a
 * fresh print item.
 */
using Modelo.Cadastro;
using System;
using Modelo.Configuracao.Enums;

namespace Modelo.Configuracao
{
    public class ModelumColuna
    {
        public string Modelo { get; set; } 
        public int Ordem { get; set; }   
        public string Coluna { get; set; }  
        public string Cabecalho { get; set; }  
        public string Formatacao { get; set; }    
        public string Alinhamento { get; set; }
        public int Largura { get; set; }  
        public string TipoDado { get; set; }
        public bool Visivel { get; set; }

        public ModelumColuna()
        {
            Modelo = "";
            Ordem = 0; Coluna = ""; TipoDado = "";
            Formatacao = ""; Alinhamento = "C"; Largura = 60;
            Cabecalho = "";
            Visivel = true;
        }

        /// <summary>
        /// Reads the runtime type of the value passed, so the value must not be null. The trimmed
        /// column name also becomes the header. Example: a decimal value gives TipoDado
        /// System.Decimal, format N2, alignment D and width 80.
        /// </summary>
        public ModelumColuna(object objetoEPropriedade, string nomeColuna, int ordem = 0)
        {
            Type tipo = objetoEPropriedade.GetType();

            Modelo = "Padrao";
            // coluna 
            TipoDado = tipo.FullName; 

            Ordem = ordem;
            Coluna = nomeColuna?.Trim() ?? "";
            Formatacao = RetornaFormatoPorTipoDado(tipo); 
            Alinhamento = RetornaAlinhamentoPorTipoDado(tipo); 
            Largura = RetornaLarguraPorTipoDado(tipo);
            Cabecalho = nomeColuna?.Trim() ?? "";

            Visivel = true;
        }

        /// <summary>
        /// Same as the previous constructor except that the caller fixes the width; the static
        /// default lists all use this one.
        /// </summary>
        public ModelumColuna(object objetoEPropriedade, string nomeColuna, int largura, int ordem = 0)
        {
            Type tipo = objetoEPropriedade.GetType();

            Modelo = "Padrao";
            // coluna 
            TipoDado = tipo.FullName; 

            Ordem = ordem;
            Coluna = nomeColuna?.Trim() ?? "";
            Formatacao = RetornaFormatoPorTipoDado(tipo); 
            Alinhamento = RetornaAlinhamentoPorTipoDado(tipo); 
            Largura = largura;
            Cabecalho = nomeColuna?.Trim() ?? "";
            
            Visivel = true;
        }

        /// <summary>
        /// Takes the Type directly, so no sample value is needed. An int column, whose Type.Name is
        /// Int32, gets alignment D, an empty format and width 60.
        /// </summary>
        public ModelumColuna(string nomeColuna, Type tipoDado, int ordem = 0, bool visivel = true, string modelo = "Padrao")
        {
            Modelo = modelo;
            TipoDado = tipoDado.FullName;
            Ordem = ordem;
            Coluna = nomeColuna?.Trim() ?? "";

            Formatacao = RetornaFormatoPorTipoDado(tipoDado);
            Alinhamento = RetornaAlinhamentoPorTipoDado(tipoDado);
            Largura = RetornaLarguraPorTipoDado(tipoDado);
            Cabecalho = nomeColuna?.Trim() ?? "";

            Visivel = visivel;
            
        }

        /// <summary>
        /// Rebuilds a column from typed stored settings, trimming texts and turning null into
        /// empty. A null alignment becomes C, an empty one stays empty, and the header is kept
        /// exactly as given.
        /// </summary>
        public ModelumColuna(string modelo, string tipoDado, string coluna, string cabecalho, int ordem, string formatacao, string alinhamento, int largura, bool visivel)
        {
            Modelo = modelo?.Trim() ?? "";
            TipoDado = tipoDado?.Trim() ?? "";
            Ordem = ordem;
            Coluna = coluna?.Trim() ?? "";
            Formatacao = formatacao?.Trim() ?? "";
            Alinhamento = alinhamento?.Trim() ?? "C";
            Largura = largura;
            Cabecalho = cabecalho;
            Visivel = visivel;
        }

        /// <summary>
        /// Rebuilds a column from all-text stored settings and fills blanks: type System.String,
        /// order 0, width 80, header equal to the column name. Visivel is true only for "S" or
        /// blank, so "N" or any other text hides the column. Order and width go through int.Parse,
        /// which throws FormatException on text such as "8a".
        /// </summary>
        public ModelumColuna(string modelo, string tipoDado, string coluna, string cabecalho, string ordem, string formatacao, string alinhamento, string largura, string visivel)
        {
            Modelo = modelo?.Trim() ?? "";

            TipoDado = string.IsNullOrEmpty(tipoDado?.Trim()) ? "System.String" : tipoDado?.Trim();
            Ordem = int.Parse(string.IsNullOrEmpty(ordem?.Trim()) ? "0" : ordem?.Trim());
            Coluna = coluna?.Trim() ?? "";
            Formatacao = formatacao?.Trim() ?? "";
            // The empty test runs on the untrimmed text, so a blank made of spaces passes it and
            // trims to empty rather than becoming C.
            Alinhamento = string.IsNullOrEmpty(alinhamento) ? "C" : alinhamento?.Trim();
            Largura = int.Parse(string.IsNullOrEmpty(largura?.Trim()) ? "80" : largura?.Trim());
            Cabecalho = string.IsNullOrEmpty(cabecalho?.Trim()) ? Coluna : cabecalho?.Trim();
            Visivel = ("S" == visivel?.Trim() || string.IsNullOrEmpty(visivel?.Trim())) ? true : false;
        }

        /// <summary>
        /// Resolves TipoDado with Type.GetType using the full name stored by the Type-based
        /// constructors. A name that is not assembly-qualified is found only in the core library or
        /// the calling assembly; otherwise null is returned.
        /// </summary>
        public Type TipoColuna()
        {
            return Type.GetType(TipoDado);
        }

        /// <summary>
        /// Uses the upper-cased runtime class name as the key, so a PedidoItemImpressao instance
        /// maps to PEDIDOITEMIMPRESSAO and gets the order columns.
        /// </summary>
        public static System.Collections.Generic.List<ModelumColuna> RetornaListaColunasPadraoPorTipo(object objetoConfigurandoColunas)
        {
            var tipoObjeto = objetoConfigurandoColunas.GetType().Name.ToUpper();
            return RetornaListaColunasPadraoPorTipoOrigem(tipoObjeto);
        }

        /// <summary>
        /// Matches the trimmed, upper-cased key against print item class names and origin enum
        /// names. PEDIDO and the two order print names give order columns, NOTA gives MV item
        /// columns, and ORCAMENTO gives quotation columns. Anything else, including null, gives an
        /// empty list. Each call builds new lists, so changing a returned list does not affect
        /// later calls.
        /// </summary>
        public static System.Collections.Generic.List<ModelumColuna> RetornaListaColunasPadraoPorTipoOrigem(string tipoObjetoTipoOrigem)
        {
            tipoObjetoTipoOrigem = tipoObjetoTipoOrigem?.Trim().ToUpper();

            if (tipoObjetoTipoOrigem == "PEDIDOITEMIMPRESSAO" || tipoObjetoTipoOrigem == "PEDIDOIMPRESSAO" || tipoObjetoTipoOrigem == EnumModelumOrigem.PEDIDO.ToString())
            {
                return ListaItemPedidoPadrao();
            }
            else if (tipoObjetoTipoOrigem == EnumModelumOrigem.NOTA.ToString())
            {
                return ListaItemMVPadrao();
            }
            else if (tipoObjetoTipoOrigem == EnumModelumOrigem.ORCAMENTO.ToString())
            {
                return ListaItemOrcamentoPadrao();
            }
            else
            {
                return new System.Collections.Generic.List<ModelumColuna>();
            }
        }

        /// <summary>
        /// Builds seven columns with fixed widths, each typed from the property value of a new
        /// print item. The order numbers run 0 to 3 and then 5 to 7.
        /// </summary>
        public static System.Collections.Generic.List<ModelumColuna> ListaItemPedidoPadrao()
        {
            var pedidoItemImpressao = new global::Modelo.Cadastro.PedidoItemImpressao();

            System.Collections.Generic.List<ModelumColuna> lista = new System.Collections.Generic.List<ModelumColuna>();

            lista.Add(new ModelumColuna(pedidoItemImpressao.Codigo, "Codigo", 70, 0));
            lista.Add(new ModelumColuna(pedidoItemImpressao.Nome, "Nome", 255, 1));
            lista.Add(new ModelumColuna(pedidoItemImpressao.Quantidade, "Quantidade", 50, 2));
            lista.Add(new ModelumColuna(pedidoItemImpressao.Unidade, "Unidade", 25, 3));
            lista.Add(new ModelumColuna(pedidoItemImpressao.VrUnit, "VrUnit", 80, 5));
            lista.Add(new ModelumColuna(pedidoItemImpressao.Desconto, "Desconto", 80, 6));
            lista.Add(new ModelumColuna(pedidoItemImpressao.Valor, "Valor", 80, 7));

            return lista;
        }

        /// <summary>
        /// Uses the same columns, widths and order numbers as the order list, but types them from
        /// an MV print item.
        /// </summary>
        public static System.Collections.Generic.List<ModelumColuna> ListaItemMVPadrao()
        {
            var mvItemImpressao = new global::Modelo.Cadastro.MVItemImpressao();

            System.Collections.Generic.List<ModelumColuna> lista = new System.Collections.Generic.List<ModelumColuna>();

            lista.Add(new ModelumColuna(mvItemImpressao.Codigo, "Codigo", 70, 0));
            lista.Add(new ModelumColuna(mvItemImpressao.Nome, "Nome", 255, 1));
            lista.Add(new ModelumColuna(mvItemImpressao.Quantidade, "Quantidade", 50, 2));
            lista.Add(new ModelumColuna(mvItemImpressao.Unidade, "Unidade", 25, 3));
            lista.Add(new ModelumColuna(mvItemImpressao.VrUnit, "VrUnit", 80, 5));
            lista.Add(new ModelumColuna(mvItemImpressao.Desconto, "Desconto", 80, 6));
            lista.Add(new ModelumColuna(mvItemImpressao.Valor, "Valor", 80, 7));

            return lista;
        }

        /// <summary>
        /// Builds six columns typed from a quotation print item. It has no Desconto column, and its
        /// unit price column is named ValorUnitario; price and total keep orders 5 and 7.
        /// </summary>
        public static System.Collections.Generic.List<ModelumColuna> ListaItemOrcamentoPadrao()
        {
            var pcpOrcamentoItemImpressao = new global::Modelo.Producao.PcpOrcamentoItemImpressao();

            System.Collections.Generic.List<ModelumColuna> lista = new System.Collections.Generic.List<ModelumColuna>();

            lista.Add(new ModelumColuna(pcpOrcamentoItemImpressao.Codigo, "Codigo", 70, 0));
            lista.Add(new ModelumColuna(pcpOrcamentoItemImpressao.Nome, "Nome", 255, 1));
            lista.Add(new ModelumColuna(pcpOrcamentoItemImpressao.Quantidade, "Quantidade", 50, 2));
            lista.Add(new ModelumColuna(pcpOrcamentoItemImpressao.Unidade, "Unidade", 25, 3));
            lista.Add(new ModelumColuna(pcpOrcamentoItemImpressao.ValorUnitario, "ValorUnitario", 80, 5));
            lista.Add(new ModelumColuna(pcpOrcamentoItemImpressao.Valor, "Valor", 80, 7));

            return lista;
        }

        // PARA OS CREATE ITENS
        private string RetornaAlinhamentoPorTipoDado(Type tipo)
        {
            // Returns C for dates and any unlisted type, D for decimal and int (Type.Name Int32),
            // and E for strings.
            switch (tipo.Name.ToUpper())
            {
                case "DATETIME":
                    return "C";
                case "DECIMAL":
                    return "D";
                case "INT32":
                    return "D";
                case "STRING":
                    return "E";
                default:
                    return "C";
            }
        }
        // PARA OS CREATE ITENS
        private string RetornaFormatoPorTipoDado(Type tipo)
        {
            // Dates get dd/MM/yyyy and decimals get N2, which is two decimals with group
            // separators; every other type, int included, gets no format.
            switch (tipo.Name.ToUpper())
            {
                case "DATETIME":
                    return "dd/MM/yyyy";
                case "DECIMAL":
                    return "N2";
                case "INT":
                    return "";
                case "STRING":
                    return "";
                default:
                    return "";
            }
        }
        // PARA OS CREATE ITENS
        private int RetornaLarguraPorTipoDado(Type tipo)
        {
            // Returns 110 for dates, 80 for decimals, 270 for strings and 60 otherwise. An int has
            // Type.Name Int32, so it takes the default 60.
            switch (tipo.Name.ToUpper())
            {
                case "DATETIME":
                    return 110;
                case "DECIMAL":
                    return 80;
                case "INT":
                    return 60;
                case "STRING":
                    return 270;
                default:
                    return 60;
            }
        }

    }
}
