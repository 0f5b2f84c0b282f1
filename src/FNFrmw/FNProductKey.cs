using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Xml.Serialization;

namespace FNFrmw
{
	/// <summary>
	/// FNProductKey - a productkey generator.
	/// Purpose: Prohibit usage of a product for unwanted instances.
	/// 
	/// FNProductKey can generate a productkey based on following data:
	/// 
	/// CompanyName    20 chars
	///   - Name of the customer company
	///   
	/// ProductName    20 chars
	///   - Name of the product
	///   
	/// ProductCode    4  chars
	///   - A 4 character productcode, (A-Z)
	///   
	/// Functionality  2  chars
	///   - A 2 character productfunctionality,(A-Z), may also be evaluation mode (01).
	///   
	/// Number of users 3 hex digits
	///   - Number of simultaneous users.
	///   
	/// Valid until    yyyyMMdd
	///   - The date when the productkey is valid until. 2099 = Always
	///   
	/// Upgrade until  yyyyMMdd
	///   - The data when upgrade of productkey is no longer valid.
 	///   
	/// If keyfile is used it must have following format (XML):
	/// 
	/// License
	/// {
	///  string CompanyName
	///  string ProductName
	///  string ProductCode
	///  string LicenseKey
	/// }
	/// 
	/// Hints: 
	/// - Have key valid for two products from the same company.
	/// Compile into separate components and place them together with 
	/// the associated product. When calling make a specific call containing
	/// the specific component name. If component not found - designtime 
	/// exception is thrown.
	/// 
	/// - Methods uses productname in encoding. I succes of decoding key without
	/// valid productname implies use of a deprecated version of the product.
	/// </summary>
	public class FNProductKey
	{
		// Private variables
		// Hardcoded variables
		private static readonly long StartDayNo = 732200; // Just a secret integer
		/// <summary>
		/// Subtracted from yyyyMMdd values before encoding and added back on decode. For example,
		/// 20991231 - 20050101 = 941130 = 0xE5C4A, which fits the 5 hex digits. Dates before
		/// 20050101 go negative.
		/// </summary>
		private static readonly long StartMonth = 20050101;
		private static readonly string Message =
			"Unable to decode productkey based on SHA256 or SHA512";
		/// <summary>
		/// The key is 74 characters: a 24-character header, 40 hex digits of hash and 10 of extra
		/// checksums. Scrambling touches only the first 50 characters, so the key must be longer
		/// than the largest entry here. Changing any entry makes every issued key fail.
		/// </summary>
		private static readonly int[] pos = 
			{0,24,44,2,7,40,17,46,27,45,31,10,18,43,12, 
			 6,13,47,15,41,19,50, 5,20,21,22,11,25,48,
			 26,29,39,30,23,32,33, 3,35,36,37,34,14, 8,
			 42,16, 1,28, 9,38, 4};

		// Native productkey properties
		private string mProductCode;
		private string mFunctionality;
		private int mNumberOfUsers;
		private long mValidUntil;
		private long mUpgradeUntil;
		private long mDayNoIssued;
		private bool mIsValidKey;
		private bool mIsEvalKey;
		private string mKey;
		private string mCompanyName;
		private string mProductName;

		#region Properties
		/// <summary>
		/// The productcode which is associated with key.
		/// </summary>
		public string ProductCode { get { return mProductCode; }}
		
		
		/// <summary>
		/// The productname which is associated with key.
		/// </summary>
		public string ProductName { get { return mProductName; }}
		
		
		/// <summary>
		/// The company name which is associated with key.
		/// </summary>
		public string CompanyName { get { return mCompanyName; }}
		
		
		/// <summary>
		/// The functionality name (i.e. Basic, Standard, Pro).
		/// </summary>
		public string Functionality { get { return mFunctionality; }}
		
		
		/// <summary>
		/// The number of users. Can be used to allow fewer users on
		/// multiuser version than maximum (maximum 4095 concurrent users).
		/// </summary>
		public int NumberOfUsers { get { return mNumberOfUsers; }}
		
		
		/// <summary>
		/// Productkey is valid until yyyymmdd.
		/// 
		/// Suggested use: Issue a new key every year, 50% discount.
		/// </summary>
		public long ValidUntil { get { return mValidUntil; }}
		
		
		/// <summary>
		/// productkey is valid for upgrading until yyyymmdd.
		/// 
		/// Suggested use in a webshop, forcing customers to upgrade within 2-4 years.
		/// </summary>
		public long UpgradeUntil { get { return mUpgradeUntil; }}
		
		
		/// <summary>
		/// Return decoded productkey.
		/// </summary>
		public string Key { get { return mKey; }}
		
		
		/// <summary>
		/// Return whether productkey seems valid or not.
		/// 
		/// Necessary to check if valid key is to be omitted.
		/// </summary>
		public bool IsValidKey { get { return mIsValidKey; }}
		
		/// <summary>
		/// Check if host application is in evaluation mode which is 
		/// marked with functionity code 01.
		/// </summary>
		public bool IsEvalKey { get { return mIsEvalKey; }}

		/// <summary>
		/// Convert key to C# datetime format.
		/// </summary>
		public DateTime ValidUntilDateTime
		{
			// Splits yyyyMMdd: 20991231 gives 2099, 12, 31. It throws ArgumentOutOfRangeException
			// if the field is not a valid date, such as 0 before any key is set. ToString calls
			// this too.
			get
			{
				long y, m, d;
				y = mValidUntil / 10000;
				m = (mValidUntil % 10000)/100;
				d = (mValidUntil % 100);
				return new DateTime((int)y, (int)m, (int)d);
			}
			set
			{
				long v = value.Year * 10000;
				v += value.Month * 100;
				v += value.Day;
				mValidUntil = v;
			}
		}
		
		/// <summary>
		/// Convert upgrade option to C# datetime format.
		/// </summary>
		public DateTime UpgradeUntilDateTime
		{
			get
			{
				long y, m, d;
				y = (this.UpgradeUntil / 10000);
				m = (this.UpgradeUntil % 10000)/100;
				d = (this.UpgradeUntil % 100);
				return new DateTime((int)y, (int)m, (int)d);
			}
			set
			{
				long v = value.Year * 10000;
				v += value.Month * 100;
				v += value.Day;
				mUpgradeUntil = v;
			}
		}
		
		/// <summary>
		/// Convert dayno for when key was issued to C# datetime format
		/// </summary>
		public DateTime KeyIssuedDateTime
		{
			get
			{
				// 864000000000 ticks are one day (10,000,000 ticks/s × 86,400 s), so this turns
				// the day number back into a date.
				return new DateTime(mDayNoIssued*864000000000);
			}
		}
		#endregion
		
		/// <summary>
		/// public method SetKeyInvalid
		/// </summary>
		public void SetKeyInvalid()
		{
			this.mIsValidKey = false;
		}
		
		/// <summary>
		/// Attempt to read XML file with productkey and decrypt productkey.
		/// 
		/// Example: FNProductKey fnpk = new FNProductKey("c:/myprod.key");
		/// 
		/// If all goes ok IsValidKey gets true.
		/// </summary>
		/// <param name="LicenseFileName">file containing productkey</param>
		public FNProductKey(string LicenseFileName)
		{
			// Skip execution if file don't exist
			if (File.Exists(LicenseFileName) == false)
			{
				mIsValidKey = false;
				return;
			}
			
			// Initialize variables
			XmlSerializer xser = new XmlSerializer(typeof(License),"http://www.vendor.example");
			FileStream fs = new FileStream(LicenseFileName, FileMode.Open, FileAccess.Read);
			License lic = (License) xser.Deserialize(fs);
			fs.Close();
			// Must come before the product code check, since DecodeKey sets mProductCode from the
			// key.
			mIsValidKey = DecodeKey(lic.LicenseKey, lic.CompanyName, lic.ProductName);
			if (String.Compare(lic.ProductCode, this.ProductCode) != 0)
				mIsValidKey = false;
			// mFunctionality is set by DecodeKey. The key must hold "01" for this to be an
			// evaluation key.
			if (mFunctionality.CompareTo("01") == 0) 
				mIsEvalKey = true;
		}
		
		/// <summary>
		/// Decode productkey based on values contained in host application, and given active company name.
		/// 
		/// Decodes given productkey. IsValidKey indicates result of operation.
		/// </summary>
		/// <param name="Key">productkey</param>
		/// <param name="CompName">company name</param>
		/// <param name="ProdName">product name</param>
		public FNProductKey(string Key, string CompName, string ProdName)
		{
			mIsValidKey = DecodeKey(Key, CompName, ProdName);
		}
		
		/// <summary>
		/// Update productkey object as evaluation key.
		/// </summary>
		/// <param name="CompName">company name</param>
		/// <param name="ProdCode">product code</param>
		/// <param name="ProdName">product name</param>
		/// <param name="Func">functionality code</param>
		public void MakeEvaluationKey(string CompName, string ProdCode, string ProdName, string Func)
		{
			mProductCode = ProdCode;
			mFunctionality = "01";
			mProductName = ProdName;
			mCompanyName = CompName;
			mIsEvalKey = true; 
			mIsValidKey = true;
			mNumberOfUsers = 1;
			mUpgradeUntil = 20991231;
			mValidUntil = 20991231;
			// This gives an issuance offset of zero. No key string is generated here, so Key keeps
			// its earlier value.
			mDayNoIssued = StartDayNo;
		}
		
		/// <summary>
		/// Update productkey object as evaluation key.
		/// 
		/// This key is valid from current date to 
		/// a given day when uninitialized (never licensed) product is executed.
		/// This date is selected based on a specified number of evaluation days 
		/// given as a parameter.
		/// </summary>
		/// <param name="CompName">company name</param>
		/// <param name="ProdCode">product code</param>
		/// <param name="ProdName">product name</param>
		/// <param name="EvaluationPeriodDays">number of days since uninitialized version was executed first time</param>
		public void MakePermanentEvaluationKey(string CompName, string ProdCode, string ProdName, int EvaluationPeriodDays)
		{
			mProductCode = ProdCode;
			mFunctionality = "01";
			mProductName = ProdName;
			mCompanyName = CompName;
			mNumberOfUsers = 1;
			this.ValidUntilDateTime = DateTime.Now.AddDays(EvaluationPeriodDays);
			// Must follow the ValidUntilDateTime setter so it copies the new date.
			mUpgradeUntil = mValidUntil;
			mDayNoIssued = DateTime.Now.Ticks/864000000000;
			// mValidUntil is derived from the current date, so the date must not fall before
			// 20050101.
			mKey = mrk( ProdCode, ProdName, mFunctionality, CompName, mNumberOfUsers, mValidUntil, mUpgradeUntil, mDayNoIssued);
			mIsEvalKey = true; 
			mIsValidKey = true;
		}
		
		/// <summary>
		/// Same as constructor - just a enumeration of the encoded productkey
		/// parameters. The productkey is generated based on the given parameters 
		/// and resulting productkey is returned. Decoded successfully again it'll 
		/// be shown in IsValidKey.
		/// </summary>
		/// <param name="ProdCode">product code</param>
		/// <param name="ProdName">product name</param>
		/// <param name="Func">functionality code</param>
		/// <param name="CompName">company name</param>
		/// <param name="NoOfUsers">number of users</param>
		/// <param name="KeyValidUntil">yyyymmdd</param>
		/// <param name="KeyUpgradeUntil">yyyymmdd</param>
		public static string MakeLicenseKey(string ProdCode, string ProdName, string Func, string CompName, int NoOfUsers, long KeyValidUntil, long KeyUpgradeUntil)
		{
			// Whole days since 0001-01-01 in local time, as in KeyIssuedDateTime.
			long DayNoIssued = System.DateTime.Now.Ticks/864000000000;
			return mrk(ProdCode, ProdName, Func, CompName, NoOfUsers, KeyValidUntil, KeyUpgradeUntil, DayNoIssued);
		}
		
		/// <summary>
		/// Return a string with all productkey parameters.
		/// For debugging purpose. This information must not
		/// be displayed to customer.
		/// </summary>
		public string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Key:             {0}", mKey);
			sb.AppendFormat("\r\nCompany name:    {0}", mCompanyName);
			sb.AppendFormat("\r\nProduct name:    {0}", mProductName);
			sb.AppendFormat("\r\nProduct code:    {0}", mProductCode);
			sb.AppendFormat("\r\nFunctionality:   {0}", mFunctionality);
			sb.AppendFormat("\r\nDay no issued:   {0}", mDayNoIssued);
			sb.AppendFormat("\r\nNumber of users: {0}", mNumberOfUsers);
			sb.AppendFormat("\r\nValid until:     {0} - {1}", mValidUntil, ValidUntilDateTime);
			sb.AppendFormat("\r\nUpgrade Until:   {0} - {1}", mUpgradeUntil, UpgradeUntilDateTime);			
			sb.AppendFormat("\r\nIs valid key:    {0}", mIsValidKey.ToString());
			return sb.ToString();
		}

		#region Private methods
		private static string mrk(string ProdCode, string ProdName, string Func, string CompName, int NoOfUsers, long KeyValidUntil, long KeyUpgradeUntil, long DayNoIssued)
		{
			// The header is built in fixed-width fields, so DecodeKey can cut it at fixed offsets.
			// Widths hold only if every value fits its hex width.
			StringBuilder key = new StringBuilder();
			// Really not significant, as it is validity
			// from 2005-01-01 (will deter some more crasual hackers from
			// generating too long lived keys).
			KeyValidUntil -= StartMonth;
			KeyUpgradeUntil -= StartMonth;
			DayNoIssued -= StartDayNo;
			
			// Start with new key alfa character (up to 5 products with same
			// basic characteristics. Used in matching key to product).
			key.AppendFormat("A");
			
			// The four first characters plus the first charcter of the productname
			// is cryptographed together. Choosing a different productname results in
			// a different key if decodekey is used (the 4 first characters of key
			// will not match correctly).
			key.AppendFormat(ProdCode.PadRight(4,' ').Substring(0,4));
			
			// Padding and cutting force exactly 2 characters; a null Func throws.
			key.AppendFormat(Func.PadRight(2,' ').Substring(0,2));
			// Three hex digits, so at most 0xFFF = 4095 users.
			key.Append(L2H(NoOfUsers,3));
			// Four hex digits hold an offset of 0-65535 days from StartDayNo.
			key.Append(L2H(DayNoIssued,4));
			key.Append(L2H(KeyValidUntil,5));
			key.Append(L2H(KeyUpgradeUntil,5));
			string kFirst = key.ToString();
			key.Append(ProdName);
			// Create separation between prodname and compname by a maximum fixed length.
			key.Append(CompName.PadRight(20, ' ').Substring(0, 20));
			// Used to encrypt, and don't change resulting keys.
			key.Append(Message);
			
			// Encrype all data, which now includes the productname as a 
			// further protection to mark the productkey to individual products.
			byte[] c = CryptPassword(key.ToString());
			for (int i = 0; i < c.Length; i++) 
			{
				kFirst += L2H(c[i], 2);
			}
			
			// Add a few extra checksums.
			kFirst += L2H(c[DayNoIssued % 4], 2);
			// The hash is 20 bytes, so these indices stay in range only while the values are
			// non-negative. A negative offset throws IndexOutOfRangeException.
			kFirst += L2H(c[KeyValidUntil % 12], 2);
			kFirst += L2H(c[KeyUpgradeUntil % 6], 2);
			kFirst += L2H(c[NoOfUsers % 15], 2);
			kFirst += L2H(c[DayNoIssued % 9], 2);
			// Scramble productkey logical characters, so that major
			// changes will result from a change of one character
			// in the key.
			return scramble(kFirst);
		}
		
		private bool DecodeKey(string KeyVal, string CompName, string ProdName)
		{
			// Return value.
			bool returnValue = false;
			
			// Descramble key.
			string key = descramble(KeyVal);
			// Save key.
			mKey = KeyVal;
			mCompanyName = CompName;
			mProductName = ProdName;
			
			
			// The offsets below follow the field widths in mrk: 1+4+2+3+4+5+5 = 24 characters. A
			// key shorter than 24 characters throws from Substring, and one shorter than 51 throws
			// in descramble.
			string h;
			// This is the first character of product code
			char prodalfa = key[0];
			// This is 4-character (fixed length) overall product
			// name like FNRP, FNMS and so on.
			mProductCode = key.Substring(1, 4);
			// Two character functionality code. Like AA, AB and
			// so on depending on host application.
			mFunctionality = key.Substring(5, 2);
			// Three character number of user. maximum 4095
			h = key.Substring(7, 3);
			mNumberOfUsers = (int)H2L(h);
			// Day number of issuance
			h = key.Substring(10, 4);
			mDayNoIssued = H2L(h) + StartDayNo;
			// Expiration date encoded
			h = key.Substring(14, 5);
			mValidUntil = H2L(h) + StartMonth;
			// Upgrade until 
			h = key.Substring(19, 5);
			mUpgradeUntil = H2L(h) + StartMonth;
			// Create key of the encoded characteristics of 
			// the key and compare with the key provided.
			string sh = mrk(mProductCode, ProdName, mFunctionality, CompName, 
				mNumberOfUsers, mValidUntil, mUpgradeUntil, mDayNoIssued);
			// If identical, it's valid key
			if (String.Compare(sh, KeyVal) == 0) 
			{
				// Only the 24-character header is read back; everything after it is checked by
				// regenerating the whole key. So a different company or product name, or any
				// changed hash digit, makes the comparison fail.
				returnValue = true;
			}
			return returnValue;
		}

		private static string scramble(string key)
		{
			StringBuilder sb = new StringBuilder(key);
			
			for (int i = 0; i < pos.Length; i++)
			{
				// Reads from the unchanged input string, so earlier writes never feed later ones.
				sb[i] = key[pos[i]];
			}
			return sb.ToString();
		}
		
		private static string descramble(string key)
		{
			StringBuilder sb = new StringBuilder(key);
			
			// DecodeKey reads only the first 24 characters of the result, so descramble only has
			// to restore those exactly.
			for (int i = 0; i < pos.Length; i++)
			{
				sb[pos[i]] = key[i];
			}
			return sb.ToString();
		}
		
		private static string L2H(long v, int p)
		{
			string hex;
			// A negative value gives 16 hex digits. PadLeft never truncates, so a value wider than
			// p lengthens the key and shifts every later field.
			hex = v.ToString("x");
			return hex.PadLeft(p, '0');
		}

		private static long H2L(string h)
		{
			long res = 0, m;
			char feil;
			// 16^0, 16^1... 16^5 (i.e. up to 24 significant bits)
			long[] qm = {0x1, 0x10, 0x100, 0x1000, 0x10000, 0x100000};
			int i = 0;
			for (int j = h.Length-1; j >= 0; j--) 
			{
				feil = h[j];
				if (feil >= 48 && feil <= 57)
				{
					feil = (char)(feil - 48);
					res += feil * qm[i];
				}
				else
				{
					// Letters map case-insensitively from 'A' = 10 to 'F' = 15. Other characters
					// give values outside 0-15 without an error.
					m = 10 + (Char.ToUpper(feil) - 65);
					res += m * qm[i];
				}
				i += 1;
			}
			return res;
		}

		private static byte[] CryptPassword(string Password)
		{
			byte[] pArray;
			byte[] tArray;
			
			// The UTF-16 bytes of the text are hashed with SHA-1, giving 20 bytes. Changing the
			// encoding or the hash changes every key.
			UnicodeEncoding cryptEncoder = new UnicodeEncoding();
			SHA1 passSHA = new SHA1Managed();
			
			pArray = cryptEncoder.GetBytes(Password);
			tArray = passSHA.ComputeHash(pArray);
			
			return tArray;
		}
		#endregion
	}
}
