using System;


using System.ComponentModel.DataAnnotations;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// classe modelo - [dbo].[SpfRegE115]
    /// </summary>
    public class SpfRegE115
    {
        /// <summary>
        /// Chave de identificação IDENTITY
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// SpfRegE112ID - dbo.SpfRegE112.SpfRegE112ID
        /// </summary>
        public long ID_PAI { get; set; }
        /// <summary>
        /// Linha do arquivo
        /// </summary>
        public long LINHA { get; set; }
        /// <summary>
        /// hash do arquivo arquivo.
        /// </summary>
        public long HASH { get; set; }
        /// <summary>
        /// Tipo do arquivo.
        /// NVARCHAR (100)
        /// </summary>
        public string REG { get; set; }
        /// <summary>
        /// NVARCHAR (100)
        /// </summary>
        public string COD_INF_ADIC { get; set; }
        /// <summary>
        /// Nullable so that a NULL column can be represented. The constructor that reads the SPED
        /// record always assigns a value.
        /// </summary>
        public decimal? VL_INF_ADIC { get; set; }
        /// <summary>
        /// NVARCHAR (100)
        /// </summary>
        public string DESCR_COMPL_AJ { get; set; }

        /// <summary>
        /// Construtor padrão - inicia todos os valores
        /// </summary>
        public SpfRegE115()
        {
        } // public SpfRegE115()
        /// <summary>
        /// Carrega a instancia da classe SpfRegE115 pela classe spedObj derivada de [RegistroBaseSped]
        /// </summary>
        /// <param name="spedObj">Referência à classe spedObj derivada de [RegistroBaseSped]</param>
        /// <param name="idPai">Referência ao registro pai dbo.SpfRegE112.SpfRegE112ID</param>
        /// <param name="hash">Referência ao hash do arquivo</param>
        /// <param name="linha">Referência à linha do arquivo</param>
        public SpfRegE115(FiscalBr.EFDFiscal.BlocoE.RegistroE115 spedObj, long idPai, long hash, long linha)
        {
            // ID stays 0 until the database assigns the IDENTITY value on insert.
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.COD_INF_ADIC = Convert.ToString(spedObj.CodInfAdic);
            // Convert.ToDecimal turns a null source into 0. VL_INF_ADIC is therefore never null
            // for records built by this constructor, even though the property is nullable.
            this.VL_INF_ADIC = Convert.ToDecimal(spedObj.VlInfAdic);
            this.DESCR_COMPL_AJ = Convert.ToString(spedObj.DescrComplAj);
        } // public SpfRegE115(FiscalBr.EFDFiscal.BlocoE.RegistroE115 spedObj)
    } // public class SpfRegE115
}
