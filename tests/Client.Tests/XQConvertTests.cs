using Xunit;

// The remembered-account file of the login window holds XQConvert.Encrypt of the account and
// password, one per line, and reads them back with Decrypt.
public class XQConvertTests
{
    [Theory]
    [InlineData("alice")]
    [InlineData("p@ss word 123")]
    [InlineData("账号")]
    public void AccountTextSurvivesTheRoundTrip(string text)
    {
        string encoded = XQConvert.Encrypt(text);

        Assert.NotEqual(text, encoded);
        Assert.DoesNotContain("\n", encoded);
        Assert.Equal(text, XQConvert.Decrypt(encoded));
    }

    [Fact]
    public void TextNotMadeByEncryptDecodesToEmpty()
    {
        Assert.Equal(string.Empty, XQConvert.Decrypt("not base64 !!"));
        Assert.Equal(string.Empty, XQConvert.Decrypt(string.Empty));
        Assert.Equal(string.Empty, XQConvert.Encrypt(string.Empty));
    }
}
