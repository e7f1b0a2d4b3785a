using System.ComponentModel;

namespace Modelo.Fiscal.Enums
{
    /// <summary>
    /// Recipient manifestation events of an NF-e. Each value and its Description are the event code
    /// SEFAZ uses (the same codes MVXML stores), so the stored number reads back as the same event.
    /// </summary>
    public enum TipoEventoNFe
    {
        teNaoMapeado = 0,
        [Description("210200")]
        Confirmacao = 210200,
        [Description("210210")]
        Ciencia = 210210,
        [Description("210220")]
        Desconhecimento = 210220,
        [Description("210240")]
        OperNaoRealizada = 210240
    }
}
