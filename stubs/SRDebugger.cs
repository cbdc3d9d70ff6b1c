// Stand-in for the parts of the vendored SRDebugger/SRF debug-console library that src/SRDebugger and
// src/SRF call: the service interfaces, a service registry that makes one instance per service type,
// small logging service implementations, and the options-changed delegate.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SRDebugger
{
    public delegate void SROptionsPropertyChanged(object sender, string propertyName);
}

namespace SRDebugger.Services
{
    public interface IDebugService
    {
    }

    public interface IConsoleService
    {
    }

    internal class DebugService : IDebugService
    {
        public DebugService() => Debug.Log("SRDebugger: debug service started");
    }

    internal class ConsoleService : IConsoleService
    {
        public ConsoleService() => Debug.Log("SRDebugger: console service started");
    }
}

namespace SRF.Service
{
    using SRDebugger.Services;

    public static class SRServiceManager
    {
        private static readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>
        {
            [typeof(IDebugService)] = () => new DebugService(),
            [typeof(IConsoleService)] = () => new ConsoleService(),
        };

        private static readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        static SRServiceManager() => StandIn.Resetting += () => _services.Clear();

        /// <summary>The one instance of service T, made on first ask; null (logged) when no class implements it.</summary>
        public static T GetService<T>() where T : class
        {
            if (_services.TryGetValue(typeof(T), out var service)) return (T)service;
            if (!_factories.TryGetValue(typeof(T), out var factory))
            {
                Debug.LogError("SRServiceManager: service " + typeof(T).Name + " not found");
                return null;
            }
            var created = (T)factory();
            _services[typeof(T)] = created;
            return created;
        }
    }
}
