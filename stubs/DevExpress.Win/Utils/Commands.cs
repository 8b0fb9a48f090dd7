// Stand-in for DevExpress.Utils.Commands and DevExpress.Utils.KeyboardHandler: commands with a UI state, and a
// keyboard handler mapping key combinations to command ids.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Portable.Input;
using DevExpress.Utils.Commands;

namespace DevExpress.Utils.Commands
{
    public interface ICommandUIState
    {
        bool Enabled { get; set; }
        bool Visible { get; set; }
    }

    public abstract class Command
    {
        sealed class DefaultState : ICommandUIState
        {
            public bool Enabled { get; set; } = true;
            public bool Visible { get; set; } = true;
        }

        public virtual string MenuCaption => string.Empty;
        public virtual string Description => string.Empty;

        public virtual void Execute()
        {
            var state = new DefaultState();
            UpdateUIStateCore(state);
            if (state.Enabled)
                ForceExecute(state);
        }

        public virtual void ForceExecute(ICommandUIState state) { }
        protected virtual void UpdateUIStateCore(ICommandUIState state) { }
    }
}

namespace DevExpress.Utils.KeyboardHandler
{
    public interface IKeyHashProvider
    {
        long CreateHash(long keyData);
    }

    public class KeyboardHandler
    {
        public static bool IsControlPressed => (Control.ModifierKeys & Keys.Control) == Keys.Control;
    }

    public class CommandBasedKeyboardHandler<T> : KeyboardHandler
    {
        readonly Dictionary<long, T> handlers = new Dictionary<long, T>();
        IKeyHashProvider registeredProvider;

        public void RegisterKeyHandler(IKeyHashProvider provider, PortableKeys key, PortableKeys modifier, T handlerId)
        {
            ValidateHandlerId(handlerId);
            registeredProvider = provider;
            handlers[provider.CreateHash((long)((Keys)key | (Keys)modifier))] = handlerId;
        }

        public virtual bool HandleKey(Keys keyData)
        {
            var provider = CreateKeyHashProviderFromContext() ?? registeredProvider;
            if (provider == null || !handlers.TryGetValue(provider.CreateHash((long)keyData), out var handlerId))
                return false;
            var command = CreateHandlerCommand(handlerId);
            if (command == null)
                return false;
            command.Execute();
            return true;
        }

        public virtual Command CreateHandlerCommand(T handlerId) { return null; }
        protected virtual IKeyHashProvider CreateKeyHashProviderFromContext() { return null; }
        protected virtual void ValidateHandlerId(T handlerId) { }
    }
}
