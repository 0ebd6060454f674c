/*
 * Declares class-level attributes: a repeatable one that names a field and inherits the
 * JsonFieldAttribute settings, and one that holds an instantiation mode and constructor arguments.
 */
using UnityEngine;
using System;

// Attribute to describe a class and its field
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
class JsonClassDescAttribute : JsonFieldAttribute
{
	public string FieldName;

	public JsonClassDescAttribute(string fieldName)
	{
		this.FieldName = fieldName;
	}
}

[AttributeUsage(AttributeTargets.Class)]
class JsonClassInstantiationAttribute : Attribute
{
	public enum Modes
	{
		Auto,
		Manual
	}

	public Modes mode = Modes.Auto;
	public string[] ConstructorArgs;
}
