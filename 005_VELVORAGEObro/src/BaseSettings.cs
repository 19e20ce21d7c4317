/*
 * Serializable container that holds one untyped settings object.
 */
namespace VELVORA.GEObüro
{
    using System;

    [Serializable]
    public class BaseSettings
    {
        public object Settings { get; set; }
    }
}
