using System.Collections.Generic;
using System.Dynamic;

namespace Utils
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Copies the public properties of any object, an anonymous one included, into an
        /// ExpandoObject under the same names.
        /// </summary>
        public static ExpandoObject ToExpando(this object obj)
        {
            IDictionary<string, object> expando = new ExpandoObject();
            foreach (var property in obj.GetType().GetProperties())
            {
                expando[property.Name] = property.GetValue(obj);
            }
            return (ExpandoObject)expando;
        }
    }
}
