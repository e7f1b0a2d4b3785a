/*
 * Plain filter object for cash-box statement searches. Every text filter starts as an empty string
 * rather than null, and both deposit and withdrawal facts are included by default.
 */
using Modelo._Util.Enums;
using System;
using System.Collections.Generic;

namespace Modelo.Pesquisa;

public class ParametrosPesquisaCaixasExtratoLS
{
    /// <summary>
    /// Starts as an empty list, so it is never null until a caller replaces it.
    /// </summary>
    public List<DateTime> DataEmissao { get; set; } = new();
    public bool FatoDeposito { get; set; } = true;
    public bool FatoSaque { get; set; } = true;
    public string Filial { get; set; } = "";
    public string Caixa { get; set;} = "";
    public string Especie { get; set; } = "";
    public string Natureza { get; set; } = "";
    public string TIC { get; set; } = "";
    public string Documento { get; set; } = "";
    public string CentroCusto { get; set; } = "";
    public string TextoHistorico { get; set; } = "";
    public string Usuario { get; set; } = "";

  
}
