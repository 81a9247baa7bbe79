/*
 * Defines plain settings records for a measurement setup, covering octave analysis, time
 * filtering, impact DOF lists, resampling, post-automation, post-processing, shock capture with
 * limit tables, sound measurement with a background-noise table, and saving functions. Most
 * records carry a version stamp, an Id and a SetupId that ties them to a parent setup.
 * Constructors call Clear to load defaults, and the setup-id overloads then draw a fresh Id from
 * DBHelper.CreateNewId. Two list records, for DOFs and saving functions, serialize themselves to
 * an XML byte array, and the DOF list can also parse that XML back. The noise table saves its
 * floats as raw bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO;
using System.Data.Common;
using System.Data;
using System.Xml;
using System.Runtime.InteropServices;

using System.Data.Linq;
using System.Xml.Linq;

using ELSAVIO.Common;
using velleNo;

namespace pelsaVio
{
	public partial class CNetSqLiteSetups
	{

		public partial class CManagedSqLiteThroughput
		{
			public int Interval
			{
				get
				{
					return _Interval;
				}
				set
				{
					_Interval = value;
				}
			}

			public bool SequencingActivated
			{
				get
				{
					return _bSequencingActivated;
				}
				set
				{
					_bSequencingActivated = value;
				}
			}

			public int Location
			{
				get
				{
					return _Location;
				}
				set
				{
					_Location = value;
				}
			}

			public bool Fake
			{
				get
				{
					return _bFake;
				}
				set
				{
					_bFake = value;
				}
			}

			/// <summary>
			/// Resets every field of the throughput record in one place: strings become empty,
			/// flags false and numbers zero, and VersionNumber goes back to _VERSION1.
			/// </summary>
			public void Clear()
			{
				_szId = "";
				_szSetupId = "";
				_szVirtualDatabaseName = "";
				_szFilename = "";

				_bAutoIncrement = false;
				_dLength = 0.0;
				_bActivated = false;
				_Period= 0;
				_Interval = 0;
				_bSequencingActivated = false;
				_Location = 0;
				_bFake = false;

				_lVersionNumber = _VERSION1;
			}

		}

		/// <summary>
		/// Octave-analysis settings bound to a setup through SetupId; the setters store values as
		/// given without range checks, so defaults come only from Clear.
		/// </summary>
		public class CManagedSqLiteOctave
		{
			/// <summary>
			/// Format stamp that Clear writes into VersionNumber, so a new or cleared record
			/// reports it until a loader assigns VersionNumber directly.
			/// </summary>
			private const int _VERSION1 = 20140117;

			private int _lVersionNumber;
			private string _szId;
			private string _szVirtualDatabaseName;
			private string _szSetupId;
			private int _Processing;
			private float _fStartFrequency;
			private float _fStopFrequency;
			private float _fIntegrationTime;
			private int _Weighting;
			private int _SaveInterval;
			private float _fComputeInterval;
			private int _TimeWeighting;
			private int _PeakHold;



			public CManagedSqLiteOctave()
			{
				Clear();
			}

			/// <summary>
			/// Clear has to run first because it blanks Id and SetupId; assigning them before it
			/// would lose both. Each call draws a new Id, so two records built for the same setup
			/// still get distinct Ids.
			/// </summary>
			public CManagedSqLiteOctave(string setupId)
			{
				Clear();
				Id = DBHelper.CreateNewId();
				SetupId = setupId;
			}


			public int VersionNumber
			{
				get
				{
					return _lVersionNumber;
				}
				set
				{
					_lVersionNumber = value;
				}
			}

			public string Id
			{
				get
				{
					return _szId;
				}
				set
				{
					_szId = value;
				}
			}

			public string VirtualDatabaseName
			{
				get
				{
					return _szVirtualDatabaseName;
				}
				set
				{
					_szVirtualDatabaseName = value;
				}
			}

			public string SetupId
			{
				get
				{
					return _szSetupId;
				}
				set
				{
					_szSetupId = value;
				}
			}

			public int Processing
			{
				get
				{
					return _Processing;
				}
				set
				{
					_Processing = value;
				}
			}

			public float StartFrequency
			{
				get
				{
					return _fStartFrequency;
				}
				set
				{
					_fStartFrequency = value;
				}
			}

			public float StopFrequency
			{
				get
				{
					return _fStopFrequency;
				}
				set
				{
					_fStopFrequency = value;
				}
			}

			public float IntegrationTime
			{
				get
				{
					return _fIntegrationTime;
				}
				set
				{
					_fIntegrationTime = value;
				}
			}

			public int Weighting
			{
				get
				{
					return _Weighting;
				}
				set
				{
					_Weighting = value;
				}
			}

			public int SaveInterval
			{
				get
				{
					return _SaveInterval;
				}
				set
				{
					_SaveInterval = value;
				}
			}

			public float ComputeInterval
			{
				get
				{
					return _fComputeInterval;
				}
				set
				{
					_fComputeInterval = value;
				}
			}

			public int TimeWeighting
			{
				get
				{
					return _TimeWeighting;
				}
				set
				{
					_TimeWeighting = value;
				}
			}

			public int PeakHold
			{
				get
				{
					return _PeakHold;
				}
				set
				{
					_PeakHold = value;
				}
			}

			/// <summary>
			/// Defaults give a band from 20 to 10000 with 0.1 for both the integration and compute
			/// intervals and a save interval of 1. Weighting 105 and TimeWeighting 4 are stored
			/// codes that are passed through unchanged.
			/// </summary>
			public void Clear()
			{
				_szId = "";
				_szSetupId = "";
				_szVirtualDatabaseName = "";

				_Processing = 0;
				_fStartFrequency = (float)20.0;
				_fStopFrequency = (float)10000.0;
				_fIntegrationTime = (float)0.1;
				_Weighting = 105;
				_SaveInterval = 1;
				_fComputeInterval = (float)0.1;
				_TimeWeighting = 4;
				_PeakHold = 0;

				_lVersionNumber = _VERSION1;
			}

		}

		/// <summary>
		/// Time-filter settings for a setup, holding a filter type code, a frequency pair, a ripple
		/// and an order.
		/// </summary>
		public class CManagedSqLiteTimeFilter
		{
			private const int _VERSION1 = 20140117;

			private int _lVersionNumber;
			private string _szId;
			private string _szVirtualDatabaseName;
			private string _szSetupId;
			private int _Type;
			private float _fStartFrequency;
			private float _fStopFrequency;
			private float _fRipple;
			private long _lOrder;

			public CManagedSqLiteTimeFilter()
			{
				Clear();
			}

			/// <summary>
			/// Same order as the other setup constructors: defaults first, then a new Id and the
			/// owning SetupId.
			/// </summary>
			public CManagedSqLiteTimeFilter(string setupId)
			{
				Clear();
				Id = DBHelper.CreateNewId();
				SetupId = setupId;
			}

			public int VersionNumber
			{
				get
				{
					return _lVersionNumber;
				}
				set
				{
					_lVersionNumber = value;
				}
			}

			public string Id
			{
				get
				{
					return _szId;
				}
				set
				{
					_szId = value;
				}
			}

			public string VirtualDatabaseName
			{
				get
				{
					return _szVirtualDatabaseName;
				}
				set
				{
					_szVirtualDatabaseName = value;
				}
			}

			public string SetupId
			{
				get
				{
					return _szSetupId;
				}
				set
				{
					_szSetupId = value;
				}
			}

			public int Type
			{
				get
				{
					return _Type;
				}
				set
				{
					_Type = value;
				}
			}

			public float StartFrequency
			{
				get
				{
					return _fStartFrequency;
				}
				set
				{
					_fStartFrequency = value;
				}
			}

			public float StopFrequency
			{
				get
				{
					return _fStopFrequency;
				}
				set
				{
					_fStopFrequency = value;
				}
			}

			public long Order
			{
				get
				{
					return _lOrder;
				}
				set
				{
					_lOrder = value;
				}
			}

			public float Ripple
			{
				get
				{
					return _fRipple;
				}
				set
				{
					_fRipple = value;
				}
			}

			/// <summary>
			/// Sets Type to 1 and both frequencies to 0, and restores the version stamp.
			/// </summary>
			public void Clear()
			{
				_szId = "";
				_szSetupId = "";
				_szVirtualDatabaseName = "";

				_Type = 1;
				_fStartFrequency = (float)0.0;
				_fStopFrequency = (float)0.0;

				_lVersionNumber = _VERSION1;
			}

		}


		/// <summary>
		/// Holds one DOF entry as a name string plus its version stamp; instances are created and
		/// filled by CManagedSqLiteDofs.Deserialize.
		/// </summary>
		public class CManagedSqLiteDof
		{
			private const int _VERSION1 = 20140117;

			private int _lVersionNumber;
			private string _szDof;

			public CManagedSqLiteDof()
			{
				Clear();
			}

			public int VersionNumber
			{
				get
				{
					return _lVersionNumber;
				}
				set
				{
					_lVersionNumber = value;
				}
			}

			public string Dof
			{
				get
				{
					return _szDof;
				}
				set
				{
					_szDof = value;
				}
			}

			public void Clear()
			{
				_lVersionNumber = _VERSION1;
				_szDof = "";
			}
		}

		/// <summary>
		/// Ordered list of DOF names that round-trips through XML with Serialize and Deserialize.
		/// The list instance is created once and never replaced.
		/// </summary>
		public class CManagedSqLiteDofs
		{
			private const int _VERSION1 = 20140117;

			private int _lVersionNumber;

			private List<CManagedSqLiteDof> _cDofs = new List<CManagedSqLiteDof>();

			public CManagedSqLiteDofs()
			{
				_lVersionNumber = _VERSION1;
			}

			public int VersionNumber
			{
				get
				{
					return _lVersionNumber;
				}
				set
				{
					_lVersionNumber = value;
				}
			}


			/// <summary>
			/// Returns the live list rather than a copy. Callers add and remove entries directly,
			/// and Serialize writes whatever the list holds when it is called.
			/// </summary>
			[ComVisible(false)]
			public List<CManagedSqLiteDof> Items
			{
				get
				{
					return _cDofs;
				}
			}

			/// <summary>
			/// Builds a "Dofs" root element with Version and Count attributes and one "Dof" child
			/// per item, each carrying that item's Version and Name, and returns the encoded bytes.
			/// For two items "A" and "B" the output has Count="2" followed by two Dof elements in
			/// list order.
			/// </summary>
			public byte[] Serialize()
			{
				byte[] arrBytes = null;
				string szValue = string.Empty;
				MemoryStream cStreamOut = null;
				XmlTextWriter cBinOut = null;

				cStreamOut = new MemoryStream();

				if (cStreamOut != null)
				{
					// Writes with Encoding.Unicode (UTF-16), and Deserialize accepts that form as
					// well as UTF-8. The using block disposes the writer once the bytes have been
					// taken.
					using (cBinOut = new XmlTextWriter(cStreamOut, Encoding.Unicode))
					{
						cBinOut.WriteStartDocument();
						cBinOut.WriteStartElement("Dofs");
						cBinOut.WriteAttributeString("Version", _lVersionNumber.ToString());
						// Count is informational only, because Deserialize never reads it and
						// simply takes every Dof child it finds.
						cBinOut.WriteAttributeString("Count", _cDofs.Count.ToString());

						foreach (CManagedSqLiteDof item in _cDofs)
						{
							cBinOut.WriteStartElement("Dof");
							{
								cBinOut.WriteAttributeString("Version", item.VersionNumber.ToString());
								// Clear sets Dof to an empty string, so this ToString call sees a
								// string unless a caller has assigned null to Dof.
								cBinOut.WriteAttributeString("Name", item.Dof.ToString());
							}
							cBinOut.WriteEndElement();
						}

						// finish ...
						cBinOut.WriteEndElement();
						cBinOut.WriteEndDocument();
						// Flushing pushes the writer's buffered output into the MemoryStream;
						// without it, ToArray could return a truncated document.
						cBinOut.Flush();

						cStreamOut.Position = 0;
						arrBytes = cStreamOut.ToArray();
					}
				}

				if (cStreamOut != null)
				{
					cStreamOut.Close();
					cStreamOut.Dispose();
					cStreamOut = null;
				}

				return arrBytes;
			}

			/// <summary>
			/// Appends the DOFs found in the XML bytes to Items and returns true, or returns false
			/// for null or empty input. Existing entries are kept, so loading the same bytes twice
			/// doubles the list. Use a fresh object or empty Items first.
			/// </summary>
			public bool Deserialize(byte[] arrBytes)
			{
				XDocument cDoc = null;
				string szValue = string.Empty;

				// Null or zero-length input is rejected before any decoding is attempted.
				if (arrBytes == null) return false;
				if (arrBytes.Length == 0) return false;

				// DBH.IsAsciiOrUtf8Xml chooses the decoder, so both the UTF-16 output of this
				// class and UTF-8 XML are accepted.
				if (DBH.IsAsciiOrUtf8Xml(arrBytes))
				{
					szValue = Encoding.UTF8.GetString(arrBytes);
				}
				else
				{
					szValue = Encoding.Unicode.GetString(arrBytes);
					// Trailing whitespace is trimmed from the UTF-16 text before it is parsed.
					szValue = szValue.TrimEnd();
				}

				// CNetPreamble.RemoveIfAny runs on the decoded text before parsing.
				// XDocument.Parse throws on malformed XML instead of returning false, so callers
				// need to handle the exception.
				cDoc = XDocument.Parse(CNetPreamble.RemoveIfAny(szValue));

				if (cDoc == null) return false;

				//...root
				foreach (XElement elemRoot in cDoc.Elements("Dofs"))
				{
					// The root version is read only when the root has at least one attribute. If
					// the root has attributes but no Version, Attribute returns null and reading
					// Value throws.
					if (elemRoot.HasAttributes == true)
					{
						// Int32.Parse throws on a non-numeric Version, so a bad stamp aborts the
						// whole load, and items already added by an earlier call stay in the list.
						this.VersionNumber = Int32.Parse(elemRoot.Attribute("Version").Value);
					}

					//...dof
					foreach (XElement elemDof in elemRoot.Elements("Dof"))
					{
						// Dof elements without attributes are skipped silently. An element that
						// has attributes must carry both Version and Name, or the load throws.
						if (elemDof.HasAttributes == true)
						{
							CManagedSqLiteDof item = new CManagedSqLiteDof();

							item.VersionNumber = Int32.Parse(elemDof.Attribute("Version").Value);
							item.Dof = elemDof.Attribute("Name").Value;

							// Items are appended in document order, so the saved order survives a
							// round trip.
							this.Items.Add(item);
						}
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Impact settings for a setup: an activation flag, a workspace name and the DOF list it
		/// uses.
		/// </summary>
		public class CManagedSqLiteImpact
		{
			private const int _VERSION1 = 20140117;

			private int _lVersionNumber;
			private string _szId;
			private string _szVirtualDatabaseName;
			private string _szSetupId;
			private bool _bActivated;
			private string _szWorkspaceName;

			/// <summary>
			/// Field initializers run before any constructor body, so the list exists when the
			/// constructor calls Clear. Clear empties it rather than replacing it, so a reference
			/// obtained through Dofs stays valid.
			/// </summary>
			private CManagedSqLiteDofs _cDofs = new CManagedSqLiteDofs();


			public CManagedSqLiteImpact()
			{
				Clear();
			}

			public CManagedSqLiteImpact(string setupId)
			{
				Clear();
				Id = DBHelper.CreateNewId();
				SetupId = setupId;
			}

			public int VersionNumber
			{
				get
				{
					return _lVersionNumber;
				}
				set
				{
					_lVersionNumber = value;
				}
			}

			public string Id
			{
				get
				{
					return _szId;
				}
				set
				{
					_szId = value;
				}
			}

			public string VirtualDatabaseName
			{
				get
				{
					return _szVirtualDatabaseName;
				}
				set
				{
					_szVirtualDatabaseName = value;
				}
			}

			public string SetupId
			{
				get
				{
					return _szSetupId;
				}
				set
				{
					_szSetupId = value;
				}
			}

			public bool Activated
			{
				get
				{
					return _bActivated;
				}
				set
				{
					_bActivated = value;
				}
			}

			public string WorkspaceName
			{
				get
				{
					return _szWorkspaceName;
				}
				set
				{
					_szWorkspaceName = value;
				}
			}

			public CManagedSqLiteDofs Dofs
			{
				get
				{
					return _cDofs;
				}
			}


			public void Clear()
			{
				_szId = "";
				_szSetupId = "";
				_szVirtualDatabaseName = "";

				_bActivated = false;

				_szWorkspaceName = "";

				// Only the entries are removed; the DOF list's own VersionNumber keeps whatever
				// value it had.
				_cDofs.Items.Clear();

				_lVersionNumber = _VERSION1;
			}
		}

		/// <summary>
		/// Resampling settings for a setup: an activation flag, a sample frequency and a block
		/// size, all reset to off and zero by Clear.
		/// </summary>
		public class CManagedSqLiteResampling
		{
			private const int _VERSION1 = 20140117;

			private int _lVersionNumber;
			private string _szId;
			private string _szVirtualDatabaseName;
			private string _szSetupId;
			private bool _bActivated;
			private float _fSampleFrequency;
			private int _Blocksize;




			public CManagedSqLiteResampling()
			{
				Clear();
			}

			public CManagedSqLiteResampling(string setup)
			{
				Clear();
				Id = DBHelper.CreateNewId();
				SetupId = setup;
			}

			public int VersionNumber
			{
				get
				{
					return _lVersionNumber;
				}
				set
				{
					_lVersionNumber = value;
				}
			}

			public string Id
			{
				get
				{
					return _szId;
				}
				set
				{
					_szId = value;
				}
			}

			public string VirtualDatabaseName
			{
				get
				{
					return _szVirtualDatabaseName;
				}
				set
				{
					_szVirtualDatabaseName = value;
				}
			}

			public string SetupId
			{
				get
				{
					return _szSetupId;
				}
				set
				{
					_szSetupId = value;
				}
			}

			public bool Activated
			{
				get
				{
					return _bActivated;
				}
				set
				{
					_bActivated = value;
				}
			}

			public float SampleFrequency
			{
				get
				{
					return _fSampleFrequency;
				}
				set
				{
					_fSampleFrequency = value;
				}
			}

			public int Blocksize
			{
				get
				{
					return _Blocksize;
				}
				set
				{
					_Blocksize = value;
				}
			}


			public void Clear()
			{
				_szId = "";
				_szSetupId = "";
				_szVirtualDatabaseName = "";

				_bActivated = false;
				_fSampleFrequency = (float)0.0;
				_Blocksize = 0;

				_lVersionNumber = _VERSION1;
			}
		}

		/// <summary>
		/// Post-automation settings for a setup, holding a mode, a file name and a condition code.
		/// </summary>
		public class CManagedSqLitePostAutomation
		{
			/// <summary>
			/// This record has its own format stamp, separate from the one shared by the other
			/// records here. Clear assigns it, so each record type versions independently.
			/// </summary>
			private const int _VERSION1 = 20200507;

			private int _lVersionNumber;
			private string _szId;
			private string _szVirtualDatabaseName;
			private string _szSetupId;

			private int _Mode;
			private string _szFilename;
			private int _Condition;

			public CManagedSqLitePostAutomation()
			{
				Clear();
			}

			public CManagedSqLitePostAutomation(string setup)
			{
				Clear();
				Id = DBHelper.CreateNewId();
				SetupId = setup;
			}

			public int VersionNumber
			{
				get
				{
					return _lVersionNumber;
				}
				set
				{
					_lVersionNumber = value;
				}
			}

			public string Id
			{
				get
				{
					return _szId;
				}
				set
				{
					_szId = value;
				}
			}

			public string VirtualDatabaseName
			{
				get
				{
					return _szVirtualDatabaseName;
				}
				set
				{
					_szVirtualDatabaseName = value;
				}
			}

			public string SetupId
			{
				get
				{
					return _szSetupId;
				}
				set
				{
					_szSetupId = value;
				}
			}


			public int Mode
			{
				get
				{
					return _Mode;
				}
				set
				{
					_Mode = value;
				}
			}

			public string Filename
			{
				get
				{
					return _szFilename;
				}
				set
				{
					_szFilename = value;
				}
			}

			public int Condition
			{
				get
				{
					return _Condition;
				}
				set
				{
					_Condition = value;
				}
			}


			public void Clear()
			{
				_szId = "";
				_szSetupId = "";
				_szVirtualDatabaseName = "";

				_Mode = 0;
				_szFilename = "";
				// Condition defaults to 1 while Mode defaults to 0. Both are stored codes that are
				// not interpreted here.
				_Condition = 1;

				_lVersionNumber = _VERSION1;
			}
		}


		/// <summary>
		/// Post-processing settings for a setup: an activation flag, replay start and stop values,
		/// a file name and a location code.
		/// </summary>
		public class CManagedSqLitePostProcessing
		{
			private const int _VERSION1 = 20140117;

			private int _lVersionNumber;
			private string _szId;
			private string _szVirtualDatabaseName;
			private string _szSetupId;

			private bool _bActivated;
			private float _fReplayStart;
			private float _fReplayStop;
			private string _szFilename;
			private int _Location;


			public CManagedSqLitePostProcessing()
			{
				Clear();
			}

			public CManagedSqLitePostProcessing(string setupId)
			{
				Clear();
				Id = DBHelper.CreateNewId();
				SetupId = setupId;
			}

			public int VersionNumber
			{
				get
				{
					return _lVersionNumber;
				}
				set
				{
					_lVersionNumber = value;
				}
			}

			public string Id
			{
				get
				{
					return _szId;
				}
				set
				{
					_szId = value;
				}
			}

			public string VirtualDatabaseName
			{
				get
				{
					return _szVirtualDatabaseName;
				}
				set
				{
					_szVirtualDatabaseName = value;
				}
			}

			public string SetupId
			{
				get
				{
					return _szSetupId;
				}
				set
				{
					_szSetupId = value;
				}
			}

			public bool Activated
			{
				get
				{
					return _bActivated;
				}
				set
				{
					_bActivated = value;
				}
			}

			public float ReplayStart
			{
				get
				{
					return _fReplayStart;
				}
				set
				{
					_fReplayStart = value;
				}
			}

			public float ReplayStop
			{
				get
				{
					return _fReplayStop;
				}
				set
				{
					_fReplayStop = value;
				}
			}

			public string Filename
			{
				get
				{
					return _szFilename;
				}
				set
				{
					_szFilename = value;
				}
			}

			public int Location
			{
				get
				{
					return _Location;
				}
				set
				{
					_Location = value;
				}
			}

			public void Clear()
			{
				_szId = "";
				_szSetupId = "";
				_szVirtualDatabaseName = "";

				_bActivated = false;
				_fReplayStart = (float)0.0;
				_fReplayStop = (float)0.0;
				_szFilename = "";
				_Location = 0;

				_lVersionNumber = _VERSION1;
			}
		}

		/// <summary>
		/// Shock-capture settings for a setup: pulse shape, low-pass values, a reference type and
		/// two limit tables with their own count fields.
		/// </summary>
		public class CManagedSqLiteShockCapture
		{
			private const int _VERSION1 = 20140117;

			/// <summary>
			/// Each limit table is sized to 128 rows by 3 columns, both at construction and on
			/// every Clear.
			/// </summary>
			private const int LIMIT_ROWS = 128;
			private const int LIMIT_COLS = 3;

			private int _lVersionNumber;
			private string _szId;
			private string _szVirtualDatabaseName;
			private string _szSetupId;
			private string _szName;
			private int _UpperLimitsCount;
			private int _LowerLimitsCount;
			private float _fPulsePeak;
			private float _fPulseDuration;

			private bool _bActivated;
			private int _RefType;
			private float _fLowPassExc;
			private float _fLowPassResp;

			/// <summary>
			/// Both tables exist before the constructor's Clear runs and are cleared in place
			/// rather than replaced, so references from UpperLimits and LowerLimits stay valid.
			/// </summary>
			private CManagedSqliteLimits _UpperLimits = new CManagedSqliteLimits(LIMIT_ROWS, LIMIT_COLS);
			private CManagedSqliteLimits _LowerLimits = new CManagedSqliteLimits(LIMIT_ROWS, LIMIT_COLS);


			public CManagedSqLiteShockCapture()
			{
				Clear();
			}

			public CManagedSqLiteShockCapture(string setupId)
			{
				Clear();
				Id = DBHelper.CreateNewId();
				SetupId = setupId;
			}

			public int VersionNumber
			{
				get
				{
					return _lVersionNumber;
				}
				set
				{
					_lVersionNumber = value;
				}
			}

			public string Id
			{
				get
				{
					return _szId;
				}
				set
				{
					_szId = value;
				}
			}

			public string VirtualDatabaseName
			{
				get
				{
					return _szVirtualDatabaseName;
				}
				set
				{
					_szVirtualDatabaseName = value;
				}
			}

			public string SetupId
			{
				get
				{
					return _szSetupId;
				}
				set
				{
					_szSetupId = value;
				}
			}

			public bool Activated
			{
				get
				{
					return _bActivated;
				}
				set
				{
					_bActivated = value;
				}
			}

			public string Name
			{
				get
				{
					return _szName;
				}
				set
				{
					_szName = value;
				}
			}

			public int UpperLimitsCount
			{
				get
				{
					return _UpperLimitsCount;
				}
				set
				{
					_UpperLimitsCount = value;
				}
			}

			public int LowerLimitsCount
			{
				get
				{
					return _LowerLimitsCount;
				}
				set
				{
					_LowerLimitsCount = value;
				}
			}


			public float PulsePeak
			{
				get
				{
					return _fPulsePeak;
				}
				set
				{
					_fPulsePeak = value;
				}
			}

			public float PulseDuration
			{
				get
				{
					return _fPulseDuration;
				}
				set
				{
					_fPulseDuration = value;
				}
			}

			public int RefType
			{
				get
				{
					return _RefType;
				}
				set
				{
					_RefType = value;
				}
			}

			public float LowPassExc
			{
				get
				{
					return _fLowPassExc;
				}
				set
				{
					_fLowPassExc = value;
				}
			}

			public float LowPassResp
			{
				get
				{
					return _fLowPassResp;
				}
				set
				{
					_fLowPassResp = value;
				}
			}

			public CManagedSqliteLimits UpperLimits
			{
				get
				{
					return _UpperLimits;
				}
			}

			public CManagedSqliteLimits LowerLimits
			{
				get
				{
					return _LowerLimits;
				}
			}


			/// <summary>
			/// Defaults set the pulse to a peak of 30 and a duration of 11, both low-pass values to
			/// 10000, and both limit counts to 0. The limit tables are then reset to 128 by 3.
			/// </summary>
			public void Clear()
			{
				_szId = "";
				_szSetupId = "";
				_szVirtualDatabaseName = "";
				_szName = "";

				// These counts are separate from the table sizes: Clear sets them to 0 while the
				// tables keep 128 rows.
				_UpperLimitsCount = 0;
				_LowerLimitsCount = 0;
				_fPulsePeak = (float)30.0;
				_fPulseDuration = (float)11.0;
				_RefType = 0;
				_fLowPassExc = (float)10000.0;
				_fLowPassResp = (float)10000.0;
				_bActivated = false;

				_lVersionNumber = _VERSION1;

				_UpperLimits.Clear(LIMIT_ROWS, LIMIT_COLS);
				_LowerLimits.Clear(LIMIT_ROWS, LIMIT_COLS);
			}
		}

		/// <summary>
		/// Sound-measurement settings for a setup, covering method selections, air density and
		/// distance, segment and box dimensions, microphone layout and a nested background-noise
		/// table.
		/// </summary>
		public class CManagedSqLiteSound
		{
			private const int _VERSION1 = 20140117;
			/// <summary>
			/// Clear stamps records with this second version constant, so new and cleared sound
			/// records report _VERSION2.
			/// </summary>
			private const int _VERSION2 = 20160308;

			private int _lVersionNumber;
			private string _szId;
			private string _szVirtualDatabaseName;
			private string _szSetupId;
			private string _szName;
			private int _SoundIntensity;
			private int _SoundPower;
			private int _SoundTransmissionLoss;
			private float _fDensity;
			private float _fDistance;
			private float _fSegmentHeight;
			private float _fSegmentWidth;
			private bool _bActivated;
			private int _Standard;
			private int _Surface;
			private int _ReflectingPlanes;
			private float _fRadius;
			private float _fLength;
			private float _fWidth;
			private float _fHeight;
			private int _Mikes;
			private int _MikePos;
			private int _Roving;
			/// <summary>
			/// Created by the field initializer, so it exists before Clear calls its own Clear. It
			/// is never replaced afterwards.
			/// </summary>
			private CManagedSqliteBackgroundNoiseCorrection _BackgroundNoiseCorrection = new CManagedSqliteBackgroundNoiseCorrection();

			public CManagedSqLiteSound()
			{
				Clear();
			}

			public CManagedSqLiteSound(string setupId)
			{
				Clear();
				Id = DBHelper.CreateNewId();
				SetupId = setupId;
				// Runs after Clear because Clear also blanks the nested table's SetupId; this
				// keeps the table linked to the same setup as its owner.
				_BackgroundNoiseCorrection.SetupId = setupId;
			}

			public int VersionNumber
			{
				get
				{
					return _lVersionNumber;
				}
				set
				{
					_lVersionNumber = value;
				}
			}

			public string Id
			{
				get
				{
					return _szId;
				}
				set
				{
					_szId = value;
				}
			}

			public string VirtualDatabaseName
			{
				get
				{
					return _szVirtualDatabaseName;
				}
				set
				{
					_szVirtualDatabaseName = value;
				}
			}

			public string SetupId
			{
				get
				{
					return _szSetupId;
				}
				set
				{
					_szSetupId = value;
				}
			}

			public bool Activated
			{
				get
				{
					return _bActivated;
				}
				set
				{
					_bActivated = value;
				}
			}

			public string Name
			{
				get
				{
					return _szName;
				}
				set
				{
					_szName = value;
				}
			}

			public int SoundIntensity
			{
				get
				{
					return _SoundIntensity;
				}
				set
				{
					_SoundIntensity = value;
				}
			}

			public int SoundPower
			{
				get
				{
					return _SoundPower;
				}
				set
				{
					_SoundPower = value;
				}
			}

			public int SoundTransmissionLoss
			{
				get
				{
					return _SoundTransmissionLoss;
				}
				set
				{
					_SoundTransmissionLoss = value;
				}
			}

			public float Density
			{
				get
				{
					return _fDensity;
				}
				set
				{
					_fDensity = value;
				}
			}

			public float Distance
			{
				get
				{
					return _fDistance;
				}
				set
				{
					_fDistance = value;
				}
			}

			public float SegmentHeight
			{
				get
				{
					return _fSegmentHeight;
				}
				set
				{
					_fSegmentHeight = value;
				}
			}

			public float SegmentWidth
			{
				get
				{
					return _fSegmentWidth;
				}
				set
				{
					_fSegmentWidth = value;
				}
			}

			public int Standard
			{
				get
				{
					return _Standard;
				}
				set
				{
					_Standard = value;
				}
			}

			public int Surface
			{
				get
				{
					return _Surface;
				}
				set
				{
					_Surface = value;
				}
			}

			public int ReflectingPlanes
			{
				get
				{
					return _ReflectingPlanes;
				}
				set
				{
					_ReflectingPlanes = value;
				}
			}

			public float Radius
			{
				get
				{
					return _fRadius;
				}
				set
				{
					_fRadius = value;
				}
			}

			public float Length
			{
				get
				{
					return _fLength;
				}
				set
				{
					_fLength = value;
				}
			}

			public float Width
			{
				get
				{
					return _fWidth;
				}
				set
				{
					_fWidth = value;
				}
			}

			public float Height
			{
				get
				{
					return _fHeight;
				}
				set
				{
					_fHeight = value;
				}
			}

			public int Mikes
			{
				get
				{
					return _Mikes;
				}
				set
				{
					_Mikes = value;
				}
			}

			public int MikePos
			{
				get
				{
					return _MikePos;
				}
				set
				{
					_MikePos = value;
				}
			}

			public int Roving
			{
				get
				{
					return _Roving;
				}
				set
				{
					_Roving = value;
				}
			}

			public CManagedSqliteBackgroundNoiseCorrection BackgroundNoiseCorrection
			{
				get
				{
					return _BackgroundNoiseCorrection;
				}
			}

			/// <summary>
			/// Defaults set density 1.2, distance 0.01, unit segments and box dimensions of 1,
			/// radius 3 and 6 microphones. Standard 102 and Surface 1000 are stored codes.
			/// </summary>
			public void Clear()
			{
				_szId = "";
				_szSetupId = "";
				_szVirtualDatabaseName = "";
				_szName = "";

				_SoundIntensity = 0;
				_SoundPower = 0;
				_SoundTransmissionLoss = 0;
				_fDensity = (float)1.2;
				_fDistance = (float)0.01;
				_fSegmentHeight = (float)1.0;
				_fSegmentWidth = (float)1.0;
				_bActivated = false;

				_Standard = 102;
				_Surface = 1000;
				_ReflectingPlanes = 1;
				_fRadius = (float)3.0;
				_fLength = (float)1.0;
				_fWidth = (float)1.0;
				_fHeight = (float)1.0;
				_Mikes = 6;
				_MikePos = 0;
				_Roving = 0;

				_lVersionNumber = _VERSION2;
				// Resetting the nested table replaces its level array with zeros and blanks its
				// SetupId, so a setup-id constructor must set that SetupId again after this call.
				_BackgroundNoiseCorrection.Clear();
			}

			/// <summary>
			/// Background-noise levels held as a 128 by 2 grid flattened into one float array of
			/// 256 entries, with raw-byte Serialize and Deserialize.
			/// </summary>
			public class CManagedSqliteBackgroundNoiseCorrection
			{
				private const int _VERSION1 = 20160307;

				/// <summary>
				/// These constants fix both the array size in Clear and the bounds check in the
				/// indexer, so the valid index range is 0 to 255.
				/// </summary>
				private const int _SPL_LIMIT_ROWS = 128;
				private const int _SPL_LIMIT_COLS = 2;

				private int _lVersionNumber;
				private string _szSetupId;

				private int _Rows;
				private int _Cols;

				/// <summary>
				/// Row-major layout is not enforced here; the array is a flat sequence of 256
				/// floats, and callers choose how to map a row and column to an index.
				/// </summary>
				private float[] _Level;

				public CManagedSqliteBackgroundNoiseCorrection()
				{
					Clear();
				}

				public CManagedSqliteBackgroundNoiseCorrection(string setupId)
				{
					Clear();
					SetupId = setupId;
				}

				public int VersionNumber
				{
					get
					{
						return _lVersionNumber;
					}
					set
					{
						_lVersionNumber = value;
					}
				}

				public string SetupId
				{
					get
					{
						return _szSetupId;
					}
					set
					{
						_szSetupId = value;
					}
				}

				/// <summary>
				/// Rows and Cols are read-only and are set only by Clear, always to 128 and 2.
				/// </summary>
				public int Rows
				{
					get
					{
						return _Rows;
					}
				}

				public int Cols
				{
					get
					{
						return _Cols;
					}
				}

				/// <summary>
				/// IndexerName exposes the indexer under the name Level instead of the default
				/// Item, for callers that reach it by name.
				/// </summary>
				[System.Runtime.CompilerServices.IndexerName("Level")]
				public float this[int index]
				{
					get
					{
						if (_Level == null)
						{
							throw new NullReferenceException("_Level");
						}

						// Any index outside 0 to 255 throws ArgumentOutOfRangeException. For
						// example, index 256 fails even though it would be row 128, column 0.
						if (index < 0 || index >= (_SPL_LIMIT_ROWS * _SPL_LIMIT_COLS))
						{
							throw new ArgumentOutOfRangeException("index");
						}

						return _Level[index];
					}
					set
					{
						if (_Level == null)
						{
							throw new NullReferenceException("_Level");
						}

						if (index < 0 || index >= (_SPL_LIMIT_ROWS * _SPL_LIMIT_COLS))
						{
							throw new ArgumentOutOfRangeException("index");
						}

						_Level[index] = value;
					}
				}


				/// <summary>
				/// Allocates a new zero-filled array, so any array reference previously read out of
				/// this object no longer reflects its contents.
				/// </summary>
				public void Clear()
				{
					_szSetupId = "";
					_lVersionNumber = _VERSION1;
					_Rows = _SPL_LIMIT_ROWS;
					_Cols = _SPL_LIMIT_COLS;
					_Level = new float[_Rows * _Cols];
				}

				/// <summary>
				/// Copies the float array byte for byte: 256 floats times 4 bytes gives 1024 bytes.
				/// The bytes use the machine's native float layout and byte order.
				/// </summary>
				public byte[] Serialize()
				{
					byte[] arrBytes = new byte[_Level.Length * 4];

					Buffer.BlockCopy(_Level, 0, arrBytes, 0, arrBytes.Length);

					return arrBytes;
				}

				/// <summary>
				/// Refills the levels from raw bytes. It returns true when at least 1024 bytes are
				/// supplied and false otherwise, leaving the levels at zero in that case.
				/// </summary>
				public bool Deserialize(byte[] data)
				{
					bool bSuccess = false;
					int lSize = 0;

					// Clear runs first, which blanks SetupId as well as zeroing the levels, so
					// callers need to restore SetupId after loading.
					Clear();

					// The size is 256 floats times Marshal.SizeOf(float), which is 4, giving 1024
					// bytes.
					lSize = _Level.Length * System.Runtime.InteropServices.Marshal.SizeOf(typeof(float));

					// Input longer than 1024 bytes is accepted, and only its first 1024 bytes are
					// copied. Shorter input copies nothing.
					if (data != null && data.Length >= lSize)
					{
						Buffer.BlockCopy(data, 0, _Level, 0, lSize);
						bSuccess = true;
					}

					return bSuccess;
				}
			}
		}

		
		/// <summary>
		/// Holds one saving-function name plus its version stamp, used as an entry in
		/// CManagedSqLiteSavingFunctions.
		/// </summary>
		public class CManagedSqLiteSavingFunction
		{
			private const int _VERSION1 = 20140117;

			private int _lVersionNumber;
			private string _szFunction;

			public CManagedSqLiteSavingFunction()
			{
				Clear();
			}

			/// <summary>
			/// Sets the two fields directly instead of calling Clear, which produces the same stamp
			/// but uses the given name instead of an empty string.
			/// </summary>
			public CManagedSqLiteSavingFunction(string Function)
			{
				_lVersionNumber = _VERSION1;
				_szFunction = Function;
			}

			public int VersionNumber
			{
				get
				{
					return _lVersionNumber;
				}
				set
				{
					_lVersionNumber = value;
				}
			}

			public string Function
			{
				get
				{
					return _szFunction;
				}
				set
				{
					_szFunction = value;
				}
			}

			public void Clear()
			{
				_lVersionNumber = _VERSION1;
				_szFunction = "";
			}
		}

		public partial class CManagedSqLiteSavingFunctions
		{
			private const int _VERSION1 = 20140117;

			private int _lVersionNumber;

			/// <summary>
			/// Live list of saving functions, exposed through Items without copying and written in
			/// list order by Serialize.
			/// </summary>
			private List<CManagedSqLiteSavingFunction> _cFunctions = new List<CManagedSqLiteSavingFunction>();

			public CManagedSqLiteSavingFunctions()
			{
				_lVersionNumber = _VERSION1;
			}

			public int VersionNumber
			{
				get
				{
					return _lVersionNumber;
				}
				set
				{
					_lVersionNumber = value;
				}
			}


			[ComVisible(false)]
			public List<CManagedSqLiteSavingFunction> Items
			{
				get
				{
					return _cFunctions;
				}
			}

			/// <summary>
			/// Writes a "SavingFunctions" root with Version and Count attributes and one
			/// "SavingFunction" child per item holding Version and Name, then returns the bytes.
			/// </summary>
			public byte[] Serialize()
			{
				byte[] arrBytes = null;
				string szValue = string.Empty;
				MemoryStream cStreamOut = null;
				XmlTextWriter cBinOut = null;

				cStreamOut = new MemoryStream();

				if (cStreamOut != null)
				{
					// This writer uses UTF-8, unlike the UTF-16 output of the DOF list. Readers
					// must therefore detect the encoding rather than assume one.
					using (cBinOut = new XmlTextWriter(cStreamOut, Encoding.UTF8))
					{
						cBinOut.WriteStartDocument();
						cBinOut.WriteStartElement("SavingFunctions");
							cBinOut.WriteAttributeString("Version", _lVersionNumber.ToString());
							cBinOut.WriteAttributeString("Count", _cFunctions.Count.ToString());

							foreach (CManagedSqLiteSavingFunction item in _cFunctions)
							{
								cBinOut.WriteStartElement("SavingFunction");
									cBinOut.WriteAttributeString("Version", item.VersionNumber.ToString());
									cBinOut.WriteAttributeString("Name", item.Function);
								cBinOut.WriteEndElement();
							}

						// finish ...
						cBinOut.WriteEndElement(); 
						cBinOut.WriteEndDocument();
						// The flush must come before ToArray so all buffered XML reaches the
						// stream.
						cBinOut.Flush();

						cStreamOut.Position = 0;
						arrBytes = cStreamOut.ToArray();
					}
				}

				if (cStreamOut != null)
				{
					cStreamOut.Close();
					cStreamOut.Dispose();
					cStreamOut = null;
				}

				return arrBytes;
			}
		}
	}
}
