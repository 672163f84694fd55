// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): property copy.
using System.Reflection;

namespace JalvazaMvvm2.Util
{
    public static class ReflectionUtil
    {
        /// <summary>
        /// Copies each readable property of from to the writable property of the same name and a fitting type of to
        /// </summary>
        public static void CopyProperty(object from, object to)
        {
            foreach (PropertyInfo source in from.GetType().GetProperties())
            {
                PropertyInfo target = to.GetType().GetProperty(source.Name);
                if (source.CanRead && source.GetIndexParameters().Length == 0 && target != null && target.CanWrite
                    && target.PropertyType.IsAssignableFrom(source.PropertyType))
                {
                    target.SetValue(to, source.GetValue(from));
                }
            }
        }
    }
}
