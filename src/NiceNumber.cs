/*
 * Formats large doubles as short readable strings such as "1.23M" using one of four suffix tables.
 * Print strips the sign, counts integer digits and prints small numbers in full with thousands
 * commas; larger ones are cut to visibleDigit digits by GetSignificantNumber and given a suffix by
 * GetPrefix. Fixed mode drops one digit at a time and places a decimal point, while Variable mode
 * drops whole groups of three.
 */
using UnityEngine;
using Utility;
using System;

public static class NiceNumber {

	/// <summary>
	/// Entry i names 1000^(i+1), since GetPrefix reads index magnitude-1; the 30 entries here and
	/// in the short-scale abbreviations cover magnitudes 1 to 30.
	/// </summary>
	static string[] shortScaleName = new string[] {
		"Thousand",
		"Million",
		"Billion",
		"Trillion",
		"Quadrillion",
		"Quintillion",
		"Sextillion",
		"Septillion",
		"Octillion",
		"Nonillion",
		"Decillion",
		"Undecillion",
		"Duodecillion",
		"Tredecillion",
		"Quattuordecillion",
		"Quindecillion",
		"Sexdecillion ",
		"Septendecillion",
		"Octodecillion",
		"Novemdecillion",
		"Vigintillion",
		"Unvigintillion",
		"Duovigintillion",
		"Trevigintillion",
		"Quadvigintillion",
		"Quinvigintillion",
		"Sexvigintillion",
		"Septvigintillion",
		"Octovigintillion",
		"Novemvigintillion"
	};

	static string[] shortScaleAbreviation = new string[] {
		"K",
		"M",
		"B",
		"Tr",
		"Qd",
		"Qn",
		"Sx",
		"Sp",
		"Oc",
		"No",
		"Dec",
		"UnD",
		"DuD",
		"TrD",
		"QdD",
		"QnD",
		"SxD",
		"SpD",
		"OcD",
		"NoD",
		"Vin",
		"UnV",
		"DuV",
		"TrV",
		"QdV",
		"QnV",
		"SxV",
		"SpV",
		"OcV",
		"NoV"
	};

	/// <summary>
	/// Only 21 entries, so the SI tables switch to the e^ form from magnitude 22 onward.
	/// </summary>
	static string[] SIPrefixName = new string[] {
		"Kilo",
		"Mega",
		"Giga",
		"Tera",
		"Peta",
		"Exa",
		"Zetta",
		"Yotta",
		"Xona",
		"Weka",
		"Yunda",
		"Uda",
		"Treda",
		"Sorta",
		"Rinda",
		"Quexa",
		"Pepta",
		"Ocha",
		"Nena",
		"Minga",
		"Luma"
	};

	static string[] SIPrefixAbreviation = new string[] {
		"k",
		"m",
		"g",
		"t",
		"p",
		"e",
		"z",
		"y",
		"X",
		"W",
		"Y",
		"U",
		"T",
		"S",
		"R",
		"Q",
		"P",
		"O",
		"N",
		"M",
		"L"
	};

	/// <summary>
	/// Shared defaults read by the one-argument Print; changing them affects every later call
	/// through that overload.
	/// </summary>
	static PrefixType currentPrefixType = PrefixType.ShortScaleAbreviation;
	public static PrefixType CurrentPrefixType { get{ return currentPrefixType; } set{ currentPrefixType = value; } }
	static DigitType currentDigitType = DigitType.Fixed;
	public static DigitType CurrentDigitType { get { return currentDigitType; } set { currentDigitType = value; } }
	static int currentVisibleDigit = 3;
	public static int CurrentVisibleDigit { get { return currentVisibleDigit; } set { currentVisibleDigit = value; } }


	public static string Print(double number) {
		return Print(number, CurrentVisibleDigit, CurrentPrefixType, CurrentDigitType);
	}

	public static string Print(double number, int visibleDigit, PrefixType prefixType, DigitType digitType) {
		Utility.Assert.IsGreaterThan(visibleDigit, 0);
		if (digitType == DigitType.Fixed) {
			// Fixed mode needs a multiple of 3 digits, such as 3 or 6.
			Utility.Assert.IsEqualTo(visibleDigit % 3, 0);
		}
		// Gestion du signe moins		
		string sign = string.Empty;

		if (number < 0) {
			sign = "-";
			number = -number;
		}

		// Counts integer digits only, so values below 1 give 0 and print as "0" through the
		// full-number branch.
		int digitCount = CountDigit(number);

		if (digitCount <= visibleDigit) {
			// e.g. 123456.7 with 6 digits gives "123,456"; the fraction is floored away.
			return string.Format("{0}{1}", sign, PlaceComaVariable(System.Math.Floor(number).ToString()));
		}

		string finalNumber = GetSignificantNumber(number, digitCount, visibleDigit, digitType);

		if (digitType == DigitType.Fixed) {
			// e.g. 1,234,567 with 3 Fixed digits: "123" becomes "1.23", and magnitude (8-3-1)/3+1
			// = 2 gives "1.23M". Shown without a point, as 123,456 with 3 digits, the magnitude is
			// (6-3-1)/3+1 = 1: "123K".
			bool withoutPoint = visibleDigit <= 3 - ((digitCount - visibleDigit) % 3);
			return string.Format("{2}{0}{1}", PlaceComaFixed(finalNumber, digitCount, visibleDigit), GetPrefix(GetMagnitudeIndex(withoutPoint ? digitCount : digitCount + 1, visibleDigit), prefixType), sign);
		} else {
			return string.Format("{2}{0}{1}", PlaceComaVariable(finalNumber), GetPrefix(GetMagnitudeIndex(digitCount, visibleDigit), prefixType), sign);
		}
	}

	//Return: the index of the prefix (1 for thousand, 2 for million, ...)
	static int GetMagnitudeIndex(int digitCount, int visibleDigit) {
		// e.g. 1,234,567 with 3 visible digits: (7-3-1)/3 + 1 = 2, the million entry.
		return  (digitCount - visibleDigit - 1)/ 3 + 1;
	}


	//only for variable, to have the form "123,456,000"
	static string PlaceComaVariable(string number) {
		// Inserts a comma every three characters from the right, stopping before the first;
		// "1234567" gets commas at 4 then 1, giving "1,234,567".
		for (int count = number.Length - 3; count > 0; count -= 3) {
			number = number.Insert(count, ",");
		}
		return number;
	}


	//only for fixed, to have the form "1.23M"
	static string PlaceComaFixed(string number, int digitCount, int visibleDigit) {
		// factor is how many digits follow the point; e.g. 7 digits shown as 3 gives 3 - 4%3 = 2,
		// so "123" becomes "1.23".
		int factor = 3 - ((digitCount - visibleDigit) % 3);

		// When all visible digits would follow the point, as with 6 digits shown as 3 (factor 3),
		// no point is printed at all.
		if (visibleDigit <= factor) {
			return number;
		}
		if(number.Length - factor < 4) {
			return number.Insert(number.Length - factor, ".");
		}

		// e.g. 12,345,678 with 6 digits: factor 1, "123456" becomes "12345.6", then a comma three
		// places left gives "12,345.6".
		int count = number.Length - factor;

		number = number.Insert(count, ".");

		count -= 3;

		for(; count > 0; count -= 3) {
			number = number.Insert(count, ",");
		}

		return number;
	}

	static string GetSignificantNumber(double number, int digitCount, int visibleDigit, DigitType type) {
		if (type == DigitType.Fixed) {
			return GetSignificantNumberFixed(number, digitCount, visibleDigit);
		}
		return GetSignificantNumberVariable(number, digitCount, visibleDigit);
	}

	static string GetSignificantNumberVariable(double number, int digitCount, int visibleDigit) {		
		// Removes whole groups of three, so fewer than visibleDigit digits may remain; 1,234,567
		// with 3 gives "1" and prints "1M".
		for (; digitCount > visibleDigit; digitCount -= 3) {
			number /= 1000;
		}		
		return System.Math.Floor(number).ToString();
	}
	static string GetSignificantNumberFixed(double number, int digitCount, int visibleDigit) {
		// Truncates rather than rounds; 1,239,999 with 3 digits gives "123".
		for (; digitCount > visibleDigit; digitCount -= 1) {
			number /= 10;
		}		
		return System.Math.Floor(number).ToString();
	}

	static int CountDigit(double number) {
		int count = 0;
		while (number >= 1) {
			number /= 10;
			count++;
		}
		
		return count;
	}
	
	//Beyond the known prefixes, return the power of 10
	static string GetPrefix(int magnitude, PrefixType type) {
		if (magnitude == 0) {
			return string.Empty;
		}

		// Past the array length, prints e^ plus magnitude×3 with no space, e.g. 31 gives
		// "e^93".
		if (magnitude > GetPrefixArray(type).Length) {
			return string.Format("e^{0}", magnitude * 3);
		}

		// Full names get a leading space and abbreviations attach directly, e.g. "1.23 Million"
		// against "1.23M".
		if (type == PrefixType.ShortScaleName || type == PrefixType.SIPrefixName) {
			return string.Format(" {0}", GetPrefixArray(type)[magnitude - 1]);
		} else {
			return string.Format("{0}", GetPrefixArray(type)[magnitude - 1]);
		}
	}

	static string[] GetPrefixArray(PrefixType type) {
		switch (type) {
		case PrefixType.SIPrefixAbreviation:
			return SIPrefixAbreviation;
		case PrefixType.SIPrefixName:
			return SIPrefixName;
		case PrefixType.ShortScaleAbreviation: 
			return shortScaleAbreviation;
		case PrefixType.ShortScaleName: 
			return shortScaleName;
		default: 
			// The empty array makes GetPrefix fall back to the e^ form for any non-zero magnitude.
			Utility.Assert.Break( "Print Format not supported");	
			return new string[] {};
		}
	}
}
