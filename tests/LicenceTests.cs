using Xunit;
using Zallavio.RapidSpell.Wpf;

namespace SpellChecker.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void MadeUpKeysAreRefused()
        {
            Assert.False(new K().cLic("0123456789ABCDEF3"));
            Assert.False(new K().cLic("not a key"));
            Assert.False(new K().cLic(""));
        }
    }
}
