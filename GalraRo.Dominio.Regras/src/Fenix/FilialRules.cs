/*
 * Declares FilialRules as an empty implementation of IFilialRules that adds no members of its own.
 */
using GalraRo.Integracao.Fenix;
using GalraRo.Spring.Data;
using GalraRo.Dominio.Repositorios;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Entidades;
using GalraRo.Core;


namespace GalraRo.Dominio.Regras.Fenix
{
    public class FilialRules : IFilialRules
    {
    }
}
