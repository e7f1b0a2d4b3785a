/*
 * Country record whose defaults describe Brazil, including IdBACEN "1058".
 */
using System;


namespace Modelo.Cadastro
{

    public class Pais
    {        
        public String Id { get; set; } = "BRASIL";

        public String Nome { get; set; } = "Brasil";
        
        public String IdBACEN { get; set; } = "1058";


    }

}
