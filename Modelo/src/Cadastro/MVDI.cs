using System;
using System.Collections.Generic;

namespace Modelo.Cadastro
{
    /// <summary>
    /// Import declaration data for a note. The constructor sets the same defaults as the
    /// initialisers and creates Adicoes.
    /// </summary>
    public class MVDI
    {


        public int SeqNota { get; set; }
        public long NumeroDI { get; set; } = 0;
        public string TipoDI { get; set; } = "N";
        public DateTime DataDI { get; set; } = DateTime.Now.Date;
        public string LocalDesembaraco { get; set; } = "";
        public string UfDesembaraco { get; set; } = "MG";
        public DateTime DataDesembaraco { get; set; } = DateTime.Now.Date;
        public string CodigoExportador { get; set; } = "";
        public decimal ValorServico { get; set; } = 0;

        public decimal ValorBasePis { get; set; } = 0;

        public decimal ValorPis { get; set; } = 0;
        /// <summary>
        /// No initialiser, so this stays DateTime.MinValue until set, unlike DataDI.
        /// </summary>
        public DateTime DataPagPis { get; set; }


        public decimal ValorBaseCofins { get; set; } = 0;
        public decimal ValorCofins { get; set; } = 0;
        public DateTime DataPagCofins { get; set; }

        public string LocalExecucaoServico { get; set; } = "1";//1 - Rec Federal, 2 - Rec RF das Nasc. , 3 - Alf. Pt. Fontoura
        public string DrawBack { get; set; } = "";//101 - Exportação Direta, 102 - Exportação Indireta
        public string Carimbo { get; set; } = "";//001 - micro, 001E - Micro empres. Deb.; 002 - peq.Empr; 002E - Peq.Empr.Deb.; 003 - Emp.Lucro Pres
        public string RegimeEspecial { get; set; } = "";//10 - Empresas COmerciantes 20 Établlissmets Industriais 30 - Viajantes (Fabricante)
        /// <summary>
        /// Two-digit text code. The default "03" follows the leading-zero form, not the single
        /// digits in the note on this line.
        /// </summary>
        public string ViaTransp { get; set; } = "03";// 1 - Mar. 2 Fluvial, 3 Aéreo 4 Marítimo
        public decimal ValorAFRMM { get; set; } = 0;//Valor da AFRMM – Adicional ao Frete para Renovação da Marinha Mercante (Recursos para Construção e Recuperação de Navios de Bandeira Nacional)
        public string FormaIntermediacao { get; set; } = "01";
        public string CnpjAdquirente { get; set; } = "";
        public string UfAdquirente { get; set; } = "MG";

        /// <summary>
        /// Field without an initialiser. Only the constructor makes it non-null, so every
        /// construction path must go through MVDI().
        /// </summary>
        public List<MVDIAdicao> Adicoes;

        public MVDI()
        {
            // new int() is 0.
            SeqNota = new int();
            NumeroDI = 0;
            TipoDI = "N";
            DataDI = DateTime.Now.Date;
            LocalDesembaraco = "";
            UfDesembaraco = "MG";
            DataDesembaraco = DateTime.Now.Date;
            CodigoExportador = "";
            ValorServico = 0;
            ValorBasePis = 0;
            ValorPis = 0;
            ValorBaseCofins = 0;
            ValorCofins = 0;
            LocalExecucaoServico = "1";//1 - Rec Federal, 2 - Rec RF das Nasc. , 3 - Alf. Pt. Fontoura
            DrawBack = "";//101 - Exportação Direta, 102 - Exportação Indireta
            Carimbo = "";//001 - micro, 001E - Micro empres. Deb.; 002 - peq.Empr; 002E - Peq.Empr.Deb.; 003 - Emp.Lucro Pres
            RegimeEspecial = "";//10 - Empresas COmerciantes 20 Établlissmets Industriais 30 - Viajantes (Fabricante)
            ViaTransp = "03";// 1 - Mar. 2 Fluvial, 3 Aéreo 4 Marítimo
            ValorAFRMM = 0;//Valor da AFRMM – Adicional ao Frete para Renovação da Marinha Mercante (Recursos para Construção e Recuperação de Navios de Bandeira Nacional)
            FormaIntermediacao = "01";
            CnpjAdquirente = "";
            UfAdquirente = "MG";
            Adicoes = new List<MVDIAdicao>();
        }

    }

    /// <summary>
    /// One addition of the declaration. Item ties it to a note item.
    /// </summary>
    public class MVDIAdicao
    {
        public int Item { get; set; }

        public int NumeroAdicao { get; set; }
        public string CodFabricante { get; set; }
        public decimal ValorDesconto { get; set; }
    }

}
