// Stands in for Ninject 3 (the dependency-injection container, not served by the package registry here):
// the kernel with only the members ExcelConnector calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Ninject.Modules;
using Ninject.Planning.Bindings;

namespace Ninject
{
    /// <summary>
    /// The container: loads modules and resolves services from their bindings.
    /// </summary>
    public interface IKernel
    {
        void Load(params Assembly[] assemblies);

        T Get<T>();
    }

    /// <summary>
    /// Marks the constructor the kernel injects.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public class InjectAttribute : Attribute
    {
    }

    /// <summary>
    /// Thrown when a request matches more than one binding or can't be resolved.
    /// </summary>
    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Bindings are kept in the order they were made; the kernel is bound to itself as IKernel.
    /// Unbound concrete classes are created on each request (implicit self-binding).
    /// </summary>
    public class StandardKernel : IKernel
    {
        private readonly List<Binding> bindings = new List<Binding>();

        public StandardKernel()
        {
            bindings.Add(new Binding(typeof(IKernel)) { Implementation = typeof(StandardKernel), Singleton = true, Instance = this });
        }

        /// <summary>
        /// Creates every public non-abstract NinjectModule of the assemblies and loads its bindings.
        /// </summary>
        public void Load(params Assembly[] assemblies)
        {
            foreach (Type type in assemblies.SelectMany(assembly => assembly.GetExportedTypes()))
            {
                if (typeof(NinjectModule).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    var module = (NinjectModule)Activator.CreateInstance(type);
                    module.Kernel = this;
                    module.Load();
                }
            }
        }

        public T Get<T>()
        {
            return (T)Resolve(typeof(T));
        }

        internal void AddBinding(Binding binding)
        {
            bindings.Add(binding);
        }

        private object Resolve(Type service)
        {
            if (IsList(service))
            {
                var list = (IList)Activator.CreateInstance(service);
                foreach (Binding binding in BindingsOf(service.GetGenericArguments()[0]))
                {
                    list.Add(Activate(binding));
                }
                return list;
            }
            List<Binding> matches = BindingsOf(service);
            if (matches.Count > 1)
            {
                throw new ActivationException($"Error activating {service.Name}: more than one matching bindings are available.");
            }
            if (matches.Count == 1)
            {
                return Activate(matches[0]);
            }
            if (IsSelfBindable(service))
            {
                return Create(service);
            }
            throw new ActivationException($"Error activating {service.Name}: no matching bindings are available, and the type is not self-bindable.");
        }

        private List<Binding> BindingsOf(Type service)
        {
            return bindings.Where(binding => binding.Service == service).ToList();
        }

        private object Activate(Binding binding)
        {
            if (!binding.Singleton)
            {
                return Create(binding.Implementation);
            }
            lock (binding)
            {
                return binding.Instance ?? (binding.Instance = Create(binding.Implementation));
            }
        }

        /// <summary>
        /// Calls the [Inject] constructor, else the one with the most parameters that all resolve.
        /// </summary>
        private object Create(Type type)
        {
            ConstructorInfo[] constructors = type.GetConstructors();
            ConstructorInfo constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute), true))
                ?? constructors.Where(c => c.GetParameters().All(p => CanResolve(p.ParameterType)))
                    .OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (constructor == null)
            {
                throw new ActivationException($"Error activating {type.Name}: no constructor whose parameters can all be resolved.");
            }
            object[] arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private bool CanResolve(Type service)
        {
            return IsList(service) || bindings.Any(binding => binding.Service == service) || IsSelfBindable(service);
        }

        /// <summary>
        /// A List&lt;T&gt; request gets every binding of T.
        /// </summary>
        private static bool IsList(Type service)
        {
            return service.IsGenericType && service.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsSelfBindable(Type type)
        {
            return !type.IsInterface && !type.IsAbstract && !type.IsValueType && type != typeof(string) && !type.ContainsGenericParameters;
        }
    }
}
