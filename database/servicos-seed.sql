-- A small seed for the service layer: the rows its jobs read, one section per folder (a folder brought
-- in later appends its section). Consistent with the quote web app's seed (GalraRo.Orcamento.Web/
-- App_Data/seed.sql) and the Fenix stand-in's data file (stubs/Fenix/fenix-dados.json): the same
-- branches, users, groups and salespeople, by the same OIDs and codes. Rows that already exist are
-- left as they are, so it is safe to apply again.

-- GalraRo.Dominio.Repositorios: the users and groups of the stand-in (USUARIO, their name and superior in ITEM, the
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

-- GalraRo.Seguranca.Repositorios: the quote module's functionalities and actions (action 4, "Consultar", belongs to every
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

-- GalraRo.Empresa.Repositorios: the stand-in's branches and their look (as GalraRo.Orcamento.Web's seed).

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

-- GalraRo.Vendedor.Repositorios: the stand-in's salespeople; Ana Souza manages the other two.

insert into VENDEDOCAD (CODVEND, NOME, SENHAVEN, CODGER) values
    ('000101', 'Ana Souza', '1234', null),
    ('000102', 'Bruno Lima', '5678', '000101'),
    ('000103', 'Carla Mendes', '4321', '000101')
on conflict do nothing;

-- GalraRo.Cliente, GalraRo.Cliente.Regras, GalraRo.Cliente.Repositorios, GalraRo.Cliente.Servicos, GalraRo.Comum/GalraRo.Dominio.Repositorios.Fenix, GalraRo.Dominio.Repositorios, GalraRo.Dominio.Servicos, GalraRo.Fornecedor.Servicos: the OID counter (new items, people and classifications take OIDs from
-- 900000 on); the people's categories (2121 clients, 2125 suppliers) and the client categories (the
-- descendants of 2121 that ListarCategorias lists);
-- the general parameters (category under item 2023, value on item 1) that the client, address and
-- e-mail jobs read; the stand-in's states and cities (PROVINCIA and CIDADE, the names on ITEM), units
-- of measure (OIDs above 100000), reasons, an item found by its code, the supplier 501 as a person
-- (PESSOA on its ITEM, CNPJ as the stand-in's), like 502 and 503, under category 2125 (CLASSIFICACAO:
-- FORNECEDOR_R lists them) and a report template, the default of the action 1 ("Incluir" clients).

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
    (501, 'TINTAS DO SUL', null),
    (502, 'CIMENTEIRA NACIONAL', null),
    (503, 'CERAMICA SERRA', null)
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
    (501, '12.345.678/0001-95', 'TINTAS DO SUL LTDA'),
    (502, '23.456.789/0001-94', 'CIMENTEIRA NACIONAL SA'),
    (503, '34.567.890/0001-93', 'CERAMICA SERRA LTDA')
on conflict do nothing;

insert into CLASSIFICACAO (OID, RITEM, RCATEGORIA) values
    (5010, 501, 2125),
    (5020, 502, 2125),
    (5030, 503, 2125)
on conflict do nothing;

insert into web.TemplateRelatorio (Codigo, Descricao, Ativo) values
    (16201, 'Orçamento padrão', true)
on conflict do nothing;

insert into web.TemplateRelatorioAcao (CodigoTemplate, CodigoAcao, Padrao) values
    (16201, 1, true)
on conflict do nothing;

-- GalraRo.Cliente.Repositorios/GalraRo.Venda.Repositorios: the stand-in's clients as CLIENTE_R (CID 45 a person, 46 a company); the activities of a
-- contact and two contacts of client 1001 with Ana Souza (one read); the credit limit history of 1001
-- (type '1', Normal); client 1002's purchase: order 16501 awaiting invoicing (SITVEN '1'), sold on
-- 10/10/2026, two items of GalraRo.Orcamento.Web's products 1001 and 1002.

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

insert into VENDASSCAD (NUMORD, OIDDOCDEORIGEM, DTVEN, NUMPED) values (16501, 16501, '2026-10-10', 16501) on conflict do nothing;

-- Purchase order 7101 was bought for the massa corrida of order 16501 (item 165012): that item cannot be
-- cancelled; the competitors a lost quote names (CONCORRENTE_V, listed while the parameter
-- UTILIZAR_CONCORRENTE_POR_CLASSIFICACAO is not 'S').

insert into PEDIDOCOMPRA (NUMPED) values (7101) on conflict do nothing;

insert into PEDIDOCOMPRAITEMVENDA (ID, NUMPEDCOMPRA, ITEM) values (7101, 7101, 165012) on conflict do nothing;

insert into CONCORRENTE_V (OID, NOME, UTILIZAR_CONCORRENTE_POR_CLASSIFICACAO) values
    (16801, 'CASA DAS TINTAS', 'N'),
    (16802, 'DEPOSITO CONSTRUFORTE', 'N'),
    (16803, 'HOME CENTER SUL', 'N')
on conflict do nothing;

-- GalraRo.Vendedor.Repositorios's salespeople load only with their person (RPESSOA: their contacts, Comunicacoes, are keyed by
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

-- GalraRo.Vendedor.Repositorios AlterarSenha: a salesperson of the database only (not in the stand-in), Diego Rocha, whose password
-- the tests change (VENDEDOCAD, each new one also in its history, CONTROLESENHAVENDEDOR), so the others
-- keep theirs.

insert into ITEM (OID, NOME) values (16704, 'Diego Rocha') on conflict do nothing;
insert into PESSOA (OID, IDENTIFICADOR, RAZAOSOCIAL) values (16704, null, 'Diego Rocha') on conflict do nothing;
insert into VENDEDOCAD (CODVEND, NOME, SENHAVEN, RPESSOA) values ('000104', 'Diego Rocha', '8765', 16704) on conflict do nothing;

-- GalraRo.Cliente.Repositorios's credit record: the fields of a person's record (DADOADICIONAL above 100000, under item 45)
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

-- GalraRo.Orcamento.Web's products (the same rows as its seed): their classes, the products of suppliers 501-503 and
-- their stock per branch; 1003's availability (ENCOMENDA).

insert into CATEGORIA_R (OID, NOME, NOMEINTERNO, RSUPER) values (1301, 'ENCOMENDA', 'DISPONIBILIDADE_DE_COMPRA_ENCOMENDA', null) on conflict do nothing;

insert into CLASSIFCAD (CLASPROD, DESCR) values
    ('01', 'TINTAS'),
    ('02', 'CIMENTOS E ARGAMASSAS'),
    ('03', 'PISOS E REVESTIMENTOS')
on conflict do nothing;

insert into PRODUTOCAD (CODPRO, CODINTERNO, DESCR, UNID1, UNID2, PRECOVEN, MODELO, STATUS, PRECOCOMP, FACONV, COMISVENDA, DISPONIBILIDADE, CODFOR, CLASPROD, DTCADAST) values
    ('1001', 'TA18B', 'TINTA ACRILICA BRANCA 18L', 'LT', 'LT', 289.90, null, 'A', 180.00, 1, 2, null, 501, '01', '2026-01-05'),
    ('1002', 'MC25', 'MASSA CORRIDA 25KG', 'BD', 'BD', 89.50, null, 'A', 52.00, 1, 2, null, 501, '01', '2026-01-05'),
    ('1003', 'TE36AZ', 'TINTA ESMALTE SINTETICO AZUL 3,6L', 'GL', 'GL', 79.90, null, 'A', 48.00, 1, 2, 1301, 501, '01', '2026-01-05'),
    ('2001', 'CP2-50', 'CIMENTO CP II 50KG', 'SC', 'SC', 38.90, null, 'A', 29.00, 1, 1, null, 502, '02', '2026-01-05'),
    ('3001', 'PC4545', 'PISO CERAMICO 45X45', 'M2', 'CX', 42.00, null, 'A', 25.00, 2.5, 3, null, 503, '03', '2026-01-05')
on conflict do nothing;

insert into ITEMFILEST (CODPRO, FILIAL, QUANT, QTDERESERV, VENDAMINIMA, QTDETRANSITO) values
    ('1001', '01', 12, 2, 1, 0),
    ('1001', '02', 5, 0, 1, 0),
    ('1001', '90', 120, 10, 1, 24),
    ('1002', '01', 30, 0, 1, 0),
    ('1002', '03', 8, 1, 1, 0),
    ('1003', '01', 20, 4, 1, 0),
    ('1003', '90', 60, 0, 1, 0),
    ('2001', '01', 200, 40, 1, 0),
    ('2001', '02', 150, 0, 1, 0),
    ('2001', '90', 2000, 300, 1, 500),
    ('3001', '01', 75, 12.5, 2.5, 0),
    ('3001', '90', 900, 0, 2.5, 0)
on conflict do nothing;

-- GalraRo.Produto.Repositorios/GalraRo.Produto.Servicos products: the units and statuses they use, the fiscal classes of two NCMs (a product saved
-- with NCM 7318.15.00 gets class 7318), an image and a second reference of 1001, the people of the
-- branches (a promotion is authorized for every branch through them), the payment methods and
-- document types (a promotion's payment plans name them; the types on ITEMs of their own, as OIDs 21-23
-- are users') and the general parameter GRUPO_OFERTAS ('S': the offers of a product are its
-- promotions; 'N' or none: the rows of OFERTASEST).

insert into UNIDADE (OID, SIMBOLO) values
    (1402, 'BD'),
    (1403, 'SC'),
    (1404, 'M2')
on conflict do nothing;

insert into ITEM (OID, NOME, RESCOPO) values
    (1402, 'BALDE', 7),
    (1403, 'SACO', 7),
    (1404, 'METRO QUADRADO', 7),
    (8, 'Loja Centro', 7),
    (9, 'Loja Norte', 7),
    (10, 'Loja Sul', 7),
    (11, 'Centro de Distribuição', 7),
    (2301, 'DINHEIRO', 7),
    (2302, 'CARTAO DE DEBITO', 7),
    (2303, 'BOLETO BANCARIO', 7),
    (2304, 'CHEQUE PRE-DATADO', 7)
on conflict do nothing;

insert into PESSOA (OID, IDENTIFICADOR, RAZAOSOCIAL) values
    (8, '11.222.333/0001-81', 'Loja Centro'),
    (9, '11.222.333/0002-62', 'Loja Norte'),
    (10, '11.222.333/0003-43', 'Loja Sul'),
    (11, '11.222.333/0004-24', 'Centro de Distribuição')
on conflict do nothing;

insert into FORMADEPAGAR_R (OID, NOME) values
    (11, 'A VISTA'),
    (12, '30/60/90 DIAS'),
    (13, 'ENTRADA + 2X')
on conflict do nothing;

insert into STATPROCAD (CODIGO, DESCRICAO, TIPO, PERCCOMISSAO) values
    ('A', 'ATIVO', 'A', 0),
    ('I', 'INATIVO', 'I', 0)
on conflict do nothing;

insert into CLAFISCCAD (CF, CLASFISCAL, DESCRICAO, PERCIPI) values
    ('3209', '32091000', 'TINTAS E VERNIZES', 0),
    ('7318', '73181500', 'PARAFUSOS E PORCAS', 5)
on conflict do nothing;

insert into IMAGEMPRODUTO (ID, CODPRO, NOME, ORDEM) values
    (1, '1001', 'tinta-acrilica-branca-18l.jpg', 1)
on conflict do nothing;

insert into PRODREFCAD (CODPRO, REFERENCIA, CODIGOBARRAEAN) values
    ('1001', 'TA18B-EAN', '7891000100012')
on conflict do nothing;

insert into CATEGORIA_R (OID, NOME, NOMEINTERNO, RSUPER) values
    (1501, 'Grupo de ofertas', 'GRUPO_OFERTAS', 2023)
on conflict do nothing;

insert into DADOADICIONAL (OID, VALOR, RTIPO) values (1501, null, 1501) on conflict do nothing;

insert into ADITIVO (OID, SVALOR, NVALOR, RITEM, RDEFINICAO) values (1501, 'S', null, 1, 1501) on conflict do nothing;

-- Offers in OFERTASEST (listed when GRUPO_OFERTAS is not 'S'): cement 2001 at branch prices, paid in
-- cash (AGRUPAMENTO role 27790, the offer's payment methods).

insert into OFERTASEST (ID, DESCR, UNIDADE, DTVALIDINI, DTVALIDFIN, PRECOUNIT, QUANTOFER, QUANTVENDIDAOFERTA, QUANTRESERVADAOFERTA, ITEM, CODPRO, AREAVENDA) values
    (1601, 'CIMENTO EM OFERTA', 'SC', '2026-01-01', null, 34.90, 500, 120, 30, 1601, '2001', 1)
on conflict do nothing;

insert into OFERTASFILIAL (ID, FILIAL, PRECOUNIT, CODPRO) values
    (1601, '01', 33.90, '2001'),
    (1602, '02', 34.50, '2001')
on conflict do nothing;

insert into ITEM (OID, NOME, RESCOPO) values (1601, 'CIMENTO EM OFERTA', 7) on conflict do nothing;

insert into AGRUPAMENTO (OID, RGRUPO, RPAPEL, VALOR, RITEM) values (1601, 1601, 27790, null, 11) on conflict do nothing;

-- Lots of the ceramic floor 3001: two at branch 01 (L002 blocked), one at the distribution centre;
-- lot L001 has 30 out (SAIDALOTE, updated) and 12.5 reserved by quote 17101 (RESERVALOTE on its item,
-- not yet invoiced, for Ana Souza).

insert into PEDICLICAD (NUMPED, DTPEDIDO, DTVALIDADE, VALPED, SITVEN, CODCLIE, CODVEND, FILIAL)
select 17101, '2026-11-20', '2026-12-20', 525.00, '1', 1001, '000101', '01'
where not exists (select 1 from PEDICLICAD where NUMPED = 17101);

insert into ITEMCLICAD (ITEM, QUANT, QUANTENT, PRECO, SITFAT, UNID, NUMPED, CODPRO, FILIAL, FILIALRETIRADA, FILIALTRANSFERENCIA) values
    (171011, 12.5, 0, 42.00, '0', 'M2', 17101, '3001', '01', '01', '01')
on conflict do nothing;

insert into LOTE (FILIAL, CODPRO, LOTEINTERNO, ID, LOTE, DATALOTE, QUANTIDADE, SITUACAO) values
    ('01', '3001', 'L001', 1701, 'A-2026-01', '2026-01-15', 60, '0'),
    ('01', '3001', 'L002', 1702, 'B-2026-02', '2026-02-10', 40, '1'),
    ('90', '3001', 'L003', 1703, 'A-2026-01', '2026-01-15', 500, '0')
on conflict do nothing;

insert into SAIDALOTE (ID, QUANT, ATUALIZADO, LOTEINTERNO, FILIAL, CODPRO) values
    (1801, 30, 1, 'L001', '01', '3001'),
    (1802, 4, 1, 'L002', '01', '3001')
on conflict do nothing;

insert into RESERVALOTE (ID, QUANT, FILIAL, CODPRO, LOTEINTERNO, RITEM) values
    (1901, 12.5, '01', '3001', 'L001', 171011)
on conflict do nothing;

-- GalraRo.Fiscal, GalraRo.Fiscal.Repositorios, GalraRo.Fiscal.Servicos fiscal: quote 17102 of client 1002 (items of 3001 and 2001), invoiced by note 18001 (NF-e
-- authorized, delivered in Campinas by carrier 601, two volumes, two instalments to receive, its
-- shipping history, 25 m2 out of lot L001); 5 m2 of it returned by entry note 18101, which generated
-- a credit note (to receive) and a payable; the fiscal operations, document types and statuses read.

insert into PEDICLICAD (NUMPED, DTPEDIDO, DTVALIDADE, VALPED, SITVEN, CODCLIE, CODVEND, FILIAL)
select 17102, '2026-11-22', '2026-12-22', 1439.00, '2', 1002, '000102', '01'
where not exists (select 1 from PEDICLICAD where NUMPED = 17102);

insert into ITEMCLICAD (ITEM, QUANT, QUANTENT, PRECO, SITFAT, UNID, NUMPED, CODPRO, FILIAL, FILIALRETIRADA, FILIALTRANSFERENCIA) values
    (171021, 25, 25, 42.00, '1', 'M2', 17102, '3001', '01', '01', '01'),
    (171022, 10, 10, 38.90, '1', 'SC', 17102, '2001', '01', '01', '01')
on conflict do nothing;

insert into VENDASSCAD (NUMORD, OIDDOCDEORIGEM, DTVEN, NUMPED) values
    (18201, 18201, '2026-11-25', 17102)
on conflict do nothing;

insert into CADACFOCAD (CFO, DESCCFO) values
    ('5102', 'VENDA DE MERCADORIA ADQUIRIDA DE TERCEIROS'),
    ('1202', 'DEVOLUCAO DE VENDA DE MERCADORIA')
on conflict do nothing;

insert into TABTRANFAT (CODTRAN, NOME, PLACA) values
    ('601', 'TRANSPORTES RAPIDO LTDA', 'ABC1D23')
on conflict do nothing;

insert into CATEGORIA_R (OID, NOME, NOMEINTERNO, RSUPER) values
    (2601, 'EM ABERTO', 'SITUACAO_TITULO_EM_ABERTO', null),
    (2602, 'LIQUIDADO', 'SITUACAO_TITULO_LIQUIDADO', null)
on conflict do nothing;

insert into NFSAIDACAD (NUMORD, OIDDOCDEORIGEM, DTEMIS, NUMNOTA, SERIE, ATUALIZ, ESPDOC, DESCONTO, VALFRETE, VALSEGURO, VALCONTAB, NUMPED, CFO, CODCLIE, NORDVEN, FILIAL, CODTRAN) values
    (18001, 18001, '2026-11-25', '4521', '1', 1, 'NF', 0, 20.00, 0, 1459.00, 17102, '5102', 1002, 18201, '01', '601')
on conflict do nothing;

insert into COMPLNFFAT (NUMORD, BAIRENTR, CEPENTR, CIDENTR, CGC, DTSAI, ENDENTR, RAZSOC, OBSERV, TIPOFRETE, ESTENTR) values
    (18001, 'JARDIM EUROPA', '13010-000', 'CAMPINAS', '111.444.777-35', '2026-11-26', 'AVENIDA BRASIL, 455', 'JOSE CARLOS DA SILVA', 'ENTREGAR PELA MANHA', '1', 'SP')
on conflict do nothing;

insert into COMPLEMENTONFSAIDA (NUMORD, CHAVEDEACESSONFE, SITUACAONFE) values
    (18001, '35261111222333000181550010000045211000045219', 'R')
on conflict do nothing;

insert into ITNFSAICAD (NUMORD, ITEM, DESCUNIT, PRECO, QUANT, QUANTDEV, UNIDADE, FILIAL, ITEMPEDIDO, CODPRO) values
    (18001, 1, 0, 42.00, 25, 5, 'M2', '01', 171021, '3001'),
    (18001, 2, 0, 38.90, 10, 0, 'SC', '01', 171022, '2001')
on conflict do nothing;

insert into CARVOLUFAT (NUMORD, ITEM, QUANTID, PESOBRUTO, PESOLIQU) values
    (18001, 1, 10, 230.0, 225.0),
    (18001, 2, 10, 500.0, 500.0)
on conflict do nothing;

insert into CONTAARECEBER_R (OID, RDOCDEORIGEM, CODIGO, VALORNAMOEDA1, PAGAMENTO, VENCIMENTO, CREDITOACUMULADO, SituacaoPrevisao, REMITENTE, RTIPO, RSITUACAO) values
    (18011, 18001, '4521/1', 729.50, '2026-12-24', '2026-12-25', 729.50, '3', 8, 2303, 2602),
    (18012, 18001, '4521/2', 729.50, null, '2027-01-25', 0, '1', 8, 2303, 2601),
    (18111, 18101, '311/1', 210.00, null, '2026-12-30', 0, '1', 8, 2301, 2601)
on conflict do nothing;

insert into HISTENTCAD (ID, DTHIST, DTPREVENT, TEXTO, RESPENTR, TIPOHIST, USUARIO, NUMORD, CODTRAN) values
    (18021, '2026-11-25 10:00', null, 'NOTA FATURADA', null, '1', 'VENDAS', 18001, null),
    (18022, '2026-11-26 08:30', '2026-11-27', 'CARREGADO NO CAMINHAO', 'PEDRO', '3', 'EXPEDICAO', 18001, '601'),
    (18023, '2026-11-27 11:15', '2026-11-27', 'ENTREGUE AO CLIENTE', 'PEDRO', '4', 'EXPEDICAO', 18001, '601')
on conflict do nothing;

insert into SAIDALOTE (ID, QUANT, ATUALIZADO, LOTEINTERNO, FILIAL, CODPRO, ITEMPEDIDO) values
    (1803, 25, 1, 'L001', '01', '3001', 171021)
on conflict do nothing;

insert into NFENTRACAD (NUMORD, ATUALIZ, OIDDOCDEORIGEM, DTEMIS, DTCHEG, NUMNOTA, SERIE, ESPDOC, DESCONTO, VALFRETE, VALCONTAB, SITUACAODEVOLUCAO, CFO, CODFOR, FILIAL) values
    (18101, true, 18101, '2026-12-01', '2026-12-01', '311', '1', 'NF', 0, 0, 210.00, '1', '1202', 1002, '01')
on conflict do nothing;

insert into ITNFENTCAD (NUMORD, ITEM, VALDESC, PRECO, QUANT, PRECOTOTAL, UNIDADE, VALORIPI, FILIAL, CODPRO, NumordDev) values
    (18101, 1, 0, 42.00, 5, 210.00, 'M2', 0, '01', '3001', 18001)
on conflict do nothing;

insert into CONTAAPAGAR_R (OID, RDOCDEORIGEM, CODIGO, VALORNAMOEDA1, PAGAMENTO, VENCIMENTO, CREDITOACUMULADO, REMITENTE, RTIPO, RSITUACAO) values
    (18112, 18101, '311/1', 210.00, null, '2026-12-30', 0, 8, 2301, 2601)
on conflict do nothing;

-- GalraRo.Transporte.Servicos/GalraRo.Transporte.Repositorios waybills: the bill of lading 18301 of carrier 601, from the distribution centre, for the
-- invoiced item 171021 of quote 17102.

insert into ItemFaturado (ID, NUMEROLISTA, ITEM, PEDIDO, FILIAL) values
    (18321, 1, 171021, 17102, '01')
on conflict do nothing;

insert into ConhecimentoTransporte (NUMEROCONHECIMENTO, DATACADASTRO, observacao, FILIALCADASTRO, TRANSPORTADORA) values
    (18301, '2026-11-26', 'COLETA NO CD', '90', '601')
on conflict do nothing;

insert into ItemConhecimentoTransporte (ID, NUMEROCONHECIMENTO, NUMEROLISTA, VALORFRETE, NUMPED, RITEM) values
    (18311, 18301, 1, 20.00, 17102, 171021)
on conflict do nothing;

-- Galraro.Empresa.Franquia.Console/GalraRo.Empresa.Franquia.Library franchise load console (stubs/FranquiaApi/franquia-dados.json is the franchisor's side): the
-- tax message codes of the load's NCMs (RELACIONAMENTOFRANQUIA) and product 1951, already registered
-- here under the franchisor's reference FRQ-9001 (a load updates it; FRQ-9002 comes in as new).

insert into RELACIONAMENTOFRANQUIA (ID, CM, NCM) values
    (1901, 'M9', '9017.80.10'),
    (1902, 'M9', '9015.30.00')
on conflict do nothing;

insert into PRODUTOCAD (CODPRO, CODINTERNO, DESCR, UNID1, UNID2, PRECOVEN, MODELO, STATUS, PRECOCOMP, FACONV, COMISVENDA, CLASPROD, DTCADAST) values
    ('1951', 'FRQ-9001', 'TRENA 5M', 'PC', 'PC', 39.0, 'FRQ-9001', 'A', 21.0, 1, 0, '04', '2026-06-01')
on conflict do nothing;

-- GalraRo.Empresa.Franquia.Servicos FranquiaService, the franchisor's side: the console's franchise (33.444.555/0001-81, as Galraro.Empresa.Franquia.Console's
-- App.config names it) is a person whose sales area (ADITIVO of field 38076, the value) is 1, and its
-- load 1961 of that area (to send, valid through 2099) holds product 1951; franchise 66.777.888/0001-81,
-- of area 3, has no load.

insert into AREAVENCAD (AREAVEND, DESCR) values
    (1, 'FRANQUIAS SP'),
    (3, 'FRANQUIAS PR')
on conflict do nothing;

insert into ITEM (OID, NOME) values
    (1961, 'FRANQUIA CENTRO'),
    (1962, 'FRANQUIA CURITIBA')
on conflict do nothing;

insert into PESSOA (OID, IDENTIFICADOR, RAZAOSOCIAL) values
    (1961, '33.444.555/0001-81', 'FRANQUIA CENTRO LTDA'),
    (1962, '66.777.888/0001-81', 'FRANQUIA CURITIBA LTDA')
on conflict do nothing;

insert into DADOADICIONAL (OID, VALOR, RTIPO) values (38076, 'Área de venda da franquia', null) on conflict do nothing;

insert into ADITIVO (OID, SVALOR, NVALOR, RITEM, RDEFINICAO) values
    (1961, null, 1, 1961, 38076),
    (1962, null, 3, 1962, 38076)
on conflict do nothing;

insert into CargaFranquia (ID, Enviar, DataLimite, Nome, RAREAVENDA) values
    (1961, true, '2099-12-31', 'Ferragens - lançamento', 1)
on conflict do nothing;

insert into ProdutoCargaFranquia (IDCargaFranquia, CodPro, Excluido, PrecoVenda, PrecoCompra, Markup) values
    (1961, '1951', false, 39.9, 22.5, 1.77)
on conflict do nothing;

-- GalraRo.Venda, GalraRo.Venda.Regras.Orcamento, GalraRo.Venda.Repositorios.Orcamento, GalraRo.Venda.Repositorios, GalraRo.Venda.Servicos quotes: client 1003 as a person (PESSOA on its ITEM, CNPJ as the stand-in's) with its e-mail
-- (COMUNICACAO, type 1073) and Ana Souza's, which the quote's e-mail data reads; order 18701 of client
-- 1003 by Ana Souza at branch 01, awaiting invoicing (SITVEN '1'), with two items not invoiced (SITFAT
-- '0') and its sale (VENDASSCAD, no receivables under its document), which the cancellation jobs read
-- and cancel.

insert into ITEM (OID, NOME) values (1003, 'CONSTRUTORA HORIZONTE LTDA') on conflict do nothing;

insert into PESSOA (OID, IDENTIFICADOR, RAZAOSOCIAL) values (1003, '11.444.777/0001-61', 'CONSTRUTORA HORIZONTE LTDA') on conflict do nothing;

insert into COMUNICACAO (OID, VALOR, RTIPO, RITEM) values
    (18751, 'compras@horizonte.example.com', '1073', 1003),
    (18752, 'ana.souza@galraro.example.com', '1073', 16701)
on conflict do nothing;

insert into PEDICLICAD (NUMPED, DTPEDIDO, DTVALIDADE, VALPED, SITVEN, CODCLIE, CODVEND, FILIAL)
select 18701, '2026-12-01', '2026-12-31', 295.70, '1', 1003, '000101', '01'
where not exists (select 1 from PEDICLICAD where NUMPED = 18701);

insert into ITEMCLICAD (ITEM, QUANT, QUANTENT, PRECO, SITFAT, UNID, NUMPED, CODPRO, FILIAL) values
    (187011, 3, 0, 38.90, '0', 'SC', 18701, '2001', '01'),
    (187012, 2, 0, 89.50, '0', 'BD', 18701, '1002', '01')
on conflict do nothing;

insert into VENDASSCAD (NUMORD, OIDDOCDEORIGEM, DTVEN, NUMPED) values (18701, 18701, '2026-12-01', 18701) on conflict do nothing;
