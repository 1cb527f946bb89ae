using UnityEngine;
using System;


public static class StringExtensions
{	
	public static string UnescapeXML(this string s)
	{
		// &amp; is replaced last, so "&amp;lt;" yields the literal "&lt;", not "<".
		if (string.IsNullOrEmpty(s)) { return s; }
		string returnString = s;
		returnString = returnString.Replace("&apos;", "\'");
		returnString = returnString.Replace("&quot;", "\"");
		returnString = returnString.Replace("&gt;", ">");
		returnString = returnString.Replace("&lt;", "<");
		returnString = returnString.Replace("&amp;", "&");
		return returnString;
	}
}
