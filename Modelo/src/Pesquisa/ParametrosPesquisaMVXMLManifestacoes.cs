/*
 * Filter set for the MVXMLManifestacoes search, with clause values for keys, branch, dates and
 * issuer, plus four flags for manifestation kinds. The constructor leaves every clause empty
 * except issuer name and CNPJ, which are set to the Like operator, and it orders by
 * MVXMLManifestacoes.Emissao descending.
 */
using Modelo._Util;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaMVXMLManifestacoes : ParametrosPesquisaBase
    {
        public ValorClausulaSQL NSU { get; set; }
        public ValorClausulaSQL Chave { get; set; }
        public ValorClausulaSQL FilialCodigo { get; set; }
        public ValorClausulaSQL FilialCNPJ { get; set; }
        public ValorClausulaSQL DataEmissao { get; set; }
        public ValorClausulaSQL DataConsulta { get; set; }
        public ValorClausulaSQL EmissorRazaoSocial { get; set; }
        public ValorClausulaSQL EmissorCNPJ { get; set; }
        public bool ManifestadoCiencia { get; set; }
        public bool ManifestadoConfirmacao { get; set; }
        public bool ManifestadoDesconhecimento { get; set; }
        public bool ManifestadoNaoRealizado { get; set; }

        public ParametrosPesquisaMVXMLManifestacoes()
        {
            NSU = new ValorClausulaSQL();
            Chave = new ValorClausulaSQL();
            FilialCodigo = new ValorClausulaSQL();
            FilialCNPJ = new ValorClausulaSQL();
            DataEmissao = new ValorClausulaSQL();
            DataConsulta = new ValorClausulaSQL();
            EmissorRazaoSocial = new ValorClausulaSQL("", _Util.Enums.EnumSQLClausulaOperador.Like);
            EmissorCNPJ = new ValorClausulaSQL("", _Util.Enums.EnumSQLClausulaOperador.Like); 
            // All four manifestation flags start false, so a new instance selects none of them.
            ManifestadoCiencia = false;
            ManifestadoConfirmacao = false;
            ManifestadoDesconhecimento = false;
            ManifestadoNaoRealizado = false;
            Ordenacao = "MVXMLManifestacoes.Emissao DESC";
        }
    }
}
