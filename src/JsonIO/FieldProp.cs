/*
 * Wraps either a reflected field or a reflected property, together with its DataNameAttribute, so
 * JsonIO code can read, write and type-check both kinds of member through one value.
 */
using UnityEngine;
using System.Reflection;
using System;
using SimpleJSON;


namespace JsonIO {
    public struct FieldProp {
        public FieldInfo field;
        public PropertyInfo prop;
        public DataNameAttribute attr;
        public static FieldProp Create(FieldInfo field, DataNameAttribute attr)
        {
            return new FieldProp { field = field, attr = attr};
        }
        public static FieldProp Create(PropertyInfo prop, DataNameAttribute attr)
        {
            return new FieldProp { prop = prop, attr = attr};
        }
        /// <summary>
        /// When neither member is set, FieldType and GetValue return null and SetValue does
        /// nothing.
        /// </summary>
        public System.Type FieldType {get {
                if (field != null)
                    return field.FieldType;
                else if (prop != null)
                    return prop.PropertyType;
                return null;
            }}
        public object GetValue(object obj)
        {
            if (field != null)
                return field.GetValue(obj);
            else if (prop != null)
                return prop.GetValue(obj, null);
            return null;
        }
        public void SetValue(object obj, object v)
        {
            if (field != null)
                field.SetValue(obj, v);
            else if (prop != null)
                prop.SetValue(obj, v, null);
        }
    }
}
