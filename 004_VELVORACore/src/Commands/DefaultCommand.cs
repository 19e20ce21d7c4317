/*
 * Wraps an execute delegate and an optional can-execute predicate into a command whose parameter
 * is typed as T. Untyped calls convert the parameter to T, or use default(T) when it is not a T,
 * and then reach the typed overloads. While the command runs it reports itself as busy, so
 * CanExecute returns false. The Executing event can cancel a run, and exceptions go to
 * ExecuteExceptionHandler. The result of CanExecute combines the predicate with every added
 * command, and changes spread through CanExecuteChanged, which isRaising guards against re-entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VELVORA.Core.Contracts.Commands;

namespace VELVORA.Core.Commands
{
  public class DefaultCommand<T>: IDefaultCommand
  {
    public event CancelEventHandler Executing;
    public event EventHandler Executed;
    public event EventHandler CanExecuteChanged;
    public event EventHandler EnabledChanged;
    /// <summary>
    /// Evaluates with a null parameter, which GetValueFrom turns into default(T).
    /// </summary>
    public bool Enabled => CanExecute(null);

    private List<IDefaultCommand> additionalCanExecuteCommands = new List<IDefaultCommand>();

    /// <summary>
    /// The wrapped command's CanExecute is asked only after every extra predicate returns true,
    /// because &amp;&amp; short-circuits; with no predicates, All returns true.
    /// </summary>
    public DefaultCommand(System.Windows.Input.ICommand command,params Func<T,bool>[] addCanExecute)
        :this(
           executeHandler:o => { command.Execute(o); },
           canExecuteHandler: o => addCanExecute.All(f=>f(o)) && command.CanExecute(o))
    {
      // Change notifications are forwarded only when the wrapped command is a DefaultCommand; any
      // other ICommand is not subscribed to.
      if(command is DefaultCommand wrapped)
        wrapped.CanExecuteChanged += (_,__) => RaiseCanExecuteChanged();
    }

    public DefaultCommand(Action<T> executeHandler)
    :this(executeHandler,null)
    {
    }

    public DefaultCommand(Action<T> executeHandler, Func<T, bool> canExecuteHandler)
    {
      this.executeHandler = executeHandler;
      this.canExecuteHandler = canExecuteHandler;
      // Each instance copies the static handler as it is at construction, so setting the static
      // later leaves existing commands unchanged.
      ExecuteExceptionHandler = DefaultExecuteExceptionHandler;
    }

    public IDefaultCommand TryToAddCanExecute(IDefaultCommand command)
    {
      if (command == null)
        return this;

      // Adding the same command twice lists it twice and subscribes to it twice.
      additionalCanExecuteCommands.Add(command);
      RegisterForCanExecuteChanged(command);
      return this;
    }

    public void RegisterForCanExecuteChanged(IDefaultCommand command)
    {
      if (command == null)
        return;
      // Links the two commands both ways; a change that echoes back from the other command finds
      // isRaising set here and stops.
      command.CanExecuteChanged += (_,__) => RaiseCanExecuteChanged();
      CanExecuteChanged += (_,__) => command.RaiseCanExecuteChanged();
    }

    protected void OnEnabledChanged(object sender, EventArgs e)
    {
      EnabledChanged?.Invoke(sender,e);
    }

    public bool CanExecute(object parameter)
    {
      var p = GetValueFrom(parameter);
      return CanExecute(p);
    }

    public bool CanExecute(T parameter)
    {
      if (IsExecuting)
        return false;

      // Without a predicate, the result is neither cached nor announced through CanExecuteChanged.
      if (canExecuteHandler == null)
        return additionalCanExecuteCommands.All(c => c.CanExecute(parameter));

      var newCanExecute = canExecuteHandler(parameter) && additionalCanExecuteCommands.All(c => c.CanExecute(parameter));
      // canExecuteCache starts as null, so the first evaluation always counts as a change and
      // raises CanExecuteChanged; listeners that query again get the same value and raise nothing
      // more.
      if (this.canExecuteCache != newCanExecute)
      {
        this.canExecuteCache = newCanExecute;
        RaiseCanExecuteChanged();
      }

      return this.canExecuteCache.Value;
    }
    
    public void RaiseCanExecuteChanged()
    {
      if (isRaising)
        return;
      try
      {
        isRaising = true;
        OnCanExecuteChanged(this,EventArgs.Empty);
      }
      finally
      {
        isRaising = false;
      }
    }

    protected void OnCanExecuteChanged(object sender, EventArgs e)
    {
      CanExecuteChanged?.Invoke(sender,e);
      OnEnabledChanged(sender,e);
    }

    protected bool OnExecuting()
    {
      var args = new CancelEventArgs();
      Executing?.Invoke(this,args);
      return !args.Cancel;
    }

    private T GetValueFrom(object parameter)
    {
      if (parameter is T p)
        return p;
      return default(T);
    }

    /// <summary>
    /// Runs the command without a parameter, as the bound buttons and behaviors call it.
    /// </summary>
    public void Execute()
    {
      Execute(default(T));
    }

    public void Execute(object parameter)
    {
      var p = GetValueFrom(parameter);
      Execute(p);
    }

    public void Execute(T parameter)
    {
      // The setter raises CanExecuteChanged on both transitions, so bound controls disable during
      // the run and re-enable afterwards.
      IsExecuting = true;

      try
      {
        if (OnExecuting())
        {
          executeHandler?.Invoke(parameter);
        }
      }
      catch (Exception e)
      {
        ExecuteExceptionHandler?.Invoke(e);

        // With a handler set, the exception is swallowed after the handler sees it; only a null
        // handler rethrows it, keeping the original stack.
        if (ExecuteExceptionHandler == null)
          throw;
      }
      finally
      {
        // Runs even when Executing cancels or the handler throws, so the command never stays busy.
        IsExecuting = false;
        Executed?.Invoke(this, EventArgs.Empty);
      }
    }

    public bool IsExecuting
    {
      get { return this.isExecuting; }
      private set
      {
        if (this.isExecuting != value)
        {
          this.isExecuting = value;
          RaiseCanExecuteChanged();
        }
      }
    }

    protected Func<T,bool> canExecuteHandler;
    protected Action<T> executeHandler;

    private bool? canExecuteCache;
    private bool isRaising;
    private bool isExecuting;

    /// <summary>
    /// Static fields belong to each closed generic type, so DefaultCommand&lt;int&gt; and
    /// DefaultCommand&lt;string&gt; hold separate defaults.
    /// </summary>
    public static Action<Exception> DefaultExecuteExceptionHandler;
    public Action<Exception> ExecuteExceptionHandler { get; set; }
  }
}
