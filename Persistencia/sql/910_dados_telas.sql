-- Seed for the screens: the first row of each list that a screen's Load selects at once (the
-- contract types, categories and cost centers of FmContratos and FmPcpOS). A row another seed file
-- may also add is added only when missing.
INSERT INTO ContratosTipos (Codigo, Denominacao) VALUES ('01', 'Geral');
INSERT INTO Naturezas (Id, Nome, Tipo, Grupo)
SELECT '01', 'Geral', 'ROP', '' WHERE NOT EXISTS (SELECT 1 FROM Naturezas WHERE Id = '01');
INSERT INTO CCustos (Codigo, Nome, NomeReduzido, Status, Armazenador, Filial, Tipo, Limite)
SELECT '01', 'Geral', 'Geral', 'A', 'S', '01', '', 0 WHERE NOT EXISTS (SELECT 1 FROM CCustos WHERE Codigo = '01');
-- The position a new work order and its phases start in (PcpOS/PcpOSFase default "ND").
INSERT INTO PcpPosicoes (Codigo, Nome) VALUES ('ND', 'Não definida');
