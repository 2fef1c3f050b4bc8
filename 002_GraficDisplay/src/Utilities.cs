/*
 * Static helpers that reduce a number to its leading power of ten and read an XML attribute with
 * an empty-string fallback.
 */
using System;

namespace GraficDisplay
{
	public class Utilities
	{
		/// <summary>
		/// Vracia najvyssiu desatinnu cifru ( napriklad 130 => 100 , 0.2 => 0.1 , 2030 => 1000)
		/// </summary>
		public static float MostSignificantDigit(float Value)
		{
			// Above 1, digit grows past the value, steps back one power and is truncated to int.
			// At or below 1, digit shrinks until it fits. The sign is then reapplied.
			float digit=1;
			float value = Math.Abs(Value);
			float sign = 1 * Math.Sign(Value);

			if (value > 1)
			{
				while (digit <= value)
				{
					digit *= 10;
				}
				return (int)(sign * digit / 10);
			}
			else
			{
				while (digit > value)
				{
					digit /= 10;
				}
				return sign*digit;
			}
		}

		/// <summary>
		/// Returns an empty string when the node, its attributes or the named attribute is absent.
		/// </summary>
		public static string FindAttrValue(System.Xml.XmlNode node, string attrname)
		{
			string res = "";
			if (node != null && node.Attributes != null)
			{
				System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)node.Attributes.GetNamedItem(attrname);
				if (attr != null)
				{
					res = attr.Value;
				}

			}
			return res;
		}
	}
}
