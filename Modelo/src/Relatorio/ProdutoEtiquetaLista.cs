/*
 * Builds, in a static constructor that runs once before first use, a fixed list of four product
 * label layouts. Each entry pairs a .frx file name with text describing its size and content, so
 * ListaModelos is never null when read.
 */
using System.Collections.Generic;
using Modelo.Configuracao;

namespace Modelo.Relatorio {
    public class ProdutoEtiquetaLista {
        public static List<CodigoNomeModelo> ListaModelos { get; }

        static ProdutoEtiquetaLista() {
            var lista = new List<CodigoNomeModelo>();
            lista.Add(new CodigoNomeModelo("FrProdEtiquetaPrecoCodBarra30x17.frx", "30x17 Preco e Cod.Barras GTIN "));
            lista.Add(new CodigoNomeModelo("FrProdEtiquetaPrecoCodBarraCod30x17.frx", "30x17 Preco e Cod.Barras C Codigo"));
            lista.Add(new CodigoNomeModelo("FrProdEtiquetaCodBarra30x30.frx", "30x30 Produto c/ Cod.Barras"));
            lista.Add(new CodigoNomeModelo("FrProdEtiquetaPrecoCodBarraCod100x30.frx", "100x30 Preco e Cod.Barras C Codigo "));
            ListaModelos = lista;
        }
    }
}
