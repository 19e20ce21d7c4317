/*
 * Returns the given value when allowToSet accepts it; otherwise calls the defaultValue factory,
 * which runs only when the value is rejected.
 */
using System;

namespace VELVORA.Core.Behaviors
{
  public class SetValueGuardBehavior<T>
  {
    public SetValueGuardBehavior(Func<T, bool> allowToSet, Func<T> defaultValue)
    {
      this.defaultValue = defaultValue;
      this.allowToSet = allowToSet;
    }

    private readonly Func<T, bool> allowToSet;
    private readonly Func<T> defaultValue;

    public T Get(T id)
    {
      if (allowToSet(id))
        return id;
      return defaultValue();
    }
  }
}
