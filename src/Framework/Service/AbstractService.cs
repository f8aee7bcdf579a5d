using System.Threading.Tasks;

namespace Framework.Service
{
    /// <summary>
    /// Base of the app-wide services; Get answers the registered service of type T.
    /// </summary>
    public abstract class AbstractService<T> : IService where T : AbstractService<T>
    {
        public static T Get => Services.Get<T>();

        public virtual Task Start()
        {
            return Task.CompletedTask;
        }

        public virtual void OnApplicationPause(bool pause)
        {
        }

        public virtual void OnApplicationQuit()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
