// Stand-in of the SpaceClaim API (SpaceClaim.Api.V9): commands, the application's custom panels and
// tools. The host program runs commands and reads panels and tool renderings through these.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V9.Display;

namespace SpaceClaim.Api.V9
{
    /// <summary>A named command; one per name, shared by every capsule initialised with that name.</summary>
    public class Command
    {
        private static readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();
        private Action<Command> updating;
        private Action<Command, ExecutionContext, Rectangle> executing;

        private Command(string name)
        {
            Name = name;
            IsEnabled = true;
            IsVisible = true;
        }

        public string Name { get; private set; }
        public string Text { get; set; }
        public string Hint { get; set; }
        public Image Image { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsVisible { get; set; }

        /// <summary>The command of that name, or null.</summary>
        public static Command GetCommand(string name)
        {
            Command command;
            return commands.TryGetValue(name, out command) ? command : null;
        }

        /// <summary>Runs the command's OnExecute; an unknown name throws.</summary>
        public static void Execute(string name)
        {
            Command command = GetCommand(name);
            if (command == null)
            {
                throw new ArgumentException("No command named " + name);
            }
            command.executing?.Invoke(command, new ExecutionContext(), Rectangle.Empty);
        }

        /// <summary>Runs the command's OnUpdate, which sets IsEnabled (and may set IsVisible).</summary>
        public void Update()
        {
            updating?.Invoke(this);
        }

        internal static Command Create(string name, Action<Command> updating, Action<Command, ExecutionContext, Rectangle> executing)
        {
            Command command = GetCommand(name);
            if (command == null)
            {
                command = new Command(name);
                commands.Add(name, command);
            }
            command.updating = updating;
            command.executing = executing;
            return command;
        }
    }

    public class ExecutionContext
    {
        internal ExecutionContext()
        {
        }
    }

    public static class Application
    {
        private static readonly List<Control> customPanels = new List<Control>();

        /// <summary>Raised after AddCustomPanel; the sender is the panel.</summary>
        public static event EventHandler CustomPanelAdded;

        /// <summary>Panels added so far, oldest first.</summary>
        public static IList<Control> CustomPanels { get { return customPanels.AsReadOnly(); } }

        public static void AddCustomPanel(Command command, Control control)
        {
            customPanels.Add(control);
            CustomPanelAdded?.Invoke(control, EventArgs.Empty);
        }
    }

    public enum InteractionMode
    {
        Solid
    }

    /// <summary>A window tool; the host draws its Rendering.</summary>
    public abstract class Tool
    {
        protected Tool(InteractionMode interactionMode)
        {
        }

        public Graphic Rendering { get; protected set; }

        protected ICollection<Type> SelectionTypes { get; set; }

        protected virtual void OnInitialize()
        {
        }

        internal void Initialize()
        {
            OnInitialize();
        }
    }
}

namespace SpaceClaim.Api.V9.Scripting
{
    /// <summary>The add-in only imports this namespace; this type exists so that it is defined.</summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace SpaceClaim.Api.V9.CustomCommands
{
    /// <summary>The add-in only imports this namespace; this type exists so that it is defined.</summary>
    internal static class NamespaceAnchor
    {
    }
}
