-- A small seed for the quote web app: the branches of the Fenix stand-in's data file
-- (stubs/Fenix/fenix-dados.json: same OIDs and codes), their look, the distribution centre's flags
-- that GalraRo.Dominio.Repositorio.Fenix FilialRepository.ObterFilialPrioritariaUsuario reads, and a few products with class,
-- supplier, price by sales area and stock per branch for GalraRo.Dominio.Repositorio.Fenix ProdutoRepository.ListarProdutos.
-- Rows that already exist are left as they are: start-web.sh applies it on every start.

insert into FILIALCAD (OID, FILIAL, NOME) values
    (8, '01', 'Loja Centro'),
    (9, '02', 'Loja Norte'),
    (10, '03', 'Loja Sul'),
    (11, '90', 'Centro de Distribuição')
on conflict do nothing;

-- Distribution centre (data 26804 = 'S') and pickup order (data 32002), on branch 90.
insert into ADITIVO (OID, SVALOR, NVALOR, RITEM, RDEFINICAO) values
    (1, 'S', null, 11, 26804),
    (2, null, 1, 11, 32002)
on conflict do nothing;

insert into web.ConfiguracaoFilial (CodigoFilial, Cor, ExtensaoLogo) values
    ('01', '#1f5fa8', null),
    ('02', '#2e7d32', null),
    ('03', '#c62828', null),
    ('90', '#5d4037', null)
on conflict do nothing;

insert into CLASSIFCAD (CLASPROD, DESCR) values
    ('01', 'TINTAS'),
    ('02', 'CIMENTOS E ARGAMASSAS'),
    ('03', 'PISOS E REVESTIMENTOS')
on conflict do nothing;

-- The suppliers (FORNECEDOR_R): people under category 2125, as the Fenix stand-in's "fornecedores".
insert into ITEM (OID, NOME) values
    (501, 'TINTAS DO SUL'),
    (502, 'CIMENTEIRA NACIONAL'),
    (503, 'CERAMICA SERRA')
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

insert into PRODUTOCAD (CODPRO, CODINTERNO, DESCR, UNID1, UNID2, PRECOVEN, MODELO, STATUS, PRECOCOMP, FACONV, COMISVENDA, CODFOR, CLASPROD, DTCADAST) values
    ('1001', 'TA18B', 'TINTA ACRILICA BRANCA 18L', 'LT', 'LT', 289.90, null, 'A', 180.00, 1, 2, 501, '01', '2026-01-05'),
    ('1002', 'MC25', 'MASSA CORRIDA 25KG', 'BD', 'BD', 89.50, null, 'A', 52.00, 1, 2, 501, '01', '2026-01-05'),
    ('2001', 'CP2-50', 'CIMENTO CP II 50KG', 'SC', 'SC', 38.90, null, 'A', 29.00, 1, 1, 502, '02', '2026-01-05'),
    ('3001', 'PC4545', 'PISO CERAMICO 45X45', 'M2', 'CX', 42.00, null, 'A', 25.00, 2.5, 3, 503, '03', '2026-01-05')
on conflict do nothing;

insert into COMPLEMENTOPRODUTO (CODPRO, CODPROFABRICANTE, VENDAMINIMA, TIPOCOMPONENTE, DESCRICAOLONGA) values
    ('1001', 'TS-AC-18-BR', 1, 'P', 'TINTA ACRILICA FOSCA BRANCA LATA 18 LITROS'),
    ('1002', 'TS-MC-25', 1, 'P', 'MASSA CORRIDA PVA BALDE 25 KG'),
    ('2001', 'CN-CP2-50', 1, 'P', 'CIMENTO PORTLAND CP II SACO 50 KG'),
    ('3001', 'CS-4545', 2.5, 'P', 'PISO CERAMICO 45X45 CAIXA 2,5 M2')
on conflict do nothing;

insert into AREAPRECAD (AREAVEND, CODPRO, DESCR, PRECOVEN, PRECOMINIMO) values
    (1, '1001', 'VAREJO', 289.90, 275.00),
    (1, '1002', 'VAREJO', 89.50, 85.00),
    (1, '2001', 'VAREJO', 38.90, 36.90),
    (1, '3001', 'VAREJO', 42.00, 39.90)
on conflict do nothing;

insert into ITEMFILEST (CODPRO, FILIAL, QUANT, QTDERESERV, VENDAMINIMA, QTDETRANSITO) values
    ('1001', '01', 12, 2, 1, 0),
    ('1001', '02', 5, 0, 1, 0),
    ('1001', '90', 120, 10, 1, 24),
    ('1002', '01', 30, 0, 1, 0),
    ('1002', '03', 8, 1, 1, 0),
    ('2001', '01', 200, 40, 1, 0),
    ('2001', '02', 150, 0, 1, 0),
    ('2001', '90', 2000, 300, 1, 500),
    ('3001', '01', 75, 12.5, 2.5, 0),
    ('3001', '90', 900, 0, 2.5, 0)
on conflict do nothing;

-- Product lookup: a second paint (so a search by "TINTA" finds two) with its availability and tint
-- system (categories, as the Fenix stand-in lists them), price, stock and a technical text for 1001
-- (the stand-in's "textosTecnicos"); the general parameter EXIBIR_ESTOQUE_OUTRAS_FILIAIS (category
-- under item 2023, TipoParametro.Gerais) that makes GalraRo.Dominio.Repositorio.Fenix ListarProdutos show the stock of the user's
-- branch and of the others.
insert into CATEGORIA_R (OID, NOME, NOMEINTERNO, RSUPER) values
    (1301, 'ENCOMENDA', 'DISPONIBILIDADE_DE_COMPRA_ENCOMENDA', null),
    (1302, 'TINTAS DO SUL COLOR', 'TINTAS_DO_SUL_COLOR', null),
    (1303, 'Exibir estoque de outras filiais', 'EXIBIR_ESTOQUE_OUTRAS_FILIAIS', 2023)
on conflict do nothing;

insert into DADOADICIONAL (OID, VALOR, RTIPO) values (1303, null, 1303) on conflict do nothing;

insert into ADITIVO (OID, SVALOR, NVALOR, RITEM, RDEFINICAO) values (1303, 'S', null, 1, 1303) on conflict do nothing;

insert into PRODUTOCAD (CODPRO, CODINTERNO, DESCR, UNID1, UNID2, PRECOVEN, MODELO, STATUS, PRECOCOMP, FACONV, COMISVENDA, DISPONIBILIDADE, CODFOR, CLASPROD, DTCADAST) values
    ('1003', 'TE36AZ', 'TINTA ESMALTE SINTETICO AZUL 3,6L', 'GL', 'GL', 79.90, null, 'A', 48.00, 1, 2, 1301, 501, '01', '2026-01-05')
on conflict do nothing;

insert into COMPLEMENTOPRODUTO (CODPRO, CODPROFABRICANTE, VENDAMINIMA, TIPOCOMPONENTE, DESCRICAOLONGA, SISTEMATINTOMETRICO) values
    ('1003', 'TS-ES-36-AZ', 1, 'P', 'TINTA ESMALTE SINTETICO BRILHANTE AZUL GALAO 3,6 L', 1302)
on conflict do nothing;

insert into AREAPRECAD (AREAVEND, CODPRO, DESCR, PRECOVEN, PRECOMINIMO) values
    (1, '1003', 'VAREJO', 79.90, 75.00)
on conflict do nothing;

insert into ITEMFILEST (CODPRO, FILIAL, QUANT, QTDERESERV, VENDAMINIMA, QTDETRANSITO) values
    ('1003', '01', 20, 4, 1, 0),
    ('1003', '90', 60, 0, 1, 0)
on conflict do nothing;

-- All ten slices are filled, as ProdutoMap's formula joins them with + (null if any is null).
insert into PRODGESCAD (CODPRO, TEXTO01, TEXTO02, TEXTO03, TEXTO04, TEXTO05, TEXTO06, TEXTO07, TEXTO08, TEXTO09, TEXTO10) values
    ('1001', 'Rendimento: ate 380 m2 por demao. Secagem: 4 horas.', '', '', '', '', '', '', '', '', '')
on conflict do nothing;
