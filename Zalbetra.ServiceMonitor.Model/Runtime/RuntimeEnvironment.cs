/*
 * Holds the lists of request and response-handler types available to scripts, as produced by the
 * reflection factory and read by the HTML help builder.
 */
using System;
using System.Collections.Generic;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    public class RuntimeEnvironment
    {
        private readonly IList<Type> preparedRequestTypes;
        private readonly IList<Type> responseHandlerTypes;

        /// <summary>
        /// Starts with two empty lists, so the help page renders empty sections instead of failing.
        /// </summary>
        public RuntimeEnvironment()
            : this(new List<Type>(), new List<Type>())
        {
        }

        /// <summary>
        /// Keeps the list references it is given, so changes made through the properties or by the
        /// caller are shared.
        /// </summary>
        public RuntimeEnvironment(IList<Type> preparedRequestTypes, IList<Type> responseHandlerTypes)
        {
            this.preparedRequestTypes = preparedRequestTypes;
            this.responseHandlerTypes = responseHandlerTypes;
        }

        public IList<Type> PreparedRequestTypes
        {
            get 
            { 
                return preparedRequestTypes;
            }
        }

        public IList<Type> ResponseHandlerTypes
        {
            get
            {
                return responseHandlerTypes;
            }
        }
    }
}
