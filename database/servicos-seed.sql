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
