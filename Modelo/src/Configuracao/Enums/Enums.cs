namespace Modelo.Configuracao.Enums
{
    /// <summary>
    /// Values follow declaration order from 0. Inserting a member shifts all later numbers.
    /// </summary>
    public enum EnumGeracaoFastReport
    {
        EXIBICAO,
        IMPRESSAO,
        PDF,
        JPG,
        ZPL,
        ConfigUnica
    }

    /// <summary>
    /// Origem dos layouts Modelum
    /// </summary>
    public enum EnumModelumOrigem
    {
        NOTA,
        PEDIDO,
        CONTA,
        ORDEM,
        FASE,
        ORCAMENTO,
        LAUDO,
    }

    /// <summary>
    /// Tipo dos layouts Modelum
    /// </summary>
    public enum EnumModelumTipo
    {
        /// <summary>
        /// Folha
        /// </summary>
        F,
        /// <summary>
        /// Etiqueta
        /// </summary>
        L
    }

    /// <summary>
    /// Erro is 0, so an unset value reads as Erro.
    /// </summary>
    public enum EnumNotificaoTipo
    {
        Erro,
        Alerta,
        Sucesso,
        Info
    }
}
