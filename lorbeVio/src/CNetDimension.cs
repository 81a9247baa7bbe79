using CALDAZA.Common.UnitTableLibrary;

namespace lorbeVio
{
    /// <summary>
    /// Dimension formulas of the dimension codes that measurement headers carry.
    /// </summary>
    public static class CNetDimension
    {
        /// <summary>
        /// The formula text of a dimension code, e.g. "1/s" for frequency.
        /// </summary>
        public static string GetFormula(int code)
        {
            return Dimension.FormulaFromCode(code, string.Empty);
        }
    }
}
