/*
 * Holds one row of values as public read-write auto-properties with no validation or logic, so any
 * caller can set each field on its own and nothing keeps related figures consistent. Unassigned
 * properties keep C# defaults: null for most strings, zero for numbers and DateTime.MinValue for
 * dates.
 */
using System;

namespace TortaVio.Fiscal
{
    public class DetalheAjuste
    {
        /// <summary>
        /// Id starts at 0 until a caller assigns it, so a fresh instance cannot be told apart from
        /// one whose key really is 0.
        /// </summary>
        public int       Id                  { get; set; }
        public string    Filial              { get; set; }
        public string    Fato                { get; set; }
        public string    Nota                { get; set; }
        public string    ChaveDfe            { get; set; }
        public string    Operacao            { get; set; }
        public string    TipoNota            { get; set; }
        public string    Status              { get; set; }
        public string    Cliente             { get; set; }
        public string    Cnpj                { get; set; }
        public string    TipoContribuinte    { get; set; }
        public string    UF                  { get; set; }
        /// <summary>
        /// Both dates default to DateTime.MinValue, and nothing checks that Data and DataEntSai are
        /// set or ordered relative to each other.
        /// </summary>
        public DateTime  Data                { get; set; }
        public DateTime  DataEntSai          { get; set; }
        public int       Item                { get; set; }
        public string    Produto             { get; set; }
        public string    Nome                { get; set; }
        public string    TipoProduto         { get; set; }
        public string    NCM                 { get; set; }
        public string    CodTributacao       { get; set; }
        public string    CFOP                { get; set; }
        public string    Unidade             { get; set; }
        public decimal   Qte                 { get; set; }
        public decimal   Proporcao           { get; set; }
        /// <summary>
        /// QteReal is stored, not computed, so changing Qte or Proporcao leaves it unchanged until
        /// it is assigned too.
        /// </summary>
        public decimal   QteReal             { get; set; }
        public decimal   VrItem              { get; set; }
        public string    RegraFiscal         { get; set; }
        public string    OrigemFiscal        { get; set; }
        public string    CST                 { get; set; }
        public string    DCIcms              { get; set; }
        public decimal   VrBase              { get; set; }
        public decimal   Aliquota            { get; set; }
        /// <summary>
        /// VrImposto is not derived from VrBase and Aliquota here; setting VrBase to 100 and
        /// Aliquota to 18 leaves VrImposto at 0 until it is assigned.
        /// </summary>
        public decimal   VrImposto           { get; set; }
        /// <summary>
        /// The Destacado values are separate properties from VrBase, Aliquota and VrImposto, so the
        /// two sets can hold different numbers for the same row.
        /// </summary>
        public decimal   BaseIcmsDestacado   { get; set; }
        public decimal   AliqIcmsDestacado   { get; set; }
        public decimal   ValorIcmsDestacado  { get; set; }
        public string    CodObs              { get; set; }
        public string    CodAjGravado        { get; set; }
        public string    CodAjFiscal         { get; set; }
        public decimal   AliqAjuste          { get; set; }
        public decimal   VrEstornado         { get; set; }
        /// <summary>
        /// VrAjuste, VrEstornado and AliqAjuste are independent fields, and no rule here ties one
        /// to the others.
        /// </summary>
        public decimal   VrAjuste            { get; set; }
        public string    TipoAjuste          { get; set; }
        public string    CstIpi              { get; set; }
        public string    DCIpi               { get; set; }
        public string    RegraFiscalIpi      { get; set; }
        public decimal   BaseIpi             { get; set; }
        public decimal   AliqIpi             { get; set; }
        public decimal   ValorIpi            { get; set; }
        public decimal   BaseIpiDestacado    { get; set; }
        public decimal   AliqIpiDestacado    { get; set; }
        public decimal   ValorIpiDestacado   { get; set; }
        public string    CstSt               { get; set; }
        public string    DCSt                { get; set; }
        public string    RegraFiscalSt       { get; set; }
        public decimal   BaseSt              { get; set; }
        public decimal   AliqSt              { get; set; }
        public decimal   ValorSt             { get; set; }
        public decimal   BaseStDestacado     { get; set; }
        public decimal   AliqStDestacado     { get; set; }
        public decimal   ValorStDestacado    { get; set; }
        public string    DCPis               { get; set; }
        /// <summary>
        /// CstPis starts as an empty string instead of null, unlike most other strings, so code
        /// reading it before assignment gets "" and can call string members without a null check.
        /// </summary>
        public string    CstPis              { get; set; } = "";
        public decimal   BasePis             { get; set; }
        public decimal   AliqPis             { get; set; }
        public decimal   ValorPis            { get; set; }
        public string    DCCofins            { get; set; }
        /// <summary>
        /// CstCofins also starts as "", matching CstPis.
        /// </summary>
        public string    CstCofins           { get; set; } = "";
        public decimal   BaseCofins          { get; set; }
        public decimal   AliqCofins          { get; set; }
        public decimal   ValorCofins         { get; set; }
        /// <summary>
        /// Declared as long rather than int, so it can hold values beyond the int range used by Id
        /// and Item.
        /// </summary>
        public long      SeqMvImpostos       { get; set; }
    }
}
