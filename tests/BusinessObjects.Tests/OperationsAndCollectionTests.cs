/*
 * Unit tests for manager operations, settings equality, loading settings from a table row,
 * deletion flags, the user-action timer and the collection and persistency classes. Each test
 * builds its own inputs. A RealProxy implements INetManager so that InitializeAcquisition receives
 * a reply the test picks. File-system tests work in new temporary folders named by a GUID. Timing
 * tests poll with SpinWait.SpinUntil under a timeout, so a pass does not rest on one fixed sleep.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Xml.Linq;
using ELSAVIO.Common.Enums;
using lorbeVio;
using mpNetDispatch;
using syraRio;
using Xunit;
using zalteNia;

namespace BusinessObjects.Tests
{
    /// <summary>Manager operations, the user-action timer and the VB6 collection and persistency replacements.</summary>
    public class OperationsAndCollectionTests
    {
        /// <summary>A manager whose components answer every event with the given value in the first parameter.</summary>
        private class AnsweringManager : RealProxy
        {
            /// <summary>
            /// The parameter written back to the caller on every call; the same instance is
            /// returned each time.
            /// </summary>
            private readonly CEventParameter answer;

            /// <summary>
            /// Passing typeof(INetManager) to the RealProxy base is what lets GetTransparentProxy
            /// be cast to that interface.
            /// </summary>
            public AnsweringManager(CEventParameter answer) : base(typeof(INetManager)) { this.answer = answer; }

            /// <summary>
            /// Every method called on the transparent proxy arrives here as a message, whatever its
            /// name.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object[] args = call.Args;
                // Index 2 of the argument array is replaced, so a ref or out parameter in that
                // position comes back as answer; any method called through this proxy needs at
                // least three parameters, or this line throws IndexOutOfRangeException.
                args[2] = answer;
                // The return value is true, and all arguments are listed as out arguments, so the
                // changed slot is copied back to the caller.
                return new ReturnMessage(true, args, args.Length, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void Acquisition_is_initialized_when_its_component_answers_a_true_long()
        {
            // Both proxies answer with an EVENT_LONG; only the one holding 1 is expected to count
            // as success.
            var ok = (INetManager)new AnsweringManager(new CEventParameter { Type = netEventParameterType.EVENT_LONG, Value = 1 }).GetTransparentProxy();
            var failed = (INetManager)new AnsweringManager(new CEventParameter { Type = netEventParameterType.EVENT_LONG, Value = 0 }).GetTransparentProxy();

            Assert.True(CNetManagerOperations.InitializeAcquisition(ok));
            Assert.False(CNetManagerOperations.InitializeAcquisition(failed));
        }

        [Fact]
        public void A_monitor_that_writes_much_output_runs_to_its_end()
        {
            // A GUID keeps concurrent runs from sharing a folder.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string monitor = Path.Combine(dir, "monitor.sh"), done = Path.Combine(dir, "done");
            // The script writes 100000 spaces (zero bytes from /dev/zero turned into spaces by tr)
            // and only then creates the marker file, so the marker shows that the script got past
            // all its output.
            File.WriteAllText(monitor, "#!/bin/sh\nhead -c 100000 /dev/zero | tr '\\0' ' '\ntouch '" + done + "'\n");
            // This needs a Unix-like host with sh, head, tr and chmod; waiting on chmod makes sure
            // the script is executable before it is started.
            Process.Start("chmod", "+x " + monitor).WaitForExit();

            CNetManagerOperations.StartNetSOAMonitoring(monitor, 1);

            // Polls for up to 10000 ms for the marker.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(done), 10000));
        }

        [Fact]
        public void Can_devices_with_the_same_settings_are_equal_whatever_their_database_ids()
        {
            var first = new CNetCanDevice { BusNumber = 2 };
            var second = new CNetCanDevice { BusNumber = 2 };

            // Each new device gets its own DatabaseId, so the equality below must come from the
            // settings alone.
            Assert.NotEqual(first.DatabaseId, second.DatabaseId);
            // The cast selects the INetCanDevice overload of Equals rather than object.Equals.
            Assert.True(first.Equals((INetCanDevice)second));
            second.BusNumber = 3;
            Assert.False(first.Equals((INetCanDevice)second));
        }

        [Fact]
        public void Srs_settings_with_the_same_values_are_equal_whatever_their_database_ids()
        {
            var first = new CNetSRS { FreqMax = 2000 };
            var second = new CNetSRS { FreqMax = 2000 };

            Assert.True(first.Equals((INetSRS)second));
            second.FreqMax = 4000;
            Assert.False(first.Equals((INetSRS)second));
        }

        [Fact]
        public void Can_device_from_a_row_without_baud_rate_fd_timing_or_id_keeps_its_defaults()
        {
            // The table has only _BusNumber, so the constructor must cope with every other column
            // being absent.
            var table = new DataTable();
            table.Columns.Add("_BusNumber", typeof(int));

            var device = new CNetCanDevice(table.Rows.Add(2));

            // BR500k and defaultFdConfigString are the values the device is expected to keep when
            // the row has no such columns.
            Assert.Equal((2, CanDeviceBaudRate.BR500k, CNetCanDevice.defaultFdConfigString), (device.BusNumber, device.BaudRate, device.FDConfigString));
            // An id is still assigned when the row does not carry one.
            Assert.NotEqual("", device.DatabaseId);
        }

        [Fact]
        public void Undeleting_a_geometry_or_its_parts_clears_their_deleted_flag()
        {
            var node = new CNetNode();
            var line = new CNetLine();
            var component = new CNetComponent();
            var triangle = new CNetTriangle();
            var geometry = new CNetGeometry();
            // The baseline comes from a new node and is compared with all five types, so all five
            // must start with the same Flags.
            long flags = node.Flags;

            // The chained assignments set Deleted on all five objects; the next line clears it
            // again, and Flags must return to the baseline with no other bit left changed.
            node.Deleted = line.Deleted = component.Deleted = triangle.Deleted = geometry.Deleted = true;
            node.Deleted = line.Deleted = component.Deleted = triangle.Deleted = geometry.Deleted = false;

            Assert.Equal((flags, flags, flags, flags, flags), (node.Flags, line.Flags, component.Flags, triangle.Flags, geometry.Flags));
        }

        [Fact]
        public void User_action_during_the_delayed_handler_fires_the_handler_again()
        {
            var timer = new CNetUserEventTimer { DelayInMs = 100 };
            int fired = 0;
            timer.DelayEventHandler += (s, e) =>
            {
                // Only the first firing calls UpdateForUserAction again, from inside the handler;
                // Interlocked keeps the count exact if the handler runs on another thread.
                if (Interlocked.Increment(ref fired) == 1)
                    timer.UpdateForUserAction(false);
            };

            timer.UpdateForUserAction(false);

            // Waits up to 3 s for the second firing.
            Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref fired) == 2, 3000));
            // Then watches for 300 ms to check that the second firing, which records no user
            // action, is not followed by a third.
            Assert.False(SpinWait.SpinUntil(() => Volatile.Read(ref fired) > 2, 300));
        }

        [Fact]
        public void Collection_item_is_found_by_the_key_it_was_added_under()
        {
            var items = new VB6Collection();
            // The parameters are passed by ref, so even Type.Missing, used for the two optional
            // arguments, needs a variable.
            object item = "Recorder", key = "first", missing = Type.Missing;
            items.Add(ref item, ref key, ref missing, ref missing);

            object index = "first";
            Assert.Equal("Recorder", items.Item(ref index));
        }

        [Fact]
        public void Persistency_with_several_groups_reads_back_every_group()
        {
            var saved = new VB6Persistency { Version = "1" };
            // ElementStart opens a group, and the attributes added after it belong to that group
            // until the next ElementStart; for example, Rows goes to Graph and nothing goes to
            // Empty.
            saved.ElementStart("Graph");
            saved.AttributeAdd("Rows", "2");
            saved.ElementStart("Empty");
            saved.ElementStart("Cursor");
            saved.AttributeAdd("Visible", "True");
            saved.AttributeAdd("Color", "Red");
            var document = new XDocument();
            // The writer fills the XDocument, and the outer Persistency element is the one the
            // reader is positioned on below.
            using (var writer = document.CreateWriter())
            {
                writer.WriteStartElement("Persistency");
                saved.WriteXml(new COleXmlWriter(writer));
                writer.WriteEndElement();
            }

            var read = new VB6Persistency();
            var xmlReader = document.Root.CreateReader();
            // MoveToContent puts the reader on the root Persistency element before ReadXml starts.
            xmlReader.MoveToContent();
            using (var reader = new COleXmlReader(xmlReader))
                read.ReadXml(reader);

            // The three names come back in the order they were written, including the group that
            // holds no attributes.
            Assert.Equal(new[] { "Graph", "Empty", "Cursor" }, read.Elements.ConvertAll(e => e.Name));
            Assert.Equal("2", read.ReadAttribute("Graph", "Rows"));
            Assert.Equal("Red", read.ReadAttribute("Cursor", "Color"));
        }

        [Fact]
        public void File_with_unique_name_in_a_missing_folder_gives_null_instead_of_looping()
        {
            // The folder is never created.
            var folder = new System.IO.DirectoryInfo(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            // Running on a task lets a call that never returns be cut off by the Wait timeout.
            var task = System.Threading.Tasks.Task.Run(() => Operations.CreateFileWithUniqueName(folder, "log.txt"));
            Assert.True(task.Wait(10000));
            Assert.Null(task.Result);
        }
    }
}
