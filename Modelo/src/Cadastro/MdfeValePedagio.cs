namespace Modelo.Cadastro {
    /// <summary>
    /// Valor has no column comment. The CNPJ fields allow 25 characters so formatted values fit.
    /// </summary>
    public class MdfeValePedagio {
        public int Seq { get; set; }                                                    //	PK_SEQVALEPEDAGIO	NUMBER(15)
        public int SeqMdfe { get; set; }                                                //	FK_SEQMDFE	NUMBER(15)
        public string CNPJFornec { get; set; }                                          //	CNPJFORNEC	VARCHAR2(25 CHAR)
        public string CNPJPagto { get; set; }                                           //	CNPJPAGTO	VARCHAR2(25 CHAR)
        public string NroCompra { get; set; }                                           //	NROCOMPRA	VARCHAR2(20 CHAR)
        /// <summary>
        /// Valor is in currency units, for example 12.50.
        /// </summary>
        public decimal Valor { get; set; }
    }
}
