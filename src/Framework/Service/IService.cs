using System;
using System.Threading.Tasks;

namespace Framework.Service
{
    /// <summary>
    /// What Services calls on every registered service.
    /// </summary>
    public interface IService : IDisposable
    {
        Task Start();

        void OnApplicationPause(bool pause);

        void OnApplicationQuit();
    }
}
