using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// One row of table [dbo].[SpfRegC591]. ID, ID_PAI, LINHA and HASH follow the same rules as
	/// SpfRegC590.
	/// </summary>
	public class SpfRegC591
    {
        public long ID { get; set; } // Identity
        public long ID_PAI { get; set; } // FK
        public long LINHA { get; set; } // Linha no arquivo (ordem)
        public long HASH { get; set; } // Hash para validar se houve mudança dentro do objeto.
        public string REG { get; set; } 
        public decimal? VL_FCP_OP { get; set; } 
        public decimal? VL_FCP_ST { get; set; } 

        public SpfRegC591() { }

        /// <summary>
        /// Construtor para conversão do objeto da biblioteca FiscalBr 
        /// para persistência do objeto SPF_REGC591
        /// </summary>
        /// <param name="spedObj">Objeto de origem da biblioteca FiscalBr</param>
        /// <param name="idPai">Identity PK da Pai(linha acima) masterDetail</param>
        /// <param name="hash">Hash para validar se houve mudança dentro do objeto.</param>
        /// <param name="linha">Linha do arquivo</param>
        public SpfRegC591(FiscalBr.EFDFiscal.BlocoC.RegistroC591 spedObj, long idPai, long hash, long linha)
        {
            // Stays 0 until the database assigns the identity on insert.
            ID = 0; //Identity na gravação do banco.
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            // A null source amount becomes 0 here through Convert.ToDecimal(object), so both
            // amounts are always set on records built by this constructor.
            VL_FCP_OP = Convert.ToDecimal(spedObj.VlFcpOp);
            VL_FCP_ST = Convert.ToDecimal(spedObj.VlFcpSt);
        }

    }
}
