/*
 * Maps each NumberFormat member to its one-letter .NET standard numeric format specifier, giving
 * text that can be used as a format string such as "n" or "p".
 */
namespace RdlcRptGen
{
    internal static class NumberFormatHelper
    {
        public static string GetName(NumberFormat type)
        {
            // A value outside the seven members, such as a cast integer, matches no case and gets
            // this empty string back.
            string name = string.Empty;
            switch (type)
            {
                case NumberFormat.Hexi:
                    name = "x";
                    break;

                case NumberFormat.Scientific:
                    name = "e";
                    break;

                case NumberFormat.Currency:
                    name = "c";
                    break;

                case NumberFormat.Percent:
                    name = "p";
                    break;

                case NumberFormat.Fixed:
                    name = "f";
                    break;

                case NumberFormat.General:
                    name = "g";
                    break;

                case NumberFormat.Standard:
                    name = "n";
                    break;
            }
            return name;
        }
    }

    /// <summary>
    /// Declaration order sets the underlying integers (Fixed is 0, Percent is 6), so reordering
    /// changes any value held as a number.
    /// </summary>
    public enum NumberFormat
    {
        Fixed,
        General,
        Hexi,
        Scientific,
        Currency,
        Standard,
        Percent
    }
}
