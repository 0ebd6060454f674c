/*
 * Field or property attribute holding a JSON name, a default value, a null-skip flag and direction
 * flags.
 */
using UnityEngine;
using System;


[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
class JsonFieldAttribute : Attribute
{
	public string JsonName;
	public object DefaultValue;
	public bool SkipNull = true;
	public bool serialize = true, deserialize = true;
}
