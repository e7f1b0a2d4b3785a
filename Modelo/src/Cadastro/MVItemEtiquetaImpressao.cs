/*
 * Builds rows of printable labels, one per physical volume. The first Converte expands each print
 * item into as many labels as its volume count, giving each label the item's fields in upper case
 * and a share of its gross weight. The second Converte makes volume labels for a whole document,
 * keyed by its number and series and named after the recipient. Both return null for null input,
 * and both label volumes as "n/total".
 */
using System.Collections.Generic;
using Modelo._Util;

namespace Modelo.Cadastro
{
    public class MVItemEtiquetaImpressao
    {
        public string CodigoCarga { get; set; } = string.Empty;
        public int Item { get; set; } = 0;
        public string Volume { get; set; } = string.Empty;
        public string Codigo { get; set; } = string.Empty;
        public string Nome { get; set; } = string.Empty;
        public string CodExternoProduto { get; set; } = string.Empty;
        private decimal pesoBrutoValor = 0;
        public decimal PesoBruto { get { return this.pesoBrutoValor; } set { this.pesoBrutoValor = value; } }
        public string Unidade { get; set; } = "";
        public string Lotes { get; set; } = string.Empty;
        public string QrCode { get; set; } = string.Empty;
        public string GTIN { get; set; } = string.Empty;
        public static List<MVItemEtiquetaImpressao> Converte(List<MVItemImpressao> listaItemImpressao, string numeroSerieNota)
        {
            if (listaItemImpressao == null) return null;
            List<MVItemEtiquetaImpressao> lista = new List<MVItemEtiquetaImpressao>();
            // k counts source items, not labels, so every label expanded from one item carries the
            // same Item number.
            int k = 1;
            foreach (MVItemImpressao x in listaItemImpressao)
            {
                string codigo = x.Codigo?.ToUpper();
                string nome = x.Nome?.ToUpper();
                string codExternoProduto = x.CodExternoProduto?.ToUpper();
                decimal pesoBruto = x.PesoBruto;
                // The cast drops any fraction of Volume, and 0 is raised to 1, so the division
                // below can't fail and the item still gets one label.
                int volume = (int)x.Volume;
                volume = volume == 0 ? 1 : volume;
                string lotes = x.Lotes?.ToUpper();
                // Each label carries the item's weight divided by its volume count. For example,
                // 10 over 3 volumes gives 3.333…, which Util.Truncar then receives with 2.
                decimal calcPesoBruto = Util.Truncar(pesoBruto / volume, 2);
                string unidade = x.Unidade;
                string gTIN = x.GTIN;
                for (int j = 0; j < volume; j++)
                {
                    MVItemEtiquetaImpressao dado = new MVItemEtiquetaImpressao();
                    // A null series-number text becomes an empty code instead of null.
                    dado.CodigoCarga = numeroSerieNota ?? "";
                    dado.Item = k;
                    dado.Codigo = codigo;
                    dado.Nome = nome;
                    dado.CodExternoProduto = codExternoProduto;
                    dado.PesoBruto = calcPesoBruto;
                    dado.Volume = $"{j + 1}/{volume}";
                    dado.Lotes = lotes;
                    dado.QrCode = "";
                    dado.Unidade = unidade;
                    dado.GTIN = gTIN;
                    lista.Add(dado);
                }
                k++;
            }
            return lista;
        }
        public static List<MVItemEtiquetaImpressao> Converte(MVImpressao mvImpressao)
        {
            if (mvImpressao == null) return null;
            List<MVItemEtiquetaImpressao> lista = new List<MVItemEtiquetaImpressao>();
            // Any Volume below 1, including 0 and negatives, still yields one label; otherwise the
            // cast drops the fraction, so 2.7 gives 2 labels.
            int volume = mvImpressao.Volume < 1 ? 1 : (int)mvImpressao.Volume;
            // k is never incremented in this overload, so every label gets Item 1.
            int k = 1;
            for (int j = 0; j < volume; j++)
            {
                MVItemEtiquetaImpressao dado = new MVItemEtiquetaImpressao();
                // The load code joins the document number and series code with a dot, for example
                // "123.1".
                dado.CodigoCarga = $"{mvImpressao.Numero}.{mvImpressao.SerieCodigo}";
                dado.Volume = $"{j + 1}/{volume}";
                dado.Item = k; //Etiqueta não diferencia item/codigo de produto
                // Codigo is "COD" followed by the volume text, for example "COD2/3" for the second
                // of three volumes.
                dado.Codigo = "COD" + dado.Volume;
                // A null name turns into empty text through ?. and string concatenation, so two
                // null names leave " ()".
                dado.Nome = mvImpressao.DestinatarioNome?.ToUpper() + " (" + mvImpressao.DestinatarioNomeReduzido?.ToUpper() + ")";
                dado.CodExternoProduto = "";
                dado.PesoBruto = 0;
                dado.Lotes = "";
                dado.QrCode = "";
                dado.Unidade = "";
                dado.GTIN = "";
                lista.Add(dado);
            }
            return lista;
        }
    }
}
