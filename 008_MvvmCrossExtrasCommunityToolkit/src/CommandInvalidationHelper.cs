/*
 * Refreshes CanExecute on every public IRelayCommand property of an owner object whenever one
 * trigger command is notified. The trigger's CanExecuteChanged event drives the work. The first
 * notification scans the owner's properties once by reflection. Each notification then re-raises
 * CanExecuteChanged on the cached command instances and on commands re-read from settable
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CommunityToolkit.Mvvm.Input;

namespace MvvmCrossExtras.CommunityToolkit
{
	internal sealed class CommandInvalidationHelper
	{
		private readonly object owner;
		private readonly List<IRelayCommand> cachedStaticCommands = new();
		private readonly List<PropertyInfo> dynamicCommandProperties = new();
		private bool isCommandCachePopulated;

		/// <summary>
		/// Its empty action never matters. Calling NotifyCanExecuteChanged on it, from this class
		/// or from any holder of the public property, raises the event handled below.
		/// </summary>
		public IRelayCommand InvalidateAllCommandsCommand { get; } = new RelayCommand(() => { });

		public CommandInvalidationHelper(object owner)
		{
			this.owner = owner;
			InvalidateAllCommandsCommand.CanExecuteChanged += OnInvalidateAllCommandsRequested;
		}

		public void InvalidateCommandsCanExecute()
		{
			InvalidateAllCommandsCommand.NotifyCanExecuteChanged();
		}

		private void OnInvalidateAllCommandsRequested(object? sender, EventArgs e)
		{
			// The scan waits for the first request, so commands assigned in a derived constructor
			// body after this helper was built are still found.
			if (!isCommandCachePopulated)
				PopulateCommandCache();

			foreach (var command in cachedStaticCommands)
				command.NotifyCanExecuteChanged();

			foreach (var prop in dynamicCommandProperties)
				if (prop.GetValue(owner) is IRelayCommand command)
					command.NotifyCanExecuteChanged();
		}

		private void PopulateCommandCache()
		{
			foreach (var prop in owner.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
				.Where(p => typeof(IRelayCommand).IsAssignableFrom(p.PropertyType) &&
							p.Name != nameof(InvalidateAllCommandsCommand)))
			{
				if (prop.CanWrite)
				{
					// Properties with setters may be replaced; re-read each time
					dynamicCommandProperties.Add(prop);
				}
				else if (prop.GetValue(owner) is IRelayCommand command)
				{
					// Read-only properties are treated as stable and cached
					cachedStaticCommands.Add(command);
				}
			}

			isCommandCachePopulated = true;
		}
	}
}
