/*
 * Holds one Registro1255 from FiscalBr's EFDFiscal block 1 as flat properties that match its table
 * columns. It can be built from the library object together with the parent ID, hash and line
 * number of the record.
 */
namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1255
    {
        #region Propriedades
        public long ID { get; set; }
        public long ID_PAI { get; set; }

        public long LINHA { get; set; }

        public long HASH { get; set; }

        public string REG { get; set; }

        public string COD_MOT_REST_COMPL { get; set; }

        public decimal? VL_CREDITO_ICMS_OP_MOT { get; set; }

        public decimal? VL_ICMS_ST_REST_MOT { get; set; }

        public decimal? VL_FCP_ST_REST_MOT { get; set; }

        public decimal? VL_ICMS_ST_COMPL_MOT { get; set; }

        public decimal? VL_FCP_ST_COMPL_MOT { get; set; }

        #endregion

        #region Construtores
        public SpfReg1255()
        {

        }

        /// <summary>
        /// Copies the source register field by field. ID stays 0 because the database row ID is not
        /// known yet. The five amounts always receive a value here, because Convert.ToDecimal
        /// returns a non-nullable decimal, so this path never stores null in them.
        /// </summary>
        public SpfReg1255(FiscalBr.EFDFiscal.Bloco1.Registro1255 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = System.Convert.ToString(spedObj.Reg);
            COD_MOT_REST_COMPL = System.Convert.ToString(spedObj.CodMotRestCompl);
            VL_CREDITO_ICMS_OP_MOT = System.Convert.ToDecimal(spedObj.VlCreditoIcmsOpMot);
            VL_ICMS_ST_REST_MOT = System.Convert.ToDecimal(spedObj.VlIcmsStRestMot);
            VL_FCP_ST_REST_MOT = System.Convert.ToDecimal(spedObj.VlFcpStRestMot);
            VL_ICMS_ST_COMPL_MOT = System.Convert.ToDecimal(spedObj.VlIcmsStComplMot);
            VL_FCP_ST_COMPL_MOT = System.Convert.ToDecimal(spedObj.VlFcpStComplMot);
        }
        #endregion
    }
}
