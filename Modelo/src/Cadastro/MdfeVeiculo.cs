/*
 * Describes one vehicle attached to an Mdfe through SeqMdfe. It carries its own Seq key, the
 * carrier code, plate, tare and capacities, wheel and body codes, registration and the owner's
 * data. Each property is annotated with the table column it maps to, so widths such as 7
 * characters for Placa or 2 for TipoRodado limit what fits. The constructor assigns every member,
 * leaving numbers at zero and text either empty or set to a fixed code, so no member starts null.
 */
namespace Modelo.Cadastro {
    public class MdfeVeiculo {
        public int Seq { get; set; }                                                    //	PK_SEQVEICULO	NUMBER(15)
        public string Tipo { get; set; }                                                //	TIPO	VARCHAR2(1 CHAR)
        public int SeqMdfe { get; set; }                                                //		NUMBER(15)
        /// <summary>
        /// Transportadora maps to a 4-character FK_CODCLIFOR column, the same width as the "0000"
        /// carrier default that Generico sets.
        /// </summary>
        public string Transportadora { get; set; }                                      //	FK_CODCLIFOR	VARCHAR2(4 CHAR)
        public string Placa { get; set; }                                               //	PLACA	VARCHAR2(7 CHAR)
        /// <summary>
        /// Tara, CapacidadeKG and CapacidadeM3 are decimals, but their columns are noted as
        /// NUMBER(7).
        /// </summary>
        public decimal Tara { get; set; }                                               //	TARAKG	NUMBER(7)
        public decimal CapacidadeKG { get; set; }                                       //	CAPACIDADEKG	NUMBER(7)
        public decimal CapacidadeM3 { get; set; }                                       //	CAPACIDADEM3	NUMBER(7)
        public string TipoRodado { get; set; }                                          //	TIPORODADO	VARCHAR2(2 CHAR)
        public string Carroceria { get; set; }                                          //	CARROCERIA	VARCHAR2(2 CHAR)
        public string UF { get; set; }                                                  //	UF	VARCHAR2(4 CHAR)
        public string Pais { get; set; }                                                //	PAIS	VARCHAR2(3 CHAR)
        public string Renavam { get; set; }                                             //	RENAVAM	VARCHAR2(30 CHAR)
        public string CNPJProp { get; set; }                                            //	CNPJPROP	VARCHAR2(25 CHAR)
        public decimal RNTRCProp { get; set; }                                          //		VARCHAR2(10 CHAR)
        public string NomeProp { get; set; }                                            //	NOMEPROP	VARCHAR2(100 CHAR)
        public string IEProp { get; set; }                                              //	IEPROP	VARCHAR2(25 CHAR)
        public string UFProp { get; set; }                                              //	UFPROP	VARCHAR2(4 CHAR)
        public string TipoProp { get; set; }                                            //	TIPOPROP	VARCHAR2(1 CHAR)
        public string CarroceriaProp { get; set; }                                      //	CARROCERIAPROP	VARCHAR2(2 CHAR)

        public MdfeVeiculo() {
            Seq = 0;
            // Tipo starts as "P", and both Seq and SeqMdfe start at 0, so a new vehicle refers to
            // no Mdfe until SeqMdfe is assigned.
            Tipo = "P";
            SeqMdfe = 0;
            Transportadora = "";
            Placa = "";
            Tara = 0;
            CapacidadeKG = 0;
            CapacidadeM3 = 0;
            // TipoRodado, Carroceria and CarroceriaProp take two-character codes that keep their
            // column width, while UF and UFProp both start as "MG" and Pais as "BRASIL".
            TipoRodado = "01";
            Carroceria = "00";
            UF = "MG";
            Pais = "BRASIL";
            Renavam = "";
            CNPJProp = "";
            RNTRCProp = 0;
            NomeProp = "";
            IEProp = "";
            UFProp = "MG";
            // TipoProp is a one-character code that starts as "0", and the remaining owner fields
            // start empty or at zero.
            TipoProp = "0";
            CarroceriaProp = "00";
        }
    }
}
