using System.Linq;

namespace MileLio.Commons.Utils
{
    public static class StringUtils
    {
        public static bool IsNullOrWhiteSpace(string valor)
        {
            return string.IsNullOrWhiteSpace(valor);
        }

        /// <summary>
        /// Quita todos los espacios, tabulaciones y saltos de línea del texto
        /// </summary>
        public static string RemoveAllWhiteSpace(string valor)
        {
            // Null input throws ArgumentNullException. Example: " COM 3\n" gives "COM3".
            return new string(valor.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        /// <summary>
        /// El texto sin espacios al principio ni al final, o vacío si es null
        /// </summary>
        public static string TrimOrEmpty(string valor)
        {
            // Unlike RemoveAllWhiteSpace, null is accepted here.
            return valor == null ? string.Empty : valor.Trim();
        }

        public static string FormatString(string formato, params object[] valores)
        {
            // A malformed placeholder such as "{x}" throws FormatException.
            return string.Format(formato, valores);
        }
    }
}
