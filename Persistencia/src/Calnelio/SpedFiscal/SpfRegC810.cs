/*
 * Holds one RegistroC810 item as a flat record of columns plus the ID_PAI, LINHA and HASH values
 * supplied by the caller. It is built either empty, so properties can be set one by one, or from a
 * RegistroC810 parsed elsewhere.
 */
using System;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC810
    {    // Métodos Construtores
         //---------------------------------------------------------------------------------
        public SpfRegC810()
        {

        }

        /// <summary>
        /// Copies the RegistroC810 fields through Convert into the column properties; idPai, hash
        /// and linha are stored exactly as the caller passes them.
        /// </summary>
        public SpfRegC810(RegistroC810 spedObj, long idPai, long hash, long linha)
        {
            ID = 0; // Chave ID único da tabela é responsabilidade do BD
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            //Inicializando...

            REG = Convert.ToString(spedObj.Reg);
            NUM_ITEM = Convert.ToString(spedObj.NumItem);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            // QTD and VL_ITEM are nullable, but Convert.ToDecimal returns a plain decimal, so
            // after this constructor both always hold a value.
            QTD = Convert.ToDecimal(spedObj.Qtd);
            UNID = Convert.ToString(spedObj.Unid);
            VL_ITEM = Convert.ToDecimal(spedObj.VlItem);
            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            CFOP = Convert.ToString(spedObj.Cfop);
        }

        // Propriedades
        //---------------------------------------------------------------------------------
        public long ID { get; set; } // ID é chave única da tabela, não deve ser utilizada como chave estrangeira
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string NUM_ITEM { get; set; }
        public string COD_ITEM { get; set; }
        public decimal? QTD { get; set; }
        public string UNID { get; set; }
        public decimal? VL_ITEM { get; set; }
        public string CST_ICMS { get; set; }
        public string CFOP { get; set; }
    }
}
