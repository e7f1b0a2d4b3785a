/*
 * Defines a text record holding a code and body, and TextoInsercao, a set of named string fields
 * for document, party, tax and free-entry values.
 */
namespace Modelo.Cadastro
{
    public class Texto
    {
        /// <summary>
        /// The default code comes from Generico.Texto, so a new Texto has that code and an empty
        /// body.
        /// </summary>
        public string Codigo { get; set; } = Generico.Texto;
        public string Corpo { get; set; } = "";
        public Texto()
        {

        }
    }

    /// <summary>
    /// Every property starts as an empty string, not null, so string operations on an untouched
    /// instance do not throw NullReferenceException. Numeric and date values such as BaseICMS,
    /// AliquotaFCP or DataDocumento are held as text, so their formatting is up to whoever fills
    /// them.
    /// </summary>
    public class TextoInsercao
    {
        public string Texto { get; set; } = "";
        public string Documento { get; set; } = "";
        public string DataDocumento { get; set; } = "";
        public string NomeCarteira { get; set; } = "";
        public string NomeAgente { get; set; } = "";
        public string Historico { get; set; } = "";
        public string Observacao { get; set; } = "";
        public string Nota { get; set; } = "";
        /// <summary>
        /// Tax values come as base, value and rate groups for ICMS, FCP, FCP-ST and the Simples
        /// national credit, all as text.
        /// </summary>
        public string BaseIPI { get; set; } = "";
        public string ValorIPI { get; set; } = "";
        public string ValorCOFINS { get; set; } = "";
        public string NotaSimbolica { get; set; } = "";
        public string DataNotaSimbolica { get; set; } = "";
        public string ValorNotaSimbolica { get; set; } = "";
        public string CampoDigitavel1 { get; set; } = "";
        public string CampoDigitavel2 { get; set; } = "";
        public string CampoDigitavel3 { get; set; } = "";
        public string CampoDigitavel4 { get; set; } = "";
        public string NomeProduto { get; set; } = "";
        public string NomeVendedor { get; set; } = "";
        public string NomeCliente { get; set; } = "";
        public string NomeFornecedor { get; set; } = "";
        public string NomeNatureza { get; set; } = "";
        public string NomeCCusto { get; set; } = "";
        public string STEntrada { get; set; } = "";
        public string ValorImpostoPresumido { get; set; } = "";
        public string BaseICMS { get; set; } = "";
        public string ValorICMS { get; set; } = "";
        public string AliquotaICMS { get; set; } = "";
        public string ValorDesoneracaoICMS { get; set; } = "";
        public string BaseFCP { get; set; } = "";
        public string ValorFCP { get; set; } = "";
        public string AliquotaFCP { get; set; } = "";
        public string BaseFCPST { get; set; } = "";
        public string ValorFCPST { get; set; } = "";
        public string AliquotaFCPST { get; set; } = "";
        public string CodEnderecoEntrega { get; set; } = "";
        public string BaseSimplesCredNacional { get; set; } = "";
        public string ValorSimplesCredNacional { get; set; } = "";
        public string AliquotaSimplesCredNacional { get; set; } = "";
        public TextoInsercao()
        {

        }
    }
}
