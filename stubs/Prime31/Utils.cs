// Stand-in for Prime31's Utils helper: logObject writes an object, or each item of a list, to the log.
using System.Collections;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            if (obj is IList list)
            {
                Debug.Log("list of " + list.Count + " items");
                foreach (object item in list)
                    Debug.Log(describe(item));
            }
            else
            {
                Debug.Log(describe(obj));
            }
        }

        static string describe(object obj)
        {
            if (obj == null)
                return "null";
            var sb = new StringBuilder(obj.GetType().Name);
            foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                sb.Append(" ").Append(field.Name).Append("=").Append(field.GetValue(obj));
            return sb.ToString();
        }
    }
}
