using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DorvoZo.Foundation.Utility
{
    public static class ZPLUtilities
    {
        /// <summary>
        /// Which parameters of each command are in dots. ^A and ^CF take the font name first, so
        /// their parameter 0 is what follows it (the orientation for ^A).
        /// </summary>
        private static readonly Dictionary<string, int[]> DotParameters = new Dictionary<string, int[]>
        {
            ["FO"] = new[] { 0, 1 }, ["FT"] = new[] { 0, 1 }, ["LH"] = new[] { 0, 1 },
            ["PW"] = new[] { 0 }, ["LL"] = new[] { 0 }, ["A"] = new[] { 1, 2 }, ["CF"] = new[] { 1, 2 },
            ["GB"] = new[] { 0, 1, 2 }, ["FB"] = new[] { 0 }, ["BY"] = new[] { 0, 2 }, ["BC"] = new[] { 1 }
        };

        private static readonly Regex Command = new Regex(
            @"\^FD.*?(?=\^FS)|\^(FO|FT|LH|PW|LL|CF|GB|FB|BY|BC|A)([^\^~]*)", RegexOptions.Singleline);

        /// <summary>
        /// Multiplies the dot-valued parameters by factor, rounded. Empty parameters and field
        /// data are left as they are.
        /// </summary>
        public static string ScaleZPL(string zpl, float factor)
        {
            return Command.Replace(zpl, match =>
            {
                if (!match.Groups[1].Success)
                {
                    return match.Value;
                }
                string name = match.Groups[1].Value;
                string rest = match.Groups[2].Value;
                string font = "";
                if (name == "A" || name == "CF")
                {
                    font = rest.Substring(0, Math.Min(1, rest.Length));
                    rest = rest.Substring(font.Length);
                }
                string[] parameters = rest.Split(',');
                foreach (int i in DotParameters[name])
                {
                    if (i < parameters.Length && int.TryParse(parameters[i].Trim(), out int value))
                    {
                        parameters[i] = ((int)Math.Round(value * factor, MidpointRounding.AwayFromZero)).ToString(CultureInfo.InvariantCulture);
                    }
                }
                return "^" + name + font + string.Join(",", parameters);
            });
        }
    }
}
