using System;
using System.ComponentModel;
using System.Globalization;
using GalraRo.Core.Enums;

namespace GalraRo.Data.NHibernate.Mapping.EnumMapper
{
    /// <summary>
    /// Converts between an enum and the code of its [StringValue]; a member without one is
    /// written as its number and read by number or name; an empty code reads as null.
    /// </summary>
    public class EnumConverter<TEnum> : EnumConverter where TEnum : struct
    {
        public EnumConverter() : base(typeof(TEnum))
        {
        }

        public static object ToEnum(string codigo)
        {
            if (codigo == null)
                return null;

            codigo = codigo.TrimEnd();

            return typeof(TEnum).GetItemByValue(codigo) ?? (codigo.Length == 0 ? null : Enum.Parse(typeof(TEnum), codigo));
        }

        public static string ToCodigo(object valor)
        {
            return EnumHelper.GetItemValue(valor) ?? Convert.ToInt64(valor).ToString(CultureInfo.InvariantCulture);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value is string codigo ? ToEnum(codigo) : base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return destinationType == typeof(string) && value is TEnum ? ToCodigo(value) : base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
