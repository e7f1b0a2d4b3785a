-- Seed for the screens: the first row of each list that a screen's Load selects at once (the
-- contract types, categories and cost centers of FmContratos and FmPcpOS).
INSERT INTO ContratosTipos (Codigo, Denominacao) VALUES ('01', 'Geral');
INSERT INTO Naturezas (Id, Nome, Tipo, Grupo) VALUES ('01', 'Geral', 'ROP', '');
INSERT INTO CCustos (Codigo, Nome, NomeReduzido, Status, Armazenador, Filial, Tipo, Limite)
VALUES ('01', 'Geral', 'Geral', 'A', 'S', '01', '', 0);
-- The position a new work order and its phases start in (PcpOS/PcpOSFase default "ND").
INSERT INTO PcpPosicoes (Codigo, Nome) VALUES ('ND', 'Não definida');
