/*
 * Tests that the animation-side wrappers keep the workspace data they wrap. GeometryWrapper must
 * keep a geometry's nodes, lines and triangles, and ModeWrapper a mode's shape coefficients,
 * including through Clone. ObjectListWrapper.ConvertList must turn lists into interface
 * collections and back in the same order. Each test builds its own objects, mostly from the
 * Geometry helper, so no state is shared between tests.
 */
using System.Linq;
using LibWorkspace;
using lorbeVio;
using sylaZo;
using zalteNia;
using Xunit;

namespace Wrappers.Tests
{
    public class WrapperTests
    {
        /// <summary>
        /// Builds a fresh fixture on each call: one component "Plate" with nodes "1", "2", "3", one
        /// line from "1" to "2" and one triangle over all three nodes.
        /// </summary>
        private static CNetGeometry Geometry()
        {
            var geometry = new CNetGeometry("Frame");
            var component = new CNetComponent { Name = "Plate" };
            component.Nodes.Add(new CNetNode(0, 0, 0, "1"));
            component.Nodes.Add(new CNetNode(1, 0, 0, "2"));
            // Node "3" sits at (0, 2, 0.5), so its three coordinates all differ and the check
            // below would catch swapped axes.
            component.Nodes.Add(new CNetNode(0, 2, 0.5f, "3"));
            component.Lines.Add(new CNetLine("1", "2"));
            component.Triangles.Add(new CNetTriangle("1", "2", "3"));
            geometry.Components.Add(component);
            return geometry;
        }

        [Fact]
        public void A_geometry_handed_to_the_animation_keeps_its_nodes_lines_and_triangles()
        {
            IGeometry geometry = new GeometryWrapper(Geometry(), "project.sop5");

            Assert.Equal("Frame", geometry.Name);
            // Assert.Single fails unless there is exactly one component, and it returns that
            // component for the following checks.
            IComponent component = Assert.Single(geometry.Components.Cast<IComponent>());
            Assert.Equal("Plate", component.Name);
            var nodes = component.Nodes.Cast<INode>().ToList();
            Assert.Equal(new[] { "1", "2", "3" }, nodes.Select(n => n.Name));
            // Reads back node "3" (index 2) and expects X 0, Y 2 and Z 0.5 from the fixture.
            Assert.Equal(new[] { 0f, 2f, 0.5f }, new[] { nodes[2].X, nodes[2].Y, nodes[2].Z });
            ILine line = Assert.Single(component.Lines.Cast<ILine>());
            // Lines and triangles refer to nodes by name, so the tuples compare the stored node
            // names, not positions.
            Assert.Equal(("1", "2"), (line.Node1, line.Node2));
            ITriangle triangle = Assert.Single(component.Triangles.Cast<ITriangle>());
            Assert.Equal(("1", "2", "3"), (triangle.Node1, triangle.Node2, triangle.Node3));
        }

        [Fact]
        public void A_mode_handed_to_the_animation_keeps_its_shape_coefficients()
        {
            var mode = new CNetMode { Name = "Mode 1", Frequency = 12.5f };
            // The negative imaginary part checks that the sign survives the wrapper.
            mode.Shape.Add(new CNetModeCoeff { Component = "Plate", Node = "1", Real = 0.5f, Imag = -1f });
            mode.Shape.Add(new CNetModeCoeff { Component = "Plate", Node = "2", Real = 2f, Imag = 0f });

            IMode wrapper = new ModeWrapper(mode, "workspace.sop5");

            Assert.Equal(("Mode 1", 12.5f), (wrapper.Name, wrapper.Frequency));
            var shape = wrapper.Shape.Cast<IModeCoeff>().ToList();
            Assert.Equal(new[] { "1", "2" }, shape.Select(c => c.Node));
            Assert.Equal(new[] { 0.5f, 2f }, shape.Select(c => c.Real));
            // The wrapped coefficient's Imag value comes out through the interface as Imaginary:
            // -1 and 0 here.
            Assert.Equal(new[] { -1f, 0f }, shape.Select(c => c.Imaginary));

            // The clone is checked for name, frequency and real parts only.
            var clone = (IMode)wrapper.Clone();
            Assert.Equal(("Mode 1", 12.5f), (clone.Name, clone.Frequency));
            Assert.Equal(new[] { 0.5f, 2f }, clone.Shape.Cast<IModeCoeff>().Select(c => c.Real));
        }

        [Fact]
        public void ConvertList_both_ways_keeps_the_items_in_order()
        {
            var component = Geometry().Components[0];
            var lists = new ObjectListWrapper();

            // Converts the component's node list into the interface collection and checks that all
            // three nodes arrive.
            CNodes nodes = lists.ConvertList(component.Nodes);
            Assert.Equal(3, nodes.Count);
            // Converts back with the component as owner. ParentedBindingList sets each item's
            // Parent to that owner, which the Assert.Same below checks.
            ParentedBindingList<CNetNode> back = lists.ConvertList((INodes)nodes, component);
            Assert.Equal(new[] { "1", "2", "3" }, back.Select(n => n.Name));
            // X values of nodes "1", "2", "3" are 0, 1 and 0, so order and coordinates are checked
            // together.
            Assert.Equal(new[] { 0f, 1f, 0f }, back.Select(n => n.X));
            Assert.Same(component, back[0].Parent);

            var mode = new CNetMode();
            mode.Shape.Add(new CNetModeCoeff { Component = "Plate", Node = "3", Real = 4f });
            // A full round trip for coefficients: Shape goes to IModeCoeffs and back into a list
            // owned by mode. Component, node and real part must all survive.
            ParentedBindingList<CNetModeCoeff> coefficients = lists.ConvertList((IModeCoeffs)lists.ConvertList(mode.Shape), mode);
            CNetModeCoeff coefficient = Assert.Single(coefficients);
            Assert.Equal(("Plate", "3", 4f), (coefficient.Component, coefficient.Node, coefficient.Real));
        }
    }
}
