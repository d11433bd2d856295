/*
 * Pairs the address a query ran against with the context that holds its named results. GetResult
 * fetches a result by name and casts its slot to the caller's type. The constructor requires both
 * arguments.
 */
using System;

namespace CommonComponents.Templates.Query
{
    [Serializable]
    public class QueryResult
    {
        private Uri queryAddress;
        private QueryResultContext resultContext;
        public QueryResult(Uri queryAddress, QueryResultContext resultContext)
        {
            if (queryAddress == null)
            {
                throw new ArgumentNullException("queryAddress");
            }
            if (resultContext == null)
            {
                throw new ArgumentNullException("resultContext");
            }

            this.queryAddress = queryAddress;
            this.resultContext = resultContext;
        }

        public Uri QueryAddress
        {
            get
            {
                return queryAddress;
            }
        }
        public QueryResultContext ResultContext
        {
            get
            {
                return resultContext;
            }
        }

        public TResult GetResult<TResult>(string resultName)
        {
            if (resultName == null)
                throw new ArgumentNullException("resultName");

            // The item value must be a ResultSettings, and its ResultSlot must be a TResult.
            // Otherwise a cast throws InvalidCastException.
            return (TResult)((ResultSettings)resultContext.GetItem(resultName).ItemValue).ResultSlot;
        }
    }
}
