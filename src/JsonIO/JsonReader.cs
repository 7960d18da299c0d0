/*
 * Copies values from a parsed SimpleJSON tree into objects by reflection. LoadObject finds the
 * members marked with DataName, looks up each one's key in the node and hands the child to
 * ReadValue. ReadValue converts it by the member's type, calling itself for list items and
 * LoadObject for nested DataSerializable types. Members are looked up again on every call, with no
 * cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using SimpleJSON;

namespace JsonIO {
    /// <summary>
    /// Fills the [DataName] fields and properties of an object from the members of a JSON object.
    /// Members missing from the node leave their field as it was.
    /// </summary>
    public static class JsonReader {
        /// <summary>
        /// Public and non-public instance members; static ones are not read.
        /// </summary>
        const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Fills target, or a new instance of type where target is null, and returns it (boxed for a
        /// struct).
        /// </summary>
        public static object LoadObject(JSONNode node, object target, Type type)
        {
            // For a struct type a null target becomes a boxed default value, and the fields are
            // set on that box, so the caller has to unbox the returned object.
            if (target == null)
                target = Activator.CreateInstance(type);
            if (node == null)
                return target;

            foreach (FieldProp fp in FieldPropsOf(type)) {
                JSONNode child = node[fp.attr.name];
                if (child == null)
                    continue;
                // The current value is passed on, so a nested object is filled in place and keeps
                // members the JSON lacks; lists are always rebuilt.
                fp.SetValue(target, ReadValue(child, fp.FieldType, fp.GetValue(target)));
            }
            return target;
        }

        static List<FieldProp> FieldPropsOf(Type type)
        {
            var list = new List<FieldProp>();
            foreach (FieldInfo f in type.GetFields(MemberFlags)) {
                var attr = (DataNameAttribute)Attribute.GetCustomAttribute(f, typeof(DataNameAttribute));
                if (attr != null)
                    list.Add(FieldProp.Create(f, attr));
            }
            foreach (PropertyInfo p in type.GetProperties(MemberFlags)) {
                var attr = (DataNameAttribute)Attribute.GetCustomAttribute(p, typeof(DataNameAttribute));
                // A property without a setter is skipped even when it carries the attribute.
                if (attr != null && p.CanWrite)
                    list.Add(FieldProp.Create(p, attr));
            }
            return list;
        }

        static object ReadValue(JSONNode node, Type type, object current)
        {
            if (type == typeof(int))
                return node.AsInt;
            if (type == typeof(float))
                return node.AsFloat;
            if (type == typeof(bool))
                return node.AsBool;
            if (type == typeof(string))
                return node.Value;
            if (type == typeof(DateTime)) {
                DateTime dt;
                // Text that does not parse, or is empty, leaves dt at DateTime.MinValue.
                DateTime.TryParse(node.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dt);
                return dt;
            }
            // A new list is built from the array items, each read with no current value; [1,2]
            // into a List<int> gives a fresh list holding 1 and 2.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                Type itemType = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                for (int i = 0; i < node.Count; ++i)
                    list.Add(ReadValue(node[i], itemType, null));
                return list;
            }
            // The attribute must be declared on the type itself; with inherit false, one on a base
            // class does not count.
            if (type.IsDefined(typeof(DataSerializableAttribute), false))
                return LoadObject(node, current, type);

            // Any other type, such as long, double, arrays or enums, throws.
            throw new NotSupportedException("JsonReader: can't read a " + type);
        }
    }
}
