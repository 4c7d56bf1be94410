using System;
using System.Collections.Generic;

namespace Zalbetra.ServiceMonitor.Model.Runtime
{
    /// <summary>
    /// Holds the operation types discovered for requests and response handlers; the lists are kept
    /// as given, not copied.
    /// </summary>
    public class RuntimeEnvironment
    {
        private readonly IList<Type> preparedResponseTypes;
        private readonly IList<Type> responseHandlerTypes;

        /// <summary>
        /// Starts with two empty lists, so the help page renders empty headings rather than
        /// failing.
        /// </summary>
        public RuntimeEnvironment()
            : this(new List<Type>(), new List<Type>())
        {
        }

        public RuntimeEnvironment(IList<Type> preparedResponseTypes, IList<Type> responseHandlerTypes)
        {
            this.preparedResponseTypes = preparedResponseTypes;
            this.responseHandlerTypes = responseHandlerTypes;
        }

        public IList<Type> PreparedResponseTypes
        {
            get 
            { 
                return preparedResponseTypes;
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
