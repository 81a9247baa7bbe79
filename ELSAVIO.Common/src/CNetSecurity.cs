using System;
using System.Text;

namespace ELSAVIO.Common
{
	/// <summary>
	/// Class CNetSecurity
	/// </summary>
	public class CNetSecurity
	{
		/// <summary>
		/// Decrypts a value
		/// </summary>
		/// <param name="EncryptedValue">Integer, the encrypted value</param>
		/// <param name="Seed">Integer, the seed value</param>
		/// <returns>Integer, the decrypted value</returns>
		/// <remarks>Purpose: Decrypt a value
		///          Algorithm: Simple encryption but sufficient for copy protection</remarks>
        public static int DecryptValue(int EncryptedValue, long Seed)
        {
			string Hashtext = "";

			//Adjust the text for the HashTest using the Seed.
			Hashtext = "00000000" + Seed.ToString("X");
			// Keeps the last 8 hex digits, so seed 0x1F gives "0000001F"; a seed of more than 8
			// hex digits keeps only its low 32 bits.
			Hashtext = Right(Hashtext.ToUpper(), 8);

            int i;
			int CodeHash = 0;
			int thisAsc;

			//Calculate the hash value.
			//Logic:  The hashvalue should be the greatest ASCII Value of the Hashtext.
            for (i = 0; i < Hashtext.Length; i++)
            {
                // The characters are hex digits, so CodeHash ends up between 48 ('0') and 70
                // ('F').
                thisAsc = Asc(Hashtext.Substring(i, 1)[0]);
                if (CodeHash < thisAsc)
                    CodeHash = thisAsc;
            }

			long HVal = 0;
			long HashVal1 = 0;
			long HashVal2 = 0;

			HVal = 1;
			HashVal1 = 0;
			HashVal2 = (long) 1357;

			//Calculate the 2 hash values.
			//Logic: The HashVal should include information from the Hashtext, HashCode, and NextHashVal.
			//       This makes the calculation chain dependent.
			//       The modul serves to limit the result to the allowed range.
			HashVal1 = HashVal1 * 131 ^ CodeHash + 12 ^ HashVal2 * 3;
			// Runs once with fixed starting values, so the result depends on the seed only through
			// CodeHash.
			HashVal2 = ((HashVal2 * 127) ^ CodeHash * 2047 ^ HashVal1) + HVal;
			HashVal1 %= 131071;
			HashVal2 %= 131071;

			// A negative HashVal2 after the modulo makes this subtraction add instead.
			return EncryptedValue - (int) HashVal2;
        }

		/// <summary>
		/// Calculates a hash value
		/// </summary>
		/// <param name="Seed">Integer, the seed value</param>
		/// <param name="Feature">String, the feature string</param>
		/// <param name="Version">String, the version string</param>
		/// <returns>Integer, the calculated hash value</returns>
        public static int Hash(long Seed, string Feature, string Version)
        {
			string Hashtext = "";

			//Adjust the text for the HashTest using the Seed.
			Hashtext = "00000000" + Seed.ToString("X");
			// Uses lower case where DecryptValue uses upper case, so the two methods see different
			// hex text for the same seed.
			Hashtext = Right(Hashtext.ToLower(), 8);

			string sTemp = "";
			sTemp = "UserName";
			// Both checks are always true because the strings are fixed literals, so the hash
			// never depends on the real user or machine.
			if (sTemp.Length > 0)
			{
				Hashtext = Hashtext + sTemp;
			}

			sTemp = "ComputerName";
			if (sTemp.Length > 0)
			{
				Hashtext = Hashtext + sTemp;
			}

			Hashtext = Hashtext + Feature;
			Hashtext = Hashtext + Version;

            long HashCodeNum;
            long HashVal1;
            long HashVal2;

			HashCodeNum = Hashtext.Length;
			HashVal1 = 0;
			HashVal2 = 1357;

			int i;
			int CodeHash;

            //Calculate the 2 hash values.
            //Logic:  The HashVal should include information from the Hashtext, HashCode,
            //        and NextHashVal.  This makes the calculation chain dependent.
            //        The modul serves to limit the result to the allowed range.
            for (i = 0; i < HashCodeNum; i++)
            {
                CodeHash = Asc(Hashtext.Substring(i, 1)[0]);
                // In C# the ^ operator binds more loosely than * and +, so this is (HashVal1*131)
                // ^ (CodeHash+12) ^ (HashVal2*3).
                HashVal1 = HashVal1 * 131 ^ CodeHash + 12 ^ HashVal2 * 3;
                HashVal2 = ((HashVal2 * 127) ^ (CodeHash * 2047) ^ HashVal1) + HashCodeNum;
                // The modulo keeps both values within ±131070 between steps, so the next
                // multiplication fits easily in a long.
                HashVal1 %= 131071;
                HashVal2 %= 131071;
            }
			// The value is at most 131070 in magnitude, so the cast to int never loses digits.
			return (int) HashVal2;
        }

		/// <summary>
		/// Converts a character into a byte value
		/// </summary>
		/// <param name="src">Char, the character to convert</param>
		/// <returns>Byte, the corresponding byte value</returns>
		private static byte Asc(char src)
        {
            // Latin-1 maps each char up to U+00FF to one byte; higher characters become '?' (63).
            Encoding encoding = Encoding.GetEncoding("iso-8859-1");
            return encoding.GetBytes(src.ToString())[0];
        }

		/// <summary>
		/// Returns part of a string
		/// </summary>
		/// <param name="param">String, the string to work on</param>
		/// <param name="ilength">Integer, the length of the part to return</param>
		/// <returns>String, the right part of a string</returns>
        private static string Right(string param, int ilength)
        {
            int i = param.Length;
			i -= ilength;
			// Throws when ilength exceeds the string length; callers always pass 8 after prefixing
			// eight zeros.
			return param.Substring(i, ilength);
        }
	}
}
