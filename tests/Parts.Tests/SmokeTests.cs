using Xunit;

namespace Comp.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Md5HashIsUpperHex()
        {
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", ClassMD5.GetHash("abc"));
        }
    }
}
