namespace Modelo.Cadastro {
    /// <summary>
    /// Ordem is NUMBER(1), so only 0 to 9 positions fit. The list must be saved and read by Ordem
    /// to keep the route sequence.
    /// </summary>
    public class MdfeUFPercurso {
        public int SeqMdfe { get; set; }                                                //	FK_SEQMDFE	NUMBER(15)
        public string Estado { get; set; }                                              //	ESTADO	VARCHAR2(4 CHAR)
        public string Pais { get; set; }                                                //	PAIS	VARCHAR2(3 CHAR)
        public int Ordem { get; set; }                                                  //	ORDEM	NUMBER(1)
    }
}
