/*
 * Carries the result of compiling a script, which is either a compiled script or the exception
 * that stopped compilation. Each accessor throws when it is read on the wrong kind of result, so
 * callers should check Succeeded first.
 */
using System;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Model.Runtime;

namespace Zalbetra.ServiceMonitor.Model
{
    public class ScriptCompilation
    {
        private Exception error;
        private CompiledScript compiledScript;


        /// <summary>
        /// Private state is set through object initialisers, so these two factories are the only
        /// way to fill a result.
        /// </summary>
        public static ScriptCompilation Success(CompiledScript compiledScript)
        {
            return new ScriptCompilation {error = null, compiledScript = compiledScript};
        }

        public static ScriptCompilation Error(Exception exception)
        {
            return new ScriptCompilation {error = exception, compiledScript = null};
        }

        /// <summary>
        /// Success depends only on whether an error is stored. A Success built with a null script
        /// still reports true.
        /// </summary>
        public bool Succeeded
        {
            get { return error == null; }
        }

        [NotNull]
        public Exception Exception
        {
            get
            {
                // Reading the exception of a successful compilation is treated as a caller error.
                if (error == null)
                {
                    throw new InvalidOperationException("Compilation completed successfully");
                }

                return error;
            }
        }

        [NotNull]
        public CompiledScript CompiledScript
        {
            get
            {
                if (error != null)
                {
                    throw new InvalidOperationException("Compilation did not complete successfully. See the Exception property");
                }

                return compiledScript;
            }
        }
    }
}
