// Stand-in for an inspector store package: the attribute that draws a titled separator above a field.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class SeparatorAttribute : Attribute {
	public SeparatorAttribute (string title) {
	}
}
