using System.ComponentModel.Design;
using RalleLor.GuardTracker.Common.UI.Maps;

namespace RalleLor.GuardTracker.Client
{
    /// <summary>
    /// GuardTracker Service Container
    /// </summary>
    public class GuardTrackerServices : IServiceContainer
    {
        #region Singelton Implementation
        /// <summary>
        /// Created lazily on first access, without locking.
        /// </summary>
        private static GuardTrackerServices instance;
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static GuardTrackerServices Instance
        {
            get
            {
                if ( instance == null )
                    instance = new GuardTrackerServices();
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// All container members forward to this ServiceContainer.
        /// </summary>
        ServiceContainer serviceManager;

        private GuardTrackerServices()
        {
            serviceManager = new ServiceContainer();
            AddDefaultServices();
        }

        private void AddDefaultServices()
        {
            // Registered in the constructor, so it exists before any caller can reach Instance.
            // ServiceContainer throws if the same type is added again.
            AddService( typeof( IMapLoaderManagerService ), new MapLoaderManagerService() );
        }

        #region IServiceContainer Members

        /// <summary>
        /// Adds a service to the service container.
        /// </summary>
        /// <param name="serviceType">The type of service to add.</param>
        /// <param name="callback">A mechanism for retrieving a service. This is designed as a callback function so that the instance of the service can be created on demand and stored in RAM only when needed.</param>
        /// <param name="promote">true to promote this request to any parent service containers; otherwise, false.</param>
        public void AddService( System.Type serviceType, ServiceCreatorCallback callback, bool promote )
        {
            if ( serviceManager != null )
                serviceManager.AddService( serviceType, callback, promote );
        }

        /// <summary>
        /// Adds the specified service to the service container.
        /// </summary>
        /// <param name="serviceType">The type of service to add.</param>
        /// <param name="callback">A mechanism for retrieving a service. This is designed as a callback function so that the instance of the service can be created on demand and stored in RAM only when needed.</param>
        public void AddService( System.Type serviceType, ServiceCreatorCallback callback )
        {
            if ( serviceManager != null )
                serviceManager.AddService( serviceType, callback );
        }

        /// <summary>
        /// Adds the specified service to the service container.
        /// </summary>
        /// <param name="serviceType">The type of service to add.</param>
        /// <param name="serviceInstance">An instance of the service type to add. This object must implement or inherit from the type in serviceType.</param>
        /// <param name="promote">true to promote this request to any parent service containers; otherwise, false.</param>
        public void AddService( System.Type serviceType, object serviceInstance, bool promote )
        {
            if ( serviceManager != null )
                serviceManager.AddService( serviceType, serviceInstance, promote );
        }

        /// <summary>
        /// Adds the specified service to the service container.
        /// </summary>
        /// <param name="serviceType">The type of service to add.</param>
        /// <param name="serviceInstance">An instance of the service type to add. This object must implement or inherit from the type in serviceType.</param>
        public void AddService( System.Type serviceType, object serviceInstance )
        {
            if ( serviceManager != null )
                serviceManager.AddService( serviceType, serviceInstance );
        }

        /// <summary>
        /// Removes the specified service type from the service container.
        /// </summary>
        /// <param name="serviceType">The type of service to remove.</param>
        /// <param name="promote">true to promote this request to any parent service containers; otherwise, false.</param>
        public void RemoveService( System.Type serviceType, bool promote )
        {
            if ( serviceManager != null )
                serviceManager.RemoveService( serviceType, promote );
        }

        /// <summary>
        /// Removes the specified service type from the service container.
        /// </summary>
        /// <param name="serviceType">The type of service to remove.</param>
        public void RemoveService( System.Type serviceType )
        {
            if ( serviceManager != null )
                serviceManager.RemoveService( serviceType );
        }
       
        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">The type of service to get.</param>
        /// <returns>The service object, or null if there is none.</returns>
        public virtual object GetService( System.Type serviceType )
        {
            // ServiceContainer answers a request for IServiceContainer with itself, so that
            // request returns the inner container, not this wrapper. Unregistered types give null.
            if ( serviceManager != null )
                return serviceManager.GetService( serviceType );
            return null;
        }

        #endregion
    }
}
