/*
 * Address shape for the API, with a readable text form and static converters to and from the
 * cadastro address types. Converting from Endereco or CliforEndereco maps the one-letter type code
 * to the enum, trims the text fields and turns nulls into empty strings. Converting back to
 * Endereco maps the enum to a letter and fills the fields that Endereco needs but this class
 * lacks.
 */
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using Modelo._Util;

namespace Modelo.API.V1;

public class EnderecoAPI
{
    #region "Atributos"
    public string? Codigo { get; set; } = "";
    public string? Titulo { get; set; } = "Titulo do Endereco";
    /// <summary>
    /// Tipo goes to and from JSON as the enum member's name instead of its number.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public Modelo.Cadastro.Enums.EnumTipoEnderecoAPI Tipo { get; set; } = Modelo.Cadastro.Enums.EnumTipoEnderecoAPI.COBRANCA;
    public string? Logradouro { get; set; } = "";
    public int Numero { get; set; } = 0;
    public string? Complemento { get; set; } = "";
    public string? Bairro { get; set; } = "";
    public string? Cidade { get; set; } = "";
    public string? PontoReferencia { get; set; } = "";
    public string? Distrito { get; set; } = "";
    public string? CEP { get; set; } = "";
    public string? Estado { get; set; } = "";
    public string? Pais { get; set; } = "";
    public string? DadosAdicionais { get; set; } = "";
    public string? ContatoNome { get; set; } = "";
    public string? ContatoTelefone { get; set; } = "";
    /// <summary>
    /// Unlike the other strings, this has no initializer. It stays null unless the CliforEndereco
    /// converter sets it.
    /// </summary>
    public string? ContatoCelular { get; set; }
    public string? ContatoEmail { get; set; } = "";
    #endregion
    #region "Métodos e funções"
    // Override the ToString method:
    public override string ToString()
    {
        // Each optional part is left out when it is empty. For example, Titulo "Casa", Logradouro
        // "Rua A", Numero 10 and an empty Complemento start the text as "Casa: Rua A nº 10. Bairro
        // …". Complemento and Distrito are checked with string.IsNullOrEmpty, so a Complemento of
        // " " still prints " ( )".
        return $"{(Util.StringVaziaNulaEmBranco(Titulo) ? "" : Titulo + ":")} {Logradouro} nº {Numero}{(string.IsNullOrEmpty(Complemento) ? "" : " (" + Complemento + ")")}. " +
            $"Bairro {Bairro}. {(string.IsNullOrEmpty(Distrito) ? "" : Distrito + "(Distrito) da cidade de ")}{Cidade} / {Estado}. {Pais}." +
            $"{(Util.StringVaziaNulaEmBranco(PontoReferencia) ? "" : " REFERENCIA: " + PontoReferencia + ".")}" +
            $".{(Util.StringVaziaNulaEmBranco(ContatoNome) ? "" : ContatoNome + ":")} {(Util.StringVaziaNulaEmBranco(ContatoTelefone) ? "" : " Tel.:" + ContatoTelefone + " ")} {(Util.StringVaziaNulaEmBranco(ContatoCelular) ? "" : " Cel.:" + ContatoCelular + " ")} " +
            $"{(Util.StringVaziaNulaEmBranco(ContatoEmail) ? "" : " Email:" + ContatoEmail + " ")}";
    }
    #endregion

    #region "Construtores"
    public EnderecoAPI()
    {
    }
    /// <summary>
    /// The title uses the enum name, so ENTREGA gives "Endereço de ENTREGA".
    /// </summary>
    public EnderecoAPI(Modelo.Cadastro.Enums.EnumTipoEnderecoAPI tipoEndereco)
    {
        Tipo = tipoEndereco;
        Titulo = $"Endereço de {tipoEndereco}";
    }
    #endregion
    #region "Converte"
    public static EnderecoAPI Converte(Modelo.Cadastro.Endereco converter)
    {
        // Tipo is set first because Codigo and Titulo below are built from it. A code other than
        // "C" or "E", including null, becomes OUTROS.
        EnderecoAPI onvertido = new()
        {
            Tipo = converter.Tipo switch
            {
                "C" => Modelo.Cadastro.Enums.EnumTipoEnderecoAPI.COBRANCA,
                "E" => Modelo.Cadastro.Enums.EnumTipoEnderecoAPI.ENTREGA,
                _ => Modelo.Cadastro.Enums.EnumTipoEnderecoAPI.OUTROS,
            }
        };

        // The code joins the enum name with a slug of the trimmed contact, passing 45 to GeraSlug.
        // For example, ENTREGA gives "ENTREGA-" followed by that slug.
        onvertido.Codigo = $"{onvertido.Tipo}-{(Util.GeraSlug(converter.Contato?.Trim(), 45))}";
        // A contact made only of spaces passes the check and trims to an empty title.
        onvertido.Titulo = !string.IsNullOrEmpty(converter.Contato) ? converter.Contato?.Trim() : $"Endereço {onvertido.Tipo}";
        onvertido.Logradouro = converter.Logradouro?.Trim() ?? "";
        onvertido.Numero = converter.Numero;
        onvertido.Complemento = converter.Complemento?.Trim() ?? "";
        onvertido.Bairro = converter.Bairro?.Trim() ?? "";
        onvertido.Cidade = converter.Cidade?.Trim() ?? "";
        onvertido.PontoReferencia = converter.PontoReferencia?.Trim() ?? "";
        onvertido.Distrito = converter.Distrito?.Trim() ?? "";
        onvertido.CEP = converter.CEP?.Trim() ?? "";
        onvertido.Estado = converter.Estado?.Trim() ?? "";
        onvertido.Pais = converter.Pais?.Trim() ?? "";
        // The source supplies no value for DadosAdicionais. ContatoCelular is not set here, so it
        // stays null, and ContatoEmail keeps its "".
        onvertido.DadosAdicionais = "";
        onvertido.ContatoNome = converter.Contato?.Trim() ?? "";
        onvertido.ContatoTelefone = converter.Telefone?.Trim() ?? "";

        return onvertido;
    }

    public static EnderecoAPI Converte(Modelo.Cadastro.CliforEndereco variante)
    {
        EnderecoAPI onvertido = new()
        {
            Tipo = variante.Classe switch
            {
                "C" => Modelo.Cadastro.Enums.EnumTipoEnderecoAPI.COBRANCA,
                "E" => Modelo.Cadastro.Enums.EnumTipoEnderecoAPI.ENTREGA,
                _ => Modelo.Cadastro.Enums.EnumTipoEnderecoAPI.OUTROS,
            }
        };

        // Here Codigo is the source's trimmed Id, not a generated slug.
        onvertido.Codigo = variante.Id?.Trim() ?? "";
        // A Nome made only of spaces passes the check and becomes an empty title.
        onvertido.Titulo = string.IsNullOrEmpty(variante.Nome) ? $"Endereço de {onvertido.Tipo}" : variante.Nome?.Trim();
        onvertido.Logradouro = variante.Logradouro?.Trim() ?? "";
        onvertido.Numero = variante.Numero;
        onvertido.Complemento = variante.Complemento?.Trim() ?? "";
        onvertido.Bairro = variante.Bairro?.Trim() ?? "";
        onvertido.Cidade = variante.Cidade?.Trim() ?? "";
        onvertido.PontoReferencia = variante.PontoReferencia?.Trim() ?? "";
        onvertido.Distrito = variante.Distrito?.Trim() ?? "";
        onvertido.CEP = variante.CEP?.Trim() ?? "";
        onvertido.Estado = variante.Estado?.Trim() ?? "";
        onvertido.Pais = variante.Pais?.Trim() ?? "";
        onvertido.DadosAdicionais = "";
        onvertido.ContatoNome = variante.Contato?.Trim() ?? "";
        onvertido.ContatoTelefone = variante.TelefonePrincipal?.Trim() ?? "";
        onvertido.ContatoCelular = variante.TelefoneWhatsApp?.Trim() ?? "";
        onvertido.ContatoEmail = variante.EMail?.Trim() ?? "";

        return onvertido;
    }

    /// <summary>
    /// This converter replaces nulls with empty strings but does not trim. Codigo, Titulo,
    /// DadosAdicionais, ContatoCelular and ContatoEmail are not carried over.
    /// </summary>
    public static Modelo.Cadastro.Endereco Converte(EnderecoAPI enderecoAPI)
    {
        // A null input returns a default Endereco instead of throwing.
        if (enderecoAPI == null) return new Modelo.Cadastro.Endereco();

        // OUTROS has no letter of its own and falls to "C". An address converted from "X" to
        // OUTROS therefore comes back as COBRANCA. CodigoMunicipio and HorarioEntrega are left
        // empty, and Rota is always a new object with Id "Z".
        Modelo.Cadastro.Endereco retorno = new()
        {
            Tipo = enderecoAPI.Tipo switch
            {
                Modelo.Cadastro.Enums.EnumTipoEnderecoAPI.COBRANCA => "C",
                Modelo.Cadastro.Enums.EnumTipoEnderecoAPI.ENTREGA => "E",
                _ => "C",
            },
            Logradouro = enderecoAPI.Logradouro ?? "",
            Numero = enderecoAPI.Numero,
            Complemento = enderecoAPI.Complemento ?? "",
            Bairro = enderecoAPI.Bairro ?? "",
            Cidade = enderecoAPI.Cidade ?? "",
            CEP = enderecoAPI.CEP ?? "",
            Estado = enderecoAPI.Estado ?? "",
            Pais = enderecoAPI.Pais ?? "",
            Contato = enderecoAPI.ContatoNome ?? "",
            Telefone = enderecoAPI.ContatoTelefone ?? "",
            PontoReferencia = enderecoAPI.PontoReferencia ?? "",
            Distrito = enderecoAPI.Distrito ?? "",
            CodigoMunicipio = "",
            HorarioEntrega = "",
            Rota = new() { Id = "Z" },
        };
        return retorno;
    }
    #endregion
}
