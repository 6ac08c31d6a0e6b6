/*
 * Builds and checks colon-delimited authorization strings. The two- and four-argument constructors
 * join the values behind a :Normal: or :Date: marker, encrypt the text with Rijndael and expose it
 * through Result as Base64. The three-argument constructor decrypts a given ID, splits it on its
 * marker and sets IsAuthorized when both values match and, in the date form, the embedded date has
 * not yet passed. Both directions use the same key and IV fields, so an ID verifies only if it was
 * encrypted with the same buffers.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace CommonUIManaged.Utility
{
	public class Authorize
	{
		/// <summary>
		/// A 32-byte key selects 256-bit Rijndael; the 16-byte IV matches the default 128-bit block
		/// size.
		/// </summary>
		byte[] keybuffer = new byte[32];
		byte[] ivbuffer = new byte[16];

		string m_valueOne = null;
		string m_valueTwo = null;
		string m_date = null;
		string m_result = null;		
		string m_ID = null;		
		bool m_bDateBased = false;
		bool m_authorized = false;     

		public Authorize(string valueOne, string valueTwo, string ID)
		{
			m_valueOne = valueOne;
			m_valueTwo = valueTwo;
			m_ID = ID;
			Reverse();
		}
        
		public Authorize(string valueOne, string valueTwo, string date, bool bDate)
		{
			m_bDateBased = bDate;
			m_valueOne = valueOne;
			m_valueTwo = valueTwo;
			m_date = date;
			Generate();
		}
		
		public Authorize(string valueOne, string valueTwo)
		{
			m_bDateBased = false;
			m_valueOne = valueOne;
			m_valueTwo = valueTwo;
			m_date = null;
			Generate();
		}

		private void Generate()
		{
			string str = null;
			// Example: values a and b give :Normal:a:Normal:b, and with a date d the text is
			// :Date:a:Date:b:Date:d.
			if (m_bDateBased == true)
				str = ":Date:"+m_valueOne+":Date:"+m_valueTwo+":Date:"+m_date;
			else
				str = ":Normal:"+m_valueOne+":Normal:"+m_valueTwo;

			m_result = encrypt(str);
		}

		private void Reverse()
		{
			// A failed decrypt yields an empty string, which starts with neither marker, so
			// IsAuthorized stays false.
			string str = decrypt(m_ID);

			if (str.StartsWith(":Date:"))
			{
				string str1 = GetFirstValue(str, ":Date:");
				string str2 = GetSecondValue(str, ":Date:");
				string str3 = GetThirdValue(str, ":Date:");

				if (str1.CompareTo(m_valueOne) == 0 && str2.CompareTo(m_valueTwo) == 0)
				{
					// The date is parsed with current culture rules; a date equal to or later than
					// now passes.
					if (Convert.ToDateTime(str3).CompareTo(DateTime.Now) >= 0)
					{
						m_authorized = true;	
					}
				}
			}
			else if (str.StartsWith(":Normal:"))
			{
				string str1 = GetFirstValue(str, ":Normal:");
				string str2 = GetSecondValue(str, ":Normal:");

				if (str1.CompareTo(m_valueOne) == 0 && str2.CompareTo(m_valueTwo) == 0)
				{
					m_authorized = true;
				}
			}
		}
		
		/// <summary>
		/// Strips the leading marker and cuts at the next one, so :Normal:a:Normal:b gives a; a
		/// second marker must be present, or Substring receives -1 and throws.
		/// </summary>
		private string GetFirstValue(string strIn, string strKey)
		{
			string str = null;

			str = strIn.Remove(0, strKey.Length);

			int nIndex = str.IndexOf(strKey,0);
			str = str.Substring(0, nIndex);
            
			return str;
		}

		/// <summary>
		/// Moves past the second marker and stops at a third if there is one, so both
		/// :Normal:a:Normal:b and :Date:a:Date:b:Date:d give b.
		/// </summary>
		private string GetSecondValue(string strIn, string strKey)
		{
			string str = null;

			str = strIn.Remove(0, strKey.Length);
		
			int nIndex = str.IndexOf(strKey, 0);
			str = str.Substring(nIndex + strKey.Length);
						
			nIndex = str.IndexOf(strKey, 0);
			if (nIndex != -1)
			{
				str = str.Substring(0, nIndex);
			}
			return str;
		}

		/// <summary>
		/// Returns everything after the third marker, d in :Date:a:Date:b:Date:d.
		/// </summary>
		private string GetThirdValue(string strIn, string strKey)
		{
			string str = null;

			str = strIn.Remove(0, strKey.Length);

			int nIndex = str.IndexOf(strKey, 0);
			str = str.Substring(nIndex + strKey.Length);

			nIndex = str.IndexOf(strKey, 0);
			str = str.Substring(nIndex + strKey.Length);
			return str;
		}

		public string encrypt(string s)
		{
			try
			{
				byte[] str1= Encoding.UTF8.GetBytes(s);
				byte[] encryptdata;
				RijndaelManaged tdes = new RijndaelManaged();
       
				tdes.Key = keybuffer;
				tdes.IV = ivbuffer;

				// RijndaelManaged defaults to CBC with PKCS7 padding, so 18 input bytes become 32,
				// and an input already a multiple of 16 gains a full extra block.
				encryptdata = tdes.CreateEncryptor().TransformFinalBlock(str1, 0, str1.Length);

				// Convert the encrypted stream to a printable string
				return Convert.ToBase64String(encryptdata);
			}
			catch (System.Exception e)
			{
				// Failures are shown to the user and reported as an empty string instead of being
				// thrown.
				ErrorMessageBox.ShowError(e);   
				return "";
			}   
		}
		
		public string decrypt(string s)
		{
			try
			{
				byte[] str1= Convert.FromBase64String(s);
				byte[] encryptdata;
				RijndaelManaged tdes = new RijndaelManaged();
       
				tdes.Key = keybuffer;
				tdes.IV = ivbuffer;
           
				encryptdata = tdes.CreateDecryptor().TransformFinalBlock(str1, 0, str1.Length);

				// Convert the decrypted bytes to a string
				return Encoding.UTF8.GetString(encryptdata);
			}
			catch (System.Exception e)
			{
				ErrorMessageBox.ShowError(e);   
				return "";
			}    
		}

		public string Result
		{
			get { return m_result;}
		}

		public bool IsAuthorized
		{
			get { return m_authorized; }
		}
	}
}
