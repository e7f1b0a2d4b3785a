/*
 * Describes one production phase: the product it generates, cost center, destination, quantity,
 * adjustment factor, cost and proportion. Its inputs, operations and models are kept in lists that
 * start empty.
 */
using System.Collections;
using System.Collections.Generic;


namespace Modelo.Producao
{
    public class PcpEngenhariaFase
    {
        public string Codigo { get; set; }
        public string CodProdutoGerado { get; set; }
        public string NomeProdutoGerado { get; set; }
        public string UnidadeProdutoGerado { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }

        public string CodCCusto { get; set; }
        public string NomeCCusto { get; set; } = "";



        public string Destino { get; set; } // "E" = Estoque, "P" = Própria Ordem
        public string DestinoNome { get; set; }
        public decimal Quantidade { get; set; }
        public decimal FatorAjuste { get; set; }
        public decimal CustoMedio { get; set; }
        public decimal Proporcao { get; set; }


        /// <summary>
        /// These lists are public fields rather than properties. PcpEngenharia.ListaInsumos reads
        /// Insumos and stamps each item with this phase's Codigo and Nome.
        /// </summary>
        public IList<PcpEngenhariaInsumo> Insumos = new List<PcpEngenhariaInsumo>();

        public IList<PcpEngenhariaOperacao> Operacoes = new List<PcpEngenhariaOperacao>();
        public IList<PcpEngenhariaModelo> Modelos = new List<PcpEngenhariaModelo>();

        public PcpEngenhariaFase()
        {
            Codigo = "";
            CodProdutoGerado = "";
            NomeProdutoGerado = "";
            // The unit and the cost center default to the generic values from
            // Modelo.Cadastro.Generico.
            UnidadeProdutoGerado = Modelo.Cadastro.Generico.Unidade;
            Nome = "";
            Descricao = "";
            CodCCusto = Modelo.Cadastro.Generico.CCusto;
            Destino = "E";
            DestinoNome = "";
            Quantidade = 0;
            FatorAjuste =0 ;
            CustoMedio = 0;
            Proporcao = 1;

        }

        /// <summary>
        /// Destinos carries the same codes as DestinosValidos. Destino starts as "E", but
        /// DestinoNome starts empty rather than holding that code's name.
        /// </summary>
        public static object Destinos = new[]
        {
            new { Nome = "Estoque", Codigo = "E"},
            new { Nome = "Própria OS", Codigo = "P"},
        };

        public static string[] DestinosValidos = { "E", "P" };




    }
}
