namespace DorvoZo.Foundation
{
    public static class Enums
    {
        /// <summary>
        /// The printer's dpi, as the ScalingDpi setting holds it. Labels are laid out at 200 dpi.
        /// </summary>
        public enum DpiSettings
        {
            _300Dpi = 300,
            _600Dpi = 600
        }
    }
}
