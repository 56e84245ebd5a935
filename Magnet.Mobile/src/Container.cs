using System;
using System.Linq;
using Unity;
using Unity.Resolution;

namespace Magnet.Mobile
{
    /// <summary>
    /// A single shared Unity container; registrations made anywhere are seen by every Resolve call.
    /// </summary>
    public static class Container
    {
        public static UnityContainer DefaultContainer = new UnityContainer();

        /// <summary>
        /// The head's registrations (the Android head's AppContainer.Initialize), run by Initialize.
        /// </summary>
        public static Action Registrations;

        public static bool IsInitialized { get; private set; }

        public static void Initialize()
        {
            Registrations();
            IsInitialized = true;
        }

        /// <summary>
        /// The type registered for ResolveType, or the type itself when none is.
        /// </summary>
        public static Type ResolveType<ResolveType>()
        {
            return DefaultContainer.Registrations.FirstOrDefault(r => r.RegisteredType == typeof(ResolveType))?.MappedToType ?? typeof(ResolveType);
        }
        
        public static ResolveType Resolve<ResolveType>() where ResolveType : class
        {
            return DefaultContainer.Resolve<ResolveType>();
        }

        /// <summary>
        /// The overrides replace only the named constructor values; everything else is still
        /// resolved from the container.
        /// </summary>
        public static ResolveType Resolve<ResolveType>(params ResolverOverride[] overrides) where ResolveType : class
        {
            return DefaultContainer.Resolve<ResolveType>(overrides);
        }
    }
}
