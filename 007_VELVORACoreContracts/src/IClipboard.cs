/*
 * Declares clipboard reads with or without a format, SetDataObject with a persistence flag, and a
 * PrepareDataObject event.
 */
using System;

namespace VELVORA.Core.Contracts
{
    public interface IClipboard
{
    event Action<object> PrepareDataObject;

    object GetData();
    object GetData(string format);
    void SetDataObject(object data, bool persistent);
    
}
}
