/*
 * Catalogs, per bank code, what a contract setup can offer: carteira and variação choices, the API
 * version and scopes, which credential fields apply, and guidance text. Ten static instances are
 * built with object initializers and then gathered in ListaDefinicoesBancos. That list is declared
 * last because C# runs static field initializers in textual order; placed earlier, it would
 * capture null references. Every carteira and variação list begins with a ("", "-") entry as the
 * empty choice. The instances are shared and mutable, so a change made through any reference is
 * seen by every reader.
 */
using System.Collections.Generic;
using Modelo.Configuracao;

namespace Modelo.Financeiro
{
    /// <summary>
    /// One bank's definition, identified only by CodigoBanco; nothing here keeps codes unique
    /// across ListaDefinicoesBancos. ListaCarteiras and ListaVariacoesModalidades have no
    /// initializer and stay null unless set. APIScopes and ListaRecomendacoes start empty, and the
    /// four APIUsa flags start true.
    /// </summary>
    public class CNABContratoDefinicoesBancos
    {
        /// <summary>
        /// Three-digit code kept as a string so leading zeros survive, e.g. "001" or "077".
        /// CNABContrato defaults CodBanco to "001", the code of the first definition below.
        /// </summary>
        public string CodigoBanco { get; set; }

        // Códigos de carteira por banco, muda conforme banco
        public List<CodigoNomeModelo> ListaCarteiras { get; set; }

        // Variações / modalidades de carteira por banco, muda conforme banco
        public List<CodigoNomeModelo> ListaVariacoesModalidades { get; set; }

         // Versão da API do banco no ACBr
        public string APIVersao { get; set; } = string.Empty;
        // Escopos da API do banco no ACBr
        public List<string> APIScopes { get; set; } = new(); 

        // Se Client ID deve aparecer na tela
        public bool APIUsaClientID { get;set; }=true;

        // Se Client Secret deve aparecer na tela
        public bool APIUsaClientSecret { get; set; } = true;

        // Se KeyUser deve aparecer na tela
        public bool APIUsaKeyUser { get; set; } = true;

        // Se Certificado da Empresa deve aparecer na tela
        public bool APIUsaCertificadoEmpresa { get; set; } = true;

        // Recomendações para configuração da API com base no ACBr
        public List<string> ListaRecomendacoes { get; set; } = new();

        /// <summary>
        /// Bank code 001: carteira 17 and variações 019, 027 and 035, the same codes as
        /// CarteirasBrasil and TiposVariacaoBrasil in CNABContrato. Its single scope entry joins
        /// two scopes with a URL-encoded space, whereas CNABContrato's ScopeAPIBancoACBR default
        /// joins the same two with a plain space. Client ID and secret apply; KeyUser and the
        /// company certificate are off.
        /// </summary>
        public static CNABContratoDefinicoesBancos DefinicoesBancoBrasil = new()
        {
            // Código do banco
            CodigoBanco = "001",

            // Códigos de carteira por banco, muda conforme banco
            ListaCarteiras = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-"),
                new CodigoNomeModelo("17", "Carteira 17")
            },
            ListaVariacoesModalidades = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-"),
                new CodigoNomeModelo("019", "Variação 019"),
                new CodigoNomeModelo("027", "Variação 027"),
                new CodigoNomeModelo("035", "Variação 035")
            },

            APIVersao = "V2",
            APIScopes = new() { "cobrancas.boletos-info%20cobrancas.boletos-requisicao" },
            APIUsaClientID = true,
            APIUsaClientSecret = true,
            APIUsaKeyUser = false,
            APIUsaCertificadoEmpresa = false,

            ListaRecomendacoes = new List<string>
            {
                "Dados para configuração da API devem sem adquiridos no portal do Banco do Brasil Developers / credencial.",
                "Código do convênio com 7 digitos. Digito verificador se não informado, deve ser zero.",
                "Necessário importar o certificado do cliente - API.",
                "Para exibição do PIX no boleto, marcar o campo 'Indicador PIX' e configurar o modelo do boleto como 'PadraoPix' - API."
            }
        };

        /// <summary>
        /// Bank code 104: one carteira, SIG14, and only the placeholder variação. APIVersao is
        /// "3.2" rather than the V-prefixed form most entries use, APIScopes stays empty, and only
        /// client ID and secret are flagged.
        /// </summary>
        public static CNABContratoDefinicoesBancos DefinicoesCaixaEconomica = new()
        {
            CodigoBanco = "104",
            ListaCarteiras = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-"),
                new CodigoNomeModelo("SIG14", "Carteira SIG14")
            },
            ListaVariacoesModalidades = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-")
            },
            APIVersao = "3.2",
            APIScopes = new(),
            APIUsaClientID = true,
            APIUsaClientSecret = true,
            APIUsaKeyUser = false,
            APIUsaCertificadoEmpresa = false,

            ListaRecomendacoes = new List<string>
            {
                "Para exibição do PIX no boleto, marcar o campo 'Indicador PIX' e configurar o modelo do boleto como 'PadraoPix'."
            }
        };

        /// <summary>
        /// Bank code 341: carteiras 109 and 112, as in CarteirasItau, with a single consultation
        /// scope and neither KeyUser nor certificate.
        /// </summary>
        public static CNABContratoDefinicoesBancos DefinicoesItau = new()
        {
            CodigoBanco = "341",
            ListaCarteiras = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-"),
                new CodigoNomeModelo("109", "Carteira 109"),
                new CodigoNomeModelo("112", "Carteira 112")
            },
            ListaVariacoesModalidades = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-")
            },
            APIVersao = "V2",
            APIScopes = new() { "boletoscash-boletos-consulta_titulo" },
            APIUsaClientID = true,
            APIUsaClientSecret = true,
            APIUsaKeyUser = false,
            APIUsaCertificadoEmpresa = false,

            ListaRecomendacoes = new List<string>
            {
                "Necessário cadastro no Portal: https://devportal.itau.com.br."
            }
        };

        /// <summary>
        /// Bank code 748: both lists hold only the placeholder, so a form offers just "-". KeyUser
        /// is on, and the recommendations say which bank value goes into ClientID, ClientSecret,
        /// KeyUser and the cedente code.
        /// </summary>
        public static CNABContratoDefinicoesBancos DefinicoesSicredi = new()
        {
            CodigoBanco = "748",
            ListaCarteiras = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-")
            },
            ListaVariacoesModalidades = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-")
            },
            APIVersao = "V2",
            APIScopes = new() { "cobranca" },
            APIUsaClientID = true,
            APIUsaClientSecret = true,
            APIUsaKeyUser = true,
            APIUsaCertificadoEmpresa = false,

            ListaRecomendacoes = new List<string>
            {
                "ClientID = Código Beneficiário + Código Cooperativa.",
                "ClientSecret = Solicitar no Internet Banking; (é o código de acesso 64 posições).",
                "KeyUser = x-api-key; (UUID 38 bits, Access token gerado no portal do desenvolvedor, Tamanho 36 posições).",
                "CodigoCedente = código beneficiário."
            }
        };

        /// <summary>
        /// Bank code 077: placeholder-only lists; it needs the company certificate but not KeyUser.
        /// </summary>
        public static CNABContratoDefinicoesBancos DefinicoesInter = new()
        {
            CodigoBanco = "077",
            ListaCarteiras = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-")
            },
            ListaVariacoesModalidades = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-")
            },
            APIVersao = "V2",
            APIScopes = new() { "boleto-cobranca.write" },
            APIUsaClientID = true,
            APIUsaClientSecret = true,
            APIUsaKeyUser = false,
            APIUsaCertificadoEmpresa = true,

            ListaRecomendacoes = new List<string>
            {
                "Para uso da API, obter ClientID e ClientSecret em https://developers.inter.co/docs/introducao/oauth-2.0.",
                "Necessário importar o certificado do cliente - API."
            }
        };

        /// <summary>
        /// Bank code 756: carteira 1 and variação 01. Its three scopes are separate entries, one
        /// per scope, unlike the combined entry for 001. Certificate is on, KeyUser off.
        /// </summary>
        public static CNABContratoDefinicoesBancos DefinicoesSicoob = new()
        {
            CodigoBanco = "756",
            ListaCarteiras = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-"),
                new CodigoNomeModelo("1", "Carteira 1")
            },
            ListaVariacoesModalidades = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-"),
                new CodigoNomeModelo("01", "Variação 01")
            },
            APIVersao = "V3",
            APIScopes = new() { "boletos_inclusao", "boletos_consulta", "boletos_alteracao" },
            APIUsaClientID = true,
            APIUsaClientSecret = true,
            APIUsaKeyUser = false,
            APIUsaCertificadoEmpresa = true,

            ListaRecomendacoes = new List<string>
            {
                "Para uso da API, configurar aplicação no portal developpers Sicoob.",
                "Necessário importar o certificado do cliente - API.",
                "Informar os campos ClientID e Secret com o mesmo valor fornecido pelo banco. ",
                "Código do Convênio com sete dígitos; se tiver digito verificador, mover para o campo Convênio."
            }
        };

        /// <summary>
        /// Bank code 033 is the only definition with all four credential flags on. Its variação
        /// list reuses 101, the carteira code, as VariacaoSantander does in CNABContrato.
        /// </summary>
        public static CNABContratoDefinicoesBancos DefinicoesSantander = new()
        {
            CodigoBanco = "033",
            ListaCarteiras = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-"),
                new CodigoNomeModelo("101", "Carteira 101")
            },
            ListaVariacoesModalidades = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-"),
                new CodigoNomeModelo("101", "Carteira 101")
            },
            APIVersao = "V1",
            APIScopes = new(),
            APIUsaClientID = true,
            APIUsaClientSecret = true,
            APIUsaKeyUser = true,
            APIUsaCertificadoEmpresa = true,

            ListaRecomendacoes = new List<string>
            {
                "Para uso da API, solicitar credenciais(Homologação/Produção) Santader: https://developer.santander.com.br.",
                "Para uso da API, informar arquivo CRT e KEY. Para extrair do certificado CRT e KEY, segue o link do post: https://www.projetoacbr.com.br/forum/topic/73380-exportar-certificado-pem-crt-e-key.",
                "KeyUser  := Informar o WorkSpace favor utilizar manual do link acima e procurar por workspaces (criado uma única vez).",
                "Necessário importar o certificado do cliente - API."
            }
        };

        /// <summary>
        /// Bank code 422: carteiras 01 and 02 with a placeholder-only variação list. KeyUser is on
        /// and certificate off, and the recommendations map the bank's client id, user and password
        /// to ClientID, ClientSecret and KeyUser respectively.
        /// </summary>
        public static CNABContratoDefinicoesBancos DefinicoesSafra = new()
        {
            CodigoBanco = "422",
            ListaCarteiras = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-"),
                new CodigoNomeModelo("01", "Carteira 1"),
                new CodigoNomeModelo("02", "Carteira 2")
            },
            ListaVariacoesModalidades = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-")
            },
            APIVersao = "V1",
            APIScopes = new(),
            APIUsaClientID = true,
            APIUsaClientSecret = true,
            APIUsaKeyUser = true,
            APIUsaCertificadoEmpresa = false,

            ListaRecomendacoes = new List<string>
            {
                "Para uso da API, solicitar credenciais de autenticação no servidor oAuth 2.0 junto a Central de Suporte Pessoa Jurídica conforme manual.",
                "ClientID = deve ser enviado o client id recebido do Banco Safra.",
                "ClientSecret = deve ser enviado o usuário recebido do Banco Safra.",
                "KeyUser = deve ser enviada a senha recebida do Banco Safra."
            },

        };

        /// <summary>
        /// Bank code 237: APIVersao is empty and the only recommendation marks the bank as not
        /// homologated. The flags match the class defaults except the certificate, which is off.
        /// </summary>
        public static CNABContratoDefinicoesBancos DefinicoesBradesco = new()
        {
            CodigoBanco = "237",
            ListaCarteiras = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-"),
                new CodigoNomeModelo("09", "Carteira 09")
            },
            ListaVariacoesModalidades = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-")
            },
            APIVersao = "",
            APIScopes = new(),
            APIUsaClientID = true,
            APIUsaClientSecret = true,
            APIUsaKeyUser = true,
            APIUsaCertificadoEmpresa = false,

            ListaRecomendacoes = new List<string>
            {
                "Não homologado no sistema",
                
            }
        };

        /// <summary>
        /// Bank code 041: same API shape as the 237 entry, with an empty version, not homologated,
        /// and carteira 01.
        /// </summary>
        public static CNABContratoDefinicoesBancos DefinicoesBanrisul = new()
        {
            CodigoBanco = "041",
            ListaCarteiras = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-"),
                new CodigoNomeModelo("01", "Carteira 1")
            },
            ListaVariacoesModalidades = new List<CodigoNomeModelo>
            {
                new CodigoNomeModelo("", "-")
            },
            APIVersao = "",
            APIScopes = new(),
            APIUsaClientID = true,
            APIUsaClientSecret = true,
            APIUsaKeyUser = true,
            APIUsaCertificadoEmpresa = false,

            ListaRecomendacoes = new List<string>
            {
                "Não homologado no sistema",

            }
        };

        /// <summary>
        /// Holds the same ten instances the static fields above reference, not copies, starting
        /// with 001. A bank code with no entry here has no definition at all.
        /// </summary>
        public static List<CNABContratoDefinicoesBancos> ListaDefinicoesBancos = new List<CNABContratoDefinicoesBancos>
{
    DefinicoesBancoBrasil,
    DefinicoesCaixaEconomica,
    DefinicoesItau,
    DefinicoesSicredi,
    DefinicoesInter,
    DefinicoesSicoob,
    DefinicoesSantander,
    DefinicoesSafra,
    DefinicoesBradesco,
    DefinicoesBanrisul
};
    }
}
