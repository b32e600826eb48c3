// Stand-in of the SpaceClaim API (SpaceClaim.Api.V9): the document model - documents, windows,
// parts, components, design bodies, coordinate systems, materials and mating conditions. Objects
// seen through a component (IPart, IDesignBody, ICoordinateSystem, condition geometry) are in
// world coordinates and follow the component's current Placement.
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V9.Geometry;
using SpaceClaim.Api.V9.Modeler;

namespace SpaceClaim.Api.V9
{
    public interface IDocObject
    {
        /// <summary>
        /// The owner: the main part for its own components, bodies, coordinate systems and
        /// conditions; the top-level Component for what is seen through it; null for a main part.
        /// </summary>
        IDocObject Parent { get; }
    }

    /// <summary>A geometry that a mating condition refers to.</summary>
    public interface IHasShape : IDocObject
    {
        /// <summary>Shape.Geometry is the world geometry; null for a coordinate-system frame.</summary>
        Shape Shape { get; }

        /// <summary>The CoordinateSystem for a frame (its Frame in world coordinates); otherwise the object itself.</summary>
        IDocObject Master { get; }
    }

    public class Document
    {
        internal Document(string path)
        {
            Path = path;
        }

        public Part MainPart { get; internal set; }

        /// <summary>The design file the document was read from.</summary>
        public string Path { get; private set; }

        public event EventHandler<EventArgs> Closing;

        public static event EventHandler<SaveDocumentEventArgs> DocumentSaving;

        public static event EventHandler<SubjectEventArgs<Document>> DocumentRemoved;

        /// <summary>Reads a design file (see DesignReader for the format).</summary>
        public static Document Open(string path)
        {
            return DesignReader.Read(path);
        }

        /// <summary>Raises DocumentSaving; the design file itself is not rewritten.</summary>
        public void Save()
        {
            DocumentSaving?.Invoke(this, new SaveDocumentEventArgs(this));
        }

        /// <summary>Raises Closing, closes the document's windows, then raises DocumentRemoved.</summary>
        public void Close()
        {
            Closing?.Invoke(this, EventArgs.Empty);
            Window.CloseWindows(this);
            DocumentRemoved?.Invoke(this, new SubjectEventArgs<Document>(this));
        }
    }

    public class Window
    {
        private static readonly List<Window> windows = new List<Window>();

        private Window(Document document)
        {
            Document = document;
            ActiveContext = new WindowContext();
        }

        public static Window ActiveWindow { get; private set; }

        public static event EventHandler<EventArgs> ActiveWindowChanged;

        public Document Document { get; private set; }

        public WindowContext ActiveContext { get; private set; }

        /// <summary>The tool last given to SetTool; its Rendering is drawn in the window.</summary>
        public Tool ActiveTool { get; private set; }

        /// <summary>The control showing the design view; set by the host program.</summary>
        public System.Windows.Forms.Control View { get; set; }

        public static Window Create(Document document)
        {
            Window window = new Window(document);
            windows.Add(window);
            return window;
        }

        /// <summary>Makes this the active window; raises ActiveWindowChanged when it changes.</summary>
        public void Activate()
        {
            SetActive(this);
        }

        public void SetTool(Tool tool)
        {
            ActiveTool = tool;
            tool.Initialize();
        }

        internal static void CloseWindows(Document document)
        {
            windows.RemoveAll(w => w.Document == document);
            if (ActiveWindow != null && ActiveWindow.Document == document)
            {
                SetActive(windows.LastOrDefault());
            }
        }

        private static void SetActive(Window window)
        {
            if (ActiveWindow == window)
            {
                return;
            }
            ActiveWindow = window;
            ActiveWindowChanged?.Invoke(window, EventArgs.Empty);
        }
    }

    public class WindowContext
    {
        internal WindowContext()
        {
            Selection = new List<IDocObject>();
        }

        public ICollection<IDocObject> Selection { get; set; }
    }

    public class DocumentMaterial
    {
        internal DocumentMaterial(double density)
        {
            Density = density;
        }

        /// <summary>kg/m^3.</summary>
        public double Density { get; private set; }
    }

    public class Part : IDocObject
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<DesignBody> bodies = new List<DesignBody>();
        internal readonly List<CoordinateSystem> coordinateSystems = new List<CoordinateSystem>();
        internal readonly List<MatingCondition> matingConditions = new List<MatingCondition>();

        internal Part(Document document, string name)
        {
            Document = document;
            Name = name;
        }

        public string Name { get; private set; }
        public Document Document { get; private set; }
        public DocumentMaterial Material { get; internal set; }
        public ICollection<Component> Components { get { return components; } }
        public ICollection<DesignBody> Bodies { get { return bodies; } }
        public ICollection<CoordinateSystem> CoordinateSystems { get { return coordinateSystems; } }

        /// <summary>The design's mating conditions (held by the main part).</summary>
        public ICollection<MatingCondition> MatingConditions { get { return matingConditions; } }

        public IDocObject Parent { get { return null; } }
    }

    /// <summary>A part as seen through a component.</summary>
    public interface IPart : IDocObject
    {
        Part Master { get; }
        ICollection<IDesignBody> Bodies { get; }
        ICollection<IComponent> Components { get; }
        ICollection<ICoordinateSystem> CoordinateSystems { get; }
        ICollection<T> GetDescendants<T>() where T : class, IDocObject;
    }

    public interface IComponent : IDocObject
    {
        Component Master { get; }
    }

    /// <summary>An instance of a template part placed in the main part.</summary>
    public class Component : IComponent
    {
        private PartOccurrence content;

        internal Component(Part parent, string name, Part template, Matrix placement)
        {
            Parent = parent;
            Name = name;
            Template = template;
            Placement = placement;
        }

        public string Name { get; private set; }
        public Part Parent { get; private set; }
        IDocObject IDocObject.Parent { get { return Parent; } }
        public Part Template { get; private set; }

        /// <summary>Maps the template's coordinates to the main part's (world) coordinates.</summary>
        public Matrix Placement { get; set; }

        public IPart Content
        {
            get { return content ?? (content = new PartOccurrence(this)); }
        }

        public Component Master { get { return this; } }
    }

    public interface IDesignBody : IDocObject
    {
        DesignBody Master { get; }
        MassProperties MassProperties { get; }
    }

    public class DesignBody : IDesignBody
    {
        internal DesignBody(Part parent, string name, MassProperties massProperties, DocumentMaterial material)
        {
            Parent = parent;
            Name = name;
            MassProperties = massProperties;
            Material = material;
        }

        public string Name { get; private set; }
        public Part Parent { get; private set; }
        IDocObject IDocObject.Parent { get { return Parent; } }

        /// <summary>Null when the body has no density of its own.</summary>
        public DocumentMaterial Material { get; private set; }

        /// <summary>In the part's coordinates, with density 1.</summary>
        public MassProperties MassProperties { get; private set; }

        public DesignBody Master { get { return this; } }
    }

    public interface ICoordinateSystem : IDocObject
    {
        CoordinateSystem Master { get; }
        Frame Frame { get; }
        bool IsReadOnly { get; }
    }

    public class CoordinateSystem : ICoordinateSystem
    {
        private readonly Frame frame;
        private readonly IDocObject parent;

        internal CoordinateSystem(IDocObject parent, string name, Frame frame)
        {
            this.parent = parent;
            this.frame = frame;
            Name = name;
        }

        public string Name { get; private set; }
        public virtual Frame Frame { get { return frame; } }
        public bool IsReadOnly { get { return false; } }
        public virtual CoordinateSystem Master { get { return this; } }
        public IDocObject Parent { get { return parent; } }
    }

    public abstract class MatingCondition : IDocObject
    {
        internal MatingCondition(Part parent, string name)
        {
            Parent = parent;
            Name = name;
            IsEnabled = true;
        }

        public bool IsEnabled { get; set; }
        public string Name { get; private set; }
        public Part Parent { get; private set; }
        IDocObject IDocObject.Parent { get { return Parent; } }
    }

    public abstract class GeometricCondition : MatingCondition
    {
        internal GeometricCondition(Part parent, string name, IHasShape geometricA, IHasShape geometricB)
            : base(parent, name)
        {
            GeometricA = geometricA;
            GeometricB = geometricB;
        }

        public IHasShape GeometricA { get; private set; }
        public IHasShape GeometricB { get; private set; }
    }

    public class AlignCondition : GeometricCondition
    {
        internal AlignCondition(Part parent, string name, IHasShape a, IHasShape b) : base(parent, name, a, b) { }
    }

    public class TangentCondition : GeometricCondition
    {
        internal TangentCondition(Part parent, string name, IHasShape a, IHasShape b) : base(parent, name, a, b) { }
    }

    public class GearCondition : GeometricCondition
    {
        internal GearCondition(Part parent, string name, IHasShape a, IHasShape b) : base(parent, name, a, b) { }
    }

    public class SaveDocumentEventArgs : EventArgs
    {
        internal SaveDocumentEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; private set; }
    }

    public class SubjectEventArgs<T> : EventArgs
    {
        internal SubjectEventArgs(T subject)
        {
            Subject = subject;
        }

        public T Subject { get; private set; }
    }

    /// <summary>A template part seen through a component; its objects are cached so they keep their identity.</summary>
    internal class PartOccurrence : IPart
    {
        private readonly Component component;
        private List<IDesignBody> bodies;
        private List<ICoordinateSystem> coordinateSystems;

        internal PartOccurrence(Component component)
        {
            this.component = component;
        }

        public IDocObject Parent { get { return component; } }
        public Part Master { get { return component.Template; } }

        public ICollection<IDesignBody> Bodies
        {
            get { return bodies ?? (bodies = Master.bodies.Select(b => (IDesignBody)new DesignBodyOccurrence(component, b)).ToList()); }
        }

        public ICollection<ICoordinateSystem> CoordinateSystems
        {
            get { return coordinateSystems ?? (coordinateSystems = Master.coordinateSystems.Select(c => (ICoordinateSystem)new CoordinateSystemOccurrence(component, c)).ToList()); }
        }

        public ICollection<IComponent> Components
        {
            get { return Master.components.Cast<IComponent>().ToList(); }
        }

        public ICollection<T> GetDescendants<T>() where T : class, IDocObject
        {
            return Bodies.Cast<IDocObject>().Concat(CoordinateSystems).Concat(Components).OfType<T>().ToList();
        }
    }

    internal class DesignBodyOccurrence : IDesignBody
    {
        private readonly Component component;

        internal DesignBodyOccurrence(Component component, DesignBody master)
        {
            this.component = component;
            Master = master;
        }

        public IDocObject Parent { get { return component; } }
        public DesignBody Master { get; private set; }
        public MassProperties MassProperties { get { return component.Placement * Master.MassProperties; } }
    }

    internal class CoordinateSystemOccurrence : CoordinateSystem
    {
        private readonly Component component;
        private readonly CoordinateSystem master;

        internal CoordinateSystemOccurrence(Component component, CoordinateSystem master)
            : base(component, master.Name, master.Frame)
        {
            this.component = component;
            this.master = master;
        }

        public override Frame Frame { get { return component.Placement * master.Frame; } }
        public override CoordinateSystem Master { get { return master; } }
    }

    /// <summary>A condition's geometry, given in its owner's coordinates.</summary>
    internal class DesignGeometry : IHasShape
    {
        private readonly Geometry.Geometry geometry;
        private readonly CoordinateSystem frame;

        internal DesignGeometry(IDocObject owner, Geometry.Geometry geometry, CoordinateSystem frame)
        {
            Parent = owner;
            this.geometry = geometry;
            this.frame = frame;
        }

        public IDocObject Parent { get; private set; }

        public Shape Shape
        {
            get
            {
                Component component = Parent as Component;
                return new Shape(geometry == null || component == null ? geometry : geometry.CreateTransformedCopy(component.Placement));
            }
        }

        /// <summary>A component's frame is seen through the component, so its Frame is in world coordinates.</summary>
        public IDocObject Master
        {
            get
            {
                Component component = Parent as Component;
                if (frame == null || component == null)
                {
                    return (IDocObject)frame ?? this;
                }
                return (CoordinateSystem)component.Content.CoordinateSystems.First(c => c.Master == frame);
            }
        }
    }
}
