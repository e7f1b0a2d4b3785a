/*
 * Records one divergence found in a stored XML as a Tipo and Valor pair, linked to the XML by
 * IdXML and to the note by IdNota. The constructor blanks the ids, Tipo and Valor but leaves
 * Evento null.
 */
namespace Modelo.Cadastro
{
    public class MVXMLDivergencia
    {
        public int Id { get; set; }
        public int IdXML { get; set; }
        public string Evento { get; set; }
        public int IdNota { get; set; }
        public string Tipo { get; set; }
        public string Valor { get; set; }

        #region - Construtores da Classe - MVXMLDivergencia
        /// <summary>
        /// Invoca Construtor da classe MVXMLDivergencia
        /// </summary>
        public MVXMLDivergencia()
        {
            Id = 0;
            IdXML = 0;
            Tipo = "";
            Valor = "";
        }
        #endregion
    }
}
