using System;
using FiscalBr.Common.Sped;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Registro 1710
    /// </summary>
    public class SpfReg1710
    {
        /// <summary>
        /// ID de Controle
        /// </summary>
        public Int64 ID { get; set; }

        /// <summary>
        /// ID do registro Pai
        /// </summary>
        public Int64 ID_PAI { get; set; }

        /// <summary>
        /// Número da linha no arquivo
        /// </summary>
        public Int64 LINHA { get; set; }

        /// <summary>
        /// Código de controle para conferencia com registro no banco
        /// </summary>
        public Int64 HASH { get; set; }

        /// <summary>
        /// Record type code taken from the parsed line.
        /// </summary>
        public String REG { get; set; }

        /// <summary>
        /// Número do documento inicial
        /// </summary>
        public String NUM_DOC_INI { get; set; }

        /// <summary>
        /// Número do documento final
        /// </summary>
        public String NUM_DOC_FIN { get; set; }

        public SpfReg1710() { }

        /// <summary>
        /// Builds an unsaved record from a parsed 1710 line; ID stays 0 until the database assigns
        /// one on insert. idPai links the record to its parent, and linha is its position in the
        /// file.
        /// </summary>
        public SpfReg1710(FiscalBr.EFDFiscal.Bloco1.Registro1710 spedObj, Int64 idPai, Int64 hash, Int64 linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            // Convert.ToString yields an empty string rather than null for a null value, so these
            // text fields are not null after construction.
            REG = Convert.ToString(spedObj.Reg);
            NUM_DOC_INI = Convert.ToString(spedObj.NumDocIni);
            NUM_DOC_FIN = Convert.ToString(spedObj.NumDocFin);
        }
    }
}
