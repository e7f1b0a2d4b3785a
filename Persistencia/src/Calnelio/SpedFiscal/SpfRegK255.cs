using System;
using FiscalBr.EFDFiscal.BlocoK;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK255
    {
        public Int64 ID { get; set; }
        public Int64 ID_PAI { get; set; }
        public Int64 LINHA { get; set; }
        public Int64 HASH { get; set; }
        public String REG { get; set; }
        public DateTime? DT_CONS { get; set; }
        public String COD_ITEM { get; set; }
        public decimal? QTD { get; set; }
        public String COD_INS_SUBST { get; set; }


        /// <summary>
        /// Construtor vazio
        /// </summary>
        public SpfRegK255()
        {

        }

        /// <summary>
        /// Construtor que importa dados de um objeto SPED Fiscal
        /// </summary>
        /// <param name="spedObj">Objeto SPED</param>
        /// <param name="idPai">ID SPED Pai</param>
        /// <param name="hash">Hash calculado da linha (Utilizado para comparação entre arquivos comparação de linhas modificadas e excluídas)</param>
        /// <param name="linha">Número da linha no arquivo SPED Fiscal</param>
        public SpfRegK255(RegistroK255 spedObj, Int64 idPai, Int64 hash, Int64 linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            // A null DtCons becomes DateTime.MinValue instead of null.
            DT_CONS = Convert.ToDateTime(spedObj.DtCons);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            // A null Qtd becomes 0, and null strings become an empty string, through Convert.
            QTD = Convert.ToDecimal(spedObj.Qtd);
            COD_INS_SUBST = Convert.ToString(spedObj.CodInsSubst);
        }
    }
}
