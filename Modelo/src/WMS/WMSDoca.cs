/*
 * Links a branch to its entrance and exit addresses, each starting as a fresh default instance.
 */
using Modelo.Cadastro;
 
namespace Modelo.WMS
{
    public class WMSDoca
    {
        public Filial Filial { get; set; } = new Filial();
        public WMSEndereco EnderecoEntrada { get; set; } = new WMSEndereco();
        public WMSEndereco EnderecoSaida { get; set; } = new WMSEndereco();
    }
}
