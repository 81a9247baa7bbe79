/*
 * Keeps an ordered, COM-visible list of component wrappers that can be looked up by 1-based
 * position or by case-insensitive name. Add appends and Clear empties the list without releasing
 * anything. Remove takes an item out and, while ReleaseAtRemove is true, releases it: pane
 * components at once through ReleaseObject, and other components on a new thread through
 * DoComponentRelease after a short pause. Chart, MultiChart and ProjectBrowser scan the list in
 * order for the first component with a fixed ProgId. Errors inside Remove and ReleaseObject are
 * logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using zalteNia;

namespace lorbeVio
{
    /// <summary>
    /// Implementation of INetModules interface
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("42139B8C-FA26-48cc-835D-D699542428A2")]
    [ComVisible(true)]
    public class CNetModules : INetModules
    {
        /// <summary>
        /// Holds the components in insertion order; the public 1-based indexes map onto it as
        /// position minus one.
        /// </summary>
        List<IComponentInterface> _Collection = null;
        /// <summary>
        /// Kept from the constructor; no member shown here reads it.
        /// </summary>
        INetManager _Manager = null;
        /// <summary>
        /// Decides whether Remove releases the removed component, and is exposed to .NET callers
        /// only through ReleaseAtRemove.
        /// </summary>
        bool _bReleaseAtRemove = true;

        /// <summary>
        /// creates a new instance of the object
        /// </summary>
        /// <param name="Manager"></param>
        public CNetModules(INetManager Manager)
        {
            _Manager = Manager;
            _Collection = new List<IComponentInterface>();
            // Releasing on remove is on by default.
            _bReleaseAtRemove = true;
        }

        /// <summary>
        /// Adds an item to the collection
        /// </summary>
        /// <param name="Item"></param>
        /// <param name="Key"></param>
        /// <param name="Before"></param>
        /// <param name="After"></param>
        public void Add(ref IComponentInterface Item, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After)
        {
            // Key, Before and After are ignored, so the item always goes at the end, and
            // duplicates or null items are accepted as given.
            _Collection.Add(Item);
        }

        /// <summary>
        /// Returns collection count
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            return _Collection.Count();
        }

        /// <summary>
        /// Returns the collection enumerator
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _Collection.GetEnumerator();
        }

        /// <summary>
        /// Returns a value containing the item specified by Index
        /// </summary>
        /// <param name="Index">
        /// An integer representing the vertical location of the item in Collection, 
        /// or a string containing the name of the Item
        /// </param>
        public IComponentInterface Item(ref object Index)
        {
            IComponentInterface objValue = null;

            int iValue = 0;
            string strKeyValue = "";
            Type iType = typeof(Int16);
            Type iType2 = typeof(Int32);
            Type iType3 = typeof(Int64);
            Type strType = typeof(string);

            //get the item by index
            if (Index == null)
                return objValue;

            Type argType = Index.GetType();
            if (argType.Equals(iType) || argType.Equals(iType2) || argType.Equals(iType3))
            {
                iValue = Convert.ToInt32(Index);
                // Index is 1-based, so for a list of 3 items the values 1 to 3 are valid, while 0,
                // negative numbers and 4 return null.
                if (iValue <= 0 || iValue > _Collection.Count)
                    return objValue;

                objValue = _Collection.ElementAt(iValue - 1);
            }

            // get by name
            if (argType.Equals(strType))
            {
                strKeyValue = Convert.ToString(Index);
                if (!string.IsNullOrEmpty(strKeyValue))
                {
                    // The name is lowercased on both sides, so "Chart" and "CHART" find the same
                    // item, and the first match in list order wins.
                    strKeyValue = strKeyValue.ToLower();
                    for (int i = 0; i < _Collection.Count; i++)
                    {
                        IComponentInterface el = _Collection.ElementAt(i);
                        string curName = "";
                        // Null entries and entries with an empty name are skipped rather than
                        // compared.
                        if (el != null)
                            curName = el.Name;
                        if (!string.IsNullOrEmpty(curName))
                        {
                            if (curName.ToLower() == strKeyValue)
                            {
                                objValue = _Collection.ElementAt(i);
                                break;
                            }
                        }
                    }
                }
            }
            return objValue;
        }

        /// <summary>
        /// Removes an item from the Collection.
        /// </summary>
        /// <param name="Index"></param>
        public void Remove(ref object Index)
        {
            try
            {
                int iValue = -1;
                Type iType = typeof(Int32);
                Type iType2 = typeof(Int64);
                Type iType3 = typeof(string);

                IComponentInterface objToOver = null;
                IComponentInterface objToRelease = null;

                if (Index == null)
                    return;

                Type argType = Index.GetType();
                // Only Int32 and Int64 are taken as positions here, while Item also takes Int16;
                // any other type leaves iValue at -1.
                if (argType == iType || argType == iType2)
                {
                    iValue = Convert.ToInt32(Index);
                    if (iValue <= 0 || iValue > _Collection.Count)
                        return;
                    // Converts the 1-based position to the 0-based list index, so 1 becomes 0.
                    iValue = iValue - 1;
                }
                else if (argType == iType3)
                {
                    string strKeyValue = Index as string;
                    if (!string.IsNullOrEmpty(strKeyValue))
                    {
                        strKeyValue = strKeyValue.ToLower();
                        for (int i = 0; i < _Collection.Count; i++)
                        {
                            // check for element in collection
                            objToOver = _Collection.ElementAt(i);
                            string curName = objToOver.Name.ToLower();
                            if (curName == strKeyValue)
                            {
                                iValue = i;
                                break;
                            }
                        }
                    }
                }

                // Catches a name that matched nothing, since iValue is then still -1.
                if (iValue < 0 || iValue >= _Collection.Count)
                    return;

                objToRelease = _Collection.ElementAt(iValue);
                // The item is taken out of the list before it is released, so later lookups cannot
                // return a component that is being torn down.
                _Collection.RemoveAt(iValue);
                if (objToRelease != null && _bReleaseAtRemove)
                {
                    // ensure that docking panes are released gracefully...
                    //
                    // the panes will release the com component supplied on dispose.
                    if (objToRelease.GetType() == typeof(CNetPaneComponent))
                    {
                        // Pane components are disposed on the calling thread, and their Dispose
                        // releases the COM component they wrap.
                        ReleaseObject(objToRelease);
                    }
                    else
                    {
                        // ...all other components will release on a background thread
                        var rThread = new Thread(() => DoComponentRelease(objToRelease));
                        // The thread is started without being joined, so Remove returns before the
                        // release has happened.
                        rThread.Start();
                    }
                }
            }
            catch (Exception iError)
            {
                ELSAVIO.Common.Logging.Logger.Error(iError);
            }
        }

        private void DoComponentRelease(IComponentInterface Component)
        {
            if (Component == null)
                return;

            // Waits 100 ms before releasing, which gives the caller time to finish with the
            // removed component.
            Thread.Sleep(100);
            ReleaseObject(Component);
        }

        /// <summary>
        /// Clears all items from the Collection.
        /// </summary>
        public void Clear()
        {
            // Unlike Remove, this drops the references without releasing or disposing any
            // component.
            _Collection.Clear();
        }

        /// <summary>
        /// Hidden from COM, so only .NET callers can turn off releasing on remove.
        /// </summary>
        [ComVisible(false)]
        public bool ReleaseAtRemove
        {
            get { return _bReleaseAtRemove; }
            set { _bReleaseAtRemove = value; }
        }

        private static void ReleaseObject(IComponentInterface obj)
        {
            try
            {
                if (obj != null)
                {
                    // COM objects get their runtime-callable-wrapper count decremented; only the
                    // two known .NET wrapper types are disposed, and any other type is left alone.
                    if (obj.GetType().IsCOMObject)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                    }
                    else
                    {
                        if (obj.GetType() == typeof(CNetPaneComponent))
                        {
                            CNetPaneComponent netPaneComponent = obj as CNetPaneComponent;
                            netPaneComponent.Dispose();
                        }
                        else if (obj.GetType() == typeof(VB6Component))
                        {
                            VB6Component vb6Component = obj as VB6Component;
                            if (vb6Component != null)
                                vb6Component.Dispose();
                        }
                    }
                    // This only clears the local parameter; the caller's reference is not changed.
                    obj = null;
                }
            }
            catch (Exception e1)
            {
                ELSAVIO.Common.Logging.Logger.Error(e1);
                obj = null;
            }
            finally
            {
            }
        }

        /// <summary>
        ///  Returns the Legacy/Default ChartPaneReference
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        public object Chart([Optional] ref object hWnd)
        {
            int iValue = -1;
            // An omitted optional argument arrives as Type.Missing, which leaves iValue at -1 and
            // makes the loop return the first chart found.
            if (hWnd != Type.Missing)
                iValue = Convert.ToInt32(hWnd);

            for (int i = 0; i < _Collection.Count; i++)
            {
                IComponentInterface ComponentElement = _Collection.ElementAt(i);
                if (ComponentElement != null)
                {
                    // The ProgId comparison is exact and case-sensitive.
                    if (ComponentElement.ProgId == "mp_soa_ui_chart.application")
                    {
                        dynamic chart = ComponentElement.Object;
                        // The hWnd is read late-bound from the chart object; for example, passing
                        // 1234 returns only the chart whose hWnd equals 1234, or null if there is
                        // none.
                        if (iValue == -1 || chart.hWnd == iValue)
                            return chart;
                    }
                }
            }
            return null;
        }

        /// <summary>
        ///  Returns the Legacy/Default ChartPaneReference
        /// </summary>
        /// <returns></returns>
        public object MultiChart()
        {
            object objChart = null;

            for (int i = 0; i < _Collection.Count; i++)
            {
                IComponentInterface ComponentElement = _Collection.ElementAt(i);
                if (ComponentElement != null)
                {
                    if (ComponentElement.ProgId == "mp_soa_ui_multicharts.application")
                    {
                        // Returns the wrapped Object of the first multi-chart component and
                        // ignores any later ones.
                        objChart = ComponentElement.Object;
                        break;
                    }
                }
            }
            return objChart;
        }

        /// <summary>
        /// retrieves the ProjectBrowserPane component from the collection
        /// </summary>
        /// <returns></returns>
        public System.Object ProjectBrowser()
        {
            object objComponent = null;

            for (int i = 0; i < _Collection.Count; i++)
            {
                IComponentInterface ComponentElement = _Collection.ElementAt(i);
                if (ComponentElement != null)
                {
                    if (ComponentElement.ProgId == "mp_soa_ui_browser.application")
                    {
                        // Unlike Chart and MultiChart, this returns the component wrapper itself,
                        // not its Object.
                        objComponent = ComponentElement;
                        break;
                    }
                }
            }
            return objComponent;
        }
    }
}
