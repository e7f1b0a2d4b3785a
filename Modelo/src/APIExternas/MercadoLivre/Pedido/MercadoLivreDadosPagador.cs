namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// Dados do pagador do pedido. O responsável por realizar a compra. - NÃO DISPONIBILIZADO PARA PEDIDOS ANTERIORES À 01/08/18
    /// </summary>
    public class MercadoLivreDadosPagador
    {
        /// <summary>
        /// Atributo com o email do Usuário.
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// Extra payer fields beyond email. Identification holds the payer's document number and
        /// type.
        /// </summary>
        public string Entity_Type { get; set; }
        public string First_Name { get; set; }
        public string Id { get; set; }
        public MercadoLivreModeloNumberType Identification { get; set; }
        public string Last_Name { get; set; }
        public string Operator_Id { get; set; }
        public MercadoLivreTelefoneUsuario Phone { get; set; }
        public MercadoLivreDadosPagador() { }
    }
}
