/*
 * Event delegate that pairs a sender with a generic EventArgs<T> argument.
 */
using System;

namespace VELVORA.Core
{
  [Serializable]
  public delegate void ModelEventHandler<T>(object sender, EventArgs<T> e);
}
