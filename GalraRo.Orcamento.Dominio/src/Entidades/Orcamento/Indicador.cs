/*
 * Holds a name and two integer identifiers, where assigning Oid also copies the value into Codigo.
 */
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class Indicador : DomainBaseNoRules<Indicador, IIndicadorRepository> 
    {
        private int _oid;
        public int Oid
        {
            get { return _oid; }
            set
            {
                _oid = value;
                // Codigo can still be set on its own later without changing Oid.
                Codigo = value;
            }
        }

        public int Codigo { get; set; }

        public string Nome { get; set; }
    }
}
