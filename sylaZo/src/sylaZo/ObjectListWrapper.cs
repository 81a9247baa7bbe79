/*
 * Converts collections of workspace objects in both directions between COM collections and
 * parent-aware .NET binding lists, with one ConvertList overload per element kind and direction.
 * Each public overload creates a short-lived nested list wrapper and at once calls one of its
 * Return methods, so no state carries over between calls. From COM to .NET, the wrapper's
 * constructor first creates an empty ParentedBindingList for the given parent. It then fills that
 * list by casting each COM element to its LibWorkspace type and wrapping it. From .NET to COM, the
 * wrapper keeps the caller's list, and its Return method creates a new COM collection and adds one
 * wrapper per list element.
 */
using System.Runtime.InteropServices;

namespace sylaZo
{
    using LibWorkspace;
    using zalteNia;
    using lorbeVio;

    /// <summary>
    /// The fixed Guid gives the class a stable CLSID for COM registration. AutoDispatch exposes its
    /// public members to COM clients only through IDispatch late binding.
    /// </summary>
    [Guid("c20ef2e8-e066-45e7-ad97-1dc47163cb61")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class ObjectListWrapper
    {
        /// <summary>
        /// Builds a new list with one wrapper per COM component, in the order the collection
        /// enumerates them; the parent defaults to null and is passed on unchanged. For example, a
        /// collection of three components gives a three-element list, and an empty collection gives
        /// an empty list that still carries the parent.
        /// </summary>
        public ParentedBindingList<CNetComponent> ConvertList(IComponents components, INetBusinessObjectBase parent = null)
        {
            // The wrapper does all of its work in its constructor, so the next call only hands
            // back the list that is already filled.
            var componentsListWrapper = new ComponentsListWrapper(components, parent);
            return componentsListWrapper.ReturnComponentsWrappedToNetComponentsList();
        }

        /// <summary>
        /// ToList() is expected to give a ParentedBindingList&lt;CNetModeCoeff&gt;, so this call resolves to
        /// that overload below and builds a new COM collection. It does not recurse into this
        /// method.
        /// </summary>
        public CModeCoeffs ConvertList(CNetModeCoeffs netModeCoeffs)
        {
            return ConvertList(netModeCoeffs.ToList());
        }

        /// <summary>
        /// The returned CComponents is a separate collection from netComponents, so adding to or
        /// removing from one does not change the other's membership.
        /// </summary>
        public CComponents ConvertList(ParentedBindingList<CNetComponent> netComponents)
        {
            var componentsListWrapper = new ComponentsListWrapper(netComponents);
            return componentsListWrapper.ReturnComponentsWrappedToCComponents();
        }

        /// <summary>
        /// Follows the component pattern: a new list for parent, filled with one GeometryWrapper
        /// per COM geometry.
        /// </summary>
        public ParentedBindingList<CNetGeometry> ConvertList(IGeometries geometries, INetBusinessObjectBase parent = null)
        {
            var geometriesListWrapper = new GeometriesListWrapper(geometries, parent);
            return geometriesListWrapper.ReturnGeometriesWrappedToNetGeometriesList();
        }

        /// <summary>
        /// Returns a newly created CGeometries on every call, with one wrapper per list element in
        /// list order.
        /// </summary>
        public CGeometries ConvertList(ParentedBindingList<CNetGeometry> netGeometries)
        {
            var geometriesListWrapper = new GeometriesListWrapper(netGeometries);
            return geometriesListWrapper.ReturnGeometriesWrappedToCGeometries();
        }

        /// <summary>
        /// Builds a new line list tied to parent, with one LineWrapper for each COM line.
        /// </summary>
        public ParentedBindingList<CNetLine> ConvertList(ILines lines, INetBusinessObjectBase parent = null)
        {
            var linesListWrapper = new LinesListWrapper(lines, parent);
            return linesListWrapper.ReturnLinesWrappedToNetLinesList();
        }

        /// <summary>
        /// Each call creates a fresh CLines from the current contents of netLines.
        /// </summary>
        public CLines ConvertList(ParentedBindingList<CNetLine> netLines)
        {
            var linesListWrapper = new LinesListWrapper(netLines);
            return linesListWrapper.ReturnLinesWrappedToCLines();
        }

        /// <summary>
        /// In the measurement wrapper, the loop has no typed loop variable, and each element is
        /// cast directly to LibWorkspace.CMeasurement.
        /// </summary>
        public ParentedBindingList<CNetMeasurement> ConvertList(IMeasurements measurements, INetBusinessObjectBase parent = null)
        {
            var measurementsListWrapper = new MeasurementsListWrapper(measurements, parent);
            return measurementsListWrapper.ReturnMeasurementsWrappedToNetMeasurementsList();
        }

        /// <summary>
        /// Unlike the other list-to-COM overloads, this one is declared to return the IMeasurements
        /// interface, although the object built is a CMeasurements.
        /// </summary>
        public IMeasurements ConvertList(ParentedBindingList<CNetMeasurement> netMeasurements)
        {
            var measuremntsListWrapper = new MeasurementsListWrapper(netMeasurements);
            return measuremntsListWrapper.ReturnMeasurementsWrappedToCMeasurements();
        }

        /// <summary>
        /// Builds a new mode coefficient list tied to parent, with one wrapper per COM element.
        /// </summary>
        public ParentedBindingList<CNetModeCoeff> ConvertList(IModeCoeffs modeCoeffs, INetBusinessObjectBase parent = null)
        {
            var moedeCoeffsListWrapper = new ModeCoeffsListWrapper(modeCoeffs, parent);
            return moedeCoeffsListWrapper.ReturnModeCoeffsWrappedToNetModeCoeffsList();
        }

        /// <summary>
        /// This overload is also reached from the CNetModeCoeffs overload above, which supplies the
        /// list for it.
        /// </summary>
        public CModeCoeffs ConvertList(ParentedBindingList<CNetModeCoeff> netModeCoeffs)
        {
            var moedeCoeffsListWrapper = new ModeCoeffsListWrapper(netModeCoeffs);
            return moedeCoeffsListWrapper.ReturnModeCoeffsWrappedToCModeCoeffs();
        }

        /// <summary>
        /// Builds a new mode list tied to parent, with one ModeWrapper per COM mode.
        /// </summary>
        public ParentedBindingList<CNetMode> ConvertList(IModes modes, INetBusinessObjectBase parent = null)
        {
            var modesListWrapper = new ModesListWrapper(modes, parent);
            return modesListWrapper.ReturnModesWrappedToNetModesList();
        }

        /// <summary>
        /// Each call creates a fresh CModes from the current contents of netModes.
        /// </summary>
        public CModes ConvertList(ParentedBindingList<CNetMode> netModes)
        {
            var modesListWrapper = new ModesListWrapper(netModes);
            return modesListWrapper.ReturnModesWrappedToCModes();
        }

        /// <summary>
        /// Builds a new node list tied to parent. For example, two COM nodes give a two-element
        /// list in the same order.
        /// </summary>
        public ParentedBindingList<CNetNode> ConvertList(INodes nodes, INetBusinessObjectBase parent = null)
        {
            var nodesListWrapper = new NodesListWrapper(nodes, parent);
            return nodesListWrapper.ReturnNodesWrappedToNetNodesList();
        }

        /// <summary>
        /// Each call creates a fresh CNodes from the current contents of netNodes.
        /// </summary>
        public CNodes ConvertList(ParentedBindingList<CNetNode> netNodes)
        {
            var nodesListWrapper = new NodesListWrapper(netNodes);
            return nodesListWrapper.ReturnNodesWrappedToCNodes();
        }

        /// <summary>
        /// Builds a new parameter list tied to parent, with one ParameterWrapper per COM parameter.
        /// </summary>
        public ParentedBindingList<CNetParameter> ConvertList(IParameters parameters, INetBusinessObjectBase parent = null)
        {
            var parameterListWrapper = new ParametersListWrapper(parameters, parent);
            return parameterListWrapper.ReturnParametersWrappedToNetParametersList();
        }

        /// <summary>
        /// Each call creates a fresh CParameters. As with measurements, its element wrappers are
        /// built from the .NET object alone.
        /// </summary>
        public CParameters ConvertList(ParentedBindingList<CNetParameter> netParameters)
        {
            var parameterListWrapper = new ParametersListWrapper(netParameters);
            return parameterListWrapper.ReturnParametersWrappedToCParameters();
        }

        /// <summary>
        /// Builds a new triangle list tied to parent, with one TriangleWrapper per COM triangle.
        /// </summary>
        public ParentedBindingList<CNetTriangle> ConvertList(ITriangles triangles, INetBusinessObjectBase parent = null)
        {
            var typesListWrapper = new TrianglesListWrapper(triangles, parent);
            return typesListWrapper.ReturnTrianglesWrappedToNetTrianglesList();
        }

        /// <summary>
        /// Each call creates a fresh CTriangles from the current contents of netTriangles.
        /// </summary>
        public CTriangles ConvertList(ParentedBindingList<CNetTriangle> netTriangles)
        {
            var typesListWrapper = new TrianglesListWrapper(netTriangles);
            return typesListWrapper.ReturnTrianglesWrappedToCTriangles();
        }

        /// <summary>
        /// An instance is either seeded with an existing .NET list for conversion to COM, or it
        /// builds its own list from a COM collection for conversion to .NET. Both Return methods
        /// read the same property, so either one works on whatever list the instance holds.
        /// </summary>
        internal class ComponentsListWrapper
        {
            /// <summary>
            /// Set only by the constructors. If the first constructor is given null, it stays null
            /// and the loop in ReturnComponentsWrappedToCComponents throws NullReferenceException.
            /// </summary>
            private ParentedBindingList<CNetComponent> WrappedComponentList { get; set; }

            /// <summary>
            /// Stores the caller's list by reference without copying it, so items added to that
            /// list before the Return call are still converted.
            /// </summary>
            internal ComponentsListWrapper(ParentedBindingList<CNetComponent> netComponents)
            {
                WrappedComponentList = netComponents;
            }

            internal CComponents ReturnComponentsWrappedToCComponents()
            {
                // The collection is created from its registered CLSID, so the native library must
                // be registered on the machine. If it is not, the creation throws rather than
                // returning null.
                var components =
                    new CComponents();

                // Each element becomes its own wrapper, so the COM collection ends with as many
                // items as the list had, in the list's enumeration order; an empty list yields an
                // empty CComponents.
                foreach (var netComponent in WrappedComponentList)
                {
                    // This ComponentWrapper constructor takes the .NET object plus a string,
                    // unlike the one-argument overload used in the COM-to-.NET direction.
                    components.Add(new ComponentWrapper(netComponent, ""));
                }

                return components;
            }

            /// <summary>
            /// The two steps must run in this order. The fill step adds to WrappedComponentList,
            /// which is null until the create step assigns it.
            /// </summary>
            internal ComponentsListWrapper(IComponents components, INetBusinessObjectBase parent)
            {
                CreateEmptyParentedBindingListForCNetComponents(parent);
                AddIComponentsToWrappedComponentList(components);
            }

            /// <summary>
            /// Each call replaces the property with a new empty list, so running it again after the
            /// fill step would throw away the items already added.
            /// </summary>
            void CreateEmptyParentedBindingListForCNetComponents(INetBusinessObjectBase parent)
            {
                WrappedComponentList = new ParentedBindingList<CNetComponent>(parent);
            }

            /// <summary>
            /// A null components argument throws NullReferenceException when the loop starts.
            /// </summary>
            void AddIComponentsToWrappedComponentList(IComponents components)
            {
                // foreach casts each item to IComponent, and the next line casts it again to
                // LibWorkspace.CComponent. An item that fails either conversion throws
                // InvalidCastException out of the constructor, so no partly filled wrapper reaches
                // the caller.
                foreach (IComponent component in components)
                {
                    WrappedComponentList.Add(new ComponentWrapper((LibWorkspace.CComponent)component));
                }
            }

            /// <summary>
            /// Returns the same list instance, not a copy, so the caller receives the list built
            /// here, along with its parent.
            /// </summary>
            internal ParentedBindingList<CNetComponent> ReturnComponentsWrappedToNetComponentsList()
            {
                return WrappedComponentList;
            }
        }

        /// <summary>
        /// Geometry counterpart of ComponentsListWrapper, with the same two constructors, the same
        /// create-then-fill order and the same Return methods.
        /// </summary>
        internal class GeometriesListWrapper
        {
            private ParentedBindingList<CNetGeometry> WrappedGeometrieList { get; set; }

            internal GeometriesListWrapper(ParentedBindingList<CNetGeometry> netGeometries)
            {
                WrappedGeometrieList = netGeometries;
            }

            /// <summary>
            /// Allocates a new CGeometries and adds a two-argument GeometryWrapper for each list
            /// element, in list order.
            /// </summary>
            internal CGeometries ReturnGeometriesWrappedToCGeometries()
            {
                var geometries =
                    new CGeometries();

                foreach (var netGeometry in WrappedGeometrieList)
                {
                    geometries.Add(new GeometryWrapper(netGeometry, ""));
                }

                return geometries;
            }

            /// <summary>
            /// The create step must come before the fill step, for the same reason as in
            /// ComponentsListWrapper.
            /// </summary>
            internal GeometriesListWrapper(IGeometries geometries, INetBusinessObjectBase parent)
            {
                CreateEmptyParentedBindingListForCNetGeometries(parent);
                AddIGeometriesToWrappedGeometryList(geometries);
            }

            void CreateEmptyParentedBindingListForCNetGeometries(INetBusinessObjectBase parent)
            {
                WrappedGeometrieList = new ParentedBindingList<CNetGeometry>(parent);
            }

            /// <summary>
            /// Each COM geometry is cast to LibWorkspace.CGeometry, and a failed cast throws out of
            /// the constructor.
            /// </summary>
            void AddIGeometriesToWrappedGeometryList(IGeometries geometries)
            {
                foreach (IGeometry geometry in geometries)
                {
                    WrappedGeometrieList.Add(new GeometryWrapper((LibWorkspace.CGeometry)geometry));
                }
            }

            internal ParentedBindingList<CNetGeometry> ReturnGeometriesWrappedToNetGeometriesList()
            {
                return WrappedGeometrieList;
            }
        }
        
        /// <summary>
        /// Line counterpart of ComponentsListWrapper, with the same construction order and the same
        /// Return methods.
        /// </summary>
        internal class LinesListWrapper
        {
            private ParentedBindingList<CNetLine> WrappedLineList { get; set; }

            internal LinesListWrapper(ParentedBindingList<CNetLine> netLines)
            {
                WrappedLineList = netLines;
            }

            /// <summary>
            /// Allocates a new CLines and adds one two-argument LineWrapper for each list element.
            /// </summary>
            internal CLines ReturnLinesWrappedToCLines()
            {
                var lines =
                    new CLines();

                foreach (var netLine in WrappedLineList)
                {
                    lines.Add(new LineWrapper(netLine, ""));
                }

                return lines;
            }

            /// <summary>
            /// The create step assigns WrappedLineList before the fill step adds to it.
            /// </summary>
            internal LinesListWrapper(ILines lines, INetBusinessObjectBase parent)
            {
                CreateEmptyParentedBindingListForCNetLines(parent);
                AddILinesToWrappedLineList(lines);
            }

            void CreateEmptyParentedBindingListForCNetLines(INetBusinessObjectBase parent)
            {
                WrappedLineList = new ParentedBindingList<CNetLine>(parent);
            }

            /// <summary>
            /// Each COM line is cast to LibWorkspace.CLine before it is wrapped.
            /// </summary>
            void AddILinesToWrappedLineList(ILines lines)
            {
                foreach (ILine line in lines)
                {
                    WrappedLineList.Add(new LineWrapper((LibWorkspace.CLine)line));
                }
            }

            internal ParentedBindingList<CNetLine> ReturnLinesWrappedToNetLinesList()
            {
                return WrappedLineList;
            }
        }

        /// <summary>
        /// Measurement counterpart. It differs in that its COM-bound result is typed as
        /// IMeasurements and its MeasurementWrapper takes one argument in both directions.
        /// </summary>
        internal class MeasurementsListWrapper
        {
            private ParentedBindingList<CNetMeasurement> WrappedMeasurementList { get; set; }

            internal MeasurementsListWrapper(ParentedBindingList<CNetMeasurement> netMeasurements)
            {
                WrappedMeasurementList = netMeasurements;
            }

            /// <summary>
            /// The local is a CMeasurements, handed back through the IMeasurements return type.
            /// </summary>
            internal IMeasurements ReturnMeasurementsWrappedToCMeasurements()
            {
                var measurements =
                    new CMeasurements();

                foreach (var netMeasurement in WrappedMeasurementList)
                {
                    // Uses the single-argument constructor with the .NET measurement, not the
                    // two-argument form used for most other kinds.
                    measurements.Add(new MeasurementWrapper(netMeasurement));
                }

                return measurements;
            }

            internal MeasurementsListWrapper(IMeasurements measurements, INetBusinessObjectBase parent)
            {
                CreateEmptyParentedBindingListForCNetMeasurements(parent);
                AddIMeasurementsToWrappedMeasurementList(measurements);
            }

            void CreateEmptyParentedBindingListForCNetMeasurements(INetBusinessObjectBase parent)
            {
                WrappedMeasurementList = new ParentedBindingList<CNetMeasurement>(parent);
            }

            /// <summary>
            /// The create step in the constructor must have assigned WrappedMeasurementList before
            /// this runs.
            /// </summary>
            void AddIMeasurementsToWrappedMeasurementList(IMeasurements measurements)
            {
                // With var, the loop variable keeps the enumerator's element type and no
                // IMeasurement cast is added. The explicit cast below is the only conversion, and
                // it throws InvalidCastException for an element of any other type.
                foreach (var measurement in measurements)
                {
                    WrappedMeasurementList.Add(new MeasurementWrapper((LibWorkspace.CMeasurement)measurement));
                }
            }

            internal ParentedBindingList<CNetMeasurement> ReturnMeasurementsWrappedToNetMeasurementsList()
            {
                return WrappedMeasurementList;
            }
        }

        /// <summary>
        /// Mode coefficient counterpart of ComponentsListWrapper, with the same construction order
        /// and the same Return methods.
        /// </summary>
        internal class ModeCoeffsListWrapper
        {
            private ParentedBindingList<CNetModeCoeff> WrappedModeCoeffList { get; set; }

            internal ModeCoeffsListWrapper(ParentedBindingList<CNetModeCoeff> netModeCoeffs )
            {
                WrappedModeCoeffList = netModeCoeffs;
            }

            /// <summary>
            /// Allocates a new CModeCoeffs and adds one two-argument ModeCoeffWrapper for each list
            /// element.
            /// </summary>
            internal CModeCoeffs ReturnModeCoeffsWrappedToCModeCoeffs()
            {
                var modeCoeffs =
                    new CModeCoeffs();

                foreach (var netModeCoeff in WrappedModeCoeffList)
                {
                    modeCoeffs.Add(new ModeCoeffWrapper(netModeCoeff, ""));
                }

                return modeCoeffs;
            }

            /// <summary>
            /// The create step assigns the list before the fill step adds to it.
            /// </summary>
            internal ModeCoeffsListWrapper(IModeCoeffs modeCoeffs, INetBusinessObjectBase parent)
            {
                CreateEmptyParentedBindingListForCNetModeCoeffs(parent);
                AddIModeCoeffsToWrappedModeCoeffList(modeCoeffs);
            }

            void CreateEmptyParentedBindingListForCNetModeCoeffs(INetBusinessObjectBase parent)
            {
                WrappedModeCoeffList = new ParentedBindingList<CNetModeCoeff>(parent);
            }

            /// <summary>
            /// Each element is cast to IModeCoeff by foreach and then to LibWorkspace.CModeCoeff.
            /// </summary>
            void AddIModeCoeffsToWrappedModeCoeffList(IModeCoeffs modeCoeffs)
            {
                foreach (IModeCoeff modeCoeff in modeCoeffs)
                {
                    WrappedModeCoeffList.Add(new ModeCoeffWrapper((LibWorkspace.CModeCoeff)modeCoeff));
                }
            }

            internal ParentedBindingList<CNetModeCoeff> ReturnModeCoeffsWrappedToNetModeCoeffsList()
            {
                return WrappedModeCoeffList;
            }
        }

        /// <summary>
        /// Mode counterpart of ComponentsListWrapper, with the same construction order and the same
        /// Return methods.
        /// </summary>
        internal class ModesListWrapper
        {
            private ParentedBindingList<CNetMode> WrappedModeList { get; set; }

            internal ModesListWrapper(ParentedBindingList<CNetMode> netModes)
            {
                WrappedModeList = netModes;
            }

            /// <summary>
            /// Allocates a new CModes and adds one two-argument ModeWrapper for each list element.
            /// </summary>
            internal CModes ReturnModesWrappedToCModes()
            {
                var modes =
                    new CModes();

                foreach (var netMode in WrappedModeList)
                {
                    modes.Add(new ModeWrapper(netMode, ""));
                }

                return modes;
            }

            /// <summary>
            /// The create step assigns the list before the fill step adds to it.
            /// </summary>
            internal ModesListWrapper(IModes modes, INetBusinessObjectBase parent)
            {
                CreateEmptyParentedBindingListForCNetModes(parent);
                AddIModesToWrappedModeList(modes);
            }

            void CreateEmptyParentedBindingListForCNetModes(INetBusinessObjectBase parent)
            {
                WrappedModeList = new ParentedBindingList<CNetMode>(parent);
            }

            void AddIModesToWrappedModeList(IModes modes)
            {
                foreach (IMode mode in modes)
                {
                    WrappedModeList.Add(new ModeWrapper((LibWorkspace.CMode)mode));
                }
            }

            internal ParentedBindingList<CNetMode> ReturnModesWrappedToNetModesList()
            {
                return WrappedModeList;
            }
        }

        /// <summary>
        /// Node counterpart of ComponentsListWrapper, with the same construction order and the same
        /// Return methods.
        /// </summary>
        internal class NodesListWrapper
        {
            private ParentedBindingList<CNetNode> WrappedNodeList { get; set; }

            internal NodesListWrapper(ParentedBindingList<CNetNode> netNodes)
            {
                WrappedNodeList = netNodes;
            }

            /// <summary>
            /// Allocates a new CNodes and adds one two-argument NodeWrapper for each list element.
            /// </summary>
            internal CNodes ReturnNodesWrappedToCNodes()
            {
                var nodes =
                    new CNodes();

                foreach (var netNode in WrappedNodeList)
                {
                    nodes.Add(new NodeWrapper(netNode, ""));
                }

                return nodes;
            }

            /// <summary>
            /// The create step assigns the list before the fill step adds to it.
            /// </summary>
            internal NodesListWrapper(INodes nodes, INetBusinessObjectBase parent)
            {
                CreateEmptyParentedBindingListForCNetNodes(parent);
                AddINodesToWrappedNodeList(nodes);
            }

            void CreateEmptyParentedBindingListForCNetNodes(INetBusinessObjectBase parent)
            {
                WrappedNodeList = new ParentedBindingList<CNetNode>(parent);
            }

            /// <summary>
            /// Each element is cast to INode by foreach and then to LibWorkspace.CNode, and a
            /// failed cast throws out of the constructor.
            /// </summary>
            void AddINodesToWrappedNodeList(INodes nodes)
            {
                foreach (INode node in nodes)
                {
                    WrappedNodeList.Add(new NodeWrapper((LibWorkspace.CNode)node));
                }
            }

            internal ParentedBindingList<CNetNode> ReturnNodesWrappedToNetNodesList()
            {
                return WrappedNodeList;
            }
        }

        /// <summary>
        /// Parameter counterpart of ComponentsListWrapper. Like the measurement wrapper, it builds
        /// each ParameterWrapper from one argument.
        /// </summary>
        internal class ParametersListWrapper
        {
            private ParentedBindingList<CNetParameter> WrappedParameterList { get; set; }

            internal ParametersListWrapper(ParentedBindingList<CNetParameter> netParameters)
            {
                WrappedParameterList = netParameters;
            }

            /// <summary>
            /// Allocates a new CParameters; an empty list gives an empty collection.
            /// </summary>
            internal CParameters ReturnParametersWrappedToCParameters()
            {
                var parameters =
                    new CParameters();

                foreach (var netParameter in WrappedParameterList)
                {
                    // ParameterWrapper is built from the .NET parameter alone, as with
                    // measurements.
                    parameters.Add(new ParameterWrapper(netParameter));
                }

                return parameters;
            }

            /// <summary>
            /// The create step assigns the list before the fill step adds to it.
            /// </summary>
            internal ParametersListWrapper(IParameters parameters, INetBusinessObjectBase parent)
            {
                CreateEmptyParentedBindingListForCNetParameters(parent);
                AddIParametersToWrappedParameterList(parameters);
            }

            void CreateEmptyParentedBindingListForCNetParameters(INetBusinessObjectBase parent)
            {
                WrappedParameterList = new ParentedBindingList<CNetParameter>(parent);
            }

            /// <summary>
            /// Each element is cast to IParameter by foreach and then to LibWorkspace.CParameter.
            /// </summary>
            void AddIParametersToWrappedParameterList(IParameters parameters)
            {
                foreach (IParameter parameter in parameters)
                {
                    WrappedParameterList.Add(new ParameterWrapper((LibWorkspace.CParameter)parameter));
                }
            }

            internal ParentedBindingList<CNetParameter> ReturnParametersWrappedToNetParametersList()
            {
                return WrappedParameterList;
            }
        }
        
        /// <summary>
        /// Triangle counterpart of ComponentsListWrapper. Its locals and private methods carry
        /// measurement names, but every list and collection here holds triangles.
        /// </summary>
        internal class TrianglesListWrapper
        {
            private ParentedBindingList<CNetTriangle> WrappedTriangleList { get; set; }

            internal TrianglesListWrapper(ParentedBindingList<CNetTriangle> netTriangles)
            {
                WrappedTriangleList = netTriangles;
            }

            /// <summary>
            /// The collection created and returned is a CTriangles with one two-argument
            /// TriangleWrapper per list element, whatever the local is called.
            /// </summary>
            internal CTriangles ReturnTrianglesWrappedToCTriangles()
            {
                var measurements =
                    new CTriangles();

                foreach (var netMeasurement in WrappedTriangleList)
                {
                    measurements.Add(new TriangleWrapper(netMeasurement, ""));
                }

                return measurements;
            }

            /// <summary>
            /// The create step assigns WrappedTriangleList before the fill step adds to it.
            /// </summary>
            internal TrianglesListWrapper(ITriangles triangles, INetBusinessObjectBase parent)
            {
                CreateEmptyParentedBindingListForCNetMeasurements(parent);
                AddITrianglesToWrappedMeasurementList(triangles);
            }

            void CreateEmptyParentedBindingListForCNetMeasurements(INetBusinessObjectBase parent)
            {
                WrappedTriangleList = new ParentedBindingList<CNetTriangle>(parent);
            }

            /// <summary>
            /// A null triangles argument throws NullReferenceException when the loop starts.
            /// </summary>
            void AddITrianglesToWrappedMeasurementList(ITriangles triangles)
            {
                // As in the measurement wrapper, the loop variable is var, so the only conversion
                // is the cast to LibWorkspace.CTriangle.
                foreach (var measurement in triangles)
                {
                    WrappedTriangleList.Add(new TriangleWrapper((LibWorkspace.CTriangle)measurement));
                }
            }

            /// <summary>
            /// Returns the same list instance that the constructor filled, not a copy.
            /// </summary>
            internal ParentedBindingList<CNetTriangle> ReturnTrianglesWrappedToNetTrianglesList()
            {
                return WrappedTriangleList;
            }
        }
    }
}
