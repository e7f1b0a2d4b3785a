// Stand-in for the lookups of the remote APIs: the postal code base (CEPClient.ConsultaCEPAsync),
// the tax authority's register of taxpayers (NfeClient.ConsultarCad) and its GTIN register
// (GtinClient.ConsultarGtin), answered from the data files dados/ceps.txt, cadastro.txt and
// gtin.txt in the shapes RetornoCep, RespCadastro and RespGtin.
namespace WebApi
{
    sealed class Consultas
    {
        readonly List<string[]> ceps, cadastro, gtins;

        public Consultas(string dados)
        {
            ceps = Servidor.LeDados(Path.Combine(dados, "ceps.txt"));
            cadastro = Servidor.LeDados(Path.Combine(dados, "cadastro.txt"));
            gtins = Servidor.LeDados(Path.Combine(dados, "gtin.txt"));
        }

        /// <summary>
        /// GET api/consulta/cep/{cep}. CEPClient reads camel-case names: resultado 0 with the
        /// address in listaEnderecos, or resultado 1 and erro.
        /// </summary>
        public (int, object) Cep(string cep)
        {
            string digitos = cep.Replace("-", "");
            if (digitos.Length != 8 || !digitos.All(char.IsDigit))
                return (400, new { resultado = 1, erro = $"CEP inválido: {cep}. Informe os 8 dígitos.", listaEnderecos = (object)null });
            // cep;logradouro;complemento;bairro;municipio;uf;ibge;ddd
            var l = ceps.FirstOrDefault(c => c[0] == digitos);
            if (l == null)
                return (404, new { resultado = 1, erro = $"CEP {digitos} não encontrado.", listaEnderecos = (object)null });
            var endereco = new { cep = l[0], logradouro = l[1], complemento = l[2], bairro = l[3], municipio = l[4], uf = l[5], ibge = l[6], ddd = l[7] };
            return (200, new { resultado = 0, erro = "", listaEnderecos = new[] { endereco } });
        }

        /// <summary>
        /// GET api/nfe/ConsultaCad/{cnpjEmitente}/{uf}/{documento}/{CNPJ|CPF|IE}: the taxpayer of
        /// that document registered in that state, as RespCadastro (retornoCad, retornoDfe).
        /// </summary>
        public (int, object) Cadastro(string cnpjEmitente, string uf, string documento, string tipo)
        {
            string erro = Servidor.CnpjDaRota(cnpjEmitente) == null ? $"CNPJ do emitente inválido: {cnpjEmitente}."
                : tipo == "CNPJ" && !DocumentoValido(documento, 14, 9) ? $"CNPJ {documento} inválido."
                : tipo == "CPF" && !DocumentoValido(documento, 11, 11) ? $"CPF {documento} inválido."
                : tipo == "IE" && !documento.All(char.IsDigit) ? $"IE {documento} inválida."
                : null;
            if (erro != null)
                return (400, new { retornoCad = (object)null, retornoDfe = Servidor.Falha(erro) });
            // cnpjcpf;ie;uf;nome;fantasia;cnae;regime;situacao;inicio;logradouro;numero;complemento;bairro;municipio;codmun;cep
            var l = cadastro.FirstOrDefault(c => c[tipo == "IE" ? 1 : 0] == documento && string.Equals(c[2], uf, StringComparison.OrdinalIgnoreCase));
            if (l == null)
                return (404, new { retornoCad = (object)null, retornoDfe = Servidor.Falha($"Nenhum contribuinte com {tipo} {documento} cadastrado na UF {uf}.") });
            var cad = new
            {
                Cep = l[15], Cnae = l[5], CnpjCpf = l[0], Ie = l[1], IeAtual = l[1], IeUnica = "", Uf = l[2], Arquivo = "",
                CodMunicipio = l[14], CodSituacao = l[7], DataIniAtiv = l[8], DataUltSit = (string)null, Nome = l[3], NomeFantasia = l[4],
                Numero = int.TryParse(l[10], out int numero) ? numero : 0, Bairro = l[12], Complemento = l[11], Logradouro = l[9],
                Municipio = l[13], RegimeApuracao = l[6]
            };
            return (200, new { retornoCad = cad, retornoDfe = new { Resultado = 0, Erro = "" } });
        }

        /// <summary>
        /// GET api/gtin/Consulta/{cnpjEmitente}/{gtin}: the product registered under that GTIN, as
        /// RespGtin (retornoGtin, retornoDfe). A GTIN whose check digit fails is refused.
        /// </summary>
        public (int, object) Gtin(string cnpjEmitente, string gtin)
        {
            string erro = Servidor.CnpjDaRota(cnpjEmitente) == null ? $"CNPJ do emitente inválido: {cnpjEmitente}."
                : !GtinValido(gtin) ? $"GTIN {gtin} inválido."
                : null;
            if (erro != null)
                return (400, new { retornoGtin = (object)null, retornoDfe = Servidor.Falha(erro) });
            // gtin;nome;ncm;cest
            var l = gtins.FirstOrDefault(g => g[0].PadLeft(14, '0') == gtin.PadLeft(14, '0'));
            if (l == null)
                return (404, new { retornoGtin = (object)null, retornoDfe = Servidor.Falha($"GTIN {gtin} não encontrado no cadastro.") });
            var produto = new { Cest = l[3], Ncm = l[2], DhResp = Servidor.Agora(), TpGtin = l[0].Length.ToString(), Nome = l[1] };
            return (200, new { retornoGtin = produto, retornoDfe = new { Resultado = 0, Erro = "" } });
        }

        /// <summary>A CNPJ (weights 2 to 9) or CPF (weights 2 to 11) with both check digits right.</summary>
        static bool DocumentoValido(string doc, int tamanho, int pesoMaximo) =>
            doc.Length == tamanho && doc.All(char.IsDigit)
            && Servidor.Modulo11(doc.Substring(0, tamanho - 2), pesoMaximo) == doc[tamanho - 2] - '0'
            && Servidor.Modulo11(doc.Substring(0, tamanho - 1), pesoMaximo) == doc[tamanho - 1] - '0';

        /// <summary>GTIN-8, 12, 13 or 14 with its GS1 check digit: weights 3 and 1 from the right, modulo 10.</summary>
        static bool GtinValido(string gtin)
        {
            if (!(gtin.Length is 8 or 12 or 13 or 14) || !gtin.All(char.IsDigit)) return false;
            int soma = 0;
            for (int i = gtin.Length - 2, peso = 3; i >= 0; i--, peso = 4 - peso)
                soma += (gtin[i] - '0') * peso;
            return (10 - soma % 10) % 10 == gtin[gtin.Length - 1] - '0';
        }
    }
}
