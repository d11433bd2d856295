/*
 * Event arguments with no data, for signalling that an operation without a result has finished.
 */
using System;

namespace GARVANEX.Common.Async
{
    public class AsyncVoidOperationCompletedEventArgs : EventArgs
    {
        public AsyncVoidOperationCompletedEventArgs()
        { }
    }
}
