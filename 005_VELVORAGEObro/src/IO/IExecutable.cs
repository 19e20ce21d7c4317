/*
 * Runs something by name, with an optional int id.
 */
using System;

namespace VELVORA.GEObüro.IO
{
    public interface IExecutable
    {
        void Execute(String name, Nullable<Int32> id);
    }
}
