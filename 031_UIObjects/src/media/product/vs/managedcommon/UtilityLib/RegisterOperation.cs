/*
 * Reads and writes values under HKEY_CURRENT_USER; each method opens its key, does one operation
 * and closes the key.
 */
using Microsoft.Win32;

namespace CommonUIManaged.Utility
{
    /// <summary>
    /// 注册表操作
    /// </summary>
    public class RegisterOperation
    {

        /// <summary>
        /// 在HKEY_CURRENT_USER中获取注册表
        /// </summary>
        /// <param name="RegistryPath">注册表主键的位置</param>
        /// <param name="KeyName">主键名</param>
        /// <param name="defaultval">缺省值</param>
        /// <returns>主键值</returns>
        public static object CurrentUser_GetRegisterValue(string RegistryPath, string KeyName, object defaultval)
        {
            // The key is opened writable because a missing value gets filled in: the first read
            // stores defaultval, so later reads return that stored value even if a different
            // default is passed.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(RegistryPath, true);

            // A missing key is created, so this read can add registry entries.
            if (rk == null)
                rk = Registry.CurrentUser.CreateSubKey(RegistryPath);

            object o = rk.GetValue(KeyName);
            if (o != null)
            {
                rk.Close();

                return o;
            }
            else
            {
                rk.SetValue(KeyName, defaultval);

            }
            rk.Close();

            return defaultval;

        }

		/// <summary>
		/// Only get the register value.
		/// </summary>
		public static object CurrentUser_OnlyGetRegisterValue(string RegistryPath, string KeyName, object defaultval)
		{
			// Read-only counterpart: neither the key nor the value is created, and defaultval is
			// returned when either is absent.
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(RegistryPath, false);

			if (rk == null)
				return defaultval;

			object o = rk.GetValue(KeyName);
			if (o != null)
			{
				rk.Close();

				return o;
			}

			rk.Close();

			return defaultval;
		}

        /// <summary>
        /// 在HKEY_CURRENT_USER中设置注册表值
        /// </summary>
        public static void CurrentUser_SetRegisterValue(string RegistryPath, string KeyName, object value)
        {
            // Creates the key when it is absent; SetValue overwrites any existing value of that
            // name.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(RegistryPath, true);

            if (rk == null)
                rk = Registry.CurrentUser.CreateSubKey(RegistryPath);

            rk.SetValue(KeyName, value);
            rk.Close();

            return;
        }
    }
}
