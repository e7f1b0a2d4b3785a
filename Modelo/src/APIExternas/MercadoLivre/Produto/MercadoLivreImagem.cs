/*
 * Represents a picture referenced by an existing Id or by a Source. The two-argument constructor
 * keeps just one of them, preferring Id, and records in Valida whether either was given.
 */
using Modelo._Util;
using System.Collections.Generic;

namespace Modelo.APIExternas.MercadoLivre.Produto
{
    public class MercadoLivreImagem
    {
        /// <summary>
        /// obrigatorio se Source for nulo
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// obrigatorio se Id for nulo OU no retorno da requisicao
        /// </summary>
        public string Source { get; set; }
        public List<MercadoLivreImagemVariacao> Variations { get; set; }
        /// <summary>
        /// The setter is private, so only the two-argument constructor sets it to true; the
        /// parameterless constructor leaves it false.
        /// </summary>
        public bool Valida { get; private set; }

        public MercadoLivreImagem() { }

        public MercadoLivreImagem(string id, string source)
        {
            // When both are blank, e.g. ("", null), nothing is stored and Valida stays false.
            if (Util.StringVaziaNulaEmBranco(id) && Util.StringVaziaNulaEmBranco(source))
            {
                Valida = false;
                return;
            }

            // Source is kept only when Id is blank. If both are given, e.g. ("7", "x.jpg"), only
            // Id "7" is stored.
            if (Util.StringVaziaNulaEmBranco(id))
            {
                Source = source;
            }
            else
            {
                Id = id;
            }

            Valida = true;
        }

    }
}
