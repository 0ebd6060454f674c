/*
 * Reflection and JSON path helpers. SerProperty binds a slash-separated chain of field or property
 * names on one type and reads, writes or reports the type of the member at the end of that chain.
 * XPathTraverser walks a JsonData tree by object keys along a slash-separated path. Both resolve
 * paths recursively, consuming one name per step.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Reflection;
using Json;

namespace Json
{
    // Class for hadling serialization properties of a class member.
    internal class SerProperty
    {
        public bool Read = true;
        public bool Write = true;
        public bool SkipNull = true;
        public string JsonName;
        /// <summary>
        /// Names separated by '/', each looked up on the declared type of the member before it,
        /// e.g. "Stats/Health".
        /// </summary>
        public string MemberXPath;
        public object DefValue;

        /// <summary>
        /// GetValue and SetValue compare the argument's runtime type to this exactly, so instances
        /// of derived types are rejected.
        /// </summary>
        private Type ObjType;

        /// <summary>
        /// FindMembers filter: keeps members whose name equals the criteria string, compared
        /// case-sensitively.
        /// </summary>
        static System.Reflection.MemberFilter nameFilter = (candidate, part) => { return candidate.Name == part.ToString(); };

        public SerProperty(Type type, string memberXPath, string JsonName, bool skipNull, object defValue)
        {
            ObjType = type;
            this.JsonName = JsonName;
            MemberXPath = memberXPath;
            SkipNull = skipNull;
            DefValue = defValue;
        }

        public void SetValue(object obj, object value)
        {
            if (obj.GetType() != ObjType)
            {
                throw new Exception("SetValue error: " + ObjType.ToString() + " expected. Got " + obj.GetType().ToString());
            }

            MemberInfo member;
            object objValue;
            object parentValue;
            TraverseXPath(this.ObjType,  MemberXPath, obj, out member, out objValue, out parentValue);
            // The write goes to the object that owns the final member, not to obj itself, which is
            // what lets nested paths set inner members.
            MSetValue(parentValue, member, value);
        }

        public object GetValue(object obj)
        {
            if (obj.GetType() != ObjType)
            {
                throw new Exception("GetValue error: " + ObjType.ToString() + " expected. Got " + obj.GetType().ToString());
            }

            MemberInfo member;
            object val;
            object parentValue;
            TraverseXPath(this.ObjType, MemberXPath, obj, out member, out val, out parentValue);
            return val;
        }

        public Type GetPropertyType()
        {
            MemberInfo member;
            object val;
            object parentValue;
            // A null instance makes the traversal resolve member types only, so no object is
            // needed to learn the property type.
            TraverseXPath(this.ObjType, MemberXPath, null, out member, out val, out parentValue);
            return MGetType(member);
        }

        /// <summary>
        /// Resolves one path step per call and recurses on the rest, outputting the final member,
        /// its current value and the object holding it. For "Stats/Health" it finds Stats, reads
        /// its value, recurses on Stats' type with "Health", and ends with Health's member, its
        /// value and the Stats value as parent.
        /// </summary>
        private void TraverseXPath(Type type, string propertyName, object obj, out MemberInfo memberInfo, out object objValue, out object parentValue)
        {
            // A limit of 2 splits off only the first name and keeps the remainder, slashes
            // included, for the recursive call.
            string[] parts = propertyName.Split(new char[]{'/'}, 2);

            MemberInfo[] memberInfos = type.FindMembers(
                                                             MemberTypes.Field | MemberTypes.Property,
                                                             BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic,
                                                             nameFilter, 
                                                             parts[0]
                                                             ); 

            if (memberInfos.Length == 0)
            {
                throw new Exception(ObjType.ToString() + ": Invalid XPath: " + propertyName + ". Type = " + type.ToString());
            }

            // When several members share the name, the first one returned is used.
            MemberInfo firstMember = memberInfos[0];

            if (parts.Length > 1)   //It's comlpex.
            {
                // A null owner stays null down the chain so type-only lookups still reach the end;
                // the next step searches the member's declared type, not the runtime type of its
                // value.
                object val = obj == null ? null : MGetValue(obj, firstMember);
                TraverseXPath(MGetType(firstMember), parts[1], val, out memberInfo, out objValue, out parentValue);
            }
            else
            {
                if (firstMember.Name == propertyName)
                {
                    memberInfo = firstMember;
                    if (obj != null)
                    {
                        objValue = MGetValue(obj, firstMember);
                    }
                    else
                    {
                        objValue = null;
                    }
                    parentValue = obj;
                }
                else
                {
                    throw new Exception();
                }

            }
        }

        Type MGetType(MemberInfo member)
        {
            if (member is FieldInfo)
            {
                return (member as FieldInfo).FieldType;
            }
            else if (member is PropertyInfo)
            {
                return (member as PropertyInfo).PropertyType;
            }
            else
            {
                throw new Exception("MGetType: wrong MemberInfo: " + member.Name);
            }
        }

        private object MGetValue(object obj, MemberInfo member)
        {
            if (member is FieldInfo)
            {
                return (member as FieldInfo).GetValue(obj);
            }
            else if (member is PropertyInfo)
            {
                return (member as PropertyInfo).GetValue(obj, null);
            }
            else
            {
                throw new Exception("MGetValue: wrong MemberInfo: " + member.Name);
            }
        }

        private void MSetValue(object obj ,MemberInfo member, object value)
        {
            if (member is FieldInfo)
            {
                (member as FieldInfo).SetValue(obj, value);
            }
            else if (member is PropertyInfo)
            {
                (member as PropertyInfo).SetValue(obj, value, null);
            }
            else
            {
                throw new Exception("MSetValue: wrong MemberInfo: " + member.Name + " " + member.GetType().ToString());
            }
        }
    }//SerProperty

    public class XPathTraverser
    {
        /// <summary>
        /// Null, empty or "/" paths return the root. Otherwise empty segments are dropped, so
        /// "/a//b/" walks the same keys as "a/b".
        /// </summary>
        public static JsonData Traverse(JsonData json, string xpath)
        {
            if (json == null)
            {
                throw new ArgumentException("Traverse XPath: json is null.");
            }

            if (string.IsNullOrEmpty(xpath) || xpath == "/")
            {
                return json;
            }

            string[] parts = xpath.Split(new char[]{'/'}, StringSplitOptions.RemoveEmptyEntries);
            Queue<string> queue = new Queue<string>(parts);
            return Traverse(json, queue);
        }

        /// <summary>
        /// Dequeues one key per call and descends into that entry. Only objects can be descended,
        /// so reaching any other JsonData with keys still left throws.
        /// </summary>
        private static JsonData Traverse(JsonData json, Queue<string> xpath)
        {
            if (xpath.Count == 0)
            {
                return json;
            }

            string part = xpath.Dequeue();
            if (json.IsObject)
            {
                return Traverse(json.Object[part], xpath);
            }

            throw new Exception("Wrong xpath or json object - can't traverse. " + json);
        }
    }//XPathTraverser
}//namespace
