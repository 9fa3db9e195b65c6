-- Schema of the service layer (the enterprise folders) on PostgreSQL: the tables of the NHibernate
-- maps that examples/Servicos/App.config's session factory loads, as NHibernate's SchemaExport prints
-- them with the PostgreSQL dialect, without foreign keys, one section per folder (a folder brought in
-- later appends its section). Same database as the quote web app (GalraRo.Orcamento.Web/App_Data/
-- schema.sql): the tables both create are "create table if not exists", and the columns the maps of
-- this generation add to them are added after ("alter table ... add column if not exists"), so
-- either file may be applied first. Names written in Table("X") go unquoted; the maps without
-- Table() get Fluent NHibernate's quoted class name (web."Grid"). Safe to apply again.

create schema if not exists web;

-- The product texts that the searches compare with LIKE (description, long description, technical
-- text) are citext, compared in any case (GalraRo.Orcamento.Web's schema.sql). A trusted extension: the owner creates it.
create extension if not exists citext;

-- SQL Server pieces that the maps' formulas use: isnull(a, b) and + on strings.
create or replace function isnull(anycompatible, anycompatible) returns anycompatible
    language sql immutable as 'select coalesce($1, $2)';

do $$
begin
    if not exists (select 1 from pg_operator where oprname = '+'
                   and oprleft = 'text'::regtype and oprright = 'text'::regtype) then
        create operator + (leftarg = text, rightarg = text, function = textcat);
    end if;
end $$;

-- + on citext gives citext, so the technical text that ProdutoMap joins compares in any case too.
create or replace function citextcat(citext, citext) returns citext
    language sql immutable as 'select ($1::text || $2::text)::citext';

do $$
begin
    if not exists (select 1 from pg_operator where oprname = '+'
                   and oprleft = 'citext'::regtype and oprright = 'citext'::regtype) then
        create operator + (leftarg = citext, rightarg = citext, function = citextcat);
    end if;
end $$;

-- GalraRo.Dominio.Repositorios: items, additional data and parameters (ADITIVO, DADOADICIONAL,
-- CATEGORIA_R), places, people, types of operation, report templates and the users (USUARIO joined
-- with ITEM and web.Usuario). ADITIVO leaves out the column "CodigoPessoa" that SchemaExport adds for
-- GalraRo.Vendedor.Repositorios's Vendedor.ClientesRelacionados (a second key column the map names for the same join).

create table if not exists ITEM (
    OID int4 not null,
    NOME varchar(255),
    ATUALIZADOEM timestamp,
    ATUALIZADOPOR int4,
    CRIADOEM timestamp,
    CRIADOPOR int4,
    RESCOPO int4,
    CID int4,
    CODIGO varchar(255),
    primary key (OID)
);

alter table ITEM add column if not exists ATUALIZADOEM timestamp;

alter table ITEM add column if not exists ATUALIZADOPOR int4;

alter table ITEM add column if not exists CRIADOEM timestamp;

alter table ITEM add column if not exists CRIADOPOR int4;

alter table ITEM add column if not exists RESCOPO int4;

alter table ITEM add column if not exists CID int4;

alter table ITEM add column if not exists CODIGO varchar(255);

create table if not exists CATEGORIA_R (
    OID int4 not null,
    NOME varchar(255),
    NOMEINTERNO varchar(255),
    RSUPER int4,
    primary key (OID)
);

create table if not exists DADOADICIONAL (
    OID serial,
    VALOR varchar(255),
    RITEM int4,
    RTIPO int4,
    primary key (OID)
);

alter table DADOADICIONAL add column if not exists RITEM int4;

create table if not exists ADITIVO (
    OID int4 not null,
    DTVALOR timestamp,
    SVALOR varchar(255),
    LSVALOR varchar(255),
    NVALOR float8,
    RITEM int4,
    RDEFINICAO int4,
    primary key (OID)
);

alter table ADITIVO add column if not exists DTVALOR timestamp;

create table if not exists AGRUPAMENTO (
    OID serial,
    RGRUPO int4,
    RPAPEL int4,
    VALOR float8,
    RITEM int4,
    primary key (OID)
);

create table if not exists AREAVENCAD (
    AREAVEND serial,
    DESCR varchar(255),
    primary key (AREAVEND)
);

create table if not exists CIDADE (
    OID int4 not null,
    DDD varchar(255),
    CEPCIDADE varchar(255),
    RPROVINCIA int4,
    primary key (OID)
);

create table if not exists PROVINCIA (
    OID int4 not null,
    SIGLA varchar(255),
    RPAIS int4,
    primary key (OID)
);

create table if not exists PAIS (
    OID int4 not null,
    DDI varchar(255),
    SIGLA varchar(255),
    primary key (OID)
);

create table if not exists ENDERECO (
    OID int4 not null,
    CEP varchar(255),
    BAIRRO varchar(255),
    COMPLEMENTO varchar(255),
    RUA varchar(255),
    NUMERO varchar(255),
    REFERENCIA varchar(255),
    RITEM int4,
    RCIDADE int4,
    primary key (OID)
);

create table if not exists CLASSIFICACAO (
    OID int4 not null,
    RITEM int4,
    RCATEGORIA int4,
    primary key (OID)
);

create table if not exists COMUNICACAO (
    OID int4 not null,
    VALOR varchar(255),
    RTIPO varchar(255),
    RITEM int4,
    RENDERECO int4,
    primary key (OID)
);

create table if not exists DESCENDENCIA (
    OID serial,
    RSUPER int4,
    RSUB int4,
    primary key (OID)
);

create table if not exists ITEMAUTORIZADO (
    OID int4 not null,
    RAPROVADOPOR int4,
    RCANCELADOPOR int4,
    RITEM int4,
    RPESSOA int4,
    primary key (OID)
);

create table if not exists MOTIVOSCAD (
    MOTIVO varchar(255) not null,
    NOME varchar(255),
    primary key (MOTIVO)
);

create table if not exists PESSOA (
    OID int4 not null,
    IDENTIFICADOR varchar(255),
    RAZAOSOCIAL varchar(255),
    primary key (OID)
);

create table if not exists SENHVENCAD (
    CODSEN varchar(255) not null,
    NOMEAUT varchar(255),
    primary key (CODSEN)
);

create table if not exists UNIDADE (
    OID int4 not null,
    SIMBOLO varchar(255),
    primary key (OID)
);

create table if not exists TPO_R (
    OID serial,
    CODIGO varchar(255),
    NOME varchar(255),
    HIERARQUIAMASCARA varchar(255),
    HIERARQUIANUMERO varchar(255),
    ACEITALANCAMENTO boolean,
    primary key (OID)
);

create table if not exists UTILIZACAO (
    RITEM int4 not null,
    RUTILIZADO int4 not null
);

create table if not exists DESCENDENCIATPO (
    RSUPER int4 not null,
    RSUB int4 not null,
    NIVEL int4,
    primary key (RSUPER, RSUB)
);

create table if not exists TPOINTEGRACAO (
    OID serial,
    NOMEINTERNO varchar(255),
    primary key (OID)
);

create table if not exists TPOINTERFERENCIA (
    OID serial,
    VALOR varchar(255),
    RTPO int4,
    RTPOINTEGRACAO int4,
    primary key (OID)
);

create table if not exists web.TemplateRelatorio (
    Codigo serial,
    Descricao varchar(255) not null,
    Ativo boolean not null,
    primary key (Codigo)
);

create table if not exists web.TemplateRelatorioAcao (
    CodigoTemplate int4 not null,
    CodigoAcao int4 not null,
    Padrao boolean,
    primary key (CodigoTemplate, CodigoAcao)
);

create table if not exists USUARIO (
    OID serial,
    RESCOPO int4,
    primary key (OID)
);

create table if not exists web.Usuario (
    CodigoUsuario int4 not null,
    Administrador boolean,
    primary key (CodigoUsuario)
);

-- GalraRo.Seguranca.Repositorios: modules, functionalities, actions, permissions, grids and
-- tokens (schema web).

create table if not exists web."Modulo" (
    Codigo serial,
    Nome varchar(255),
    NomeApresentacao varchar(255),
    Descricao varchar(255),
    primary key (Codigo)
);

create table if not exists web."Funcionalidade" (
    Codigo serial,
    Descricao varchar(255),
    Sigla varchar(255),
    CodigoModulo int4,
    primary key (Codigo)
);

create table if not exists web."Acao" (
    Codigo serial,
    Descricao varchar(255),
    Sigla varchar(255),
    CodigoFuncionalidade int4,
    primary key (Codigo)
);

create table if not exists web."UsuarioFuncionalidadeAcao" (
    CodigoUsuario int4 not null,
    CodigoFuncionalidade int4 not null,
    CodigoAcao int4 not null,
    Permitido boolean,
    primary key (CodigoUsuario, CodigoFuncionalidade, CodigoAcao)
);

create table if not exists web."Grid" (
    Codigo serial,
    Nome varchar(255),
    Modulo varchar(255),
    primary key (Codigo)
);

create table if not exists web."ColunaGrid" (
    Codigo serial,
    Nome varchar(255),
    CodigoGrid int4 not null,
    primary key (Codigo)
);

create table if not exists web."UsuarioColunaGrid" (
    CodigoColunaGrid int4 not null,
    CodigoUsuario int4 not null,
    Selecionada boolean,
    primary key (CodigoColunaGrid, CodigoUsuario)
);

create table if not exists web."TokenUsuario" (
    Codigo serial,
    Hash varchar(255) not null,
    CodigoUsuario int4 not null,
    Ip varchar(255),
    Expiracao timestamp,
    SessaoAplicativo int4,
    primary key (Codigo)
);

-- GalraRo.Empresa.Repositorios: branches, their look, competitors.

create table if not exists FILIALCAD (
    OID serial,
    FILIAL varchar(255),
    NOME varchar(255),
    primary key (OID)
);

create table if not exists web.ConfiguracaoFilial (
    CodigoFilial varchar(255) not null,
    Cor varchar(255),
    ExtensaoLogo varchar(255),
    primary key (CodigoFilial)
);

create table if not exists CONCORRENTE_V (
    OID serial,
    NOME varchar(255),
    UTILIZAR_CONCORRENTE_POR_CLASSIFICACAO varchar(255),
    primary key (OID)
);

-- GalraRo.Vendedor.Repositorios: salespeople and their password history. CODVEND is varchar(255),
-- not the map's 5: the Fenix stand-in's salespeople have six-digit codes.

create table if not exists VENDEDOCAD (
    CODVEND varchar(255) not null,
    NOME varchar(255),
    SENHAVEN varchar(255),
    RPESSOA int4,
    CODGER varchar(255),
    primary key (CODVEND)
);

create table if not exists CONTROLESENHAVENDEDOR (
    Id serial,
    SENHAVEN varchar(255),
    DATATROCA timestamp,
    CODVEND varchar(255),
    primary key (Id)
);

-- GalraRo.Dominio.Repositorios ControlaOIDRepository (no map): the counter of new OIDs that items, people and their
-- classifications take ("Update CONTROLAOID set ULTIMOOID=ULTIMOOID+1; Select ULTIMOOID from
-- CONTROLAOID"); one row.

create table if not exists CONTROLAOID (
    ULTIMOOID int4 not null
);

-- GalraRo.Cliente.Repositorios: clients (CLIENTE_R), their credit limit history (FICHADECREDITO),
-- contacts and their activities (HISTATECAD, TBATIVICAD). Salespeople's codes are varchar(255), as
-- VENDEDOCAD's.

create table if not exists CLIENTE_R (
    OID serial,
    NOME varchar(255),
    RAZAOSOCIAL varchar(255),
    IDENTIFICADOR varchar(255),
    CID int4,
    primary key (OID)
);

create table if not exists FICHADECREDITO (
    OID serial,
    LIMITEDATA timestamp,
    LIMITEDECREDITO float8,
    LIMITEMENSAL float8,
    TIPODECREDITO varchar(255),
    OBSERVACAO varchar(255),
    RUSUARIO int4,
    USULIB varchar(255),
    RPESSOA int4,
    primary key (OID)
);

create table if not exists HISTATECAD (
    ID serial,
    CONTATO varchar(255),
    DTATIV timestamp,
    DTCONTATO timestamp,
    LIDO boolean,
    TELEFONE varchar(255),
    TEXTO varchar(255),
    CODATIV varchar(255),
    CODCLIE int4,
    MOTIVO varchar(255),
    NUMPED int4,
    CODVEND varchar(255),
    primary key (ID)
);

create table if not exists TBATIVICAD (
    CODATIV varchar(255) not null,
    DESCRICAO varchar(255),
    primary key (CODATIV)
);

-- GalraRo.Venda.Repositorios: orders and their items with their complements, sales, invoiced,
-- cancelled and lost items, cancelled orders, the orders' history, the purchase orders bought for an
-- order's item (PEDIDOCOMPRAITEMVENDA). PEDICLICAD and PEDICLICOMPLEMENTO
-- are GalraRo.Orcamento.Web's as well (PEDICLICAD keyed by Numero for GalraRo.Dominio.Repositorio's map): the columns GalraRo.Venda.Repositorios's maps add come after,
-- NUMPED numbered as its map's identity. web.HistoricoPesquisa is GalraRo.Orcamento.Web's.

create table if not exists PEDICLICAD (
    Numero serial,
    DTPEDIDO timestamp,
    DTVALIDADE timestamp,
    CODCLIE int4,
    CODVEND varchar(255),
    FILIAL varchar(255),
    primary key (Numero)
);

alter table PEDICLICAD add column if not exists NUMPED serial;

alter table PEDICLICAD add column if not exists VALPED float8;

alter table PEDICLICAD add column if not exists SitConf int4;

alter table PEDICLICAD add column if not exists SITVEN varchar(255);

alter table PEDICLICAD add column if not exists TPO varchar(255);

create table if not exists PEDICLICOMPLEMENTO (
    NUMPED int4 not null,
    primary key (NUMPED)
);

alter table PEDICLICOMPLEMENTO add column if not exists NUMEROLISTA int4;

alter table PEDICLICOMPLEMENTO add column if not exists NUMPEDGERADO int4;

create table if not exists ITEMCLICAD (
    ITEM int4 not null,
    QUANT float8,
    QUANTENT float8,
    PRECO float8,
    SITFAT varchar(255),
    LIBQUANT varchar(255),
    TIPOENTR varchar(255),
    UNID varchar(255),
    NUMCARGA varchar(255),
    DTPREVENT timestamp,
    RESERVA varchar(255),
    FATURAMENTODIRETO int4,
    NUMPED int4,
    CODPRO varchar(255),
    FILIAL varchar(255),
    CodVend varchar(255),
    FILIALRETIRADA varchar(255),
    FILIALTRANSFERENCIA varchar(255),
    NumOrdRet int4,
    NumOrdTransf int4,
    NumOrdFat int4,
    primary key (ITEM)
);

create table if not exists ITEMCLICOMPLEMENTO (
    RITEM int4 not null,
    CODCOR int4,
    ENCOMENDA int4,
    IDTINTA int4,
    DATACANCELAMENTO timestamp,
    ITEMOFERTA int4,
    primary key (RITEM)
);

create table if not exists VENDASSCAD (
    NUMORD int4 not null,
    OIDDOCDEORIGEM int4,
    DTVEN timestamp,
    NUMPED int4,
    primary key (NUMORD)
);

create table if not exists PEDIDOCOMPRA (
    NUMPED int4 not null,
    primary key (NUMPED)
);

create table if not exists PEDIDOCOMPRAITEMVENDA (
    ID int4 not null,
    NUMPEDCOMPRA int4,
    ITEM int4,
    primary key (ID)
);

create table if not exists ItemFaturado (
    ID serial,
    NUMEROLISTA int4,
    CANCELADO timestamp,
    ITEM int4,
    PEDIDO int4,
    FILIAL varchar(255),
    primary key (ID)
);

create table if not exists ITEMCANCELADO (
    IDENTIFICADOR int4 not null,
    OBSERVACAO varchar(255),
    QUANTIDADE float8,
    PRECO float8,
    CODPRO varchar(255),
    NUMPED int4,
    RITEMCLI int4,
    RIDENTIFICADOR int4,
    primary key (IDENTIFICADOR)
);

create table if not exists PEDIDOCANCELADO (
    IDENTIFICADOR int4 not null,
    DATA timestamp,
    USUARIO int4,
    SITCOMISSAO int2,
    SITFINANCEIRA varchar(255),
    SITFISCAL varchar(255),
    OBSFINANCEIRA varchar(255),
    OBSFISCAL varchar(255),
    DTSITFINANCEIRA timestamp,
    DTSITFISCAL timestamp,
    DTSITCOMISSAO timestamp,
    NUMPED int4,
    MOTIVO varchar(255),
    CODVEND varchar(255),
    primary key (IDENTIFICADOR)
);

create table if not exists PerdVenCad (
    ID serial,
    DATAMOV timestamp,
    QUANT float8,
    PRECCOR float8,
    PRECOVEN float8,
    MOEPRECO int4,
    OBSERV varchar(255),
    ICMSNEGPRE float8,
    NUMPED int4,
    CONCOR varchar(255),
    MOTIVO varchar(255),
    FILIAL varchar(255),
    CODCLIE int4,
    CODPRO varchar(255),
    CODVEND varchar(255),
    primary key (ID)
);

create table if not exists HistoricoPedido (
    OID serial,
    DATA timestamp,
    SITCONF int4,
    HISTORICO varchar(255),
    SITVEN varchar(255),
    FILIAL int4,
    NUMPED int4,
    USUARIO int4,
    CODVEND varchar(255),
    primary key (OID)
);

create table if not exists web.HistoricoPesquisa (
    Id serial,
    TipoPesquisa int4,
    Usuario int4,
    Filtro text,
    Data timestamp,
    Selecionado boolean,
    primary key (Id)
);

-- GalraRo.Fornecedor.Repositorios.Mapeamentos (and GalraRo.Orcamento.Web's GalraRo.Dominio.Repositorio map): the suppliers are the people
-- (ITEM, PESSOA) classified under category 2125, Fornecedor, as GalraRo.Fornecedor.Servicos FornecedorService saves them.
-- GalraRo.Orcamento.Web's schema.sql defines the same view.

create or replace view FORNECEDOR_R as
select i.OID, i.NOME, p.IDENTIFICADOR, p.RAZAOSOCIAL
from ITEM i join PESSOA p on p.OID = i.OID
where exists (select 1 from CLASSIFICACAO c where c.RITEM = i.OID and c.RCATEGORIA = 2125);

-- GalraRo.Produto.Repositorios: products and their complements, classes, statuses, images,
-- other references, technical texts (PRODGESCAD, with the ten text columns ProdutoMap's formula
-- reads) and services (CADTEXTCAD, with the four description columns its map's formula reads), stock
-- per branch, lots with their exits and reservations, offers and promotions with their branches and
-- payment plans. LOTE's formula compares SITUACAO, a text code, with 0, as SQL Server does: the
-- operator = between text and integer compares the number's text.

create or replace function texto_igual_numero(text, int4) returns boolean
    language sql immutable as 'select $1 = $2::text';

do $$
begin
    if not exists (select 1 from pg_operator where oprname = '='
                   and oprleft = 'text'::regtype and oprright = 'int4'::regtype) then
        create operator = (leftarg = text, rightarg = int4, function = texto_igual_numero);
    end if;
end $$;

create table if not exists CLASSIFCAD (
    CLASPROD varchar(255) not null,
    DESCR varchar(255),
    ANAL int4,
    SAINALISTA int4,
    ATIVA int4,
    SIMILARIDADE int4,
    PAGACOMISSAOINDOFERTA int4,
    DESCRDETALHADA varchar(255),
    primary key (CLASPROD)
);

alter table CLASSIFCAD add column if not exists ANAL int4;

alter table CLASSIFCAD add column if not exists SAINALISTA int4;

alter table CLASSIFCAD add column if not exists ATIVA int4;

alter table CLASSIFCAD add column if not exists SIMILARIDADE int4;

alter table CLASSIFCAD add column if not exists PAGACOMISSAOINDOFERTA int4;

alter table CLASSIFCAD add column if not exists DESCRDETALHADA varchar(255);

create table if not exists ITEMFILEST (
    CODPRO varchar(255) not null,
    FILIAL varchar(255) not null,
    QUANT float8,
    QTDERESERV float8,
    VENDAMINIMA float8,
    QTDETRANSITO float8,
    QTDEPED float8,
    ENTREXP float8,
    ENTRFUT float8,
    primary key (CODPRO, FILIAL)
);

alter table ITEMFILEST add column if not exists QTDEPED float8;

alter table ITEMFILEST add column if not exists ENTREXP float8;

alter table ITEMFILEST add column if not exists ENTRFUT float8;

create table if not exists IMAGEMPRODUTO (
    ID serial,
    CODPRO varchar(255),
    NOME varchar(255),
    ORDEM int4,
    IMAGEM varchar(255),
    primary key (ID)
);

create table if not exists LOTE (
    FILIAL varchar(255) not null,
    CODPRO varchar(255) not null,
    LOTEINTERNO varchar(255) not null,
    ID int4,
    LOTE varchar(255),
    DATALOTE timestamp,
    QUANTIDADE float8,
    SITUACAO varchar(255),
    BITOLA int4,
    TONALIDADE int4,
    primary key (FILIAL, CODPRO, LOTEINTERNO)
);

create table if not exists LotePromocao (
    CODPRO varchar(255) not null,
    LOTEINTERNO varchar(255) not null,
    ID int4,
    QtdeReservada float8,
    primary key (CODPRO, LOTEINTERNO)
);

create table if not exists RESERVALOTE (
    ID serial,
    QUANT float8,
    FILIAL varchar(255),
    CODPRO varchar(255),
    LOTEINTERNO varchar(255),
    RITEM int4,
    primary key (ID)
);

create table if not exists SAIDALOTE (
    ID serial,
    QUANT float8,
    ATUALIZADO int4,
    LOTEINTERNO varchar(255),
    FILIAL varchar(255),
    CODPRO varchar(255),
    ITEMPEDIDO int4,
    primary key (ID)
);

create table if not exists PRODREFCAD (
    CODPRO varchar(255) not null,
    REFERENCIA varchar(255) not null,
    CODIGOBARRAEAN varchar(255),
    primary key (CODPRO, REFERENCIA)
);

create table if not exists OFERTASFILIAL (
    ID serial,
    PRECOUNIT float8,
    CODPRO varchar(255),
    FILIAL varchar(255),
    primary key (ID)
);

create table if not exists OFERTASEST (
    ID serial,
    DESCR varchar(255),
    UNIDADE varchar(255),
    DTVALIDINI timestamp,
    DTVALIDFIN timestamp,
    PRECOUNIT float8,
    QUANTOFER float8,
    QUANTVENDIDAOFERTA float8,
    QUANTRESERVADAOFERTA float8,
    ITEM int4,
    CODPRO varchar(255),
    AREAVENDA int4,
    primary key (ID)
);

alter table OFERTASEST add column if not exists DESCR varchar(255);

alter table OFERTASEST add column if not exists UNIDADE varchar(255);

create table if not exists AREAPRECAD (
    AREAVEND int4 not null,
    CODPRO varchar(255) not null,
    DESCR varchar(255),
    PRECOVEN float8,
    PRECOMINIMO float8,
    primary key (AREAVEND, CODPRO)
);

create table if not exists PRODUTOPROMOCAO (
    OID int4 not null,
    PRECO float8,
    DESCONTO float8,
    QTDEOFERTADA float8,
    QTDEVENDIDA float8,
    QTDERESERVADA float8,
    RPROMOCAO int4,
    CODIGOEXTERNO1 varchar(255),
    AREAVEND int4,
    primary key (OID)
);

alter table PRODUTOPROMOCAO add column if not exists QTDEOFERTADA float8;

alter table PRODUTOPROMOCAO add column if not exists QTDEVENDIDA float8;

alter table PRODUTOPROMOCAO add column if not exists QTDERESERVADA float8;

alter table PRODUTOPROMOCAO add column if not exists AREAVEND int4;

create table if not exists PROMOCAO (
    OID int4 not null,
    INICIO timestamp,
    TERMINO timestamp,
    primary key (OID)
);

create table if not exists PROMOCAOPLANO (
    OID int4 not null,
    RPROMOCAO int4,
    RPLANODEPAGAMENTO int4,
    RTIPODOC int4,
    primary key (OID)
);

create table if not exists PRODUTOCAD (
    CODPRO varchar(255) not null,
    CODINTERNO varchar(255),
    DESCR citext,
    UNID1 varchar(255),
    UNID2 varchar(255),
    PRECOVEN float8,
    MODELO varchar(255),
    STATUS varchar(255),
    STATUS2 varchar(255),
    STATUS3 varchar(255),
    STATUS4 varchar(255),
    STATUS5 varchar(255),
    PRECOCOMP float8,
    FACONV float8,
    DV varchar(255),
    COMISVENDA float8,
    CM varchar(255),
    DTCADAST timestamp,
    ORIGEM varchar(255),
    PESOUNIT float8,
    CF varchar(255),
    ALIQICMS float8,
    FLAGETIQ boolean,
    TEXTONF varchar(255),
    BLOQPROD varchar(255),
    CODIGONCM varchar(255),
    SEMDISP varchar(255),
    CADASTROFRANQUIA int4,
    CODNATU varchar(255),
    TIPO varchar(255),
    SERIE varchar(255),
    CONTROLELOTE int4,
    PAISORIGEM int4,
    CODBARRASEMB varchar(255),
    QTEMBALAGEM float8,
    QTVOLUME float8,
    TEMESTOCAGEM int4,
    DISPONIBILIDADE int4,
    CODFOR int4,
    CLASPROD varchar(255),
    primary key (CODPRO)
);

alter table PRODUTOCAD add column if not exists STATUS2 varchar(255);

alter table PRODUTOCAD add column if not exists STATUS3 varchar(255);

alter table PRODUTOCAD add column if not exists STATUS4 varchar(255);

alter table PRODUTOCAD add column if not exists STATUS5 varchar(255);

alter table PRODUTOCAD add column if not exists DV varchar(255);

alter table PRODUTOCAD add column if not exists CM varchar(255);

alter table PRODUTOCAD add column if not exists DTCADAST timestamp;

alter table PRODUTOCAD add column if not exists ORIGEM varchar(255);

alter table PRODUTOCAD add column if not exists PESOUNIT float8;

alter table PRODUTOCAD add column if not exists CF varchar(255);

alter table PRODUTOCAD add column if not exists ALIQICMS float8;

alter table PRODUTOCAD add column if not exists FLAGETIQ boolean;

alter table PRODUTOCAD add column if not exists TEXTONF varchar(255);

alter table PRODUTOCAD add column if not exists BLOQPROD varchar(255);

alter table PRODUTOCAD add column if not exists CODIGONCM varchar(255);

alter table PRODUTOCAD add column if not exists SEMDISP varchar(255);

alter table PRODUTOCAD add column if not exists CADASTROFRANQUIA int4;

alter table PRODUTOCAD add column if not exists CODNATU varchar(255);

alter table PRODUTOCAD add column if not exists TIPO varchar(255);

alter table PRODUTOCAD add column if not exists SERIE varchar(255);

alter table PRODUTOCAD add column if not exists CONTROLELOTE int4;

alter table PRODUTOCAD add column if not exists PAISORIGEM int4;

alter table PRODUTOCAD add column if not exists CODBARRASEMB varchar(255);

alter table PRODUTOCAD add column if not exists QTEMBALAGEM float8;

alter table PRODUTOCAD add column if not exists QTVOLUME float8;

alter table PRODUTOCAD add column if not exists TEMESTOCAGEM int4;

create table if not exists COMPLEMENTOPRODUTO (
    CODPRO varchar(255) not null,
    CODPROFABRICANTE varchar(255),
    TAXAFINANCEIRAESPECIAL int4,
    VENDAMINIMA float8,
    TIPOCOMPONENTE varchar(255),
    DESCRICAOLONGA citext,
    CODIGOCEST varchar(255),
    TIPOENTREGA varchar(255),
    OBSERVACAO varchar(255),
    MARKUPMINVENDA float8,
    DESCFABRICANTE float8,
    IMPRIMIRVOLUMENF int4,
    VOLUME float8,
    BLOQUEARENCOMENDA int4,
    BLOQUEARPESAGEM int4,
    PRAZOENTREGA int4,
    CODEMBALAGEM int4,
    CODCOMPONENTE int4,
    CODCOLECAO varchar(255),
    CODBASE int4,
    PRODUTOCONTROLADO int4,
    CODPROEXTERNO varchar(255),
    EMBALAGEM int4,
    DTATUPRECOCOMP timestamp,
    UNIDCOMPRA varchar(255),
    SISTEMATINTOMETRICO int4,
    primary key (CODPRO)
);

alter table COMPLEMENTOPRODUTO add column if not exists CODIGOCEST varchar(255);

alter table COMPLEMENTOPRODUTO add column if not exists TIPOENTREGA varchar(255);

alter table COMPLEMENTOPRODUTO add column if not exists OBSERVACAO varchar(255);

alter table COMPLEMENTOPRODUTO add column if not exists MARKUPMINVENDA float8;

alter table COMPLEMENTOPRODUTO add column if not exists DESCFABRICANTE float8;

alter table COMPLEMENTOPRODUTO add column if not exists IMPRIMIRVOLUMENF int4;

alter table COMPLEMENTOPRODUTO add column if not exists VOLUME float8;

alter table COMPLEMENTOPRODUTO add column if not exists BLOQUEARENCOMENDA int4;

alter table COMPLEMENTOPRODUTO add column if not exists BLOQUEARPESAGEM int4;

alter table COMPLEMENTOPRODUTO add column if not exists PRAZOENTREGA int4;

alter table COMPLEMENTOPRODUTO add column if not exists CODEMBALAGEM int4;

alter table COMPLEMENTOPRODUTO add column if not exists CODCOMPONENTE int4;

alter table COMPLEMENTOPRODUTO add column if not exists CODCOLECAO varchar(255);

alter table COMPLEMENTOPRODUTO add column if not exists CODBASE int4;

alter table COMPLEMENTOPRODUTO add column if not exists PRODUTOCONTROLADO int4;

alter table COMPLEMENTOPRODUTO add column if not exists CODPROEXTERNO varchar(255);

alter table COMPLEMENTOPRODUTO add column if not exists EMBALAGEM int4;

alter table COMPLEMENTOPRODUTO add column if not exists DTATUPRECOCOMP timestamp;

alter table COMPLEMENTOPRODUTO add column if not exists UNIDCOMPRA varchar(255);

create table if not exists PRODGESCAD (
    CODPRO varchar(255) not null,
    TEXTO01 citext,
    TEXTO02 citext,
    TEXTO03 citext,
    TEXTO04 citext,
    TEXTO05 citext,
    TEXTO06 citext,
    TEXTO07 citext,
    TEXTO08 citext,
    TEXTO09 citext,
    TEXTO10 citext,
    primary key (CODPRO)
);

alter table PRODUTOCAD alter column DESCR type citext;

alter table COMPLEMENTOPRODUTO alter column DESCRICAOLONGA type citext;

alter table PRODGESCAD alter column TEXTO01 type citext, alter column TEXTO02 type citext, alter column TEXTO03 type citext,
    alter column TEXTO04 type citext, alter column TEXTO05 type citext, alter column TEXTO06 type citext,
    alter column TEXTO07 type citext, alter column TEXTO08 type citext, alter column TEXTO09 type citext,
    alter column TEXTO10 type citext;

create table if not exists CADTEXTCAD (
    CODPRO varchar(255) not null,
    DESCR varchar(255),
    DESCTEXT2 varchar(255),
    DESCTEXT3 varchar(255),
    DESCTEXT4 varchar(255),
    DESCTEXT5 varchar(255),
    primary key (CODPRO)
);

create table if not exists STATPROCAD (
    CODIGO varchar(255) not null,
    DESCRICAO varchar(255),
    PERCCOMISSAO float8,
    TIPO varchar(255),
    primary key (CODIGO)
);

-- GalraRo.Financeiro.Repositorios: the documents to pay and to receive, cash entries, payment
-- methods and the financial acts and facts.

create table if not exists AcaoFinanceira (
    OID serial,
    rAtoFinanceiro int4,
    rConta int4,
    primary key (OID)
);

create table if not exists AtoFinanceiro (
    OID serial,
    primary key (OID)
);

create table if not exists BORDEROARECEBER (
    OID serial,
    primary key (OID)
);

create table if not exists CONTAAPAGAR_R (
    OID serial,
    RDOCDEORIGEM int4,
    CODIGO varchar(255),
    VALORNAMOEDA1 float8,
    PAGAMENTO timestamp,
    VENCIMENTO timestamp,
    CREDITOACUMULADO float8,
    REMITENTE int4,
    RTIPO int4,
    RSITUACAO int4,
    primary key (OID)
);

create table if not exists CONTAARECEBER_R (
    OID serial,
    RDOCDEORIGEM int4,
    CODIGO varchar(255),
    VALORNAMOEDA1 float8,
    PAGAMENTO timestamp,
    VENCIMENTO timestamp,
    CREDITOACUMULADO float8,
    SituacaoPrevisao varchar(255),
    REMITENTE int4,
    RTIPO int4,
    RSITUACAO int4,
    RTIPODEVENCIMENTO int4,
    RBORDEROARECEBER int4,
    primary key (OID)
);

create table if not exists FatoFinanceiro (
    OID serial,
    DATACONCILIADO timestamp,
    RATOFINANCEIRO int4,
    primary key (OID)
);

create table if not exists FORMADEPAGAR_R (
    OID serial,
    NOME varchar(255),
    primary key (OID)
);

create table if not exists LANCHECCXA (
    IDLANCHEC serial,
    VALLANC float8,
    DATALANC timestamp,
    FILIAL varchar(255),
    NUMPED int4,
    DOCUMEN int4,
    NUMORD int4,
    primary key (IDLANCHEC)
);

-- GalraRo.Fiscal.Repositorios: tax classes and fiscal operations (CFOP), outgoing notes with their
-- complements, items and volumes, incoming notes with theirs.

create table if not exists CLAFISCCAD (
    CF varchar(255) not null,
    CLASFISCAL varchar(255),
    DESCRICAO varchar(255),
    PERCIPI float8,
    CM varchar(255),
    ISENOUTR varchar(255),
    SUBSTRIB float8,
    CODIGOIMPRESSAO varchar(255),
    TIPOISENCAOPISCOFINS int4,
    VALISENCAOPISCOFINS23 float8,
    VALISENCAOPISCOFINS4 float8,
    CSTPIS_SAIDA varchar(255),
    CSTCOFINS_SAIDA varchar(255),
    CSTPIS_ENTRADA varchar(255),
    CSTCOFINS_ENTRADA varchar(255),
    ALIQUOTA_PIS float8,
    ALIQUOTA_COFINS float8,
    ALIQCOFINSIMPORTACAO float8,
    ALIQUOTAII float8,
    CSTPIS_SAIDA_LP varchar(255),
    CSTCOFINS_SAIDA_LP varchar(255),
    CSTPIS_ENTRADA_LP varchar(255),
    CSTCOFINS_ENTRADA_LP varchar(255),
    ALIQUOTA_PIS_LP float8,
    ALIQUOTA_COFINS_LP float8,
    ALIQCOFINSIMPORTACAO_LP float8,
    primary key (CF)
);

create table if not exists CADACFOCAD (
    CFO varchar(255) not null,
    DESCCFO varchar(255),
    primary key (CFO)
);

create table if not exists ITNFENTCAD (
    NUMORD int4 not null,
    ITEM varchar(255) not null,
    VALDESC float8,
    PRECO float8,
    QUANT float8,
    PRECOTOTAL float8,
    UNIDADE varchar(255),
    VALORIPI float8,
    FILIAL varchar(255),
    CODPRO varchar(255),
    NumordDev int4,
    primary key (NUMORD, ITEM)
);

create table if not exists NFENTRACAD (
    NUMORD serial,
    ATUALIZ boolean,
    OIDDOCDEORIGEM int4,
    DTCANCEL timestamp,
    DTEMIS timestamp,
    DTCHEG timestamp,
    NUMNOTA varchar(255),
    SERIE varchar(255),
    ESPDOC varchar(255),
    DESCONTO float8,
    VALFRETE float8,
    VALCONTAB float8,
    DESPINCL float8,
    SITUACAODEVOLUCAO varchar(255),
    CFO varchar(255),
    CODFOR int4,
    FILIAL varchar(255),
    TPO varchar(255),
    primary key (NUMORD)
);

create table if not exists COMPLNFFAT (
    NUMORD int4 not null,
    OBSERV varchar(255),
    TIPOFRETE varchar(255),
    BAIRENTR varchar(255),
    CEPENTR varchar(255),
    CIDENTR varchar(255),
    CGC varchar(255),
    DTSAI timestamp,
    ENDENTR varchar(255),
    RAZSOC varchar(255),
    OBSPED varchar(255),
    ESTENTR varchar(255),
    primary key (NUMORD)
);

create table if not exists COMPLEMENTONFENTRA (
    NUMORD int4 not null,
    CHAVEDEACESSONFE varchar(255),
    SITUACAONFE varchar(255),
    OBSERVACAO varchar(255),
    primary key (NUMORD)
);

create table if not exists ITNFSAICAD (
    NUMORD int4 not null,
    ITEM varchar(255) not null,
    DESCUNIT float8,
    PRECO float8,
    QUANT float8,
    QUANTDEV float8,
    UNIDADE varchar(255),
    FILIAL varchar(255),
    ITEMPEDIDO int4,
    CODPRO varchar(255),
    primary key (NUMORD, ITEM)
);

create table if not exists NFSAIDACAD (
    NUMORD serial,
    OIDDOCDEORIGEM int4,
    DTCANCEL timestamp,
    DTEMIS timestamp,
    NUMNOTA varchar(255),
    SERIE varchar(255),
    NUMNFECF varchar(255),
    NUMECF varchar(255),
    ATUALIZ int4,
    ESPDOC varchar(255),
    DESCONTO float8,
    VALFRETE float8,
    VALSEGURO float8,
    VALCONTAB float8,
    NUMPED int4,
    CFO varchar(255),
    CODCLIE int4,
    NORDVEN int4,
    FILIAL varchar(255),
    CODROTE varchar(255),
    CODTRAN varchar(255),
    CODTRAN2 varchar(255),
    TPO varchar(255),
    primary key (NUMORD)
);

create table if not exists COMPLEMENTONFSAIDA (
    NUMORD int4 not null,
    CHAVEDEACESSONFE varchar(255),
    SITUACAONFE varchar(255),
    primary key (NUMORD)
);

create table if not exists CARVOLUFAT (
    ITEM serial,
    QUANTID int4,
    PESOBRUTO float8,
    PESOLIQU float8,
    NUMORD int4,
    primary key (ITEM)
);

-- GalraRo.Transporte.Repositorios: bills of lading and their items, shipping history, delivery
-- routes and carriers.

create table if not exists ConhecimentoTransporte (
    NUMEROCONHECIMENTO serial,
    DATACADASTRO timestamp,
    observacao varchar(255),
    FILIALCADASTRO varchar(255),
    TRANSPORTADORA varchar(255),
    primary key (NUMEROCONHECIMENTO)
);

create table if not exists HISTENTCAD (
    ID serial,
    DTHIST timestamp,
    DTPREVENT timestamp,
    TEXTO varchar(255),
    RESPENTR varchar(255),
    TIPOHIST varchar(255),
    USUARIO varchar(255),
    NUMORD int4,
    CODTRAN varchar(255),
    primary key (ID)
);

create table if not exists ItemConhecimentoTransporte (
    ID serial,
    NUMEROCONHECIMENTO int4,
    NUMEROLISTA int4,
    VALORFRETE float8,
    NUMPED int4,
    RITEM int4,
    primary key (ID)
);

create table if not exists TABROTECAD (
    CODROTE varchar(255) not null,
    DESCROT varchar(255),
    primary key (CODROTE)
);

create table if not exists TABTRANFAT (
    CODTRAN varchar(255) not null,
    NOME varchar(255) not null,
    PLACA varchar(255) not null,
    primary key (CODTRAN)
);

-- GalraRo.Empresa.Franquia.Repositorios: the franchisor's loads of products per sales area (the
-- server side of the franchise console's loads), their products, the log of each franchise's access
-- and the NCM -> tax message code relation that FranquiaService.BuscarCodigoMensagem reads.

create table if not exists CargaFranquia (
    ID serial,
    Enviar boolean,
    DataLimite timestamp,
    Nome varchar(255),
    RAREAVENDA int4,
    primary key (ID)
);

create table if not exists ProdutoCargaFranquia (
    IDCargaFranquia int4 not null,
    CodPro varchar(255) not null,
    Excluido boolean,
    PrecoVenda float8,
    PrecoCompra float8,
    Markup float8,
    primary key (IDCargaFranquia, CodPro)
);

create table if not exists LogCargaFranquia (
    ID serial,
    RUsuario int4,
    CnpjFranquia varchar(255),
    Data timestamp,
    IDCargaFranquia int4 not null,
    primary key (ID)
);

create table if not exists RELACIONAMENTOFRANQUIA (
    ID serial,
    CM varchar(255),
    NCM varchar(255),
    primary key (ID)
);
