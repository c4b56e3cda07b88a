/*
 * Checks that the licence key validator rejects made-up, malformed and empty keys for the checker
 * type.
 */
using Xunit;
using Zallavio.RapidSpell;
using Zallavio.RapidSpell.Wpf;

namespace SpellChecker.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void MadeUpKeysAreRefused()
        {
            Assert.False(KLicenseProvider.IsKeyValid("0123456789ABCDEF3", typeof(RapidSpellChecker)));
            Assert.False(KLicenseProvider.IsKeyValid("not a key", typeof(RapidSpellChecker)));
            Assert.False(KLicenseProvider.IsKeyValid("", typeof(RapidSpellChecker)));
        }
    }
}
