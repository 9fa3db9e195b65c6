/*
 * Identifies the user returned by IUsuarioService.Obter, with Empresa and Filial fields flattened
 * through dotted Map paths.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using GalraRo.Empresa.Contratos;
using System;

namespace GalraRo.Seguranca.Contratos
{
    public class UsuarioAutenticadoContract
    {
        public Int32 Codigo { get; set; }

        [Map("Empresa.Oid")]
        public Int32 OidEmpresa { get; set; }

        [Map("Filial.Codigo")]
        public String CodigoFilial { get; set; }

        [Map("Filial.Nome")]
        public String Filial { get; set; }

        /// <summary>
        /// OidFilial is an Int32 and CodigoFilial a String, though both come from Filial.
        /// </summary>
        [Map("Filial.Oid")]
        public Int32 OidFilial { get; set; }

        public String Nome { get; set; }
    }
}
