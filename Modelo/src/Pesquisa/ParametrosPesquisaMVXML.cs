/*
 * Filter set for the MVXML search. Its event filter is built up in EventosExibir, an In clause
 * whose Valores list the helper methods append event codes to. The constructor picks the defaults:
 * third-party emission, notes shown, all events not shown, and ordering by MVXML.DataEmissao. The
 * helpers only add and never clear, so calling several of them merges their codes.
 */
using Modelo._Util;
using Modelo._Util.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaMVXML : ParametrosPesquisaBase
    {
        public ValorClausulaSQL Chave { get; set; }
        public ValorClausulaSQL FilialCodigo { get; set; }
        public ValorClausulaSQL DataEmissao { get; set; }
        public ValorClausulaSQL DataGravacao { get; set; }
        public ValorClausulaSQL EmissorCNPJ { get; set; }
        public ValorClausulaSQL SerieNota { get; set; }
        public ValorClausulaSQL NumeroNota { get; set; }
        public ValorClausulaSQL EventosExibir { get; set; }
        public ValorClausulaSQL CargaId { get; set; }
        public bool TipoEmissaoPropria { get; set; }
        public bool TipoEmissaoTerceiro { get; set; }
        public bool ExibirNotas { get; set; }
        public bool ExibirTodosEventos { get; set; }

        public ParametrosPesquisaMVXML()
        {
            Chave = new ValorClausulaSQL();
            FilialCodigo = new ValorClausulaSQL();
            DataEmissao = new ValorClausulaSQL();
            DataGravacao = new ValorClausulaSQL();
            EmissorCNPJ = new ValorClausulaSQL("", EnumSQLClausulaOperador.Like);
            SerieNota = new ValorClausulaSQL();
            NumeroNota = new ValorClausulaSQL();
            EventosExibir = new ValorClausulaSQL("", EnumSQLClausulaOperador.In);
            CargaId = new ValorClausulaSQL("", EnumSQLClausulaOperador.Equals, "");
            TipoEmissaoPropria = false;
            TipoEmissaoTerceiro = true;
            ExibirNotas = true;
            ExibirTodosEventos = false;
            Ordenacao = "MVXML.DataEmissao";
        }

        /// <summary>
        /// Adds the "XML" and "CTe" codes; calling it twice adds them twice.
        /// </summary>
        public void ExibeNota()
        {
            EventosExibir.Valores.Add("XML");
            EventosExibir.Valores.Add("CTe");
        }

        /// <summary>
        /// Takes every event code in MVXML.ListaEventos except "XML", so it can be paired with
        /// ExibeNota without this method adding a second "XML".
        /// </summary>
        public void ExibeTodosEventos()
        {
            List<string> arrEventos = Modelo.Cadastro.MVXML.ListaEventos.Where(x => x.Codigo != "XML").Select(x => x.Codigo).ToList();
            EventosExibir.Valores.AddRange(arrEventos);
        }

        /// <summary>
        /// Switches the emission type to own notes only, overriding the constructor's third-party
        /// default, then appends the valid manifestation event codes.
        /// </summary>
        public void ExibeEventosManifestacao()
        {
            TipoEmissaoPropria = true;
            TipoEmissaoTerceiro= false;
            EventosExibir.Valores.AddRange(Cadastro.MVXML.EventosManifestacoesValidos.ToList());
        }
    }

}
