/*
 * Checks that Pack turns a string into fixed text bytes and that UnPack gives the string back.
 */
using System.Text;
using OBRERIX.CW.SharedLibrary;
using Xunit;

public class StringPackerTests
{
    [Fact]
    public void PackIsAes256CbcBase64AndUnPackReversesIt()
    {
        byte[] packed = StringPacker.Pack("你好，世界");

        Assert.Equal("HyOi2MnoDFjBr6Ia65ghCA==", Encoding.UTF8.GetString(packed));
        Assert.Equal("你好，世界", StringPacker.UnPack(packed));
    }
}
