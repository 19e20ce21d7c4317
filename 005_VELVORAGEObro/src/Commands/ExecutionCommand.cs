/*
 * Wraps an IExecutable as a command whose parameter is converted to an action name; executing
 * passes that name with no id.
 */
using System;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.Commands
{
  public class ExecutionCommand : DefaultCommand
  {
    private readonly Func<object, string> convertToString;
    private readonly IExecutable executable;

    public ExecutionCommand(IExecutable executable, Func<object, string> convertToString = null)
      :base()
    {
      // By default only string parameters count. Any other object converts to null and therefore
      // cannot execute.
      if (convertToString == null)
      {
        convertToString = (object o) =>
        {
          return o as string;
        };
      }
      this.convertToString = convertToString;
      this.executable = executable;
      this.canExecuteHandler = CanExecuteFor;
      this.executeHandler = ExecuteFor;
    }

    private bool CanExecuteFor(object name)
    {
      // A null or empty converted name disables the command.
      return !string.IsNullOrEmpty(convertToString(name));
    }

    private void ExecuteFor(object name)
    {
      executable.Execute(convertToString(name), null);
    }
  }
}
