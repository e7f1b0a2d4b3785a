/*
 * Converts categories between a flat code-and-name form, such as "5.7" with "Roupas > Camisas",
 * and Wave's parent with a list of subcategories. One overload flattens a Wave category into
 * CodigoNomeModelo entries. The other splits a CanalCategoria back into a parent with
 * subcategories.
 */
using Modelo.Configuracao;
using Modelo._Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Canais.Wave.Produto
{
    public class WaveProdutoCategoria
    {
        public int CdCategoria { get; set; } = 0;
        public string NmCategoria { get; set; } = string.Empty;
        public int Ordem { get; set; } = 0;
        public List<WaveProdutoSubCategoria> SubCategorias { get; set; } = new List<WaveProdutoSubCategoria>();

        public WaveProdutoCategoria()
        {
        }

        /// <summary>
        /// The parent is always the first entry, and each subcategory gets a joined code and name.
        /// For example, 5 "Roupas" with subcategory 7 "Camisas" gives ("5","Roupas") and
        /// ("5.7","Roupas &gt; Camisas").
        /// </summary>
        public static List<CodigoNomeModelo> Converte(WaveProdutoCategoria waveCategoria)
        {
            List<CodigoNomeModelo> lista = new List<CodigoNomeModelo>();

            int codCategoria = waveCategoria.CdCategoria;
            string nomeCategoria = waveCategoria.NmCategoria;

            lista.Add(
                new CodigoNomeModelo(codCategoria.ToString(), nomeCategoria)
            );

            foreach (var subCategoria in waveCategoria.SubCategorias)
            {
                int codSubCategoria = subCategoria.CdSubCategoria;
                string nomeSubCategoria = subCategoria.NmSubCategoria;

                lista.Add(
                    new CodigoNomeModelo($"{codCategoria}.{codSubCategoria}", nomeCategoria + " > " + nomeSubCategoria)
                );
            }
            
            return lista;
        }

        public static WaveProdutoCategoria Converte(Comercial.CanalCategoria categoria)
        {
            WaveProdutoCategoria wave = new WaveProdutoCategoria();

            // "5.7" and "Roupas > Camisas" split into ["5","7"] and ["Roupas "," Camisas"], and
            // each part is trimmed before use. Id part i is paired with name part i. The name must
            // therefore have at least as many parts as the id, or listaNome[i] throws.
            List<string> listaId = categoria.Id.Split('.').ToList();
            List<string> listaNome = categoria.Nome.Split(">").ToList();

            string cat1 = listaId?[0]?.Trim() ?? categoria.Id;
            string cat1Nome = listaNome?[0]?.Trim() ?? categoria.Nome;

            wave.CdCategoria = Util.ConverteParaInteiro(cat1);
            wave.NmCategoria = cat1Nome;
            wave.Ordem = 0;

            // Index 0 is the parent. Every later part, even from a deeper code like "5.7.9",
            // becomes a direct subcategory of that parent.
            for (int i = 0; i < listaId.Count; i++)
            {
                if (i == 0) continue;

                WaveProdutoSubCategoria subCat = new WaveProdutoSubCategoria();

                subCat.CdSubCategoria = Util.ConverteParaInteiro(listaId[i]?.Trim());
                subCat.NmSubCategoria = listaNome[i].Trim();
                subCat.Ordem = 0;

                wave.SubCategorias.Add(subCat);

            }

            return wave;
        }
    }
}
