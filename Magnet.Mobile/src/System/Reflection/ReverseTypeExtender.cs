using System;
using System.Collections.Generic;

namespace System.Reflection
{
    /// <summary>
    /// Extends support for reverse-porting System.Reflection.TypeExtensions to 'legacy' projects.
    /// http://msdn.microsoft.com/en-us/library/system.reflection.typeextensions.aspx
    /// </summary>
    public static class ReverseTypeExtender
    {
        #region IsClass

        /// <summary>Returns whether or not the type is a class.</summary>
        /// <param name="type">The type to test.</param>
        /// <returns>Whether or not the type is a class.</returns>
        public static bool IsClass(this Type type)
        {
            // Each extension here forwards straight to the Type property of the same name, so
            // results match the runtime exactly.
            return type.IsClass;
        }

        #endregion

        #region IsAbstract

        /// <summary>Returns whether or not the closed type is an abstract base class.</summary>
        /// <param name="type">The type to test.</param>
        /// <returns>Whether or not the closed type is an abstract base class.</returns>
        public static bool IsAbstract(this Type type)
        {
            return type.IsAbstract;
        }

        #endregion

        #region IsInterface

        /// <summary>Returns whether or not the closed type is an interface.</summary>
        /// <param name="type">The type to test.</param>
        /// <returns>Whether or not the closed type is an interface.</returns>
        public static bool IsInterface(this Type type)
        {
            return type.IsInterface;
        }

        #endregion

        #region IsPrimitive

        /// <summary>Returns whether or not the referenced type is a System.Byte, System.Char, System.Int32, etc.</summary>
        /// <param name="type">The type to test.</param>
        /// <returns>Whether or not the type is one of the .NET primitive types.</returns>
        public static bool IsPrimitive(this Type type)
        {
            return type.IsPrimitive;
        }

        #endregion

        #region IsValueType

        /// <summary>Returns whether or not the type is a value type.</summary>
        /// <param name="type">The type to test.</param>
        /// <returns>Whether or not the type is a value type.</returns>
        public static bool IsValueType(this Type type)
        {
            return type.IsValueType;
        }

        #endregion

        #region IsGenericType

        /// <summary>Returns whether or not the referenced closed type is an instance of a generic type, for example List&lt;int&gt;.</summary>
        /// <param name="type">The type to test.</param>
        /// <returns>Whether or not the closed type is a generic type instance.</returns>
        public static bool IsGenericType(this Type type)
        {
            return type.IsGenericType;
        }

        #endregion

        #region IsGenericParameter

        /// <summary>Returns whether or not the referenced closed type is an unbound type parameter in a generic type definition, like 'T' in List&lt;T&gt;.</summary>
        /// <param name="type">The type to test.</param>
        /// <returns>Whether or not the closed type is an unbound type parameter.</returns>
        public static bool IsGenericParameter(this Type type)
        {
            return type.IsGenericParameter;
        }

        #endregion

        #region IsGenericTypeDefinition

        /// <summary>Returns whether or not the referenced closed type is a "pure" generic class definition; like List&lt;&gt; (List&lt;T>), not List&lt;int>.</summary>
        /// <param name="type">The type to test.</param>
        /// <returns>Whether or not the closed type is a generic type definition, like List&lt;&gt;.</returns>
        public static bool IsGenericTypeDefinition(this Type type)
        {
            return type.IsGenericTypeDefinition;
        }

        #endregion

        #region BaseType

        /// <summary>
        /// Mirrors the Type property as a method so code written against TypeExtensions-style calls
        /// compiles unchanged here. Throws NullReferenceException on a null type, like every
        /// extension in this class.
        /// </summary>
        public static Type BaseType(this Type type)
        {
            return type.BaseType;
        }
        #endregion

        #region Assembly

        /// <summary>
        /// Returns the assembly that defines the type; for a constructed generic type that is the
        /// generic definition's assembly.
        /// </summary>
        public static Assembly Assembly(this Type type)
        {
            return type.Assembly;
        }
        #endregion
    }
}
