using System;
using SRDebugger.Services;
using SRF.Service;
#pragma warning disable 1591

namespace SRDebugger
{
    /// <summary>
    ///     Root static class for interacting with SRDebugger at run-time
    /// </summary>
    public static class SRDebug
    {
        /// <summary>
        /// Being const, this value is copied into calling code when it is compiled.
        /// </summary>
        public const string Version = "1.8.2";

        /// <summary>
        /// Looked up through SRServiceManager on every access rather than cached in this class.
        /// </summary>
        public static IDebugService Instance {
            get { return SRServiceManager.GetService<IDebugService>(); }
        }


        /// <summary>
        ///     Initialize SRDebugger, useful if you want to log exceptions before SRD is shown.
        /// </summary>
        public static void Init()
        {
            // Start the console service, then the debug service
            SRServiceManager.GetService<IConsoleService>();
            SRServiceManager.GetService<IDebugService>();
        }
    }
}
