using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Model for the C320 record, built from FiscalBr's RegistroC320 parsed out of the tax file.
    /// </summary>
    public class SpfRegC320
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }

        //PROPRIEDADES DO REGISTRO C320
        //----------------------------------------------
        public string REG        { get; set; } //TIPO C320
        public string CST_ICMS   { get; set; } //CST DO ICMS
        public string CFOP       { get; set; } //CFOP - CÓDIGO FISCAL DE OPERAÇÕES
        public decimal? ALIQ_ICMS { get; set; }//ALÍQUOTA DE ICMS
        public decimal? VL_OPR    { get; set; } //VALOR DA OPERAÇÃO
        public decimal? VL_BC_ICMS  { get; set; } //BASE DE CALCULO DO ICMS
        public decimal? VL_ICMS   { get; set; } //VALOR DE ICMS DEBITADO OU CREDITADO
        public decimal? VL_RED_BC { get; set; } //VALOR DA REDUÇÃO DA BASE DE CALCULO DE ICMS
        public string COD_OBS    { get; set; } //CÓDIGO DA OBSERVAÇÃO DO LANÇAMENTO FISCAL (CÓDIGO 008 DA TABELA 5.8)


        //CONSTRUTOR PADRÃO (VAZIO)
        public SpfRegC320() { }

        //CONTRUTOR COM O OBJETO SPED MAIS O ID PAI, MAIS O HASH GERADOR DO REGISTRO E LINHA NO ARQUIVO SPED
        public SpfRegC320(RegistroC320 spedObj, long idPai, long hash, long linha)
        {
            // ID stays 0 until the row is stored and the database assigns one.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            //
            REG = Convert.ToString(spedObj.Reg);
            CST_ICMS    = Convert.ToString(spedObj.CstIcms);
            CFOP        = Convert.ToString(spedObj.Cfop);
            // Convert.ToDecimal yields 0 for a null source, so a missing value becomes 0 rather
            // than null even though the property is nullable.
            ALIQ_ICMS   = Convert.ToDecimal(spedObj.AliqIcms);
            VL_OPR      = Convert.ToDecimal(spedObj.VlOpr);
            VL_BC_ICMS  = Convert.ToDecimal(spedObj.VlBcIcms);
            VL_ICMS     = Convert.ToDecimal(spedObj.VlIcms);
            VL_RED_BC   = Convert.ToDecimal(spedObj.VlRedBc);
            COD_OBS     = Convert.ToString(spedObj.CodObs);
        }
    }
}
