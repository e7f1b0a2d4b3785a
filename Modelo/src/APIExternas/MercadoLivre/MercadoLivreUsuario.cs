/*
 * Describes a user account, with a nested simplified address and two phone records. Id is a string
 * here but a long in MercadoLivreUsuarioIdNickname, so converting between the two needs parsing.
 */
using System;
using System.Collections.Generic;

namespace Modelo.APIExternas.MercadoLivre
{
    public class MercadoLivreUsuario
    {
        public string Id { get; set; }
        public string Nickname { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so it holds DateTime.MinValue when never set.
        /// </summary>
        public DateTime rRegistration_Date { get; set; }
        public string Country_Id { get; set; }
        public MercadoLivreEnderecoSimplificado Address { get; set; }
        public string User_Type { get; set; }
        public List<string> Tags { get; set; }
        public string Points { get; set; }
        public string Permalink { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string First_Name { get; set; }
        public string Last_Name { get; set; }
        public string Site_Status { get; set; }
        public MercadoLivreTelefoneUsuario Phone { get; set; }
        public MercadoLivreTelefoneUsuario Alternative_Phone { get; set; }
    }
}
