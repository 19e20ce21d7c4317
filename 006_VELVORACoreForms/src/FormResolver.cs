using System;
using System.Linq;
using Autofac;

namespace VELVORA.Core.Forms
{
	/// <summary>
	/// Summary description for FormResolver.
	/// </summary>
	public class FormResolver
	{
		#region Constructors (1) 

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="FormResolver"/> Klasse.
		/// </summary>
		/// <param name="lifetime">The lifetime scope.</param>
		public FormResolver(ILifetimeScope lifetime)
		{
			Lifetime = lifetime;
		}

		#endregion

		#region Methods (2) 
		public ILifetimeScope Lifetime
		{
			get;
			private set;
		}
		/// <summary>
		/// Resolves, registrates the specified type for <see cref="System.IDisposable"/> and retrieves an service of type <seealso cref="System.Windows.Forms.Form"/> from the lifetime scope.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		public T Assign<T>() where T : System.Windows.Forms.Form
		{
			// The form comes from the injected scope, and that scope is disposed when any form it
			// resolved is closed.
			T form = Lifetime.Resolve<T>();
			RegisterForDispose(form);
			return form;
		}

		/// <summary>
		/// Resolves, registrates the specified type for <see cref="System.IDisposable"/> and retrieves an service of type <seealso cref="System.Windows.Forms.Form"/> from the lifetime scope.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="viewType">Type of the view.</param>
		/// <returns></returns>
		public T Assign<T>(object viewType) where T : System.Windows.Forms.Form
		{
			var form = Lifetime.ResolveKeyed<T>(viewType);
			RegisterForDispose(form);
			return form;
		}

		/// <summary>
		/// Registrates the <see cref="System.Windows.Forms.Form"/> for IDispose.
		/// </summary>
		/// <param name="form">The form.</param>
		private void RegisterForDispose(System.Windows.Forms.Form form)
		{
			form.FormClosed += (_, __) =>
			{
				// Disposing the scope also disposes everything it created, including other forms
				// resolved through this resolver. Later Resolve calls on it throw.
				Lifetime.Dispose();
			};
		}
		#endregion
	}
}
