// Stand-in for the Boo runtime (Boo.Lang, Boo.Lang.Runtime) that decompiled UnityScript calls into
// (library replacement; the original assembly is not available here).
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang
{
    // Scripts import this namespace but use nothing from it.
    internal static class NamespacePlaceholder { }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Converts a value the way UnityScript's implicit casts do: identity, numeric conversions,
        // and element-wise array conversion.
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value))
                return value;
            if (toType.IsArray && value is IEnumerable items && !(value is string))
            {
                Type elementType = toType.GetElementType();
                ArrayList converted = new ArrayList();
                foreach (object item in items)
                    converted.Add(Coerce(item, elementType));
                return converted.ToArray(elementType);
            }
            Type target = Nullable.GetUnderlyingType(toType) ?? toType;
            if (value is IConvertible && (target.IsPrimitive || target == typeof(decimal) || target == typeof(string)))
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            if (target.IsEnum && value is IConvertible)
                return Enum.ToObject(target, value);
            throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType + ".");
        }
    }
}
