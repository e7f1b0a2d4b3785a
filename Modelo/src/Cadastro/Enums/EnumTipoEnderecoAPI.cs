/*
 * Kinds of address.
 */
namespace Modelo.Cadastro.Enums
{
    public enum EnumTipoEnderecoAPI
    {
        COBRANCA,
        ENTREGA,
        RETIRADA,
        OUTROS,
        PRINCIPAL,
    }
}
