// Stand-in of the SpaceClaim API (SpaceClaim.Api.V9.Extensibility): the add-in interfaces and the
// command capsule that ties a command to its OnUpdate and OnExecute.
using System.Drawing;

namespace SpaceClaim.Api.V9.Extensibility
{
    public abstract class AddIn
    {
    }

    public interface IExtensibility
    {
        bool Connect();
        void Disconnect();
    }

    public interface ICommandExtensibility
    {
        void Initialize();
    }

    public interface IRibbonExtensibility
    {
        /// <summary>The ribbon XML.</summary>
        string GetCustomUI();
    }

    public class CommandCapsule
    {
        private readonly string name, text, hint;
        private readonly Image image;

        public CommandCapsule(string name, string text)
            : this(name, text, null, null)
        {
        }

        public CommandCapsule(string name, string text, Image image, string hint)
        {
            this.name = name;
            this.text = text;
            this.image = image;
            this.hint = hint;
        }

        public Command Command { get; private set; }

        /// <summary>Registers the command under the capsule's name (replacing an earlier capsule's handlers).</summary>
        public void Initialize()
        {
            Command = Command.Create(name, OnUpdate, OnExecute);
            Command.Text = text;
            Command.Hint = hint;
            Command.Image = image;
        }

        protected virtual void OnUpdate(Command command)
        {
        }

        protected virtual void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
        }
    }
}
