/*
 * Plain filter bag for the MV grid search, holding string filters, date lists and nullable flags
 * for status, type, destination and fact codes, with no constructor or logic.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Pesquisa;

public class ParametrosPesquisaMVGrid
{
    public string Id { get; set; }
    public List<DateTime> DataEmissao { get; set; }
    public List<DateTime> DataEntradaSaida { get; set; }
    public string TIC { get; set; }
    public string Filial { get; set; }
    public string CliFor { get; set; }
    public string CentroCusto { get; set; }
    public string CFOP { get; set; }
    public string CPG { get; set; }
    public string Produto { get; set; }
    public string Natureza { get; set; }
    public string Serie { get; set; }
    public string Numero { get; set; }
    public string VendedorComprador { get; set; }
    public string Operacao { get; set; }
    public string EspecieNota { get; set; }

    /// <summary>
    /// With no constructor, every flag starts null rather than false, and the strings and date
    /// lists start null too, so each flag has three states for a reader: unset, true or false.
    /// </summary>
    public bool? StatusNormal { get; set; }

    public bool? StatusCancelado { get; set; }
    public bool? TipoNormal { get; set; }
    public bool? TipoRemessa { get; set; }
    public bool? TipoSimbolica { get; set; }
    public bool? DestinacaoRevenda { get; set; }
    public bool? DestinacaoIndustrializacao { get; set; }
    public bool? DestinacaoConsumo { get; set; }
    public bool? FatoSAI { get; set; }
    public bool? FatoSIN { get; set; }
    public bool? FatoSTF { get; set; }
    public bool? FatoENT { get; set; }
    public bool? FatoEIN { get; set; }
    public bool? FatoETF { get; set; }
}
