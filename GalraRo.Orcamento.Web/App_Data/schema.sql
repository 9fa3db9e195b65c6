-- Schema of the quote web app on PostgreSQL: the tables of the NHibernate maps it uses (GalraRo.Dominio.Repositorio
-- NH/Mapeamentos, GalraRo.Orcamento.Dominio.Repositorio.NH Mapeamentos), as NHibernate's SchemaExport prints them with the PostgreSQL
-- dialect, without foreign keys. Names written in Table("X") go unquoted (PostgreSQL folds them to
-- lower case, as NHibernate's own SQL does); the maps without Table() get Fluent NHibernate's
-- quoted class name (web."Acao"). Safe to run again: start-web.sh applies it on every start.

create schema if not exists web;

-- The text columns that the product search compares with LIKE (GalraRo.Dominio.Repositorio.Fenix ProdutoRepository: the
-- description, the long description and the technical text) are citext: they compare in any case,
-- as they did on SQL Server. citext is a trusted extension: the database's owner creates it.
create extension if not exists citext;

-- SQL Server pieces that the maps' formulas use: isnull(a, b) (GalraRo.Dominio.Repositorio OfertaMap) and + on strings
-- (GalraRo.Dominio.Repositorio ProdutoMap, TextoTecnico). anycompatible, so isnull(float8 column, 0) finds one type.
create or replace function isnull(anycompatible, anycompatible) returns anycompatible
    language sql immutable as 'select coalesce($1, $2)';

do $$
begin
    if not exists (select 1 from pg_operator where oprname = '+'
                   and oprleft = 'text'::regtype and oprright = 'text'::regtype) then
        create operator + (leftarg = text, rightarg = text, function = textcat);
    end if;
end $$;

-- + on citext gives citext, so the technical text that ProdutoMap joins still compares in any case.
create or replace function citextcat(citext, citext) returns citext
    language sql immutable as 'select ($1::text || $2::text)::citext';

do $$
begin
    if not exists (select 1 from pg_operator where oprname = '+'
                   and oprleft = 'citext'::regtype and oprright = 'citext'::regtype) then
        create operator + (leftarg = citext, rightarg = citext, function = citextcat);
    end if;
end $$;

-- GalraRo.Dominio.Repositorio

create table if not exists ITEM (
    OID serial,
    NOME varchar(255),
    primary key (OID)
);

create table if not exists CATEGORIA_R (
    OID serial,
    NOME varchar(255),
    NOMEINTERNO varchar(255),
    RSUPER int4,
    primary key (OID)
);

create table if not exists DADOADICIONAL (
    OID serial,
    VALOR varchar(255),
    RTIPO int4,
    primary key (OID)
);

create table if not exists ADITIVO (
    OID serial,
    SVALOR varchar(255),
    LSVALOR varchar(255),
    NVALOR float8,
    RITEM int4,
    RDEFINICAO int4,
    primary key (OID)
);

create table if not exists AGRUPAMENTO (
    OID int4 not null,
    RGRUPO int8,
    RPAPEL int4,
    VALOR float8,
    RITEM int4,
    primary key (OID)
);

create table if not exists FILIALCAD (
    OID int4 not null,
    FILIAL varchar(255),
    NOME varchar(255),
    primary key (OID)
);

-- The suppliers: the people classified under category 2125, Fornecedor (as database/servicos.sql).

create table if not exists PESSOA (
    OID int4 not null,
    IDENTIFICADOR varchar(255),
    RAZAOSOCIAL varchar(255),
    primary key (OID)
);

create table if not exists CLASSIFICACAO (
    OID int4 not null,
    RITEM int4,
    RCATEGORIA int4,
    primary key (OID)
);

create or replace view FORNECEDOR_R as
select i.OID, i.NOME, p.IDENTIFICADOR, p.RAZAOSOCIAL
from ITEM i join PESSOA p on p.OID = i.OID
where exists (select 1 from CLASSIFICACAO c where c.RITEM = i.OID and c.RCATEGORIA = 2125);

create table if not exists CLASSIFCAD (
    CLASPROD varchar(255) not null,
    DESCR varchar(255),
    primary key (CLASPROD)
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
    PRECOCOMP float8,
    FACONV float8,
    COMISVENDA float8,
    DISPONIBILIDADE int4,
    CODFOR int4,
    CLASPROD varchar(255),
    primary key (CODPRO)
);

-- The registration date, which the service layer's products read (database/servicos.sql).
alter table PRODUTOCAD add column if not exists DTCADAST timestamp;

create table if not exists COMPLEMENTOPRODUTO (
    CODPRO varchar(255) not null,
    CODPROFABRICANTE varchar(255),
    TAXAFINANCEIRAESPECIAL int4,
    VENDAMINIMA float8,
    TIPOCOMPONENTE varchar(255),
    DESCRICAOLONGA citext,
    SISTEMATINTOMETRICO int4,
    primary key (CODPRO)
);

-- TEXTO01..TEXTO10: read only by ProdutoMap's TextoTecnico formula.
create table if not exists PRODGESCAD (
    CODPRO varchar(255) not null,
    TEXTO01 citext, TEXTO02 citext, TEXTO03 citext, TEXTO04 citext, TEXTO05 citext,
    TEXTO06 citext, TEXTO07 citext, TEXTO08 citext, TEXTO09 citext, TEXTO10 citext,
    primary key (CODPRO)
);

-- The same columns of a database made before they were citext.
alter table PRODUTOCAD alter column DESCR type citext;
alter table COMPLEMENTOPRODUTO alter column DESCRICAOLONGA type citext;
alter table PRODGESCAD alter column TEXTO01 type citext, alter column TEXTO02 type citext, alter column TEXTO03 type citext,
    alter column TEXTO04 type citext, alter column TEXTO05 type citext, alter column TEXTO06 type citext,
    alter column TEXTO07 type citext, alter column TEXTO08 type citext, alter column TEXTO09 type citext,
    alter column TEXTO10 type citext;

create table if not exists ITEMFILEST (
    CODPRO varchar(255) not null,
    FILIAL varchar(255) not null,
    QUANT float8,
    QTDERESERV float8,
    VENDAMINIMA float8,
    QTDETRANSITO float8,
    primary key (CODPRO, FILIAL)
);

create table if not exists AREAPRECAD (
    AREAVEND int4 not null,
    CODPRO varchar(255) not null,
    DESCR varchar(255),
    PRECOVEN float8,
    PRECOMINIMO float8,
    primary key (AREAVEND, CODPRO)
);

create table if not exists IMAGEMPRODUTO (
    ID int4 not null,
    CODPRO varchar(255),
    NOME varchar(255),
    ORDEM int4,
    IMAGEM varchar(255),
    primary key (ID)
);

create table if not exists FORMADEPAGAR_R (
    OID int4 not null,
    NOME varchar(255),
    primary key (OID)
);

create table if not exists OFERTASEST (
    ID int4 not null,
    DTVALIDINI timestamp,
    DTVALIDFIN timestamp,
    PRECOUNIT float8,
    QUANTOFER float8,
    QUANTVENDIDAOFERTA float8,
    QUANTRESERVADAOFERTA float8,
    CODPRO varchar(255),
    AREAVENDA int4,
    ITEM int4,
    primary key (ID)
);

create table if not exists OFERTASFILIAL (
    ID int4 not null,
    FILIAL varchar(255),
    PRECOUNIT float8,
    CODPRO varchar(255),
    primary key (ID)
);

create table if not exists PROMOCAO (
    OID serial,
    INICIO timestamp,
    TERMINO timestamp,
    primary key (OID)
);

create table if not exists PRODUTOPROMOCAO (
    OID serial,
    PRECO float8,
    DESCONTO float8,
    RPROMOCAO int4,
    CODIGOEXTERNO1 varchar(255),
    primary key (OID)
);

create table if not exists PESSOA_R (
    OID serial,
    NOME varchar(255),
    primary key (OID)
);

create table if not exists VENDEDOR_R (
    OID varchar(255) not null,
    NOME varchar(255),
    primary key (OID)
);

create table if not exists PEDICLICAD (
    Numero serial,
    DTPEDIDO timestamp,
    DTVALIDADE timestamp,
    CODCLIE int4,
    CODVEND varchar(255),
    FILIAL varchar(255),
    primary key (Numero)
);

create table if not exists PEDICLICOMPLEMENTO (
    NUMPED int4 not null,
    primary key (NUMPED)
);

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

-- GalraRo.Dominio.Repositorio and GalraRo.Orcamento.Dominio.Repositorio.NH (both map it). Filtro is text: it holds the JSON of a product search, longer than
-- 255 characters.
create table if not exists web.HistoricoPesquisa (
    Id serial,
    TipoPesquisa int4,
    Usuario int4,
    Filtro text,
    Data timestamp,
    Selecionado boolean,
    primary key (Id)
);

-- GalraRo.Orcamento.Dominio.Repositorio.NH

create table if not exists web.ConfiguracaoFilial (
    CodigoFilial varchar(255) not null,
    Cor varchar(255),
    ExtensaoLogo varchar(255),
    primary key (CodigoFilial)
);
