/*
 * Marks a field with a JsonName string; it applies to fields only.
 */
using UnityEngine;
using System;

[AttributeUsage(AttributeTargets.Field)]
class JsonEnumAttribute : Attribute
{
	public string JsonName;
}
