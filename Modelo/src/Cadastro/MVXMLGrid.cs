/*
 * Flat row for listing stored XML records, carrying a selection flag, dates reduced to DateOnly
 * and descriptions looked up in MVXML's code lists. The explicit cast from MVXML builds a row
 * field by field. For third-party notes with no series and no number, it first parses TextoXML
 * through MVXML.RetornaSerieNumeroNota and writes the result back into the source object. The
 * reverse cast is defined in MVXML.
 */
using Modelo.Configuracao;

namespace Modelo.Cadastro
{
    public class MVXMLGrid
    {
        public bool CheckBoxSelecionar { get; set; }
        public int Id { get; set; }
        public string ChaveNFe { get; set; }
        public string NumeroNota { get; set; }
        public string SerieNota { get; set; }
        public string StatusNota { get; set; }
        public string Evento { get; set; }
        /// <summary>
        /// Returns null when Evento is not in MVXML.ListaEventos.
        /// </summary>
        public string EventoDescricao { get { return MVXML.ListaEventos.FirstOrDefault<Modelo.Configuracao.CodigoNomeModelo>(x => x.Codigo == Evento)?.Nome; } }
        public int IdNota { get; set; }
        public string OperacaoNota { get; set; }
        public string Evolucao { get; set; } = "A";
        /// <summary>
        /// Uses the same A/P/F list as MVXML; the Evolucao initializer A keeps a fresh row
        /// resolvable.
        /// </summary>
        public string EvolucaoDescricao { get { return MVXML.ListaEvolucoes.FirstOrDefault<Modelo.Configuracao.CodigoNomeModelo>(x => x.Codigo == Evolucao).Nome; } }
        public string Emissao { get; set; }
        /// <summary>
        /// Any value other than P, null included, reads as Terceiros.
        /// </summary>
        public string EmissaoDescricao { get { return Emissao == "P" ? "Própria" : "Terceiros"; } }
        public string AceiteDestinatario { get; set; }
        public DateOnly DataAceite { get; set; }
        public string StatusSEFAZ { get; set; }
        public string CodigoSEFAZ { get; set; }
        public string MensagemSEFAZ { get; set; }
        /// <summary>
        /// Only the date part of the current time is kept.
        /// </summary>
        public DateOnly DataEmissao { get; set; } = DateOnly.FromDateTime(DateTime.Now);
        public DateOnly DataGravacao { get; set; } = DateOnly.FromDateTime(DateTime.Now);
        public string CNPJEmitente { get; set; }
        public string NomeEmitente { get; set; }
        public string TextoXML { get; set; }
        public string MensagemEvento { get; set; }
        public string CodFilial { get; set; } = "";

        /// <summary>
        /// Converte MVXML para MVXMLGrid
        /// </summary>
        /// <param name="v"></param>
        /// <returns>MVXMLGrid</returns>
        public static explicit operator MVXMLGrid(MVXML v) {

            if (v == null)
                return null;
            // Example: Emissao T with SerieNota empty and NumeroNota "0" triggers parsing, and the
            // values read from the XML replace those on v itself, so the caller's MVXML changes. A
            // record of own issue, or one that already has a series, is copied as is.
            if (v.Emissao == "T" && String.IsNullOrEmpty(v.SerieNota) && (v.NumeroNota == "0" || String.IsNullOrEmpty(v.NumeroNota))) {
                // An empty TextoXML leaves both values empty without any parsing.
                MVXML.RetornaSerieNumeroNota(v.TextoXML, out string textoNota, out string textoSerie);
                v.SerieNota = textoSerie;
                v.NumeroNota = textoNota;
            }
            MVXMLGrid result = new MVXMLGrid();
            result.CheckBoxSelecionar = false;
            result.Id = v.Id;
            result.ChaveNFe = v.ChaveNFe;
            result.Evento = v.Evento;
            result.IdNota = v.IdNota;
            result.OperacaoNota = v.OperacaoNota;
            result.Evolucao = v.Evolucao;
            result.Emissao = v.Emissao;
            result.AceiteDestinatario = v.AceiteDestinatario;
            // DateOnly.FromDateTime drops the time of day from each of the three dates.
            result.DataAceite = DateOnly.FromDateTime(v.DataAceite);
            result.StatusSEFAZ = v.StatusSEFAZ;
            result.CodigoSEFAZ = v.CodigoSEFAZ;
            result.MensagemSEFAZ = v.MensagemSEFAZ;
            result.DataEmissao = DateOnly.FromDateTime(v.DataEmissao);
            result.DataGravacao = DateOnly.FromDateTime(v.DataGravacao);
            result.CNPJEmitente = v.CNPJEmitente;
            result.NomeEmitente = v.NomeEmitente;
            result.TextoXML = v.TextoXML;
            result.CodFilial = v.CodFilial;
            result.NumeroNota = v.NumeroNota;
            result.SerieNota = v.SerieNota;
            result.StatusNota = v.StatusNota;
            // MensagemEvento has no source on MVXML, so it starts empty.
            result.MensagemEvento = "";
            return result;
        }
    }
}
