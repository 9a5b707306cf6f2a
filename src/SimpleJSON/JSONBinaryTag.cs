/*
 * Numbers the kinds of JSON node, from Array as 1 to FloatValue as 7.
 */
using System;



namespace SimpleJSON
{
	public enum JSONBinaryTag
	{
		Array = 1,
		Class = 2,
		Value = 3,
		IntValue = 4,
		DoubleValue = 5,
		BoolValue = 6,
		FloatValue = 7,
	}
}
