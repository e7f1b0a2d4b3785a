using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// In-memory form of a D697 row. ID is 0 until the database assigns the identity.
    /// </summary>
    public class SpfRegD697
    {
        /// <summary>
        /// chave primaria,  auto increment
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// id do registro pai
        /// </summary>
        public long ID_PAI { get; set; }

        /// <summary>
        /// numero da linha da nota( como se fosse id )
        /// </summary>
        public long LINHA { get; set; }

        /// <summary>
        /// linha de referencia da nota
        /// </summary>
        public long HASH { get; set; }
        /// <summary>
        /// Texto fixo contendo "D697"
        /// </summary>
        public String? REG { get; set; }
        /// <summary>
        /// Sigla da unidade da federação a que se refere o ajuste
        /// </summary>
        public String? UF { get; set; }
        /// <summary>
        /// VALOR DA BASE DE CÁLCULO DO ICMS SUBSTITUIÇÃO TRIBUTÁRIA.
        /// </summary>
        public Decimal? VL_BC_ICMS_ST { get; set; }
        /// <summary>
        /// VALOR DO IMPOSTO
        /// </summary>
        public Decimal? VL_ICMS_ST { get; set; }

        #region Parse Dados
        public SpfRegD697() { }

        /// <summary>
        /// Cria um Parse para o objeto
        /// </summary>
        /// <param name="spedObj">Registro a ser lido</param>
        /// <param name="idPai">Id do registro pai</param>
        /// <param name="hash">Hash de referencia</param>
        /// <param name="linha">Linha</param>
        public SpfRegD697(FiscalBr.EFDFiscal.BlocoD.RegistroD697 spedObj, long idPai, long hash, long linha)
        {
            //convert dados
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            // Convert.ToString turns a null into an empty string or null depending on the overload
            // resolved for the property type.
            this.REG = Convert.ToString(spedObj.Reg);
            this.UF = Convert.ToString(spedObj.Uf);

            VL_BC_ICMS_ST = spedObj.VlBcIcmsSt;
            VL_ICMS_ST = spedObj.VlIcmsSt;

        }
        #endregion
    }

}
