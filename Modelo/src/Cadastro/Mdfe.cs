using System;
using System.Collections.Generic;

namespace Modelo.Cadastro {
    /// <summary>
    /// Seq is the primary key, and the child lists refer back to it through SeqMdfe. Each trailing
    /// comment names the column and type that the property maps to.
    /// </summary>
    public class Mdfe {
        public int Seq { get; set; }                                                    //	PK_SEQMDFE	NUMBER(15)
        public Filial Filial { get; set; }                                              //	FK_CODFILIAL	VARCHAR2(3 CHAR)
        public SerieNota Serie { get; set; }                                            //	FK_CODSERIE	VARCHAR2(3 CHAR)
        public int Numero { get; set; }                                                 //	FK_NROMDFE	NUMBER(15)
        public string Modalidade { get; set; }                                          //	FK_MODALIDADE	VARCHAR2(1 CHAR)
        public System.DateTime DataEmissao { get; set; }                                //	DATAEMISSAO	DATE
        public string PaisCarga { get; set; }                                           //	PAISCARGA	VARCHAR2(3 CHAR)
        public string UFCarga { get; set; }                                             //	FK_UFCARGA	VARCHAR2(4 CHAR)
        public string PaisDescarga { get; set; }                                        //	PAISDESCARGA	VARCHAR2(3 CHAR)
        public string UFDescarga { get; set; }                                          //	FK_UFDESCARGA	VARCHAR2(4 CHAR)
        public System.DateTime DataHoraInicio { get; set; }                             //	DATAHORAINICIO	TIMESTAMP(6)
        public string Status { get; set; }                                              //	STATUS	VARCHAR2(30 CHAR)
        public DateTime? DataHoraAutorizacao { get; set; }                              //	DATAHORAAUTORIZACAO	TIMESTAMP(4)
        public decimal ValorCarga { get; set; }                                         //	VALORCARGA	NUMBER(15,2)
        public string UnidMedida { get; set; }                                          //	FK_UNIDMEDIDA	VARCHAR2(1 CHAR)
        public decimal PesoBruto { get; set; }                                          //	PESOBRUTOCARGA	NUMBER(11,4)
        public string FormaEmissao { get; set; }                                        //	CODTIPOEMISSAO	VARCHAR2(1 CHAR)
        public string TipoTransp { get; set; }                                          //	TIPOTRANSP	VARCHAR2(150 CHAR)
        public string Chave { get; set; }                                               //	CHAVE	VARCHAR2(100 CHAR)
        public string Protocolo { get; set; }                                           //	PROTOCOLOAUT	VARCHAR2(20 CHAR)
        public string CSTAT { get; set; }                                               //	CSTAT	VARCHAR2(10 CHAR)
        public string Justificativa { get; set; }                                       //	JUSTIFICATIVA	VARCHAR2(255 CHAR)
        public string InfAdicional { get; set; }                                        //	INFADICIONAIS	VARCHAR2(255 CHAR)
        public string InfAdFisco { get; set; }                                          //	INFADFISCO	VARCHAR2(255 CHAR)
        public DateTime? DataHoraEncerra { get; set; }                                  //	DATAHORAENCERRA	TIMESTAMP(6)
        public string MunicipioEncerra { get; set; }                                    //	MUNICIPIOENCERRA	VARCHAR2(50 CHAR)
        /// <summary>
        /// This property is PaisEncerra, but its trailing comment names PAISCARGA.
        /// </summary>
        public string PaisEncerra { get; set; }                                         //	PAISCARGA	VARCHAR2(3 CHAR)
        public string UFEncerra { get; set; }                                           //	UFENCERRA	VARCHAR2(4 CHAR)
        public string UsuarioEncerra { get; set; }                                      //	USUARIOENCERRA	VARCHAR2(6 CHAR)
        public string CNPJAUTORIZADO1 { get; set; }                                     //	CNPJAUTORIZADO1	VARCHAR2(25 CHAR)
        public string CNPJAUTORIZADO2 { get; set; }                                     //	CNPJAUTORIZADO2	VARCHAR2(25 CHAR)
        public string CNPJAUTORIZADO3 { get; set; }                                     //	CNPJAUTORIZADO3	VARCHAR2(25 CHAR)
        /// <summary>
        /// RNTRC is an int while its column is NUMBER(15), so any value above int.MaxValue
        /// (2147483647) cannot be held.
        /// </summary>
        public int RNTRC { get; set; }                                                  //	RNTRC	NUMBER(15)
        public string CIOT { get; set; }                                                //	CIOT	VARCHAR2(20 CHAR)
        public string CIOTCNPJ { get; set; }                                            //	CIOTCNPJ	VARCHAR2(20 CHAR)
        public string CODAGPORTO { get; set; }                                          //	CODAGPORTO	VARCHAR2(20 CHAR)
        public string CPFCONDUTOR1 { get; set; }                                        //	CPFCONDUTOR1	VARCHAR2(20 CHAR)
        public string NOMECONDUTOR1 { get; set; }                                       //	NOMECONDUTOR1	VARCHAR2(100 CHAR)
        public string CPFCONDUTOR2 { get; set; }                                        //	CPFCONDUTOR2	VARCHAR2(20 CHAR)
        public string NOMECONDUTOR2 { get; set; }                                       //	NOMECONDUTOR2	VARCHAR2(100 CHAR)
        public string CPFCONDUTOR3 { get; set; }                                        //	CPFCONDUTOR3	VARCHAR2(20 CHAR)
        public string NOMECONDUTOR3 { get; set; }                                       //	NOMECONDUTOR3	VARCHAR2(100 CHAR)
        public DateTime? DataSaida { get; set; }                                        //	DATASAIDA	TIMESTAMP(4)
        public int? Fantasma { get; set; }                                              // FANTASMA NUMBER(1)
        // Campos Preenchidos na Busca
        public List<MdfeMunicipiosCarga> MdfeMunicipiosCargas;                          //	Campos Preenchidos na Busca
        public List<MdfeLacre> MdfeLacres;                                              //	Campos Preenchidos na Busca
        public List<MdfeNotaDescarga> MdfeNotaDescargas;                                //	Campos Preenchidos na Busca
        public List<MdfeUFPercurso> MdfeUFPercursos;                                    //	Campos Preenchidos na Busca
        public List<MdfeValePedagio> MdfeValePedagios;                                  //	Campos Preenchidos na Busca
        public List<MdfeVeiculo> MdfeVeiculos;                                          //	Campos Preenchidos na Busca

        /// <summary>
        /// Defaults describe a new domestic manifest from MG: status "N", not yet authorized, not
        /// closed, and emitted in form "1".
        /// </summary>
        public Mdfe() {
            Seq = 0;
            Filial = new Filial();
            Serie = new SerieNota();
            Numero = 0;
            Modalidade = "1";
            DataEmissao = DateTime.Now;
            // The country is stored as the name "BRASIL" even though the column allows only 3
            // characters.
            PaisCarga = "BRASIL";
            UFCarga = "MG";
            PaisDescarga = "BRASIL";
            UFDescarga = "MG";
            DataHoraInicio = DateTime.Now;
            Status = "N";
            // Authorization, closing and departure values stay null until those events happen. The
            // code checks for null to tell that they have not happened.
            DataHoraAutorizacao = null;
            ValorCarga = 0;
            // UnidMedida defaults to "01", two characters, while its column is VARCHAR2(1).
            UnidMedida = "01";
            PesoBruto = 0;
            FormaEmissao = "1";
            TipoTransp = "";
            Chave = "";
            Protocolo = "";
            CSTAT = "";
            Justificativa = "";
            InfAdicional = "";
            InfAdFisco = "";
            DataHoraEncerra = null;
            // Unlike most string fields, the closing fields start as null, not empty.
            MunicipioEncerra = null;
            PaisEncerra = null;
            UFEncerra = null;
            UsuarioEncerra = null;
            CNPJAUTORIZADO1 = "";
            CNPJAUTORIZADO2 = "";
            CNPJAUTORIZADO3 = "";
            RNTRC = 0;
            CIOT = "";
            CIOTCNPJ = "";
            CODAGPORTO = "";
            CPFCONDUTOR1 = "";
            NOMECONDUTOR1 = "";
            CPFCONDUTOR2 = "";
            NOMECONDUTOR2 = "";
            CPFCONDUTOR3 = "";
            NOMECONDUTOR3 = "";
            DataSaida = null;
            // Fantasma is nullable but starts at 0, not null.
            Fantasma = 0;
            MdfeMunicipiosCargas = new List<MdfeMunicipiosCarga>();
            MdfeLacres = new List<MdfeLacre>();
            MdfeNotaDescargas = new List<MdfeNotaDescarga>();
            MdfeUFPercursos = new List<MdfeUFPercurso>();
            MdfeValePedagios = new List<MdfeValePedagio>();
            MdfeVeiculos = new List<MdfeVeiculo>();

        }
    }
}
