using System;
using FiscalBr.EFDFiscal.Bloco0;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Reg 0200 - Tabela de identificação do item da Mercadoria ou serviço - 0205 Alteração da tabela de identificação do item da Mercadoria ou serviço 
    /// </summary>
    public class SpfReg0205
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

        public SpfReg0205(Registro0205 spedObj, long idPai, long hash, long linha)
        {
            // ID 0 marks a record not yet saved; a real ID is expected to be assigned when it is
            // inserted.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            DESCR_ANT_ITEM = Convert.ToString(spedObj.DescrAntItem);
            DT_INI = spedObj.DtIni;
            // DT_FIM is always set to DateTime.MinValue and is not taken from spedObj, so it is
            // never null after this constructor.
            DT_FIM = DateTime.MinValue;
            COD_ANT_ITEM = Convert.ToString(spedObj.CodAntItem);
        }

        #endregion
    }
}
