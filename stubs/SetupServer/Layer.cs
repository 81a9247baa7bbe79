// Stand-in for the outside setup database COM server "UnManagedSetupSqLite.Layer" that
// lorbeVio.CUnManagedSetupSqLiteWrapper creates by ProgId. It moves a setup between the setup
// tables of a project or setup database and the image in named shared memory that CNetSetup
// writes and reads (a 4-byte little-endian length, then the setup XML in UTF-16). The tables are
// pelsaVio's managed setup tables (CNetSqLiteSetups: its GetSqLite* readers and AddSqLite* writers);
// the image is made and read by lorbeVio's own CNetSetup. A value goes across by property name
// (CManagedSqLiteX.P <-> CNetX.P). The image this server hands out gives the XML's length without
// the two zero characters CNetSetup puts after it, as CNetSetup's reader takes it. Compiled into
// pelsaVio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using ELSAVIO.Common;
using LibWorkspace;
using lorbeVio;
using pelsaVio;
using zalteNia;
using static pelsaVio.CNetSqLiteSetups;

namespace UnManagedSetupSqLite
{
    [ComVisible(true)]
    [Guid("B8BDB8DF-FB21-466C-BBB0-4027E263E526")]
    [ProgId("UnManagedSetupSqLite.Layer")]
    public class Layer
    {
        /// <summary>A setup's sections: the child table, its managed row type, the section on CNetSetup
        /// and, for a collection, the type of its items.</summary>
        private static readonly Tuple<string, Type, Func<CNetSetup, object>, Type>[] Sections =
        {
            Section("Frontends", typeof(CManagedSqLiteFrontend), s => s.Frontends, typeof(CNetFrontend)),
            Section("Transducers", typeof(CManagedSqLiteTransducer), s => s.Transducers, typeof(CNetTransducer)),
            Section("InputChannels", typeof(CManagedSqLiteInputChannel), s => s.InputChannels, typeof(CNetInputChannel)),
            Section("TachoChannels", typeof(CManagedSqLiteTachoChannel), s => s.TachoChannels, typeof(CNetTachoChannel)),
            Section("Triggers", typeof(CManagedSqLiteTrigger), s => s.Triggers, typeof(CNetTrigger)),
            Section("CanDevices", typeof(CManagedSqLiteCanDevice), s => s.CanDevices, typeof(CNetCanDevice)),
            Section("CanSignals", typeof(CManagedSqLiteCanSignal), s => s.CanSignals, typeof(CNetCanSignal)),
            Section("SourceChannels", typeof(CManagedSqLiteSourceChannel), s => s.SourceChannels, typeof(CNetSourceChannel)),
            Section("StrainChannels", typeof(CManagedSqLiteStrainChannel), s => s.StrainChannels, typeof(CNetStrainChannel)),
            Section("TempChannels", typeof(CManagedSqLiteTempChannel), s => s.TempChannels, typeof(CNetTempChannel)),
            Section("GPSSettings", typeof(CManagedSqLiteGPSSetting), s => s.GPSSetting),
            Section("Acquisitions", typeof(CManagedSqLiteAcquisition), s => s.Acquisition),
            Section("Rpms", typeof(CManagedSqLiteRpm), s => s.Rpm),
            Section("SinReds", typeof(CManagedSqLiteSineRed), s => s.SinRed),
            Section("Srss", typeof(CManagedSqLiteSrs), s => s.SRS),
            Section("SteppedSines", typeof(CManagedSqLiteSteppedSine), s => s.SteppedSine),
            Section("Processings", typeof(CManagedSqLiteProcessing), s => s.Processing),
            Section("Savings", typeof(CManagedSqLiteSaving), s => s.Saving),
            Section("Throughputs", typeof(CManagedSqLiteThroughput), s => s.Throughput),
            Section("Octaves", typeof(CManagedSqLiteOctave), s => s.Octave),
            Section("TimeFilters", typeof(CManagedSqLiteTimeFilter), s => s.TimeFilter),
            Section("Impacts", typeof(CManagedSqLiteImpact), s => s.Impact),
            Section("Resamplings", typeof(CManagedSqLiteResampling), s => s.Resampling),
            Section("PostProcessings", typeof(CManagedSqLitePostProcessing), s => s.PostProcessing),
            Section("ShockCaptures", typeof(CManagedSqLiteShockCapture), s => s.ShockCapture),
            Section("Sounds", typeof(CManagedSqLiteSound), s => s.Sound),
            Section("PostAutomations", typeof(CManagedSqLitePostAutomation), s => s.PostAutomation),
        };

        /// <summary>Names the two sides give one value: the tables' Id is the objects' DatabaseId.</summary>
        private static readonly string[,] Aliases = { { "Id", "DatabaseId" }, { "IsDefault", "Default" }, { "Activated", "Active" } };

        private CNetSqLiteDatabase _database;
        /// <summary>The setup last exported: it holds the image's mapping (and its parameters') until
        /// CloseSetupSharedMemory.</summary>
        private CNetSetup _exported;
        private MemoryMappedFile _image;

        public bool IsOpen
        {
            get { return _database != null && _database.IsConnected; }
        }

        public bool Open(CBstrWrapper filename)
        {
            Close();
            _database = new CNetSqLiteDatabase();
            return _database.Connect(filename.Value);
        }

        public bool BeginTransaction()
        {
            return _database != null && _database.BeginTransaction();
        }

        public bool Commit()
        {
            return _database != null && _database.CommitTransaction();
        }

        public bool Rollback()
        {
            return _database != null && _database.RollbackTransaction();
        }

        public bool Close()
        {
            _database?.Dispose();
            _database = null;
            return true;
        }

        /// <summary>Reads the setup from the database into an image and returns the image's name, or
        /// an empty string.</summary>
        public string ExportToSharedMemory(CBstrWrapper filename, string setupId)
        {
            CloseSetupSharedMemory();
            using (var database = new CNetSqLiteDatabase())
            {
                if (!database.Connect(filename.Value))
                    return string.Empty;
                CNetSetup setup = ReadSetup(database, setupId);
                if (setup == null || !setup.WriteToSharedMemory())
                    return string.Empty;
                _exported = setup;
                _image = Image(setup.SharedMemoryWriterName, out string name);
                return name;
            }
        }

        public bool CloseSetupSharedMemory()
        {
            _image?.Dispose();
            _image = null;
            _exported = null;
            return true;
        }

        /// <summary>Writes the setup in the named image into the open database, under setupId.</summary>
        public bool UpdateFromSharedMemory(string sharedMemoryName, string projectId, string setupId)
        {
            var setup = new CNetSetup();
            using (Image(sharedMemoryName, out string name))
                return IsOpen && setup.ReadFromSharedMemory(name) && WriteSetup(_database, setup, projectId, setupId);
        }

        /// <summary>Adds each setup a setup file lists (Setup elements naming their setup document in
        /// File, as CNetSetup.Save writes them) to the open database as a new setup of the project.</summary>
        public bool LoadSetupFileToDatabase(string setupFilename, string projectId)
        {
            if (!IsOpen || !File.Exists(setupFilename))
                return false;
            bool success = false;
            foreach (XElement entry in XDocument.Load(setupFilename).Descendants("Setup"))
            {
                var setup = new CNetSetup();
                if (!setup.Load((string)entry.Element("File"), true) || !WriteSetup(_database, setup, projectId, DBHelper.CreateNewId()))
                    return false;
                success = true;
            }
            return success;
        }

        private static CNetSetup ReadSetup(CNetSqLiteDatabase database, string setupId)
        {
            CNetSqLiteQueryResult row = Rows(database, NameOfTable, setupId).FirstOrDefault();
            if (row == null)
                return null;
            CManagedSqLiteSetup managed = database.Setups.GetSqLiteSetup(row);
            var setup = new CNetSetup();
            Copy(managed, setup);
            object missing = Type.Missing;
            foreach (CManagedSqLiteParameter item in managed.Parameters.Items)
            {
                object parameter = new CNetParameter(item.Name, item.Value);
                setup.Parameters.Add(ref parameter, ref missing, ref missing, ref missing);
            }

            foreach (var section in Sections)
            {
                foreach (CNetSqLiteQueryResult childRow in Rows(database, section.Item1, setupId, "_SetupId"))
                {
                    object child = Reader(section.Item2).Invoke(database.Setups, new object[] { childRow });
                    object target = section.Item4 == null ? section.Item3(setup) : Activator.CreateInstance(section.Item4);
                    Copy(child, target);
                    if (section.Item4 != null)
                    {
                        ((dynamic)target).Parent = setup;
                        ((dynamic)section.Item3(setup)).Add(ref target, ref missing, ref missing, ref missing);
                    }
                }
            }
            return setup;
        }

        /// <summary>Updates the setup's row (or adds one to the project) and writes its sections anew.</summary>
        private static bool WriteSetup(CNetSqLiteDatabase database, CNetSetup setup, string projectId, string setupId)
        {
            var managed = new CManagedSqLiteSetup(projectId);
            Copy(setup, managed);
            managed.Id = setupId;
            for (int index = 0; index < setup.Parameters.Count(); index++)
            {
                INetParameter parameter = setup.Parameters[index];
                managed.Parameters.Items.Add(new CManagedSqLiteParameter { Name = parameter.Name, Value = parameter.Value });
            }

            bool exists = Rows(database, NameOfTable, setupId).Any();
            if (exists)
            {
                var names = new List<string> { "Name", "Creator", "WorkspacePrefixName", "ParametersLayout", "GroupDataInSameWs", "GroupChannels",
                    "GroupFunctions", "Geometry", "AutoMetadata", "Master", "DataSource", "DataMode", "IsDefault" };
                var values = names.Select(name => typeof(CManagedSqLiteSetup).GetProperty(name).GetValue(managed)).ToList();
                names.Add("Parameters");
                values.Add(managed.Parameters.Serialize());
                using (var command = new SQLiteCommand(database.Session))
                {
                    command.CommandText = CNetSqLiteWrapper.BuildUpdateRequest(NameOfTable, names, values, "Id", setupId, command.Parameters).ToString();
                    command.ExecuteNonQuery();
                }
            }
            else if (!database.Setups.AddSqLiteSetup(ref managed, NameOfTable))
                return false;

            foreach (var section in Sections)
            {
                using (var command = new SQLiteCommand($"DELETE FROM {section.Item1} WHERE _SetupId = @setupId", database.Session))
                {
                    command.Parameters.AddWithValue("@setupId", setupId);
                    command.ExecuteNonQuery();
                }
                List<object> items = section.Item4 == null ? new List<object> { section.Item3(setup) } : Items(section.Item3(setup));
                MethodInfo writer = typeof(CNetSqLiteSetups).GetMethods().First(m => m.Name.StartsWith("AddSqLite") && m.GetParameters()[0].ParameterType == section.Item2.MakeByRefType());
                foreach (object item in items)
                {
                    object row = Activator.CreateInstance(section.Item2, setupId);
                    Copy(item, row);
                    // A new setup's sections take new ids: those in its image may be another setup's.
                    if (!exists || string.IsNullOrEmpty((string)((dynamic)row).Id))
                        ((dynamic)row).Id = DBHelper.CreateNewId();
                    if (!(bool)writer.Invoke(database.Setups, new[] { row, section.Item1 }))
                        return false;
                }
            }
            return true;
        }

        /// <summary>Copies a setup image into a new mapping whose length leaves out the zero
        /// characters after the XML.</summary>
        private static MemoryMappedFile Image(string sharedMemoryName, out string name)
        {
            byte[] xml;
            using (var source = MemoryMappedFile.OpenExisting(sharedMemoryName))
            using (var reader = new BinaryReader(source.CreateViewStream()))
                xml = reader.ReadBytes(reader.ReadInt32());
            int length = xml.Length;
            while (length >= 2 && xml[length - 1] == 0 && xml[length - 2] == 0)
                length -= 2;
            name = "_SetupShm_" + Guid.NewGuid();
            MemoryMappedFile image = MemoryMappedFile.CreateNew(name, length + 4);
            using (MemoryMappedViewAccessor view = image.CreateViewAccessor())
            {
                view.Write(0, length);
                view.WriteArray(4, xml, 0, length);
            }
            return image;
        }

        /// <summary>The rows of a table whose key column holds the value, as the managed readers take
        /// them: column names without their "_".</summary>
        private static List<CNetSqLiteQueryResult> Rows(CNetSqLiteDatabase database, string table, string value, string key = "_Id")
        {
            var rows = new List<CNetSqLiteQueryResult>();
            using (var command = new SQLiteCommand($"SELECT * FROM {table} WHERE {key} = @value", database.Session))
            {
                command.Parameters.AddWithValue("@value", value);
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new CNetSqLiteQueryResult();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            string name = reader.GetName(i).TrimStart('_');
                            row.Add(name, reader.IsDBNull(i) ? null : reader.GetValue(i));
                        }
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        private static MethodInfo Reader(Type rowType)
        {
            return typeof(CNetSqLiteSetups).GetMethods().First(m => m.ReturnType == rowType && m.GetParameters().Length == 1);
        }

        /// <summary>Sets each property of the target that the source has under the same name (or its
        /// alias), converting between enum and int, DateTime and its ISO text; a nested object that is
        /// not a list is copied the same way.</summary>
        private static void Copy(object source, object target)
        {
            foreach (PropertyInfo from in source.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                PropertyInfo to = Counterpart(target.GetType(), from.Name);
                if (to == null || to.GetIndexParameters().Length > 0)
                    continue;
                object value = from.GetValue(source);
                if (value == null)
                    continue;
                if (IsSimple(from.PropertyType) && IsSimple(to.PropertyType))
                {
                    if (to.CanWrite)
                        to.SetValue(target, ConvertTo(value, to.PropertyType));
                }
                else if (to.CanRead && to.GetValue(target) is object part)
                    CopyPart(value, part, target);
            }
        }

        /// <summary>A section's parts: a limit table, a list of degrees of freedom or of functions
        /// (each kept by its name), another object property by property.</summary>
        private static void CopyPart(object source, object target, object owner)
        {
            object missing = Type.Missing;
            if (source is INetLimits limits && target is CManagedSqliteLimits table)
            {
                float[] values = null;
                limits.GetLimits(ref values);
                string setupId = table.SetupId;
                table.Clear(limits.Rows, limits.Cols);
                table.SetupId = setupId;
                for (int index = 0; index < values.Length; index++)
                    table[index] = values[index];
            }
            else if (source is CManagedSqliteLimits stored && target is INetLimits netLimits)
            {
                var values = new float[stored.Rows * stored.Cols];
                for (int index = 0; index < values.Length; index++)
                    values[index] = stored[index];
                netLimits.SetLimits(values);
            }
            else if (source is CManagedSqLiteDofs || source is CManagedSqLiteSavingFunctions)
            {
                IEnumerable<string> names = source is CManagedSqLiteDofs dofs ? dofs.Items.Select(dof => dof.Dof) : ((CManagedSqLiteSavingFunctions)source).Items.Select(function => function.Function);
                foreach (string name in names)
                {
                    dynamic item = source is CManagedSqLiteDofs ? (object)new CNetDof() : new CNetMeasFunction();
                    item.Name = name;
                    item.Parent = (dynamic)owner;
                    object added = item;
                    ((dynamic)target).Add(ref added, ref missing, ref missing, ref missing);
                }
            }
            else if (target is CManagedSqLiteDofs dofTable)
                dofTable.Items.AddRange(Items(source).Select(item => new CManagedSqLiteDof { Dof = ((dynamic)item).Name }));
            else if (target is CManagedSqLiteSavingFunctions functionTable)
                functionTable.Items.AddRange(Items(source).Select(item => new CManagedSqLiteSavingFunction((string)((dynamic)item).Name)));
            else if (!(source is IEnumerable) && !(target is IEnumerable))
                Copy(source, target);
        }

        /// <summary>The items of a business object collection, by its zero-based index.</summary>
        private static List<object> Items(dynamic collection)
        {
            var items = new List<object>();
            for (int index = 0; index < collection.Count(); index++)
                items.Add(collection[index]);
            return items;
        }

        private static PropertyInfo Counterpart(Type type, string name)
        {
            PropertyInfo same = name == "Id" ? null : type.GetProperty(name);
            if (same != null)
                return same;
            for (int i = 0; i < Aliases.GetLength(0); i++)
            {
                if (name == Aliases[i, 0] && type.GetProperty(Aliases[i, 1]) != null)
                    return type.GetProperty(Aliases[i, 1]);
                if (name == Aliases[i, 1] && type.GetProperty(Aliases[i, 0]) != null)
                    return type.GetProperty(Aliases[i, 0]);
            }
            return null;
        }

        private static bool IsSimple(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal);
        }

        private static object ConvertTo(object value, Type type)
        {
            if (type.IsEnum)
                return Enum.ToObject(type, Convert.ToInt64(value));
            if (value is Enum)
                value = Convert.ToInt64(value);
            if (type == typeof(DateTime) && value is string text)
                return CNetDateTime.ConvertIsoStringToDateTime(text);
            if (type == typeof(string) && value is DateTime date)
                return CNetDateTime.ConvertDateTimeToIsoString(date);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static Tuple<string, Type, Func<CNetSetup, object>, Type> Section(string table, Type rowType, Func<CNetSetup, object> section, Type itemType = null)
        {
            return Tuple.Create(table, rowType, section, itemType);
        }
    }
}
