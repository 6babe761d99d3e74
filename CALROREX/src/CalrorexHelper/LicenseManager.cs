/*
 * Keeps a license record (expiry date, time of the last check, hash) in an XML file and decides
 * from it whether the program may run. ActivateLicense checks a 40-character key by rebuilding it
 * from the date embedded in it; if the two match, it writes a new record through CreateLicense.
 * ValidateLicense later reloads the record and refuses it if it has expired, if the clock is
 * earlier than the last recorded check, or if the stored hash no longer matches the date;
 * otherwise it saves the current time back. Both the key and the stored hash come from
 * GenerateLicenseKey with the eight date digits inserted at position 16.
 */
using System;
using System.Xml.Serialization;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Windows;
using System.Globalization;


public class LicenseManager
{
    /// <summary>
    /// A relative name, resolved against the current working directory; LoadLicense reads this file
    /// and SaveLicense replaces it whole.
    /// </summary>
    private const string DB_FILE = "data.dat";
    /// <summary>
    /// Appended after the date digits before hashing, so the same date always yields the same key.
    /// </summary>
    private const string sample = "LICENSE_SALT_PLACEHOLDER";

    /// <summary>
    /// XmlSerializer needs this public nested type with settable public properties. Hash holds the
    /// full 40-character key.
    /// </summary>
    public class LicenseData
    {
        /// <summary>
        /// Set to UtcNow by ValidateLicense; CreateLicense leaves it at DateTime.MinValue, so the
        /// first time check after activation always passes.
        /// </summary>
        public DateTime LastCheck { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string Hash { get; set; }
    }

    public static bool ValidateLicense()
    {
        try {
            try
            {
                DateTime currentTime = DateTime.UtcNow; // استفاده از UTC برای جلوگیری از تغییرات زمانی محلی

                LicenseData license = LoadLicense();

                // بررسی وجود لایسنس
                if (license == null)
                {
                    MessageBox.Show("License not found.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false; // لایسنس یافت نشد
                }

                // بررسی انقضای لایسنس
                if (currentTime > license.ExpiryDate)
                {
                    MessageBox.Show("License expired.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false; // لایسنس منقضی شده است
                }

                // جلوگیری از تغییرات زمانی سیستم
                if (currentTime < license.LastCheck)
                {
                    // This and the hash failure go to the inner catch, which only logs, so the
                    // user sees no dialog for them, unlike the two cases above.
                    throw new Exception("System time tampering detected");
                }

                // بررسی صحت داده‌های لایسنس (امنیت هش)
                if (!VerifyHash(license))
                {
                    throw new Exception("License data corrupted");
                }

                // Saving moves the baseline forward for the next time check; SaveLicense swallows
                // its own errors, so true is returned even if the write fails.
                license.LastCheck = currentTime; // به‌روزرسانی آخرین بررسی لایسنس
                SaveLicense(license);

                return true; // لایسنس معتبر است
            }
            catch (Exception ex)
            {
                Logger.Error($"ValidateLicense failed: {ex.Message}");
                Console.WriteLine(ex);
                return false;
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error in ValidateLicense: {ex.Message}");
            Console.WriteLine(ex);
            return false;
        }
    }

    /// <summary>
    /// Replaces any existing record and leaves LastCheck at its default value; it returns true even
    /// when the save failed, because SaveLicense does not rethrow.
    /// </summary>
    public static bool CreateLicense(DateTime expiryDate, string hash) // برای ایجاد لایسنس جدید
    {
        try {
            try
            {
                LicenseData license = new LicenseData
                {
                    ExpiryDate = expiryDate,
                    Hash = hash
                };

                SaveLicense(license);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"CreateLicense failed: {ex.Message}");
                Console.WriteLine(ex);
                return false;
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error in CreateLicense: {ex.Message}");
            Console.WriteLine(ex);
            return false;
        }
    }

    // بارگذاری لایسنس از فایل داده شده
    public static LicenseData LoadLicense()
    {
        try {
            try
            {
                // A missing file and unreadable XML both give null, so ValidateLicense reports
                // both as "License not found."
                if (!File.Exists(DB_FILE))
                {
                    Logger.Error("License file not found.");
                    return null; // فایل وجود ندارد
                }

                XmlSerializer serializer = new XmlSerializer(typeof(LicenseData));
                using (FileStream fs = File.OpenRead(DB_FILE))
                {
                    return (LicenseData)serializer.Deserialize(fs);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"LoadLicense failed: {ex.Message}");
                Console.WriteLine(ex);
                return null;
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error in LoadLicense: {ex.Message}");
            Console.WriteLine(ex);
            return null;
        }
    }

    // ذخیره لایسنس در فایل داده شده
    private static void SaveLicense(LicenseData license)
    {
        try {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(LicenseData));
                // File.Create truncates an existing file, so each save replaces the whole record.
                using (FileStream fs = File.Create(DB_FILE))
                {
                    serializer.Serialize(fs, license);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"SaveLicense failed: {ex.Message}");
                Console.WriteLine(ex);
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error in SaveLicense: {ex.Message}");
            Console.WriteLine(ex);
        }
    }

    // تولید کلید لایسنس
    public static string GenerateLicenseKey(DateTime expiryDate)
    {
        try {
            try
            {
                // The hash input is the eight date digits followed by sample; the time of day is
                // not used, so any time on the same date gives the same key.
                string rawKey = $"{expiryDate:yyyyMMdd}{sample}";
                using (SHA256 sha256 = SHA256.Create())
                {
                    byte[] hashBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(rawKey));
                    string base64 = Convert.ToBase64String(hashBytes);
                    // SHA-256 gives 32 bytes, whose Base64 form has 44 characters, so taking 32 is
                    // always in range; '+' and '/' stay as they are.
                    return base64.Substring(0, 32).ToUpper(); // کلید لایسنس 32 کاراکتری
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"GenerateLicenseKey failed: {ex.Message}");
                Console.WriteLine(ex);
                return null;
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error in GenerateLicenseKey: {ex.Message}");
            Console.WriteLine(ex);
            return null;
        }
    }

    // تایید لایسنس
    public static bool ActivateLicense(string licenseKey)
    {
        try {
            try
            {
                // Layout: characters 0–15 and 24–39 are the two halves of the 32-character
                // generated key, and 16–23 are the date digits. A null key throws and is caught,
                // so the result is false.
                if (licenseKey.Length != 40) // بررسی طول کلید لایسنس
                {
                    Logger.Error("Invalid license key length.");
                    return false;
                }

                string Key = licenseKey.Substring(16, 8); // استخراج تاریخ از کلید لایسنس

                // A non-date substring makes ParseExact throw FormatException, which the inner
                // catch turns into false.
                DateTime expiryDate = DateTime.ParseExact(Key, "yyyyMMdd", CultureInfo.InvariantCulture);
                string generatedKey = GenerateLicenseKey(expiryDate);

                if (generatedKey == null)
                {
                    return false;
                }

                // Rebuilds the full expected key; the string comparison is ordinal and
                // case-sensitive.
                string hash = generatedKey.Insert(16, Key); // ترکیب کلید با تاریخ انقضا

                if (licenseKey != hash)
                {
                    Logger.Error("Invalid license key.");
                    return false;
                }

                // Stores the full key as Hash, in the same form VerifyHash rebuilds.
                return CreateLicense(expiryDate, hash);
            }
            catch (Exception ex)
            {
                Logger.Error($"ActivateLicense failed: {ex.Message}");
                Console.WriteLine(ex);
                return false;
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error in ActivateLicense: {ex.Message}");
            Console.WriteLine(ex);
            return false;
        }
    }

    // تابع تایید هش
    private static bool VerifyHash(LicenseData license)
    {
        try {
            try
            {
                // Rebuilds the 40-character key from the stored expiry date, the same way
                // ActivateLicense does, and compares it with the stored Hash.
                string key = GenerateLicenseKey(license.ExpiryDate);
                if (key == null)
                {
                    return false;
                }
                string Key = license.ExpiryDate.ToString("yyyyMMdd");
                string hash = key.Insert(16, Key);
                return license.Hash == hash; // بررسی تطابق هش
            }
            catch (Exception ex)
            {
                Logger.Error($"VerifyHash failed: {ex.Message}");
                Console.WriteLine(ex);
                return false;
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error in VerifyHash: {ex.Message}");
            Console.WriteLine(ex);
            return false;
        }
    }

}
