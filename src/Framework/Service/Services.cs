using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Framework.Service
{
    /// <summary>
    /// The registered services, each keyed by its own type, in the order they were registered.
    /// </summary>
    public static class Services
    {
        private static readonly List<IService> _services = new List<IService>();

        public static void Register(IService service)
        {
            _services.Add(service);
        }

        /// <summary>
        /// Throws KeyNotFoundException when no service of exactly this type is registered.
        /// </summary>
        public static T Get<T>() where T : IService
        {
            foreach (var service in _services)
            {
                if (service.GetType() == typeof(T))
                {
                    return (T) service;
                }
            }

            throw new KeyNotFoundException($"Service {typeof(T)} is not registered!");
        }

        /// <summary>
        /// Starts one service after the other, each once the previous one has started.
        /// </summary>
        public static async Task Start()
        {
            foreach (var service in _services.ToArray())
            {
                await service.Start();
            }
        }

        public static void Pause(bool pause)
        {
            _services.ForEach(service => service.OnApplicationPause(pause));
        }

        public static void Quit()
        {
            _services.ForEach(service => service.OnApplicationQuit());
        }

        public static void Clear()
        {
            _services.ForEach(service => service.Dispose());
            _services.Clear();
        }
    }
}
