-- Schema of the service layer (the enterprise folders) on PostgreSQL: the tables of the NHibernate
-- maps that examples/Servicos/App.config's session factory loads, as NHibernate's SchemaExport prints
-- them with the PostgreSQL dialect, without foreign keys, one section per folder (a folder brought in
-- later appends its section). Same database as the quote web app (049_GalraRoOrcamentoWeb/App_Data/
-- schema.sql): the tables both create are "create table if not exists", and the columns the maps of
-- this generation add to them are added after ("alter table ... add column if not exists"), so
-- either file may be applied first. Names written in Table("X") go unquoted; the maps without
-- Table() get Fluent NHibernate's quoted class name (web."Grid"). Safe to apply again.

create schema if not exists web;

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

-- 027 GalraRo.Dominio.Repositorios: items, additional data and parameters (ADITIVO, DADOADICIONAL,
-- CATEGORIA_R), places, people, types of operation, report templates and the users (USUARIO joined
-- with ITEM and web.Usuario). ADITIVO leaves out the column "CodigoPessoa" that SchemaExport adds for
-- 070's Vendedor.ClientesRelacionados (a second key column the map names for the same join).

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

-- 060 GalraRo.Seguranca.Repositorios: modules, functionalities, actions, permissions, grids and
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

-- 032 GalraRo.Empresa.Repositorios: branches, their look, competitors.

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

-- 070 GalraRo.Vendedor.Repositorios: salespeople and their password history. CODVEND is varchar(255),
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
