/*
 * Owns one process-wide Ninject kernel, shared by all callers through a static field.
 */
using Ninject;
using System.Reflection;

namespace ExcelConnector.Constants
{
    public class Ninjector
    {
        public static readonly StandardKernel ninject = new StandardKernel();

        /// <summary>
        /// Initializes bindings with Ninject.
        /// </summary>
        static Ninjector()
        {
            // Runs once, on first access to the class, so every module in this assembly is loaded
            // before any Get call.
            ninject.Load(Assembly.GetExecutingAssembly());
        }
    }
}
