/*
 * Reads and writes string values under a per-user registry key for the product. The last segment
 * of that key is chosen by matching the running assembly's location against values under a
 * machine-wide product key. Readers open the key with CreateSubKey, so a read also creates the key
 * if it is absent. Stored credentials and the LTINFO entry are read back by stripping an
 * eight-character prefix, then running SimpleEncrypt decryption with and without the caller's
 * pcid.
 */
using Microsoft.Win32;
using System;
using System.Reflection;
using WebStorage.Utility;

namespace EvriNia.Win32
{
    public class RegistryHandler
    {
        /// <summary>
        /// This is computed once, when the class is first used. If the machine key is absent or no
        /// value matches, the last segment is "yostore".
        /// </summary>
        private static string APPKEY = "Software\\OBSAZA\\OmniStore\\" + getServiceName();
        private const String SERVICEKEY = "Software\\OBSAZA\\OmniStore\\Product";

        public static string getShowWelcomePage()
        {
            return getString("ShowWelcomePage", "");
        }
        public static void setPercentage(string msg)
        {
            setString("Percentage", msg);
        }

        public static string GetUid(String pcid) { return GetPcidDecoded("USERID", pcid); }
        public static string GetPwd(String pcid) { return GetPcidDecoded("USERPASSWORD", pcid); }

        private static string GetPcidDecoded(String key, String pcid)
        {
            String value = getString(key);
            try
            {
                // Values of eight characters or fewer, the prefix length, count as empty. A
                // missing value is null, so Length throws and the catch returns null.
                if (value.Length > 8)
                {
                    value = value.Substring("Encrypt:".Length);
                    value = SimpleEncrypt.StringDecrypt(value, pcid);
                    value = SimpleEncrypt.StringDecrypt(value);
                }
                else
                {
                    value = "";
                }
            }
            catch (Exception)
            {
            }
            return value;
        }

        public static string GetLTINFO(String pcid, String userID)
        {
            String value = getString(APPKEY + "\\" + userID, "LTINFO", "");
            try
            {
                if (value.Length > 8)
                {
                    value = value.Substring("Encrypt:".Length);
                    // The inner call decrypts with pcid first and the outer call decrypts without
                    // it, the same order as in GetPcidDecoded.
                    value = SimpleEncrypt.StringDecrypt(SimpleEncrypt.StringDecrypt(value, pcid));
                }
                else
                {
                    value = "";
                }
            }
            catch
            {
            }
            return value;
        }

        public static string GetDomain() { return getString("DOMAIN"); }

        public static void PutUidPwd(String uid, String pwd, String pcid, String sgw)
        {
            setString("USERID", SimpleEncrypt.StringEncrypt(uid));
            setString("USERPASSWORD", SimpleEncrypt.StringEncrypt(pwd));
            setString("DOMAIN", sgw);
        }

        public static string getString(String key) { return getString(key, null); }

        public static string getString(String key, String def) { return getString(APPKEY, key, def); }

        public static string getString(String regKey, String key, String def)
        {
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(regKey);
            // When the value is absent, GetValue returns def, so getString(key) yields null for a
            // missing entry.
            Object value = rk.GetValue(key, def);
            rk.Close();
            rk = null;

            // A stored value that is not a string makes this cast throw InvalidCastException.
            if (value == null)
                return null;
            else
                return (String)value;
        }


        private static void setString(String key, String val)
        {
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(APPKEY);
            rk.SetValue(key, val);
            rk.Close();
            rk = null;
        }

        private static string path
        {
            get
            {
                return Assembly.GetExecutingAssembly().Location;
            }
        }
        private static string getServiceName()
        {
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(SERVICEKEY);
            if (rk != null)
            {
                foreach (string name in rk.GetValueNames())
                {
                    // Each value's data is a path prefix. For example, data C:\Apps\ matches an
                    // assembly at C:\Apps\Tool.exe, and that value's name becomes the service
                    // name. The first match in enumeration order wins.
                    if (path.StartsWith((string)rk.GetValue(name)))
                    {
                        rk.Close();
                        return name;
                    }
                }
                rk.Close();
            }
            return "yostore";
        }
    }
}
