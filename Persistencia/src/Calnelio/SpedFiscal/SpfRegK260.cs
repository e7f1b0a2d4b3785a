/*
 * Holds one K260 record from the EFD Fiscal K block with its storage keys; it can be created empty
 * or built from a parsed RegistroK260 plus a parent id, hash and line number.
 */
using FiscalBr.EFDFiscal.BlocoK;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Classe para armazenar os dados do registro K260
    /// </summary>
    public class SpfRegK260
    {

        public Int64 ID { get; set; }
        public Int64 ID_PAI { get; set; }
        public Int64 LINHA { get; set; }
        public Int64 HASH { get; set; }

        //Campos do SPED
        public string REG { get; set; }
        public string COD_OP_OS { get; set; }
        public string COD_ITEM { get; set; }
        public DateTime? DT_SAIDA { get; set; }
        public decimal? QTD_SAIDA { get; set; }
        public DateTime? DT_RET { get; set; }
        public decimal? QTD_RET { get; set; }


        public SpfRegK260()
        {

        }

        /// <summary>
        /// ID starts at 0. Convert.ToDateTime and Convert.ToDecimal give DateTime.MinValue and 0
        /// for a null source, so DT_SAIDA, QTD_SAIDA and QTD_RET never come out null here, while
        /// DT_RET is copied as is.
        /// </summary>
        public SpfRegK260(RegistroK260 spedObj ,Int64 idPai, Int64 hash, Int64 linha) 
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;

            REG = Convert.ToString(spedObj.Reg) ;
            COD_OP_OS = Convert.ToString(spedObj.CodOpOS);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            DT_SAIDA = Convert.ToDateTime(spedObj.DtSaida);
            QTD_SAIDA = Convert.ToDecimal(spedObj.QtdSaida);
            DT_RET = spedObj.DtRet;
            QTD_RET = Convert.ToDecimal(spedObj.QtdRet);

        }

    }
}
