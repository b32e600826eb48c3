// Stand-in of the SpaceClaim API: the one reader of design files (a small XML format) behind
// Document.Open. SpaceClaim's own file format is not read.
//
// <design name="...">                       main part (name defaults to the file name)
//   <component name="..." [placement] [density="kg/m3"]>   a top-level component and its part
//     <body name="..." shape="box" size="a b c" | shape="cylinder" radius=".." length=".."
//           | shape="sphere" radius=".." [frame] [density=".."]/>
//     <frame id=".." name=".." [frame]/>                    a coordinate system
//     <line|point|plane|circle|cylinder|sphere|cone id=".." [frame] [radius=".."] [angle="deg"]/>
//   </component>
//   bodies, frames and geometries directly under <design> belong to the main part
//   <align|tangent|gear name=".." a="id" b="id" [enabled="false"]/>   mating conditions
// </design>
//
// [frame] / [placement]: origin="x y z" (default 0 0 0), axis="x y z" (the frame's Z, default
// 0 0 1), x="x y z" (the frame's X, made perpendicular to axis; default world X, or world Y when
// axis is along X). Geometry and bodies are in their owner's coordinates: a line runs through
// origin along axis; circle, cylinder and cone are about axis; a plane's normal is axis; a box is
// centred on origin with edges a, b, c along X, Y, axis; a cylinder body is centred on origin along
// axis. Lengths in metres.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using SpaceClaim.Api.V9.Geometry;

namespace SpaceClaim.Api.V9
{
    internal static class DesignReader
    {
        internal static Document Read(string path)
        {
            XElement root = XDocument.Load(path).Root;
            if (root.Name != "design")
            {
                throw new FormatException(path + ": the root element must be <design>.");
            }
            Document document = new Document(System.IO.Path.GetFullPath(path));
            Part main = new Part(document, (string)root.Attribute("name") ?? System.IO.Path.GetFileNameWithoutExtension(path));
            document.MainPart = main;
            Dictionary<string, IHasShape> shapes = new Dictionary<string, IHasShape>();

            ReadPartContent(root, main, main, shapes);
            foreach (XElement element in root.Elements("component"))
            {
                string name = Required(element, "name");
                Part template = new Part(document, name);
                if (element.Attribute("density") != null)
                {
                    template.Material = new DocumentMaterial(Number(element, "density"));
                }
                Component component = new Component(main, name, template, Matrix.CreateMapping(ReadFrame(element)));
                main.components.Add(component);
                ReadPartContent(element, template, component, shapes);
            }

            foreach (XElement element in root.Elements().Where(e => e.Name == "align" || e.Name == "tangent" || e.Name == "gear"))
            {
                string name = Required(element, "name");
                IHasShape a = Shape(shapes, Required(element, "a"));
                IHasShape b = Shape(shapes, Required(element, "b"));
                MatingCondition condition;
                if (element.Name == "align") condition = new AlignCondition(main, name, a, b);
                else if (element.Name == "tangent") condition = new TangentCondition(main, name, a, b);
                else condition = new GearCondition(main, name, a, b);
                condition.IsEnabled = (bool?)element.Attribute("enabled") ?? true;
                main.matingConditions.Add(condition);
            }
            return document;
        }

        /// <summary>Bodies, frames and geometries of one part; owner is the component (or the main part).</summary>
        private static void ReadPartContent(XElement parent, Part part, IDocObject owner, Dictionary<string, IHasShape> shapes)
        {
            foreach (XElement element in parent.Elements())
            {
                string kind = element.Name.LocalName;
                if (kind == "component" || kind == "align" || kind == "tangent" || kind == "gear")
                {
                    continue;
                }
                Frame frame = ReadFrame(element);
                if (kind == "body")
                {
                    part.bodies.Add(ReadBody(element, part, frame));
                    continue;
                }
                if (kind == "frame")
                {
                    CoordinateSystem cs = new CoordinateSystem(part, (string)element.Attribute("name") ?? "", frame);
                    part.coordinateSystems.Add(cs);
                    if (element.Attribute("id") != null)
                    {
                        AddShape(shapes, element, new DesignGeometry(owner, null, cs));
                    }
                    continue;
                }
                AddShape(shapes, element, new DesignGeometry(owner, ReadGeometry(element, kind, frame), null));
            }
        }

        private static Geometry.Geometry ReadGeometry(XElement element, string kind, Frame frame)
        {
            switch (kind)
            {
                case "line": return Line.Create(frame.Origin, frame.DirZ);
                case "point": return PointCurve.Create(frame.Origin);
                case "plane": return Plane.Create(frame);
                case "circle": return Circle.Create(frame, Number(element, "radius"));
                case "cylinder": return Cylinder.Create(frame, Number(element, "radius"));
                case "sphere": return Sphere.Create(frame, Number(element, "radius"));
                case "cone": return Cone.Create(frame, Number(element, "radius"), Number(element, "angle") * Math.PI / 180);
            }
            throw new FormatException("Unknown design element <" + kind + ">.");
        }

        private static DesignBody ReadBody(XElement element, Part part, Frame frame)
        {
            string shape = Required(element, "shape");
            MassProperties properties;
            if (shape == "box")
            {
                double[] size = Numbers(Required(element, "size"));
                properties = MassProperties.CreateBox(frame, size[0], size[1], size[2]);
            }
            else if (shape == "cylinder")
            {
                properties = MassProperties.CreateCylinder(frame, Number(element, "radius"), Number(element, "length"));
            }
            else if (shape == "sphere")
            {
                properties = MassProperties.CreateSphere(frame, Number(element, "radius"));
            }
            else
            {
                throw new FormatException("Unknown body shape " + shape + ".");
            }
            DocumentMaterial material = element.Attribute("density") == null ? null : new DocumentMaterial(Number(element, "density"));
            return new DesignBody(part, (string)element.Attribute("name") ?? "Solid" + (part.bodies.Count + 1), properties, material);
        }

        private static Frame ReadFrame(XElement element)
        {
            double[] o = Numbers((string)element.Attribute("origin") ?? "0 0 0");
            double[] a = Numbers((string)element.Attribute("axis") ?? "0 0 1");
            Direction z = Direction.Create(a[0], a[1], a[2]);
            Direction x = Direction.Create(1, 0, 0);
            if (element.Attribute("x") != null)
            {
                double[] xv = Numbers((string)element.Attribute("x"));
                x = Direction.Create(xv[0], xv[1], xv[2]);
            }
            else if (x.IsParallel(z))
            {
                x = Direction.Create(0, 1, 0);
            }
            // Y = Z x X gives a right-handed frame whose Z is the axis (X is made perpendicular to it).
            Direction y = Direction.Cross(z, x);
            return Frame.Create(Point.Create(o[0], o[1], o[2]), Direction.Cross(y, z), y);
        }

        private static void AddShape(Dictionary<string, IHasShape> shapes, XElement element, IHasShape shape)
        {
            string id = Required(element, "id");
            if (shapes.ContainsKey(id))
            {
                throw new FormatException("The id " + id + " is used twice.");
            }
            shapes.Add(id, shape);
        }

        private static IHasShape Shape(Dictionary<string, IHasShape> shapes, string id)
        {
            IHasShape shape;
            if (!shapes.TryGetValue(id, out shape))
            {
                throw new FormatException("A condition refers to the unknown id " + id + ".");
            }
            return shape;
        }

        private static string Required(XElement element, string attribute)
        {
            string value = (string)element.Attribute(attribute);
            if (value == null)
            {
                throw new FormatException("<" + element.Name + "> needs the attribute " + attribute + ".");
            }
            return value;
        }

        private static double Number(XElement element, string attribute)
        {
            return double.Parse(Required(element, attribute), CultureInfo.InvariantCulture);
        }

        private static double[] Numbers(string text)
        {
            double[] values = text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            if (values.Length != 3)
            {
                throw new FormatException("Expected three numbers: " + text);
            }
            return values;
        }
    }
}
