/*
 * Holds one adjustment record for a tax entry, keyed by SeqMVImposto (a long, while MVImposto.Seq
 * is an int). It carries two groups of amounts: complement values (base, rate, value, others) and
 * retained values (base, rate, value).
 */
using System;

namespace Modelo.Cadastro
{
    public class MVImpostoAjuste
    {
        public long SeqMVImposto { get; set; } = 0;

        public string CodAjFiscal { get; set; } = "";
        /// <summary>
        /// Evaluated once per object at construction: the local date, at midnight, of the day the
        /// object is created.
        /// </summary>
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public string Descricao { get; set; } = "";
        public string CodObs { get; set; } = "";

        //Valores de Complemento 
        private decimal _VrBase = decimal.Zero;
        public decimal VrBase { get { return _VrBase; } set { _VrBase = value; } }

        private decimal _Aliquota = decimal.Zero;
        public decimal Aliquota { get { return _Aliquota; } set { _Aliquota = value; } }

        private decimal _Valor = decimal.Zero;
        public decimal Valor { get { return _Valor; } set { _Valor = value; } }

        private decimal _VrOutros = decimal.Zero;
        public decimal VrOutros { get { return _VrOutros; } set { _VrOutros = value; } }

        //Valores de Retido
        private decimal _VrBaseRet = decimal.Zero;
        public decimal VrBaseRet { get { return _VrBaseRet; } set { _VrBaseRet = value; } }

        private decimal _AliquotaRet = decimal.Zero;
        public decimal AliquotaRet { get { return _AliquotaRet; } set { _AliquotaRet = value; } }

        private decimal _ValorRet = decimal.Zero;
        public decimal ValorRet { get { return _ValorRet; } set { _ValorRet = value; } }

        /// <summary>
        /// All defaults come from the initializers, which run before this empty body, so every
        /// amount starts at zero and every string at "".
        /// </summary>
        public MVImpostoAjuste() { }
    }
}
