/*
 * Models a product's production engineering: batch size, quantity, average cost, a proportion and
 * an ordered list of phases, each holding its inputs. ListaInsumos reads across all phases to give
 * one flat list of inputs, stamping each input with the phase it belongs to.
 */
using Modelo.Cadastro;
using System.Collections;
using System.Collections.Generic;

namespace Modelo.Producao
{
    public class PcpEngenharia
    {
        public string CodProduto { get; set; }
        public string NomeProduto { get; set; }
        public string Unidade { get; set; }
        public string Modelo { get; set; }


        public decimal Batelada { get; set; }
        public decimal Quantitativo { get; set; }
        public decimal CustoMedio { get; set; }
        // coeficiente utilizado para calcular as proporções do insumos em outros produtos que o utilizem
        public decimal Proporcao { get; set; }

        private IList<PcpEngenhariaFase> fFases;
        /// <summary>
        /// The setter accepts null, which is why ListaInsumos checks Fases before reading it.
        /// </summary>
        public IList<PcpEngenhariaFase> Fases { get => fFases; set => fFases = value; }


        public List<PcpEngenhariaInsumo> ListaInsumos
        {
            get
            {
                if (Fases == null)
                    return new List<PcpEngenhariaInsumo>();

                List<string> jaincluido = new List<string>();

                List<PcpEngenhariaInsumo> lstinsumos = new List<PcpEngenhariaInsumo>();
                // Inputs come out phase by phase in list order. For example, phase F1 with inputs
                // A and B and phase F2 with input C yield A, B, C, with CodFase F1, F1, F2. A
                // phase whose Insumos is null makes the getter throw.
                foreach (var fase in Fases)
                {
                    foreach (var insumo in fase.Insumos)
                    {
                        bool incluiinsumo = false;
                        foreach (string codigoproduto in jaincluido)
                        {
                            if (insumo.CodProdutoUsado == codigoproduto)
                            {
                                incluiinsumo = true;
                                break;
                            }
                        }
                        if (!incluiinsumo)
                        {
                            if (insumo.Origem == "E")
                            {
                                // apenas insumos do tipo Origem = "E"
                                jaincluido.Add(insumo.CodProdutoUsado);
                            }
                        }

                        // These writes go into the input objects held by the phases, so merely
                        // reading ListaInsumos updates CodFase and NomeFase on them.
                        insumo.CodFase = fase.Codigo;
                        insumo.NomeFase = fase.Nome;
                        lstinsumos.Add(insumo);
                    }
                }
                // Each read returns a new list, but it holds the same input objects, so edits made
                // through it change the phases.
                return lstinsumos;
            }
        }



        public PcpEngenharia()
        {
            CodProduto = "";
            NomeProduto = "";
            // The default unit comes from Cadastro.Generico.Unidade.
            Unidade = Cadastro.Generico.Unidade;
            Modelo = "";
            Batelada = 0;
            Quantitativo = 0;
            CustoMedio = 0;
            // proporção quando o produto é utilizado em outro produto
            Proporcao = 1;
            fFases = new List<PcpEngenhariaFase>();
        }
    }

}
