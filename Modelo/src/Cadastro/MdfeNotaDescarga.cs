namespace Modelo.Cadastro {
    /// <summary>
    /// A delivery note is linked either through SeqNota or through the 44-character ChaveNfe, so
    /// both fields are nullable.
    /// </summary>
    public class MdfeNotaDescarga {
        public int Seq { get; set; }                                                    //	PK_SEQNOTAMDFE	NUMBER(15)
        public int SeqMdfe { get; set; }                                                //	FK_SEQMDFE	NUMBER(15)
        public string CodMunicipio { get; set; }                                        //	FK_CODMUNICIPIO	VARCHAR2(7 CHAR)
        public int? SeqNota { get; set; }                                               //	FK_SEQNOTA	NUMBER(15)
        public string? ChaveNfe { get; set; }                                           //	CHAVENFE	VARCHAR2(44 CHAR)
        /// <summary>
        /// Reentrega is a single-character flag.
        /// </summary>
        public string? Reentrega { get; set; }                                          //	REENTREGA	VARCHAR2(1 CHAR)
    }
}
