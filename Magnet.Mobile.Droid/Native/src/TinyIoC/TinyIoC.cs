using System;
using System.Linq.Expressions;

[assembly: CLSCompliant(false)]
namespace TinyIoC
{
    /// <summary>
    /// For specifying the actions that can occur on an unregistered type when it is requested
    /// </summary>
    public enum UnregisteredResolutionActions
    {
        /// <summary>
        /// Attempt to resolve the type, even if the type isn't registered.
        /// 
        /// Registered types/options will always take precedence.
        /// </summary>
        AttemptResolve,
        
        /// <summary>
        /// Fail resolution if type not explicitly registered
        /// </summary>
        Fail,

        /// <summary>
        /// Attempt to resolve unregistered type if requested type is generic
        /// and no registration exists for the specific generic parameters used.
        /// 
        /// Registered types/options will always take precedence.
        /// </summary>
        GenericsOnly
    }
    /// <summary>
    /// Actions that can occur when a named resolution fails
    /// </summary>
    public enum NamedResolutionFailureActions
    {
        /// <summary>
        /// Attempt to resolve unregistered type requested
        /// </summary>
        AttemptUnnamedResolution,
        
        /// <summary>
        /// Fail resolution if type/name not explicitly registered
        /// </summary>
        Fail
    }
    /// <summary>
    /// Actions that can occur when registering a type that has already been registered
    /// </summary>
    public enum DuplicateImplementationActions
    {
        /// <summary>
        /// Replace the original registration with the new one
        /// </summary>
        RegisterSingle,

        /// <summary>
        /// Register the new type even though it has been registered before
        /// </summary>
        RegisterMultiple,

        /// <summary>
        /// Throw an exception when registering a type that has already been registered (as long as name matches too)
        /// </summary>
        Fail
    }
}
