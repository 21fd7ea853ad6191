/*
 * Static helpers: 2D Toolkit screen scaling, delayed restart of HOTween tweens by id, SHA-1 and
 * hex string conversions, a base converter over a custom digit alphabet and a Unix time helper.
 * StringExt adds Truncate.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

public class FPCommonUtil : ScriptableObject {

	public static float pixelPerMeter = 100;

	/// <summary>
	/// Returns native over target resolution along the axis the current auto-scale mode fits, or 1
	/// for any other mode. For example, native height 640 at target height 1280 gives 0.5.
	/// </summary>
	public static float GetScreenScale()
	{
		tk2dCamera camera = tk2dCamera.Instance;
		float unitSize = 1;
		
		if (camera.CurrentResolutionOverride.autoScaleMode == tk2dCameraResolutionOverride.AutoScaleMode.FitHeight) {
			unitSize = (camera.nativeResolutionHeight/camera.TargetResolution.y);
		}

		if (camera.CurrentResolutionOverride.autoScaleMode == tk2dCameraResolutionOverride.AutoScaleMode.FitWidth) {
			unitSize = (camera.nativeResolutionWidth/camera.TargetResolution.x);
		}
		
		return unitSize;
	}

	public static Vector3 ScreenPixelToWorldPoint(Vector3 screenPixel)
	{
		float scale = GetScreenScale();
		// Pixels are scaled, then divided by pixelPerMeter, while z passes through; x 200 at scale
		// 0.5 gives 1.
		return new Vector3((screenPixel.x * scale) / pixelPerMeter, (screenPixel.y * scale) / pixelPerMeter, screenPixel.z);
	}
	
	public static IEnumerator RunTweensWithName(string name, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		List<IHOTweenComponent> tweens = HOTween.GetTweensById(name, true);
		for(int i = 0; i < tweens.Count; i++)
		{
			tweens[i].Restart();
			tweens[i].Play();
		}
	}
	
	public static string SHA1 (string strToEncrypt)
	{
	    	UTF8Encoding objUTF8 = new UTF8Encoding();
	    	byte[] bytes = objUTF8.GetBytes(strToEncrypt);
	    	
	    	SHA1CryptoServiceProvider cryptoTransformSHA1 = new SHA1CryptoServiceProvider();
	
		byte[] Hash = cryptoTransformSHA1.ComputeHash(bytes);
  
			string builder = string.Empty;
		    // Each hash byte becomes two lowercase hex digits, so the 20-byte SHA-1 yields 40
		    // characters.
		    for (int i = 0; i < Hash.Length; i++) {
		        builder = builder + Convert.ToString(Hash[i], 16).PadLeft(2, '0');
		    }
   
		return builder.PadLeft(32, '0');
	}
	
	public static byte[] GetBytes(string str) 
	{
		// Copies raw UTF-16 code units, two bytes per char, with no text encoding; GetString
		// reverses this.
		byte[] bytes = new byte[str.Length * sizeof(char)];
		System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
		return bytes;
	}
	
	public static string GetString(byte[] bytes) 
	{
		// An odd trailing byte is dropped: only the bytes the array holds are copied.
		char[] chars = new char[bytes.Length / sizeof(char)];
		System.Buffer.BlockCopy (bytes, 0, chars, 0, chars.Length * sizeof(char));
		return new string(chars);
	}
	
	public static string ConvertHextoAscii (string HexString)
	{
	   string NewString="";
		for (int i = 0; i < HexString.Length; i += 2)
		{
			   // A trailing odd hex digit fails this check and is skipped; each full pair becomes
			   // one char.
			   if (HexString.Length >= i + 2)
			   {
					NewString += Convert.ToChar(Convert.ToUInt32(HexString.Substring(i, 2), 16)).ToString();
			   }
	 
	   }
	 
	   return NewString;
	}
	
	public static string ConvertAsciiToHex(string asciiString)
	{
	      string hex = "";
	 
	      foreach (char c in asciiString)
	      {
	      
	            int tmp = c;
	            // Each char code is written as at least two uppercase hex digits, so 'A' (65)
	            // becomes 41.
	            hex += String.Format("{0:X2}", Convert.ToUInt32(tmp.ToString()));
	      }
	 
	      return hex;
	}
	
	public static string BaseConvert(string number, int fromBase, int toBase)
	{
		
		string digits = "22" +"23456789ABCDEFG" + "H" + "LJKLMN" + "PP" + "QRSTUVWXYZ";
            int length = number.Length; 
            string result = string.Empty;
            // Each input char maps to its first position in digits, so a repeated char always
            // decodes to its earliest index and an unknown char to -1.
            List<int> nDigits = number.Select(c => digits.IndexOf(c)).ToList(); 
            int newlen; 
            // Repeated long division: each pass divides the digit list by toBase, keeps the
            // quotient digits in place and prepends the remainder as the next result digit. The
            // loop stops when the quotient is empty.
            do { 
                int value = 0; 
                newlen = 0; 
                for (int i = 0; i < length; ++i) { 
                    value = value * fromBase + nDigits[i]; 
                    if (value >= toBase) { 
                        if (newlen == nDigits.Count) nDigits.Add(0); 
                        nDigits[newlen++] = (value / toBase); 
                        value %= toBase; 
                    } 
                    else if (newlen > 0) { 
                        if (newlen == nDigits.Count) nDigits.Add(0); 
                        nDigits[newlen++] = 0; 
                    } 
                } 
                length = newlen; 
				
				if (value < 0) value = 0;
				if (value > (digits.Length - 1)) value = (digits.Length - 1);
				
                result = digits[value] + result; 
               
            } while (newlen != 0); 
            return result; 
	}
	
	public static double DateTimeToUnixTimestamp(DateTime dateTime)
	{
		 // Seconds since the Unix epoch taken in local time, as a fractional double.
		 return (dateTime - new DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;
	}
	
}

public static class StringExt {

	public static string Truncate(this string value, int maxLength)
	{
		// Null and empty strings come back as given; otherwise at most maxLength leading chars are
		// kept.
		if (string.IsNullOrEmpty(value)) return value;
		
		return value.Substring(0, Math.Min(value.Length, maxLength));
	}
}
