using System;
using System.IO;
using System.Text;
using SyleVia.License;
using Xunit;

namespace SyleVia.Tests
{
    public class LicenceTests
    {
        private static MyLicense NewLicense()
        {
            // ExpiredDateTime a year ahead keeps the licence unexpired whenever the tests run;
            // ExpiredSubscriptionIsInvalid moves it back a day.
            return new MyLicense
            {
                UID = HashHelper.CalculateMD5Hash("reader@example.com"),
                Name = "Reader",
                Email = "reader@example.com",
                CreateDateTime = new DateTime(2026, 1, 2),
                ExpiredDateTime = DateTime.Now.AddYears(1),
                IsSubscription = true,
                LType = LicenseTypes.Single,
                PType = ProductType.CommunityPlus
            };
        }

        [Fact]
        public void LicenceTextReadsBackButDoesNotProveItself()
        {
            string text = slofowosdoeew.dsferwereser(NewLicense());
            MyLicense read = slofowosdoeew.dsgerwereewrwedsfew(typeof(MyLicense), text, out LicenseStatus status) as MyLicense;
            Assert.NotNull(read);
            Assert.Equal("reader@example.com", read.Email);
            Assert.Equal(ProductType.CommunityPlus, read.PType);
            // Fields read back intact, yet the status is INVALID: text produced this way does not
            // by itself make a licence valid.
            Assert.Equal(LicenseStatus.INVALID, status);
            Assert.Equal(LicenseStatus.INVALID, read.IsValid());
        }

        [Fact]
        public void ChangedLicenceTextIsCracked()
        {
            string text = slofowosdoeew.dsferwereser(NewLicense());
            // Swapping the first character guarantees the text differs from what was written; such
            // a change is reported as CRACKED with no object, not as INVALID.
            string changed = (text[0] == 'A' ? "B" : "A") + text.Substring(1);
            object read = slofowosdoeew.dsgerwereewrwedsfew(typeof(MyLicense), changed, out LicenseStatus status);
            Assert.Null(read);
            Assert.Equal(LicenseStatus.CRACKED, status);
        }

        /// <summary>
        /// Empty text, free text and three dot-separated parts all give null and INVALID, never
        /// CRACKED.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("not a licence")]
        [InlineData("abc.def.ghi")]
        public void UnreadableLicenceTextIsInvalid(string text)
        {
            object read = slofowosdoeew.dsgerwereewrwedsfew(typeof(MyLicense), text, out LicenseStatus status);
            Assert.Null(read);
            Assert.Equal(LicenseStatus.INVALID, status);
        }

        [Fact]
        public void ExpiredSubscriptionIsInvalid()
        {
            MyLicense licence = NewLicense();
            licence.ExpiredDateTime = DateTime.Now.AddDays(-1);
            Assert.Equal(LicenseStatus.INVALID, licence.IsValid());
        }

        /// <summary>
        /// The email check ignores case but needs the whole address; an empty string is INVALID.
        /// </summary>
        [Theory]
        [InlineData("reader@example.com", LicenseStatus.VALID)]
        [InlineData("Reader@Example.com", LicenseStatus.VALID)]
        [InlineData("other@example.com", LicenseStatus.INVALID)]
        [InlineData("reader@", LicenseStatus.INVALID)]
        [InlineData("", LicenseStatus.INVALID)]
        public void EmailCheck(string email, LicenseStatus expected)
        {
            Assert.Equal(expected, NewLicense().IsEmailValid(email));
        }

        [Fact]
        public void LicenceInfoFileWrittenAndReadBack()
        {
            LicenseInfo info = new LicenseInfo
            {
                UID = "U1", Name = "Reader", Email = "reader@example.com", PType = ProductType.Community,
                LType = LicenseTypes.Single, IsValid = true, FailedAttemps = 2, RandDay = 13,
                CheckTime = new DateTime(2026, 3, 4, 5, 6, 7), CurrentVersion = "1.2.3.4", IsRemind = true
            };
            // A unique temporary name keeps runs from clashing, and the finally block deletes the
            // file even when an assertion fails.
            string path = Path.Combine(Path.GetTempPath(), "licenseinfo-" + Guid.NewGuid().ToString("N") + ".inf");
            try
            {
                File.WriteAllText(path, slofowosdoeew.dsferwereser(info), Encoding.UTF8);
                LicenseInfo read = slofowosdoeew.dsgerwereewrwedsfew(typeof(LicenseInfo), File.ReadAllText(path), out LicenseStatus status) as LicenseInfo;
                Assert.NotNull(read);
                // A licence info file also reads back with status INVALID; its own IsValid field
                // is a stored value and comes back true.
                Assert.Equal(LicenseStatus.INVALID, status);
                Assert.Equal(ProductType.Community, read.PType);
                Assert.True(read.IsValid);
                Assert.Equal(2, read.FailedAttemps);
                Assert.Equal(13, read.RandDay);
                // CheckTime carries seconds, so the text must keep at least whole seconds for the
                // two to compare equal.
                Assert.Equal(info.CheckTime, read.CheckTime);
                Assert.Equal("1.2.3.4", read.CurrentVersion);
                Assert.True(read.IsRemind);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
