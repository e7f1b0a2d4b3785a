-- Columns the screens' queries read that the tables above lack: the lists a CFOP rule is matched
-- on (RegraCFOPDAL, contracts and orders) and the key of an order's tax lines (PedidoDAL.Ler).
ALTER TABLE RegrasCFOP ADD ConvenioLista VARCHAR(MAX) NULL;
ALTER TABLE RegrasCFOP ADD FlagDentroLista VARCHAR(MAX) NULL;
ALTER TABLE PedidosImpostos ADD Seq INT IDENTITY(1,1);
ALTER TABLE PedidosPecas ADD Medida1 DECIMAL(18,4) NULL;
ALTER TABLE PedidosPecas ADD Medida2 DECIMAL(18,4) NULL;
ALTER TABLE PedidosPecas ADD Medida3 DECIMAL(18,4) NULL;
ALTER TABLE PedidosPecas ADD Quantidade DECIMAL(18,4) NULL;
