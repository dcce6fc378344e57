using System;
using System.IO;
using System.Reflection;

namespace CaldaVan.CommonUtil
{
    /// <summary>
    /// Information about the running program
    /// </summary>
    public class ProductInfo
    {
        /// <summary>
        /// The running program
        /// </summary>
        public static ProductInfo Current { get; } = new ProductInfo();

        /// <summary>
        /// Load the assembly of that name from the program's folder. Null when it has no such file.
        /// </summary>
        /// <param name="name">An assembly name such as "Xyz.Driver"</param>
        public Assembly LoadAssemblyFromName(string name)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".dll");
            if (!File.Exists(path))
            {
                return null;
            }
            return Assembly.LoadFrom(path);
        }
    }
}
