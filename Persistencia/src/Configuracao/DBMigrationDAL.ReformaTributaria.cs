/*
 * Applies two schema upgrades to a SQL Server database through a caller-supplied SqlCommand, one
 * per method (Versao111, Versao112). Each method builds one long T-SQL script and appends the text
 * returned by Modelos(). It splits the script on semicolons and runs each fragment in order on the
 * same command, so the command's connection and any transaction come from the caller. Each script
 * ends by writing its own number to Empresas.Versao. Versao112 widens CCT columns that Versao111
 * creates, so 111 must run before 112.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo;

namespace Persistencia.Configuracao
{
    public partial class DBMigrationDAL
    {
        /// <summary>
        /// Upgrades the database to version 112 and returns sMSG, which stays "" on success; any
        /// failure is rethrown instead of reported through the return value.
        /// </summary>
        public static string Versao112(SqlCommand command)
        {
            string sMSG = "";
            try
            {
                // Each new NOT NULL column (NCM.Natureza) is added as nullable, then back-filled,
                // then altered to NOT NULL, and only then given its check constraint. Without the
                // back-fill, existing rows would make the NOT NULL alter and the check fail.
                // MV.NFeResultado nulls are likewise set to '' before it becomes char(04) NOT
                // NULL. The CCT text columns go from 512 to 1024 characters, and Emenda stays
                // nullable. ContratosItens.Orcamento stays nullable, so existing items keep no
                // budget link.
                string q = "alter table CCT alter Column Descricao varchar(1024) not null;\r\n" +
                           "alter table CCT alter Column Nome varchar(1024) not null;\r\n" +
                           "alter table CCT alter Column Emenda varchar(1024);\r\n" +
                           "alter table CCT alter Column LCRedacao varchar(1024) not null;\r\n" +
                           "alter table CCT alter Column LCTexto varchar(1024) not null;\r\n\r\n" +
                           "alter table NCM add Natureza char(01) null;\r\n" +
                           "update NCM set Natureza = 'M';\r\n" +
                           "alter table NCM alter column Natureza char(01) not null;\r\n" +
                           "alter table NCM\r\n" +
                           "    add constraint CKNCMNatureza\r\n" +
                           "\tcheck (Natureza in ('M', 'S'));\r\n\r\n" +
                           "alter table ContratosItens add Orcamento bigint null;\r\n" +
                           "alter table ContratosItens\r\n" +
                           "    add constraint FKContratosItensOrcamento\r\n" +
                           "\tforeign key (Orcamento)\r\n" +
                           "\treferences PcpOrcamentos(Numero);\r\n\r\n" +
                           "update MV set NFeResultado = '' where NFeResultado is null;\r\n" +
                           "alter table MV alter column NFeResultado char(04) not null;\r\n\r\n" +
                           "update Empresas set Versao = 112; \r\n";

                // The text returned by Modelos() is joined after the version update, so it is
                // split and executed in the same loop as the rest of the script.
                q += Modelos();

                // Splitting on every ';' turns each terminated statement into its own
                // ExecuteNonQuery call. A statement that needs several lines, like the ALTER ...
                // ADD CONSTRAINT blocks, stays whole because it has no inner semicolon.
                string[] s = q.Split(';');
                foreach (string t in s)
                {
                    // The same command object is reused, so only CommandText changes between
                    // fragments. Fragments run strictly in script order.
                    command.CommandText = t;
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // The first failing fragment stops the loop. Fragments that already ran are not
                // undone here. Only e.Message is kept, prefixed with the version number.
                throw new Exception("DBMigration - Atualização do Banco - Falha na sincronização 112 \n" + e.Message);
            }

            return sMSG;
        }
        /// <summary>
        /// Upgrades the database to version 111 with the same build, split and execute pattern as
        /// Versao112.
        /// </summary>
        public static string Versao111(SqlCommand command)
        {
            string sMSG = "";
            try
            {
                // CSTRT is created and filled first because CCT's foreign key on CSTRT needs it,
                // and the seed CCT row '000001' refers to CSTRT '000'. Cargas.Tipo is back-filled
                // to 'P' and then constrained. Afterwards, loads with zero CargasPedidos rows are
                // set to 'N'. For example, a load with no linked orders ends up as 'N', and a load
                // with one or more stays 'P'. RegrasQualidade.Base follows the same add, back-fill
                // and NOT NULL steps, with 'CM' as the value. MV.Pedido is cleared and then
                // recomputed: for each MV row it takes the top 1 order reached through
                // MVItens.PedidoItem, and it stays null when no item links to an order. The IF
                // EXISTS block drops FKMVPedido before re-adding it, so the add does not collide
                // with an existing constraint. Its inner DROP has no semicolon, so the whole IF
                // ... END stays in one fragment.
                string q = "\r\n"+
                           "create table CSTRT (\r\n" +
                           "\tId char(03) not null,\r\n" +
                           "\tDescricao varchar(60) not null,\r\n" +
                           "\tFinalidade varchar(512) not null,\r\n" +
                           ");\r\n" +
                           "alter table CSTRT\r\n" +
                           "    add constraint PKCSTRT\r\n" +
                           "\tprimary key (Id);\r\n\r\n" +
                           "insert into CSTRT values ('000', 'Tributação integral',\t\t\t'Tributação geral com alíquota integral');\r\n" +
                           "insert into CSTRT values ('010', 'Alíquotas uniformes – FGTS',\t'Operações financeiras relacionadas ao FGTS');\r\n" +
                           "insert into CSTRT values ('011', 'Alíquotas uniformes',\t\t\t'Regimes específicos e operações com alíquotas uniformes');\r\n" +
                           "insert into CSTRT values ('200', 'Alíquota reduzida',\t\t\t'Reduções entre 30% e 100%');\r\n" +
                           "insert into CSTRT values ('210', 'Redutor de base de cálculo',\t'Operações com bens imóveis e ajustes sociais');\r\n" +
                           "insert into CSTRT values ('220', 'Alíquota fixa',\t\t\t\t'Incidência sobre receita mensal com imóveis');\r\n" +
                           "insert into CSTRT values ('221', 'Alíquota fixa proporcional',\t'Cálculo proporcional ao valor da operação');\r\n" +
                           "insert into CSTRT values ('400', 'Isenção',\t\t\t\t\t\t'Transporte público coletivo');\r\n" +
                           "insert into CSTRT values ('410', 'Imunidade e não incidência',\t'Bens e serviços com imunidade tributária');\r\n" +
                           "insert into CSTRT values ('510', 'Diferimento',\t\t\t\t\t'Insumos agropecuários e energia elétrica');\r\n" +
                           "insert into CSTRT values ('550', 'Suspensão',\t\t\t\t\t'Operações com tributação suspensa');\r\n" +
                           "insert into CSTRT values ('620', 'Monofásica',\t\t\t\t\t'Combustíveis');\r\n" +
                           "insert into CSTRT values ('800', 'Transferência de crédito',\t'Créditos em cooperativas');\r\n" +
                           "insert into CSTRT values ('810', 'Ajustes',\t\t\t\t\t\t'Créditos presumidos da Zona Franca de Manaus');\r\n" +
                           "insert into CSTRT values ('820', 'Regime específico',\t\t\t'Documentos com regimes especiais');\r\n\r\n" +
                           "create table CCT (\r\n" +
                           "\tId char(06) not null,\r\n" +
                           "\tCSTRT char(03) not null,\r\n" +
                           "\tDescricao varchar(512) not null,\r\n" +
                           "\tNome varchar(512) not null,\r\n" +
                           "\tEmenda varchar(512),\r\n" +
                           "\tLCRedacao varchar(512) not null,\r\n" +
                           "\tLCTexto varchar(512) not null,\r\n" +
                           "\tVigenciaInicio date not null,\r\n" +
                           "\tVigenciaFim date not null,\r\n" +
                           ");\r\n" +
                           "alter table CCT\r\n" +
                           "    add constraint PKCCT\r\n" +
                           "\tprimary key (Id);\r\n" +
                           "alter table CCT\r\n" +
                           "    add constraint CCTCSTRT\r\n" +
                           "\tforeign key (CSTRT)\r\n" +
                           "\treferences CSTRT(Id);\r\n\r\n" +
                           "insert into CCT values('000001', '000', 'Tributação Integral', \r\n" +
                           "                       'Situações tributadas integralmente pelo IBS e CBS', \r\n" +
                           "                       '', '', '', '20250101', '20500101');\r\n\r\n"+
                           "alter table Cargas add Tipo char(01) null;\r\n" +
                           "update Cargas set Tipo = 'P';\r\n" +
                           "alter table Cargas alter column Tipo char(01) not null;\r\n" +
                           "alter table Cargas\r\n" +
                           "    add constraint CKCargasTipo\r\n" +
                           "\tcheck (Tipo in ('P', 'N')); \r\n"+
                           "update Cargas set Tipo = 'N'\r\n"+
                           "    where (select count(*) from CargasPedidos where CargasPedidos.Carga = Cargas.Id) = 0;\r\n\r\n" +
                           "alter table RegrasQualidade add Base char(02) null;\r\n" +
                           "update RegrasQualidade set Base = 'CM';\r\n" +
                           "alter table RegrasQualidade alter column Base char(02) not null;\r\n" +
                           "alter table RegrasQualidade\r\n" +
                           "    add constraint CKRegrasQualidadeBase\r\n" +
                           "\tcheck (Base in ('CM', 'CT', 'UC'));\r\n              \r\n"+
                           "update MV set Pedido = null;\r\n" +
                           "update MV set Pedido = \r\n"+
                           "(select top 1 PedidosItens.Pedido\r\n"+
                           "   from PedidosItens, MVItens\r\n"+
                           "  where MVItens.SeqNota = MV.Seq\r\n"+
                           "    and PedidosItens.Seq = MVItens.PedidoItem);\r\n"+
                           "if exists (select * \r\n" +
                           "    FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS \r\n" +
                           "    WHERE CONSTRAINT_NAME = 'FKMVPedido') \r\n" +
                           "begin\r\n"+
                           "    alter table MV drop constraint FKMVPedido\r\n"+
                           "end;\r\n"+
                           "alter table MV \r\n" +
                           "    add constraint FKMVPedido\r\n" +
                           "\tforeign key (Pedido)\r\n"+
                           "    references Pedidos(Numero);\r\n\r\n"+
                           "update Empresas set Versao = 111; \r\n";
                
                // Modelos() is appended after the Versao = 111 update, as in Versao112.
                q += Modelos();

                // Each semicolon-terminated piece, including the IF ... END block, is sent as a
                // separate command.
                string[] s = q.Split(';');
                foreach (string t in s)
                {
                    command.CommandText = t;
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // The failure message names version 111 so the caller can tell which upgrade
                // stopped.
                throw new Exception("DBMigration - Atualização do Banco - Falha na sincronização 111 \n" + e.Message);
            }

            return sMSG;
        }
    }
}
