/*
 * Owns the native engine created for the host window. The constructor creates the engine through
 * the native create call. Any result other than success becomes an EngineException whose message
 * names the subsystem that failed, and Dispose shuts the engine down. The raw pointer and the time
 * step are exposed for other wrappers that call native functions directly. Dispose only does work
 * when called with disposing true, and the class declares no finalizer, so the engine shuts down
 * only through an explicit Dispose.
 */
namespace Dratavex.Engine
{
    using System;
    using Dratavex.Maths;
    using static Dratavex.Engine.NativeMethods;

    /// <summary>Provides access to the underlying engine</summary>
    public class Engine : IDisposable
    {
        unsafe private dratavex.Engine *engine_;

        /// <summary>
        /// Creates the native engine rendering into the viewport window; a failed create is
        /// turned into an EngineException naming the subsystem that failed.
        /// </summary>
        unsafe public Engine(IntPtr hInstance, IntPtr viewportHandle, IntPtr windowHandle)
        {
            dratavex.Engine *rawEngine = null;
            // The result is checked before engine_ is assigned, so on any failure code the
            // constructor throws and the object never receives a pointer.
            ThrowExceptionFromEngineCreateResult(CreateEngine(hInstance, viewportHandle, windowHandle, &rawEngine));
            engine_ = rawEngine;
        }

        unsafe public float TimeStep
        {
            get
            {
                return Engine_GetTimeStep(engine_);
            }
        }

        private void CleanupEngineExecutor()
        {
            // ShutdownEngine is called without engine_, so the stored pointer is neither passed
            // nor cleared here.
            ShutdownEngine();
        }

        unsafe public dratavex.Engine *GetRawEngine()
        {
            return engine_;
        }        

        /// <summary>
        /// Only the success code returns normally; every listed failure has its own message, and
        /// any code not listed falls to the generic one.
        /// </summary>
        private void ThrowExceptionFromEngineCreateResult(dratavex.EngineCreateResult.Type engineCreateResult)
        {
            switch (engineCreateResult)
            {
                case dratavex.EngineCreateResult.Type.EngineCreateResult_Success:
                    break;

                case dratavex.EngineCreateResult.Type.EngineCreateResult_UnableToInitialiseEngine:
                    throw new EngineException("Unable to initialise game engine.  The application configuration is corrupted.");

                case dratavex.EngineCreateResult.Type.EngineCreateResult_UnableToInitialisePakLibrary:
                    throw new EngineException("Unable to initialise pak file system.  The application configuration is corrupted.");

                case dratavex.EngineCreateResult.Type.EngineCreateResult_UnableToInitialiseZipLibrary:
                    throw new EngineException("Unable to initialise zip file system.  The application configuration is corrupted.");

                case dratavex.EngineCreateResult.Type.EngineCreateResult_UnableToInitialiseGraphics:
                    throw new EngineException("Unable to initialise graphics system.  Is this machine's video hardware DirectX 9 compatible?");

                case dratavex.EngineCreateResult.Type.EngineCreateResult_UnableToInitialiseWebSaveSystem:
                    throw new EngineException("Unable to initialise web save system.  The application configuration is corrupted.");

                case dratavex.EngineCreateResult.Type.EngineCreateResult_UnableToInitialiseInput:
                    throw new EngineException("Unable to initialise input system.  Is this machine DirectX 9 compatible?");

                case dratavex.EngineCreateResult.Type.EngineCreateResult_UnableToInitialiseAudio:
                    throw new EngineException("Unable to initialise audio system.  Is this machine's sound hardware DirectX 9 compatible?");

                default:
                    throw new EngineException("Unable to initialise game engine.");
            }
        }

        /// <summary>Dispose resources</summary>
        protected virtual void Dispose(bool disposing)
        {
            // A call with disposing false does nothing. No flag records an earlier call, so each
            // Dispose calls ShutdownEngine again.
            if (disposing)
            {
                CleanupEngineExecutor();
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            // do not add code here. Use the Dispose(bool disposing) overload
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
