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
