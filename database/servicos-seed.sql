-- A small seed for the service layer: the rows its jobs read, one section per folder (a folder brought
-- in later appends its section). Consistent with the quote web app's seed (049_GalraRoOrcamentoWeb/
-- App_Data/seed.sql) and the Fenix stand-in's data file (stubs/Fenix/fenix-dados.json): the same
-- branches, users, groups and salespeople, by the same OIDs and codes. Rows that already exist are
-- left as they are, so it is safe to apply again.

-- 027: the users and groups of the stand-in (USUARIO, their name and superior in ITEM, the
-- administrator flag in web.Usuario). Groups 30 (Vendas) and 31 (Gerência) are under the root (1).

insert into USUARIO (OID, RESCOPO) values
    (20, 30),
    (21, 30),
    (22, 31),
    (30, 1),
    (31, 1)
on conflict do nothing;

insert into ITEM (OID, NOME, RESCOPO) values
    (20, 'Usuário de Testes', 30),
    (21, 'Operador de Vendas', 30),
    (22, 'Gerente da Loja', 31),
    (30, 'Vendas', 1),
    (31, 'Gerência', 1)
on conflict do nothing;

insert into web.Usuario (CodigoUsuario, Administrador) values
    (20, false),
    (21, false),
    (22, true)
on conflict do nothing;

-- 060: the quote module's functionalities and actions (action 4, "Consultar", belongs to every
-- functionality), the permissions of user 20 and of its main group 30, a grid and its columns.

insert into web."Modulo" (Codigo, Nome, NomeApresentacao, Descricao) values
    (1, 'ORCAMENTO', 'Orçamento', 'Orçamento de vendas'),
    (2, 'CADASTRO', 'Cadastros', 'Cadastros gerais')
on conflict do nothing;

insert into web."Funcionalidade" (Codigo, Descricao, Sigla, CodigoModulo) values
    (1, 'Clientes', 'CLI', 1),
    (2, 'Descontos', 'DESC', 1),
    (3, 'Produtos', 'PROD', 2)
on conflict do nothing;

insert into web."Acao" (Codigo, Descricao, Sigla, CodigoFuncionalidade) values
    (1, 'Incluir', 'INC', 1),
    (2, 'Alterar', 'ALT', 1),
    (3, 'Conceder desconto', 'CONC', 2),
    (4, 'Consultar', 'CONS', null)
on conflict do nothing;

insert into web."UsuarioFuncionalidadeAcao" (CodigoUsuario, CodigoFuncionalidade, CodigoAcao, Permitido) values
    (20, 1, 1, true),
    (20, 2, 3, false),
    (30, 1, 2, true)
on conflict do nothing;

insert into web."Grid" (Codigo, Nome, Modulo) values
    (1, 'Clientes', 'ORCAMENTO')
on conflict do nothing;

insert into web."ColunaGrid" (Codigo, Nome, CodigoGrid) values
    (1, 'Codigo', 1),
    (2, 'Nome', 1),
    (3, 'Cidade', 1)
on conflict do nothing;

insert into web."UsuarioColunaGrid" (CodigoColunaGrid, CodigoUsuario, Selecionada) values
    (1, 30, true),
    (2, 30, true)
on conflict do nothing;

-- The serial keys go on after the rows above, so new rows get their own.
select setval(pg_get_serial_sequence('web."Modulo"', 'codigo'), greatest(2, (select max(Codigo) from web."Modulo")));
select setval(pg_get_serial_sequence('web."Funcionalidade"', 'codigo'), greatest(3, (select max(Codigo) from web."Funcionalidade")));
select setval(pg_get_serial_sequence('web."Acao"', 'codigo'), greatest(4, (select max(Codigo) from web."Acao")));
select setval(pg_get_serial_sequence('web."Grid"', 'codigo'), greatest(1, (select max(Codigo) from web."Grid")));
select setval(pg_get_serial_sequence('web."ColunaGrid"', 'codigo'), greatest(3, (select max(Codigo) from web."ColunaGrid")));

-- 032: the stand-in's branches and their look (as 049's seed).

insert into FILIALCAD (OID, FILIAL, NOME) values
    (8, '01', 'Loja Centro'),
    (9, '02', 'Loja Norte'),
    (10, '03', 'Loja Sul'),
    (11, '90', 'Centro de Distribuição')
on conflict do nothing;

insert into web.ConfiguracaoFilial (CodigoFilial, Cor, ExtensaoLogo) values
    ('01', '#1f5fa8', null),
    ('02', '#2e7d32', null),
    ('03', '#c62828', null),
    ('90', '#5d4037', null)
on conflict do nothing;

-- 070: the stand-in's salespeople; Ana Souza manages the other two.

insert into VENDEDOCAD (CODVEND, NOME, SENHAVEN, CODGER) values
    ('000101', 'Ana Souza', '1234', null),
    ('000102', 'Bruno Lima', '5678', '000101'),
    ('000103', 'Carla Mendes', '4321', '000101')
on conflict do nothing;

-- 017-020, 021/026-028, 041: the OID counter (new items, people and classifications take OIDs from
-- 900000 on); the people's categories (2121 clients, 2125 suppliers) and the client categories (the
-- descendants of 2121 that ListarCategorias lists);
-- the general parameters (category under item 2023, value on item 1) that the client, address and
-- e-mail jobs read; the stand-in's states and cities (PROVINCIA and CIDADE, the names on ITEM), units
-- of measure (OIDs above 100000), reasons, an item found by its code, the supplier 501 as a person
-- (PESSOA on its ITEM, CNPJ as the stand-in's) and a report template, the default of the action 1 ("Incluir" clients).

insert into CONTROLAOID (ULTIMOOID) select 900000 where not exists (select 1 from CONTROLAOID);

insert into CATEGORIA_R (OID, NOME, NOMEINTERNO, RSUPER) values
    (2121, 'Cliente', 'CLIENTE', null),
    (2125, 'Fornecedor', 'FORNECEDOR', null),
    (21211, 'ATACADO', 'CLIENTE_ATACADO', null),
    (21212, 'VAREJO', 'CLIENTE_VAREJO', null),
    (16001, 'Obter endereço pelo CEP', 'OBTER_ENDERECO_AUTOMATICAMENTE_PELO_CEP', 2023),
    (16002, 'Inclusão de e-mail do cliente', 'PADRAO_INCLUSAO_DE_EMAIL_DE_CLIENTE', 2023),
    (16003, 'Servidor SMTP do orçamento', 'EMAIL_ORC_SERVIDOR_SMTP', 2023),
    (16004, 'Porta de envio de e-mail', 'PORTA_COMUNICACAO_ENVIO_EMAIL', 2023),
    (16005, 'Remetente do orçamento', 'EMAIL_ORC_ENDERECO_REMETENTE', 2023),
    (16006, 'Usuário de envio de e-mail', 'EMAIL_USUARIO_REMETENTE', 2023),
    (16007, 'Senha de envio de e-mail', 'EMAIL_SENHA_REMETENTE', 2023)
on conflict do nothing;

insert into DESCENDENCIA (OID, RSUPER, RSUB) values
    (21211, 2121, 21211),
    (21212, 2121, 21212)
on conflict do nothing;

insert into DADOADICIONAL (OID, VALOR, RTIPO) values
    (16001, null, 16001),
    (16002, null, 16002),
    (16003, null, 16003),
    (16004, null, 16004),
    (16005, null, 16005),
    (16006, null, 16006),
    (16007, null, 16007)
on conflict do nothing;

insert into ADITIVO (OID, SVALOR, NVALOR, RITEM, RDEFINICAO) values
    (16001, 'S', null, 1, 16001),
    (16002, '1', null, 1, 16002),
    (16003, '127.0.0.1', null, 1, 16003),
    (16004, '2525', null, 1, 16004),
    (16005, 'orcamentos@galraro.example.com', null, 1, 16005),
    (16006, 'orcamentos', null, 1, 16006),
    (16007, 'segredo', null, 1, 16007)
on conflict do nothing;

-- The additional fields a supplier saved as a person fills (CPF/CNPJ and state registration, text).

insert into CATEGORIA_R (OID, NOME, NOMEINTERNO, RSUPER) values (1013, 'Caracter', 'CARACTER', null) on conflict do nothing;

insert into DADOADICIONAL (OID, VALOR, RTIPO) values
    (9038, 'CPF/CNPJ', 1013),
    (3009, 'Inscrição estadual', 1013)
on conflict do nothing;

insert into PAIS (OID, DDI, SIGLA) values (1058, '55', 'BR') on conflict do nothing;

insert into PROVINCIA (OID, SIGLA, RPAIS) values
    (35, 'SP', 1058),
    (41, 'PR', 1058)
on conflict do nothing;

insert into CIDADE (OID, DDD, CEPCIDADE, RPROVINCIA) values
    (3550308, '11', '01000000', 35),
    (3509502, '19', '13000000', 35),
    (4106902, '41', '80000000', 41)
on conflict do nothing;

insert into ITEM (OID, NOME, CODIGO) values
    (1058, 'Brasil', null),
    (35, 'São Paulo', null),
    (41, 'Paraná', null),
    (3550308, 'SAO PAULO', null),
    (3509502, 'CAMPINAS', null),
    (4106902, 'CURITIBA', null),
    (16101, 'Tinta acrílica', 'ITEM-TA'),
    (160001, 'LITRO', null),
    (160002, 'GALAO', null),
    (501, 'TINTAS DO SUL', null)
on conflict do nothing;

insert into UNIDADE (OID, SIMBOLO) values
    (160001, 'LT'),
    (160002, 'GL')
on conflict do nothing;

insert into MOTIVOSCAD (MOTIVO, NOME) values
    ('01', 'PRECO'),
    ('02', 'PRAZO DE ENTREGA'),
    ('03', 'PRODUTO EM FALTA')
on conflict do nothing;

insert into PESSOA (OID, IDENTIFICADOR, RAZAOSOCIAL) values
    (501, '12.345.678/0001-95', 'TINTAS DO SUL LTDA')
on conflict do nothing;

insert into web.TemplateRelatorio (Codigo, Descricao, Ativo) values
    (16201, 'Orçamento padrão', true)
on conflict do nothing;

insert into web.TemplateRelatorioAcao (CodigoTemplate, CodigoAcao, Padrao) values
    (16201, 1, true)
on conflict do nothing;

-- 019/067: the stand-in's clients as CLIENTE_R (CID 45 a person, 46 a company); the activities of a
-- contact and two contacts of client 1001 with Ana Souza (one read); the credit limit history of 1001
-- (type '1', Normal); client 1002's purchase: order 16501 awaiting invoicing (SITVEN '1'), sold on
-- 10/10/2026, two items of 049's products 1001 and 1002.

insert into CLIENTE_R (OID, NOME, RAZAOSOCIAL, IDENTIFICADOR, CID) values
    (1001, 'MARIA APARECIDA DA SILVA', 'MARIA APARECIDA DA SILVA', '529.982.247-25', 45),
    (1002, 'JOSE CARLOS DA SILVA', 'JOSE CARLOS DA SILVA', '111.444.777-35', 45),
    (1003, 'CONSTRUTORA HORIZONTE', 'CONSTRUTORA HORIZONTE LTDA', '11.444.777/0001-61', 46)
on conflict do nothing;

insert into TBATIVICAD (CODATIV, DESCRICAO) values
    ('01', 'VISITA'),
    ('02', 'LIGACAO TELEFONICA'),
    ('03', 'VISITA TECNICA A OBRA')
on conflict do nothing;

insert into HISTATECAD (ID, CONTATO, DTATIV, DTCONTATO, LIDO, TELEFONE, TEXTO, CODATIV, CODCLIE, MOTIVO, NUMPED, CODVEND) values
    (16301, 'MARIA', '2026-11-10 10:00', '2026-12-20', false, '(11) 3333-1001', 'Pediu orçamento de tinta para a fachada.', '01', 1001, '01', null, '000101'),
    (16302, 'MARIA', '2026-11-25 15:30', null, true, '(11) 3333-1001', 'Orçamento enviado por e-mail.', '02', 1001, '02', null, '000101')
on conflict do nothing;

insert into FICHADECREDITO (OID, LIMITEDATA, LIMITEDECREDITO, LIMITEMENSAL, TIPODECREDITO, OBSERVACAO, RUSUARIO, USULIB, RPESSOA) values
    (16401, '2026-03-01', 3000, 1000, '1', 'Limite inicial', 20, null, 1001),
    (16402, '2026-09-01', 5000, 1500, '1', 'Aumento pelo histórico de pagamentos', 20, null, 1001)
on conflict do nothing;

insert into PEDICLICAD (NUMPED, DTPEDIDO, DTVALIDADE, VALPED, SITVEN, CODCLIE, CODVEND, FILIAL)
select 16501, '2026-10-10', '2026-11-10', 664.80, '1', 1002, '000101', '01'
where not exists (select 1 from PEDICLICAD where NUMPED = 16501);

insert into ITEMCLICAD (ITEM, QUANT, QUANTENT, PRECO, SITFAT, UNID, NUMPED, CODPRO, FILIAL, CodVend) values
    (165011, 2, 0, 289.90, '0', 'LT', 16501, '1001', '01', '000101'),
    (165012, 1, 0, 85.00, '0', 'BD', 16501, '1002', '01', '000101')
on conflict do nothing;

insert into VENDASSCAD (NUMORD, DTVEN, NUMPED) values (16501, '2026-10-10', 16501) on conflict do nothing;

-- 070's salespeople load only with their person (RPESSOA: their contacts, Comunicacoes, are keyed by
-- it), which the rows above leave empty: people 16701-16703, on ITEM and PESSOA.

insert into ITEM (OID, NOME) values
    (16701, 'Ana Souza'),
    (16702, 'Bruno Lima'),
    (16703, 'Carla Mendes')
on conflict do nothing;

insert into PESSOA (OID, IDENTIFICADOR, RAZAOSOCIAL) values
    (16701, null, 'Ana Souza'),
    (16702, null, 'Bruno Lima'),
    (16703, null, 'Carla Mendes')
on conflict do nothing;

update VENDEDOCAD set RPESSOA = 16701 where CODVEND = '000101' and RPESSOA is null;
update VENDEDOCAD set RPESSOA = 16702 where CODVEND = '000102' and RPESSOA is null;
update VENDEDOCAD set RPESSOA = 16703 where CODVEND = '000103' and RPESSOA is null;

-- 019's credit record: the fields of a person's record (DADOADICIONAL above 100000, under item 45)
-- and client 1001's values (ADITIVO).

insert into CATEGORIA_R (OID, NOME, NOMEINTERNO, RSUPER) values
    (16601, 'Valor', 'FICHA_CREDIARIO_VALOR', null),
    (16602, 'Texto', 'FICHA_CREDIARIO_TEXTO', null)
on conflict do nothing;

insert into DADOADICIONAL (OID, VALOR, RITEM, RTIPO) values
    (100101, 'Renda mensal', 45, 16601),
    (100102, 'Profissão', 45, 16602),
    (100103, 'Referência comercial', 45, 16602)
on conflict do nothing;

insert into ADITIVO (OID, SVALOR, NVALOR, RITEM, RDEFINICAO) values
    (16601, null, 3200, 1001, 100101),
    (16602, 'Professora', null, 1001, 100102)
on conflict do nothing;
