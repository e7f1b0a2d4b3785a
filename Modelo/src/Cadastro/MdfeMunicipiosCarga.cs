/*
 * One loading municipality of an Mdfe: SeqMdfe points to the parent, and CodMunicipio holds a code
 * mapped to a 7-character column.
 */
namespace Modelo.Cadastro {
    public class MdfeMunicipiosCarga {
        public int SeqMdfe { get; set; }                                                //	FK_SEQMDFE	NUMBER(15)
        public string CodMunicipio { get; set; }                                        //	FK_CODMUNICIPIO	VARCHAR2(7 CHAR)

    }
}
