/*
 * Counts how deeply a named scope is nested, using the call context. The constructor stores 0 on
 * first entry and adds one on each nested entry. Depth reads the stored count, and Dispose
 * subtracts one, or frees the slot when the count is 0. Each instance must be disposed once,
 * innermost first, for the count to return to its earlier value.
 */
using System;
using System.Linq;

namespace GARVANEX.Common
{
    public sealed class RecursionDepthControl : IDisposable
    {
        private string _name;
        private string _slotName;

        public RecursionDepthControl(string name)
        {
            _name = name;
            // All instances with the same name share this slot and therefore one count. A
            // different name keeps a separate count.
            _slotName = String.Concat("RecursionDepthControl:Depth:", _name);
            object depth = System.Runtime.Remoting.Messaging.CallContext.GetData(_slotName);
            if (depth == null)
            {
                depth = 0;
            }
            else
            {
                // Depth is zero-based: the outermost scope stores 0 and the next nested scope
                // stores 1.
                depth = (int)depth + 1;
            }
            System.Runtime.Remoting.Messaging.CallContext.SetData(_slotName, depth);
        }

        public string Name
        {
            get { return _name; }
        }

        public string SlotName
        {
            get { return _slotName; }
        }

        public int Depth
        {
            get
            {
                object depth = System.Runtime.Remoting.Messaging.CallContext.GetData(_slotName);
                if (depth == null)
                {
                    throw new InvalidOperationException(String.Concat("В CallContext не найден именованный объект '", _slotName, "'"));
                }
                return (int)depth;
            }
        }

        // Освобождает слот или уменьшает значение, хранящееся в слоте, на 1. 
        public void Dispose()
        {
            object depth = System.Runtime.Remoting.Messaging.CallContext.GetData(_slotName);
            if (depth == null)
            {
                throw new InvalidOperationException(String.Concat("В CallContext не найден именованный объект '", _slotName, "'"));
            }
            // A count of 0 means the outermost scope is ending, so the slot is freed and the next
            // constructor starts again at 0. For two nested scopes the count goes 0, 1, back to 0,
            // and then the slot is freed.
            if ((int)depth == 0)
            {
                System.Runtime.Remoting.Messaging.CallContext.FreeNamedDataSlot(_slotName);
            }
            else
            {
                System.Runtime.Remoting.Messaging.CallContext.SetData(_slotName, (int)depth - 1);
            }
        }
    }
}
