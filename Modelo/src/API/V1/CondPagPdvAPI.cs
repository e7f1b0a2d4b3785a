/*
 * Translates a payment condition and its parcels from the cadastro model into PDV API objects.
 * CondPagPdvAPI.Converter copies the header, sets the validity and flag fields to constants, and
 * appends one CondPagParcelaPdvAPI per source parcel to Parcelas, in source order. Each parcel's
 * Sequencial joins the condition code and the parcel number, so condition "30" with parcel "2"
 * gives "30/2".
 */
using Modelo.Cadastro;
using System;
using System.Collections.Generic;

namespace Modelo.API.V1
{
    /// <summary>
    /// One installment of a payment condition. PercParcela defaults to 100, so a parcel built
    /// without Converter covers the whole amount.
    /// </summary>
    public class CondPagParcelaPdvAPI
    {
        public string Sequencial { get; set; }
        public string CondPag { get; set; }
        public string Parcela { get; set; }
        public string Especie { get; set; }
        public int Dias { get; set; }
        public DateTime DataFixa { get; set; }
        public decimal PercParcela { get; set; }
        public decimal PercDescIncond { get; set; }
        public decimal PercPermanencia { get; set; }
        public string Natureza { get; set; }
        public string GerarPago { get; set; }

        public CondPagParcelaPdvAPI()
        {
            Sequencial = "";
            CondPag = "";
            Parcela = "";
            Especie = "$";
            Dias = 0;
            DataFixa = DateTime.MinValue;
            PercParcela = 100;
            PercDescIncond = 0;
            PercPermanencia = 0;
            Natureza = "";
            GerarPago = "N";
        }

        /// <summary>
        /// Converts a single parcel. Especie must be non-null because its Codigo is read without a
        /// check. Taxa maps to PercParcela, DescIncondicional to PercDescIncond and PercJuros to
        /// PercPermanencia.
        /// </summary>
        public static CondPagParcelaPdvAPI Converter(CondicaoPagamentoParcela v)
        {
            CondPagParcelaPdvAPI output = new()
            {
                Sequencial = v.CodCPG + "/" + v.Parcela,
                CondPag = v.CodCPG,
                Parcela = v.Parcela,
                Especie = v.Especie.Codigo,
                Dias = v.Dias,
                DataFixa = v.DataFixa,
                PercParcela = v.Taxa,
                PercDescIncond = v.DescIncondicional,
                PercPermanencia = v.PercJuros,
                Natureza = Generico.NaturezaSaida,
                GerarPago = v.FlagPaga
            };

            return output;
        }
    }

    public class CondPagPdvAPI
    {
        public string Sequencial { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public DateTime VigenciaDe { get; set; }
        public DateTime VigenciaAte { get; set; }
        public string SabDomingo { get; set; }
        public string LivreDeb { get; set; }
        public string DaData { get; set; }
        public string DiasCorridos { get; set; }
        public string ForaMes { get; set; }
        public List<CondPagParcelaPdvAPI> Parcelas { get; set; }

        public CondPagPdvAPI()
        {
            Sequencial = "";
            Codigo = "";
            Nome = "";
            // Both bounds default to the current time, but Converter always replaces them with
            // fixed dates.
            VigenciaDe = DateTime.Now;
            VigenciaAte = DateTime.Now;
            SabDomingo = "M";
            LivreDeb = "N";
            DaData = "S";
            DiasCorridos = "S";
            ForaMes = "N";
            Parcelas = new List<CondPagParcelaPdvAPI>();
        }

        public static CondPagPdvAPI Converter(CondicaoPagamento v)
        {
            CondPagPdvAPI output = new();

            output.Sequencial = v.Codigo;
            output.Codigo = v.Codigo;
            output.Nome = v.Nome;
            // Validity is always written as the same fixed wide window and is never taken from the
            // source condition.
            output.VigenciaDe = new DateTime(1900, 1, 1);
            output.VigenciaAte = new DateTime(2070, 1, 1);
            // SabDomingo is set to N here, while the parameterless constructor defaults it to M.
            // The remaining flags repeat the constructor defaults.
            output.SabDomingo = "N";
            output.LivreDeb = "N";
            output.DaData = "S";
            output.DiasCorridos = "S";
            output.ForaMes = "N";
            // Parcels are built inline instead of through CondPagParcelaPdvAPI.Converter, so on
            // this path Natureza comes from Generico.Natureza rather than Generico.NaturezaSaida.
            // A null Parcelas list throws here.
            foreach (var parcela in v.Parcelas)
            {
                CondPagParcelaPdvAPI parcelaAPI = new()
                {
                    Sequencial = parcela.CodCPG + "/" + parcela.Parcela,
                    CondPag = parcela.CodCPG,
                    Parcela = parcela.Parcela,
                    Especie = parcela.Especie.Codigo,
                    Dias = parcela.Dias,
                    DataFixa = parcela.DataFixa,
                    PercParcela = parcela.Taxa,
                    PercDescIncond = parcela.DescIncondicional,
                    PercPermanencia = parcela.PercJuros,
                    Natureza = Generico.Natureza,
                    GerarPago = parcela.FlagPaga
                };
                output.Parcelas.Add(parcelaAPI);
            }
            return output;
        }
    }
}
