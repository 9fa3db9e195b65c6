/*
 * Adds ToTipoPessoa to strings: passing CPF validation gives Fisica, else passing CNPJ validation
 * gives Juridica, else null.
 */
using System;
using GalraRo.Core;
using GalraRo.Core.Validators;
using GalraRo.Comum.Enum;

namespace GalraRo.Comum
{
	public static class Extensions
	{
        public static TipoPessoa? ToTipoPessoa(this String value)
		{
            // Null or empty input returns null before either validator runs.
            if (string.IsNullOrEmpty(value))
                return null;

            return CPFValidator.Validate(value) ? TipoPessoa.Fisica :
                CNPJValidator.Validate(value) ? TipoPessoa.Juridica : (TipoPessoa?)null;
        }
	}
}
