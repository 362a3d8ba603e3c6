// Stand-in for the ColorHtmlProperty inspector attribute: marks a Color32 field to be edited as an HTML colour; no effect.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class ColorHtmlPropertyAttribute : Attribute { }
