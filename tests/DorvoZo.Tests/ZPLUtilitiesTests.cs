/*
 * Checks ScaleZPL at a factor of 3 for each command it handles. Dot parameters triple, while ^BY's
 * ratio 3.0, ^FB's line count, letters, empty parameters and anything between ^FD and ^FS stay as
 * written.
 */
using DorvoZo.Foundation.Utility;
using Xunit;

namespace DorvoZo.Tests
{
    public class ZPLUtilitiesTests
    {
        [Theory]
        [InlineData("^FO10,20^FT5,7^LH1,2", "^FO30,60^FT15,21^LH3,6")]
        [InlineData("^PW400^LL600", "^PW1200^LL1800")]
        [InlineData("^A0N,30,20^ADN,36,,^CF0,10,5", "^A0N,90,60^ADN,108,,^CF0,30,15")]
        [InlineData("^GB100,50,2,B,0^FB200,3,0,L,0", "^GB300,150,6,B,0^FB600,3,0,L,0")]
        [InlineData("^BY2,3.0,50^BCN,100,Y,N,N", "^BY6,3.0,150^BCN,300,Y,N,N")]
        [InlineData("^XA^FO10,10^FD^FO10,10 ^A0N,30,20^FS^XZ", "^XA^FO30,30^FD^FO10,10 ^A0N,30,20^FS^XZ")]
        public void ScalesTheDotValuedParametersOnly(string zpl, string expected)
        {
            Assert.Equal(expected, ZPLUtilities.ScaleZPL(zpl, 3f));
        }
    }
}
