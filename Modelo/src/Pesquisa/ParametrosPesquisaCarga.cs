/*
 * Date range and text filters for load searches, with ordering and paging inherited from
 * ParametrosPesquisaBase.
 */
using System;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaCarga : ParametrosPesquisaBase
    {
        public DateOnly DataInferior { get; set; }
        public DateOnly DataSuperior { get; set; }
        public string Cargas { get; set; }
        public string Transportadoras { get; set; }

    }
}
