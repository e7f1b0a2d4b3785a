/*
 * One seal of an Mdfe, tied to its parent by SeqMdfe, with Lacre mapped to the key column.
 */
namespace Modelo.Cadastro {
    public class MdfeLacre {
        public int SeqMdfe { get; set; }                                                //	FK_SEQMDFE	NUMBER(15)
        public string Lacre { get; set; }                                               //	PK_LACRE	VARCHAR2(20 CHAR)
    }
}
