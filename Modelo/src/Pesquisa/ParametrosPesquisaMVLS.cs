/*
 * Filter set for the MVLS search with non-null defaults, so a new instance can be used without
 * null checks on its strings or lists. The constructor also fixes which statuses, types,
 * destinations and fact codes are selected out of the box.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Pesquisa;

public class ParametrosPesquisaMVLS
{
        public List<DateTime> DataEmissao { get; set; }
        public List<DateTime> DataEntradaSaida { get; set; }
        public string TIC { get; set; }
        public string Filial { get; set; }
        public string CliFor { get; set; }
        public string CentroCusto { get; set; }
        public string CFOP { get; set; }
        public string CPG { get; set; }
        public string Produto { get; set; }
        public string Pedido{ get; set; }
        public string Natureza { get; set; }
        public string SeqNota { get; set; }
        public string Serie { get; set; }
        public string Numero { get; set; }
        public string Territorio { get; set; }
        public string VendedorComprador { get; set; }
        public string Centralizadora { get; set; }
        public string Operacao { get; set; }
        public string EspecieNota { get; set; }
        public string Transportadora { get; set; }

        /// <summary>
        /// Each flag is a plain bool, so unlike ParametrosPesquisaMVGrid there is no unset state,
        /// and false simply means the option is off.
        /// </summary>
        public bool StatusNormal { get; set; }
        public bool StatusCancelado { get; set; }
        public bool TipoNormal { get; set; }
        public bool TipoRemessa { get; set; }
        public bool TipoSimbolica { get; set; }
        public bool DestinacaoRevenda { get; set; }
        public bool DestinacaoIndustrializacao { get; set; }
        public bool DestinacaoConsumo { get; set; }
        public bool FatoSAI { get; set; }
        public bool FatoSIN { get; set; }
        public bool FatoSTF { get; set; }
        public bool FatoENT { get; set; }
        public bool FatoEIN { get; set; }
        public bool FatoETF { get; set; }


        /// <summary>
        /// Every string starts empty and both date lists start with no entries rather than null.
        /// </summary>
        public ParametrosPesquisaMVLS()
        {
            DataEmissao = new List<DateTime>();
            DataEntradaSaida = new List<DateTime>();
            TIC = "";
            Filial = "";
            CliFor = "";
            CentroCusto = "";
            CFOP = "";
            CPG = "";
            Produto = "";
            Pedido = "";
            Natureza = "";
            SeqNota = "";
            Serie = "";
            Numero = "";
            Territorio = "";
            VendedorComprador = "";
            Centralizadora = "";
            Operacao = "";
            EspecieNota= "";
            Transportadora = "";

            // Default selection: both statuses, only the normal type, only the revenda destination
            // and only the SAI fact are on; every other flag starts false.
            StatusNormal = true;
            StatusCancelado = true;
            TipoNormal = true;
            TipoRemessa = false;
            TipoSimbolica = false;
            DestinacaoRevenda = true;
            DestinacaoIndustrializacao = false;
            DestinacaoConsumo = false;
            FatoSAI = true;
            FatoSIN = false;
            FatoSTF = false;
            FatoENT = false;
            FatoEIN = false;
            FatoETF = false;
        }
}
