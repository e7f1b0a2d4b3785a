/*
 * Models a Rota with its load, freight value, and the transportadoras, CEP ranges and vendedores
 * attached to it. Flat link rows repeat the route's id and name next to each partner. RotaAPI is a
 * trimmed view whose Converter overloads copy Id, Nome, Observacao and VrFrete from one Rota or a
 * whole list. The converted objects leave the collections behind.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Comercial
{
    public class Rota
    {
        /// <summary>
        /// Id defaults to "Z" rather than empty. The child lists below start empty, with Vendedores
        /// typed as List while the other two are IList.
        /// </summary>
        public string Id { get; set; } = "Z";
        public string Nome { get; set; } = "";
        public string Inicio { get; set; } = "";
        public string Fim { get; set; } = "";
        decimal wq = 0M;
        public decimal Carga
        {
            get { return wq; }
            set { wq = value; }
        }

        decimal wr = 0M;
        public decimal VrFrete
        {
            get { return wr; }
            set { wr = value; }
        }
        public string Observacao { get; set; } = "";

        public IList<RotaTransportadora> Transportadoras = new List<RotaTransportadora>();
        public IList<RotaCEP> CEPs = new List<RotaCEP>();
        public List<RotaVendedor> Vendedores = new List<RotaVendedor>();
    }

    public class RotaCEP
    {
        public string IdRota { get; set; } = "";
        public string Inicio { get; set; } = "";
        public string Fim { get; set; } = "";
    }

    public class RotaTerritorio
    {
        public string IdRota { get; set; } = "";
        public string Inicio { get; set; } = "";
        public string Fim { get; set; } = "";
    }

    public class RotaCliFor
    {
        public string IdRota { get; set; } = "";
        public string NomeRota { get; set; } = "";
        public string IdCliFor { get; set; } = "";
        public string NomeCliFor { get; set; } = "";
        public int Deslocamento { get; set; } = 0;
    }

    public class RotaTransportadora
    {
        public string IdRota { get; set; } = "";
        public string NomeRota { get; set; } = "";
        public string IdTransportadora { get; set; } = "";
        public string NomeTransportadora { get; set; } = "";
        decimal ws = 0M;
        public decimal Carga
        {
            get { return ws; }
            set { ws = value; }
        }

        decimal wt = 0M;
        public decimal Capacidade
        {
            get { return wt; }
            set { wt = value; }
        }
        public DateTime Data { get; set; } = DateTime.Now.Date;
    }

    public class RotaVendedor
    {
        public string IdRota { get; set; } = "";
        public string NomeRota { get; set; } = "";
        public string IdVendedor { get; set; } = "";
        public string NomeVendedor { get; set; } = "";
        public string TelefoneVendedor { get; set; } = "";
        public string EmailVendedor { get; set; } = "";
    }

    public class RotaAPI
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Observacao { get; set; } = "";
        decimal wu = 0M;
        public decimal FreteValor
        {
            get { return wu; }
            set { wu = value; }
        }

        public RotaAPI()
        {

        }

        /// <summary>
        /// Returns null for a null rota, so callers must check the result. Otherwise each field is
        /// copied as is; for example, VrFrete 12.50 becomes FreteValor 12.50.
        /// </summary>
        public static RotaAPI Converter(Rota rota)
        {

            if (rota == null) return null;

            var rotaNew = new RotaAPI();

            rotaNew.Codigo = rota.Id;
            rotaNew.Nome = rota.Nome;
            rotaNew.Observacao = rota.Observacao;
            rotaNew.FreteValor = rota.VrFrete;

            return rotaNew;
        }

        /// <summary>
        /// A null list gives an empty list rather than null. A null element inside the list yields
        /// a null entry, because each element goes through the single-Rota overload. Order and
        /// count match the input, so three rotas in gives three RotaAPI out.
        /// </summary>
        public static List<RotaAPI> Converter(List<Rota> listaRotas)
        {

            if (listaRotas == null) return new List<RotaAPI>();

            var rotasNew = new List<RotaAPI>();

            for (int i = 0; i < listaRotas.Count; i++)
            {
                rotasNew.Add(Converter(listaRotas[i]));
            }

            return rotasNew;
        }

    }
}
