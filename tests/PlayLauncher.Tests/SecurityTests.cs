using PlayLauncher.Utilities;
using Xunit;

namespace PlayLauncher.Tests
{
    public class SecurityTests
    {
        // The cipher behind the config file's credentials and the user's Cypher check.
        [Fact]
        public void DecryptGivesBackWhatEncryptMadeAndNothingForTextThatIsNotBase64()
        {
            string encrypted = Security.Encrypt("Update user", GTPDBSRV1.Salt);

            Assert.NotEqual("Update user", encrypted);
            Assert.Equal("Update user", Security.Decrypt(encrypted, GTPDBSRV1.Salt));
            Assert.Equal(string.Empty, Security.Decrypt("Update_SFTP_Username", GTPDBSRV1.Salt));
        }
    }
}
