namespace Modelo.Cadastro.Enums
{
    /// <summary>
    /// No explicit values, so declaration order sets each number.
    /// </summary>
    public enum EnumTipoContatoAPI
    {
        COMERCIAL,
        COBRANCA,
        FISCAL,
        DIRETORIA,
        PESSOAL
    }

    /// <summary>
    /// Opções de exportação de produtos
    /// </summary>
    public enum EnumTipoExportacaoProduto
    {
        Cupom,

        Mobile,

        ECommerce,

        Todos
    }
}
