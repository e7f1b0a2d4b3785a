using System;
using FiscalBr.EFDFiscal.Bloco0;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Reg 0200 - Tabela de identificação do item da Mercadoria ou serviço - 0205 Alteração da tabela de identificação do item da Mercadoria ou serviço 
    /// </summary>
    public partial class SpfReg0205
    {
        #region Propriedades

        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string DESCR_ANT_ITEM { get; set; }
        public DateTime? DT_INI { get; set; }
        public DateTime? DT_FIM { get; set; }
        public string COD_ANT_ITEM { get; set; }
        #endregion

        #region Construtor

        public SpfReg0205()
        {

        }

        #endregion
    }
}
