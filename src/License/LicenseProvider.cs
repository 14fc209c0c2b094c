namespace SyleVia.License
{
    #region using directives
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml.Serialization;
    #endregion

    /// <summary>
    /// Description gives each member its display text. Professional is 0, the default value.
    /// </summary>
    public enum ProductType
    {
        [Description("Professional")] Professional, [Description("CommunityPlus")] CommunityPlus, [Description("Community")] Community, [Description("Unknown")] UNKNOWN
    }

    public enum LicenseTypes
    {
        /// <summary>
        /// Unknown is 0, so an unset license type reads as Unknown.
        /// </summary>
        [Description("Unknown")] Unknown, [Description("Single")] Single, [Description("Volume")] Volume
    }

    public enum LicenseStatus
    {
        /// <summary>
        /// CRACKED is set explicitly to 4, leaving 3 unused. UNDEFINED is 0, the default, and
        /// casting the integer 3 yields an unnamed value.
        /// </summary>
        UNDEFINED, VALID, INVALID, CRACKED = 4
    }

    /// <summary>
    /// A licence as issued (license.lic).
    /// </summary>
    public class MyLicense
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public DateTime CreateDateTime { get; set; }
        public bool IsSubscription { get; set; }
        public DateTime ExpiredDateTime { get; set; }
        public LicenseTypes LType { get; set; }
        public ProductType PType { get; set; }

        /// <summary>
        /// A subscription past its expiry date is INVALID; otherwise the licence must prove
        /// itself (see slofowosdoeew.Prove).
        /// </summary>
        public LicenseStatus IsValid()
        {
            if (IsSubscription && ExpiredDateTime < DateTime.Now)
            {
                return LicenseStatus.INVALID;
            }
            return slofowosdoeew.Prove(this);
        }

        /// <summary>
        /// VALID when email is a well-formed address and is this licence's address (case is
        /// ignored); INVALID otherwise.
        /// </summary>
        public LicenseStatus IsEmailValid(string email)
        {
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(Email))
            {
                return LicenseStatus.INVALID;
            }
            try
            {
                var address = new System.Net.Mail.MailAddress(email.Trim());
                if (address.Address == email.Trim() && string.Equals(email.Trim(), Email.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return LicenseStatus.VALID;
                }
            }
            catch (FormatException)
            {
            }
            return LicenseStatus.INVALID;
        }
    }

    /// <summary>
    /// What the program keeps about its activated licence (licenseinfo.inf).
    /// </summary>
    public class LicenseInfo
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public DateTime CreateDateTime { get; set; }
        public bool IsSubscription { get; set; }
        public DateTime ExpiredDateTime { get; set; }
        public LicenseTypes LType { get; set; }
        public ProductType PType { get; set; }
        public bool IsValid { get; set; }
        public DateTime CheckTime { get; set; }
        public DateTime ReminderDateTime { get; set; }
        public int FailedAttemps { get; set; }
        public int RandDay { get; set; }
        public string CurrentVersion { get; set; }
        public string DownloadUpgradeFile { get; set; }
        public bool IsRemind { get; set; }
        public bool IsTrial { get; set; }
    }

    /// <summary>
    /// The one serializer of MyLicense and LicenseInfo. The text form is the Base64 of the
    /// object's XML, a dot, and the MD5 hash of that Base64 (the seal, which shows whether the
    /// text was changed after it was written).
    /// </summary>
    public static class slofowosdoeew
    {
        /// <summary>
        /// Reads text written by dsferwereser back into an object of type t. status: CRACKED (and
        /// null) when the seal does not match, so the text was changed; INVALID (and null) when
        /// the text can't be read; otherwise the object, with the status of Prove.
        /// </summary>
        public static object dsgerwereewrwedsfew(Type t, string text, out LicenseStatus status)
        {
            status = LicenseStatus.INVALID;
            if (t == null || string.IsNullOrEmpty(text))
            {
                return null;
            }
            string[] parts = text.Trim().Split('.');
            if (parts.Length != 2)
            {
                return null;
            }
            if (!string.Equals(HashHelper.CalculateMD5Hash(parts[0]), parts[1], StringComparison.OrdinalIgnoreCase))
            {
                status = LicenseStatus.CRACKED;
                return null;
            }
            object value;
            try
            {
                using (StringReader reader = new StringReader(Encoding.UTF8.GetString(Convert.FromBase64String(parts[0]))))
                {
                    value = new XmlSerializer(t).Deserialize(reader);
                }
            }
            catch (FormatException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            status = Prove(value);
            return value;
        }

        /// <summary>
        /// Writes a MyLicense or LicenseInfo as text; null for null.
        /// </summary>
        public static string dsferwereser(object value)
        {
            if (value == null)
            {
                return null;
            }
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(value.GetType()).Serialize(writer, value);
                string data = Convert.ToBase64String(Encoding.UTF8.GetBytes(writer.ToString()));
                return data + "." + HashHelper.CalculateMD5Hash(data);
            }
        }

        /// <summary>
        /// A licence is VALID only when it proves that the maker issued it, by a signature the
        /// maker's key checks. This program holds no such key, so no licence proves itself here
        /// and the answer is INVALID.
        /// </summary>
        internal static LicenseStatus Prove(object licence)
        {
            return LicenseStatus.INVALID;
        }
    }

    public static class HashHelper
    {
        /// <summary>
        /// The MD5 hash of the UTF-8 bytes of input, as 32 upper-case hex digits.
        /// </summary>
        public static string CalculateMD5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? ""));
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("X2"));
                }
                return sb.ToString();
            }
        }
    }
}
