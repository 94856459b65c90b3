// Stands in for Ninject 3 (the dependency-injection container, not served by the package registry here):
// modules and the binding syntax ExcelConnector calls.
using System;

namespace Ninject.Modules
{
    /// <summary>
    /// A set of bindings; the kernel creates it and calls Load.
    /// </summary>
    public abstract class NinjectModule
    {
        internal StandardKernel Kernel { get; set; }

        public abstract void Load();

        /// <summary>
        /// Starts a binding of T; it joins the kernel at once, after the bindings made before it.
        /// </summary>
        public Syntax.IBindingToSyntax<T> Bind<T>()
        {
            var binding = new Planning.Bindings.Binding(typeof(T));
            Kernel.AddBinding(binding);
            return new Planning.Bindings.BindingBuilder<T>(binding);
        }
    }
}

namespace Ninject.Syntax
{
    public interface IBindingToSyntax<T>
    {
        IBindingWhenInNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T;
    }

    public interface IBindingWhenInNamedWithOrOnSyntax<T>
    {
        /// <summary>
        /// One instance per binding and kernel; without it each request creates a new one.
        /// </summary>
        IBindingWhenInNamedWithOrOnSyntax<T> InSingletonScope();
    }
}

namespace Ninject.Planning.Bindings
{
    internal class Binding
    {
        public Binding(Type service)
        {
            Service = service;
        }

        public Type Service { get; }

        public Type Implementation { get; set; }

        public bool Singleton { get; set; }

        public object Instance { get; set; }
    }

    internal class BindingBuilder<T> : Syntax.IBindingToSyntax<T>, Syntax.IBindingWhenInNamedWithOrOnSyntax<T>
    {
        private readonly Binding binding;

        public BindingBuilder(Binding binding)
        {
            this.binding = binding;
        }

        public Syntax.IBindingWhenInNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T
        {
            binding.Implementation = typeof(TImplementation);
            return this;
        }

        public Syntax.IBindingWhenInNamedWithOrOnSyntax<T> InSingletonScope()
        {
            binding.Singleton = true;
            return this;
        }
    }
}
