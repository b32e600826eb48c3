// Stand-in host program doing SpaceClaim's part for the SolsaRen2012 add-in (no SpaceClaim runs
// here): loads the add-in, builds its ribbon, opens the design files given on the command line one
// tab each, and docks the add-in's custom panel beside a plain flat (XY) design view.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Display;
using SpaceClaim.Api.V9.Extensibility;
using SpaceClaim.Api.V9.Geometry;
using Application = System.Windows.Forms.Application;
using Point = SpaceClaim.Api.V9.Geometry.Point;

namespace Host
{
    /// <summary>
    /// HostForm reads the add-in's ribbon XML only after Connect and Initialize have registered its
    /// commands, so each tab label and button can look up a Command by name; buttons whose command
    /// is not registered are dropped, and a click runs Command.Execute with that name. Every 200 ms
    /// a timer calls Update on each button's command, copies IsEnabled and IsVisible onto the
    /// button, and invalidates the active window's DesignView. That view repaints from the
    /// document's components, the active tool's rendering and the selection. Each tab keeps its
    /// Window in Tag, so selecting a tab activates that window, and a panel announced through
    /// CustomPanelAdded opens the right-hand pane of the split. The add-in is disconnected when the
    /// form closes.
    /// </summary>
    public static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm(args));
        }
    }

    public class HostForm : Form
    {
        private readonly ToolStrip ribbon = new ToolStrip { ImageScalingSize = new Size(32, 32) };
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Panel2Collapsed = true };
        private readonly Dictionary<ToolStripButton, Command> buttons = new Dictionary<ToolStripButton, Command>();
        private readonly Timer timer = new Timer { Interval = 200 };

        public HostForm(string[] files)
        {
            Text = "SpaceClaim stand-in";
            Size = new Size(1200, 750);
            split.Panel1.Controls.Add(tabs);
            Controls.Add(split);
            Controls.Add(ribbon);
            ribbon.Items.Add(new ToolStripButton("Save", null, (s, e) => Window.ActiveWindow?.Document.Save()));
            ribbon.Items.Add(new ToolStripButton("Close", null, (s, e) => CloseActive()));
            tabs.SelectedIndexChanged += (s, e) => (tabs.SelectedTab?.Tag as Window)?.Activate();
            SpaceClaim.Api.V9.Application.CustomPanelAdded += (s, e) => ShowPanel((Control)s);

            IExtensibility addIn = LoadAddIn();
            FormClosed += (s, e) => addIn.Disconnect();
            XElement ui = XElement.Parse(((IRibbonExtensibility)addIn).GetCustomUI());
            foreach (XElement tab in ui.Descendants().Where(x => x.Name.LocalName == "tab"))
            {
                ribbon.Items.Add(new ToolStripSeparator());
                ribbon.Items.Add(new ToolStripLabel(Command.GetCommand((string)tab.Attribute("command"))?.Text) { Font = new Font(Font, FontStyle.Bold) });
                foreach (string name in ButtonCommands(tab))
                {
                    Command command = Command.GetCommand(name);
                    ToolStripButton button = new ToolStripButton(command.Text, command.Image, (s, e) => Command.Execute(name));
                    button.ToolTipText = command.Hint;
                    button.TextImageRelation = TextImageRelation.ImageAboveText;
                    buttons.Add(button, command);
                    ribbon.Items.Add(button);
                }
            }

            foreach (string file in files)
            {
                Open(file);
            }
            timer.Tick += (s, e) => Poll();
            timer.Start();
        }

        /// <summary>Loads the add-in as SpaceClaim does, from SolsaRen2012.dll beside the program, then connects and initialises it.</summary>
        public static IExtensibility LoadAddIn()
        {
            Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SolsaRen2012.dll"));
            IExtensibility addIn = (IExtensibility)Activator.CreateInstance(assembly.GetType("SolsaRen2012.SolsaRen2012", true));
            if (!addIn.Connect())
            {
                throw new InvalidOperationException("The add-in did not connect.");
            }
            ((ICommandExtensibility)addIn).Initialize();
            return addIn;
        }

        /// <summary>The registered commands of the buttons under a ribbon XML element, in order.</summary>
        public static List<string> ButtonCommands(XElement ribbonXml)
        {
            return ribbonXml.Descendants().Where(x => x.Name.LocalName == "button")
                .Select(x => (string)x.Attribute("command")).Where(name => Command.GetCommand(name) != null).ToList();
        }

        private void Open(string path)
        {
            Document document;
            try
            {
                document = Document.Open(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(path + ": " + ex.Message);
                return;
            }
            Window window = Window.Create(document);
            window.View = new DesignView(window) { Dock = DockStyle.Fill };
            TabPage page = new TabPage(document.MainPart.Name) { Tag = window };
            page.Controls.Add(window.View);
            tabs.TabPages.Add(page);
            tabs.SelectedTab = page;
            window.Activate();
        }

        private void CloseActive()
        {
            TabPage page = tabs.SelectedTab;
            if (page != null)
            {
                ((Window)page.Tag).Document.Close();
                // Show the window the stand-in made active before the closed page goes.
                TabPage next = tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == Window.ActiveWindow);
                if (next != null)
                {
                    tabs.SelectedTab = next;
                }
                tabs.TabPages.Remove(page);
                page.Dispose();
            }
        }

        private void ShowPanel(Control panel)
        {
            panel.Dock = DockStyle.Fill;
            split.Panel2.Controls.Add(panel);
            panel.BringToFront();
            split.Panel2Collapsed = false;
            split.SplitterDistance = Math.Max(200, split.Width - 400);
        }

        /// <summary>The stand-in raises no change events, so commands and the view are polled.</summary>
        private void Poll()
        {
            foreach (KeyValuePair<ToolStripButton, Command> pair in buttons)
            {
                pair.Value.Update();
                pair.Key.Enabled = pair.Value.IsEnabled;
                pair.Key.Visible = pair.Value.IsVisible;
            }
            Window.ActiveWindow?.View?.Invalidate();
        }
    }

    /// <summary>
    /// A plain design view: lists the components with their placements and draws, flat (XY, Y up),
    /// the component origins, the line primitives of the window's active tool and the selection.
    /// </summary>
    public class DesignView : Control
    {
        private readonly Window window;
        private RectangleF extent = RectangleF.Empty;

        public DesignView(Window window)
        {
            this.window = window;
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            List<Tuple<Point, Point, Color, float>> lines = new List<Tuple<Point, Point, Color, float>>();
            Collect(window.ActiveTool?.Rendering, Color.Black, 1, lines);
            List<Component> components = window.Document.MainPart.Components.ToList();
            List<IDocObject> selection = window.ActiveContext.Selection.ToList();
            HashSet<Component> selected = new HashSet<Component>(selection.Select(Owner).Where(c => c != null));
            List<Point> marks = selection.Select(Location).Where(p => p != null).Select(p => p.Value).ToList();

            // The extent only grows, so the picture holds still while parts move.
            foreach (Point p in components.Select(c => Point.Origin + c.Placement.Translation).Concat(marks).Concat(lines.SelectMany(l => new[] { l.Item1, l.Item2 })))
            {
                RectangleF r = new RectangleF((float)p.X, (float)p.Y, 0, 0);
                extent = extent == RectangleF.Empty ? r : RectangleF.Union(extent, r);
            }

            float y = 4;
            foreach (Component c in components)
            {
                Matrix m = c.Placement;
                string text = string.Format("{0}   origin ({1:0.###}, {2:0.###}, {3:0.###})   X axis ({4:0.###}, {5:0.###}, {6:0.###})", c.Name, m[0, 3], m[1, 3], m[2, 3], m[0, 0], m[1, 0], m[2, 0]);
                g.DrawString(text, Font, selected.Contains(c) ? Brushes.Red : Brushes.Black, 4, y);
                y += Font.Height;
            }
            g.DrawString("Selected: " + (selection.Count == 0 ? "nothing" : string.Join(", ", selection.Select(i => Owner(i)?.Name ?? "main part"))), Font, Brushes.Red, 4, y);
            y += Font.Height + 10;

            float span = Math.Max(Math.Max(extent.Width, extent.Height), 0.5f) * 1.2f;
            float scale = Math.Min(Width, Height - y) / span;
            PointF centre = new PointF(Width / 2f, (y + Height) / 2f);
            Func<Point, PointF> map = p => new PointF(
                centre.X + ((float)p.X - extent.X - extent.Width / 2) * scale,
                centre.Y - ((float)p.Y - extent.Y - extent.Height / 2) * scale);

            foreach (Tuple<Point, Point, Color, float> line in lines)
            {
                using (Pen pen = new Pen(line.Item3, line.Item4))
                {
                    g.DrawLine(pen, map(line.Item1), map(line.Item2));
                }
            }
            foreach (Component c in components)
            {
                PointF p = map(Point.Origin + c.Placement.Translation);
                Brush brush = selected.Contains(c) ? Brushes.Red : Brushes.Blue;
                g.FillEllipse(brush, p.X - 4, p.Y - 4, 8, 8);
                g.DrawString(c.Name, Font, brush, p.X + 6, p.Y - 6);
            }
            foreach (Point mark in marks)
            {
                PointF p = map(mark);
                g.DrawLine(Pens.Red, p.X - 6, p.Y - 6, p.X + 6, p.Y + 6);
                g.DrawLine(Pens.Red, p.X - 6, p.Y + 6, p.X + 6, p.Y - 6);
            }
        }

        /// <summary>The line primitives of a graphic tree; an unset colour or width comes from the enclosing graphic.</summary>
        private static void Collect(Graphic graphic, Color color, float width, List<Tuple<Point, Point, Color, float>> lines)
        {
            if (graphic == null)
            {
                return;
            }
            if (graphic.Style != null)
            {
                color = graphic.Style.LineColor.IsEmpty ? color : graphic.Style.LineColor;
                width = graphic.Style.LineWidth > 0 ? graphic.Style.LineWidth : width;
            }
            foreach (CurvePrimitive curve in graphic.Primitives.OfType<CurvePrimitive>())
            {
                lines.Add(Tuple.Create(curve.Segment.StartPoint, curve.Segment.EndPoint, color, width));
            }
            foreach (Graphic child in graphic.Children)
            {
                Collect(child, color, width, lines);
            }
        }

        private static Component Owner(IDocObject item)
        {
            while (item != null && !(item is Component))
            {
                item = item.Parent;
            }
            return (Component)item;
        }

        /// <summary>Where a selected condition geometry lies (a frame's or surface's origin); null for other objects.</summary>
        private static Point? Location(IDocObject item)
        {
            IHasShape shape = item as IHasShape;
            if (shape == null)
            {
                return null;
            }
            var geometry = shape.Shape.Geometry;
            Frame frame = geometry == null ? ((CoordinateSystem)shape.Master).Frame
                : (geometry as Circle)?.Frame ?? (geometry as Plane)?.Frame ?? (geometry as Cylinder)?.Frame ?? (geometry as Sphere)?.Frame ?? (geometry as Cone)?.Frame;
            return frame != null ? frame.Origin : geometry is Line ? ((Line)geometry).Origin : (geometry as PointCurve)?.Point;
        }
    }
}
