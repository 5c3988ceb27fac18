namespace MelbeVex.Ui.Print.Helper
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// True for NaN, the value a zoom factor holds before the viewer has reported one.
        /// </summary>
        public static bool IsNotNumber(this double value)
        {
            return double.IsNaN(value);
        }
    }
}
