/*
 * Holds the filters for an order search: nullable flags for destination, order status, item
 * status, order type and the Fato codes, three lists of dates, and text codes such as Filial,
 * CliFor and Produto. The constructor gives every member a value, so a fresh instance has no null
 * members. In each flag group only the first option starts true: DestinacaoRevenda, StatusAberto,
 * StatusItemAberto, TipoNormal and FatoSAI.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaPedidoLS
    {
        /// <summary>
        /// The flags are nullable, so a caller may set one to null. The constructor never does, so
        /// null appears only if it is assigned later.
        /// </summary>
        public bool? DestinacaoRevenda { get; set; }
        public bool? DestinacaoIndustrializacao { get; set; }
        public bool? DestinacaoConsumo { get; set; }
        public bool? StatusAberto { get; set; }
        public bool? StatusFechado { get; set; }
        public bool? StatusCancelado { get; set; }
        public bool? StatusItemAberto { get; set; }
        public bool? StatusItemFechado { get; set; }
        public bool? StatusItemCancelado { get; set; }
        public bool? TipoNormal { get; set; }
        public bool? TipoColeta { get; set; }
        public bool? TipoBackOrder { get; set; }
        public bool? FatoSAI { get; set; }
        public bool? FatoSIN { get; set; }
        public bool? FatoSTF { get; set; }
        public bool? FatoENT { get; set; }
        public bool? FatoEIN { get; set; }
        public bool? FatoETF { get; set; }

        /// <summary>
        /// The class sets no limit on how many dates each list holds. All three lists start empty
        /// rather than null.
        /// </summary>
        public List<DateTime> DataEmissao { get; set; }
        public List<DateTime> DataEntrega { get; set; }
        public List<DateTime> DataLiberacao { get; set; }

        public string CentroCusto { get; set; }
        public string CliFor { get; set; }
        public string CPG { get; set; }
        public string Filial { get; set; }
        public string Natureza { get; set; }
        public string Operador { get; set; }
        public string Pedido { get; set; }
        public string Produto { get; set; }
        public string Territorio { get; set; }
        public string Tic { get; set; }
        public string Origem { get; set; }
        public string VendedorComprador { get; set; }

        public ParametrosPesquisaPedidoLS()
        {
            DestinacaoRevenda = true;
            DestinacaoIndustrializacao = false;
            DestinacaoConsumo = false;

            StatusAberto = true;
            StatusFechado = false;
            StatusCancelado = false;

            StatusItemAberto = true;
            StatusItemFechado = false;
            StatusItemCancelado = false;

            TipoNormal = true;
            TipoColeta = false;
            TipoBackOrder = false;

            FatoSAI = true;
            FatoSIN = false;
            FatoSTF = false;
            FatoENT = false;
            FatoEIN = false;
            FatoETF = false;

            DataEmissao = new List<DateTime>();
            DataEntrega = new List<DateTime>();
            DataLiberacao = new List<DateTime>();

            // Every text filter starts as an empty string, not null.
            CentroCusto = "";
            CliFor = "";
            CPG = "";
            Filial = "";
            Natureza = "";
            Operador = "";
            Pedido = "";
            Produto = "";
            Territorio = "";
            Tic = "";
            Origem = "";
            VendedorComprador = "";
        }
    }
}
