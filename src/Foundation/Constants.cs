namespace DorvoZo.Foundation
{
    /// <summary>
    /// Keys of the Settings table.
    /// </summary>
    public static class Constants
    {
        public const string XPos = "XPos";
        public const string YPos = "YPos";
        public const string PrintUsingTCP = "PrintUsingTCP";
        public const string ScalingDpi = "ScalingDpi";
    }
}
