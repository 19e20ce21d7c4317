/*
 * Passes each given command and the parameter to Command.Execute, in order, but only after
 * initExecution approves; a null initExecution or a false result cancels the run.
 */
using System;
using System.Windows.Input;

namespace VELVORA.Core.Commands
{
  public class ForwardExecuteCommand : DefaultCommand
  {
    public ForwardExecuteCommand(Func<object, bool> initExecution, Func<object, bool> canExecuteHandler, params ICommand[] executeCommands) : base(
      o =>
      {
        foreach (var executeCommand in executeCommands)
        {
          Command.Execute(executeCommand, o);
        }
      },
      canExecuteHandler)
    {
      Executing += (sender, args) =>
      {
        args.Cancel = !(initExecution?.Invoke(sender) ?? false);
      };
    }
  }
}
