/*
 * Pairs the NF-e and CC-e XML file paths, both defaulting to empty strings.
 */
namespace DfeClient.NfeClient;

public class ArquivosImpressaoCCe
{
    public string CaminhoXmlNfe { get; set; } = "";
    public string CaminhoXmlCCe { get; set; } = "";
}
