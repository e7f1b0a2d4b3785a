using FiscalBr.EFDFiscal.BlocoC;
using System;
using System.ComponentModel.DataAnnotations;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Nome da classe: SpfRegC890
    /// Identificação na classe principal: Encapsulamento do registro C890 do Sped Fiscal
    /// Descrição da classe: Encapsula as informações do registro C890 do Sped Fiscal
    /// Objetivo: Permitir o manejo das informações do registro C890 do Sped Fiscal
    /// </summary> 
    public class SpfRegC890
    {
        #region Campos

        /// <summary>
        /// ID do objeto
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// ID do objeto Pai
        /// </summary>
        public long ID_PAI { get; set; }

        /// <summary>
        /// Linha do registro
        /// </summary>
        public long LINHA { get; set; }

        /// <summary>
        /// Hash único do registro
        /// </summary>
        public long HASH { get; set; }

        /// <summary>
        /// REG: C890 		 - Texto com comprimento máximo variável entre 4 e 4
        /// </summary>
        public string REG { get; set; }

        /// <summary>
        /// CST_ICMS: Código da Situação Tributária, conforme a Tabela indicada no item 4.3.1 			 - Texto com comprimento máximo variável entre 3 e null
        /// </summary>
        public string CST_ICMS { get; set; }

        /// <summary>
        /// CFOP: Código Fiscal de Operação e Prestação conforme Tabela indicada no item 4.2.2. 			 - Texto com comprimento máximo variável entre 4 e null
        /// </summary>
        public string CFOP { get; set; }

        /// <summary>
        /// ALIQ_ICMS: Alíquota do ICMS 			 - Campo Decimal com indicador máximo de 6
        /// </summary>
        public decimal? ALIQ_ICMS { get; set; }

        /// <summary>
        /// VL_OPR: Valor da operação na combinação de CFOP, CST e alíquota do ICMS. 			 - Campo Decimal com indicador máximo de 20
        /// </summary>
        public decimal? VL_OPR { get; set; }

        /// <summary>
        /// VL_BC_ICMS: Valor da base de cálculo do ICMS 			 - Campo Decimal com indicador máximo de 20
        /// </summary>
        public decimal? VL_BC_ICMS { get; set; }

        /// <summary>
        /// VL_ICMS: Valor do ICMS 			 - Campo Decimal com indicador máximo de 20
        /// </summary>
        public decimal? VL_ICMS { get; set; }

        /// <summary>
        /// COD_OBS: Código da observação
        /// </summary>
        public string COD_OBS { get; set; }
        #endregion

        #region Construtores

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public SpfRegC890()
        {

        }

        /// <summary>
        /// Construtor utilizado para importar registro de outra versão do leiaute
        /// </summary>
        public SpfRegC890(RegistroC890 spedObj, long idPai, long hash, long linha)
        {
            // ID is left at 0 here. idPai, hash and linha are stored exactly as passed, so the
            // caller decides the parent link, the line position and the hash.
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            // Every text field goes through Convert.ToString, so the source values do not have to
            // be strings already.
            this.REG = Convert.ToString(spedObj.Reg);
            this.CST_ICMS = Convert.ToString(spedObj.CstIcms);
            this.CFOP = Convert.ToString(spedObj.Cfop);
            // Convert.ToDecimal always returns a non-null decimal, so after this constructor
            // ALIQ_ICMS, VL_OPR, VL_BC_ICMS and VL_ICMS are never null even though the properties
            // allow it. A null source value becomes 0.
            this.ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            this.VL_OPR = Convert.ToDecimal(spedObj.VlOpr);
            this.VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            this.VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            this.COD_OBS = Convert.ToString(spedObj.CodObs);
        }

        #endregion
    }
}
