/*
 * Holds one complex mode coefficient for a component, node and direction, and moves it between a
 * DataRow, the object and a SQLite project file. Both constructors run Init, which resets the data
 * struct and sets a fresh id, the current version and a default direction. The DataRow constructor
 * then overwrites these from the row's columns through the property setters, each of which marks
 * the object Modified. ToDataRow writes the fields back into a row, and CommitToDatabase opens a
 * connection and passes this object to DatabaseWrapper.CommitRowToDatabase. ModeId is read from
 * Parent, so a parent must be attached before a row is written.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Numerics;
using System.Data.SQLite;

using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;

using zalteNia;

namespace lorbeVio
{
	[Guid("1BA5E4F4-5FA5-4746-BB4F-835127A42326")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class CNetModeCoeff : CNetBusinessObjectBase, INetDatabaseRowBusinessObject
	{
		/// <summary>
		/// Version stamp that ToDataRow writes into every row, whatever VersionNumber holds.
		/// </summary>
		internal const int STORAGE_MODECOEFF_VERSION1 = 20121212;
		/// <summary>
		/// Direction given to new coefficients by Init, cast to netDirection.
		/// </summary>
		private const int DEFAULT_DIRECTION = 1500;
		private int _versionNumber;
		//************************'
		//Global typedefs'
		//************************'
		private struct stModeCoeff
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string szComponent;
			[MarshalAs(UnmanagedType.BStr)]
			public string szNode;
			[MarshalAs(UnmanagedType.I4)]
			public netDirection Direction;
			[MarshalAs(UnmanagedType.R4)]
			public float fReal;
			[MarshalAs(UnmanagedType.R4)]
			public float fImag;
			[MarshalAs(UnmanagedType.BStr)]
			public string szDatabaseId;
			public System.Numerics.Complex cValue;
		}

		//************************'
		//Class Data'
		//************************'
		//Data stored in Database'
		private stModeCoeff _ModeCoeff = new stModeCoeff();
		// the data record the data came from
		private DataRow _dr = null;

		public CNetModeCoeff()
		{
			Init();
		}

		/// <summary>
		/// Any exception is logged and swallowed, so a bad row leaves an object holding Init
		/// defaults plus whatever fields were read before the failure.
		/// </summary>
		public CNetModeCoeff( DataRow dr )
		{
			try
			{
				_dr = dr;
				InitDataRow();
			}
			catch (Exception excep)
			{
				Logger.Error( excep );
			}
		}

		/// <summary>
		/// Init runs first so that each field keeps its default until a column replaces it. The
		/// fields are set through their properties, so a loaded object ends with Modified true.
		/// </summary>
		private void InitDataRow()
		{
			try
			{
                Init();

                this.VersionNumber = Convert.ToInt32( DatabaseWrapper.GetDataRowFieldValue( this._dr, ModeCoeffsColumns._VersionNumber.ToString(), null ) );
                this.Id = Convert.ToString( DatabaseWrapper.GetDataRowFieldValue( this._dr, ModeCoeffsColumns._Id.ToString(), null ) );
                this.Component = Convert.ToString( DatabaseWrapper.GetDataRowFieldValue( this._dr, ModeCoeffsColumns._Component.ToString(), null ) );
                this.Node = Convert.ToString( DatabaseWrapper.GetDataRowFieldValue( this._dr, ModeCoeffsColumns._Node.ToString(), null ) );
                this.Direction = (netDirection) Convert.ToInt32( DatabaseWrapper.GetDataRowFieldValue( this._dr, ModeCoeffsColumns._Direction.ToString(), null ) );
                // Real and Imag are read as floats and combined through the Value setter, which
                // stores them again as floats.
                this.Value = new Complex( Convert.ToSingle( DatabaseWrapper.GetDataRowFieldValue( this._dr, ModeCoeffsColumns._Real.ToString(), null ) ), Convert.ToSingle( DatabaseWrapper.GetDataRowFieldValue( this._dr, ModeCoeffsColumns._Imag.ToString(), null ) ) );
			}
			catch (Exception excep)
			{
				Logger.Error( excep );
			}
		}

		/// <summary>
		/// Modified is cleared first, but the VersionNumber setter sets it again, so a new object
		/// reports itself as modified.
		/// </summary>
		private void Init()
		{
			base.Modified = false;
			_ModeCoeff = new stModeCoeff();
			VersionNumber = STORAGE_MODECOEFF_VERSION1;
			Id = DBHelper.CreateNewId();
			// Writes the struct field directly, so Modified is not touched by this step.
			_ModeCoeff.Direction = (netDirection) DEFAULT_DIRECTION;
		}

		public string Component
		{
			get
			{
				return _ModeCoeff.szComponent;
			}
			set
			{
				_ModeCoeff.szComponent = value;
				Modified = true;
			}
		}

		public string Node
		{
			get
			{
				return _ModeCoeff.szNode;
			}
			set
			{
				_ModeCoeff.szNode = value;
				Modified = true;
			}
		}

        public string DatabaseId
        {
            get
            {
                return _ModeCoeff.szDatabaseId;
            }
            set
            {
                _ModeCoeff.szDatabaseId = value;
                Modified = true;
            }
        }

		public netDirection Direction
		{
			get
			{
				return _ModeCoeff.Direction;
			}
			set
			{
				_ModeCoeff.Direction = value;
				Modified = true;
            }
		}

		public float Real
		{
			get
			{
				return _ModeCoeff.fReal;
			}
			set
			{
				_ModeCoeff.fReal = value;
				// Keeps cValue in step with the two float parts.
				_ModeCoeff.cValue = new Complex( value, _ModeCoeff.fImag );
				Modified = true;
			}
		}

		public float Imag 
		{ 
			get
			{
				return _ModeCoeff.fImag;
			}
			set
			{
				_ModeCoeff.fImag = value;
				_ModeCoeff.cValue = new Complex( _ModeCoeff.fReal, value );
				Modified = true;
			}
		}

		public Complex Value
		{
			get
			{
				// Built from the stored floats on each read, so a double passed to the setter
				// comes back narrowed; for example 0.1 returns as about 0.100000001490116.
				return new Complex( _ModeCoeff.fReal, _ModeCoeff.fImag );
			}
			set
			{
                _ModeCoeff.fReal = Convert.ToSingle(value.Real);
                _ModeCoeff.fImag = Convert.ToSingle(value.Imaginary);
				Modified = true;
			}
		}
	
		public string Translate( long t, Type PropType )
		{
			return (EnumTranslate.Translate( t, PropType ));
		}

		public int Translate( string t, Type PropType )
		{
			return ((int)EnumTranslate.Translate( t, PropType ));
		}

		public string CreateCoefficiantIndentificationString()
		{
			string strString = "";
			// Builds "Component.Node.Direction", where Substring(4) drops the first four
			// characters of the enum's name. It throws if that name is shorter than four
			// characters.
			strString = string.Format("{0}.{1}.{2}", Component, Node, Direction.ToString().Substring( 4 ));

			return strString;
		}

		public string Clip( string strFormat )
		{
			return ("");
		}

		public bool Copy( CNetModeCoeff Input )
		{
			return true;
		}

		new public CNetModeCoeff Clone()
		{
			// Parent is cleared so the copy is detached; reading ModeId on it fails until a new
			// parent is set.
			CNetModeCoeff obj = base.Clone<CNetModeCoeff>();
			obj.Parent = null;
			return obj;
		}

        public int VersionNumber
        {
            get
            {
                // this is for a default in case someone didnt set a version number
                if (_versionNumber == 0)
                {
                    // Goes through the setter, so the first read of an unset version also marks
                    // the object Modified.
                    VersionNumber = STORAGE_MODECOEFF_VERSION1;
                }

                return _versionNumber;
            }
            set
            {
                _versionNumber = value;
                Modified = true;
            }
        }

        /// <summary>
        /// The setter ignores its value; the id always comes from the parent mode.
        /// </summary>
        public string ModeId
        {
            get 
            {
                // the parent of the coefficient is the mode
                return this.Parent.Id; 
            }

            set
            {

            }
        }

		public bool ToDataRow(DataRow dr, eCommitType commitType)
		{
			bool success = false;

            try
            {
                // An insert always gets a new id, so committing the same object twice as Insert
                // yields two rows with different ids.
                if (commitType == eCommitType.Insert)
                    this.Id = DBHelper.CreateNewId();

                DatabaseWrapper.SetDataRowFieldValue(dr, ModeCoeffsColumns._VersionNumber.ToString(), STORAGE_MODECOEFF_VERSION1.ToString());
                DatabaseWrapper.SetDataRowFieldValue(dr, ModeCoeffsColumns._Id.ToString(), this.Id);
         
                DatabaseWrapper.SetDataRowFieldValue(dr, ModeCoeffsColumns._Component.ToString(), this.Component);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModeCoeffsColumns._Node.ToString(), this.Node);

                // set the mode id to which this coefficient belongs
                //	the parent of the coefficient is the mode
                DatabaseWrapper.SetDataRowFieldValue(dr, ModeCoeffsColumns._ModeId.ToString(), this.ModeId);

                // The direction is stored as its integer value, matching how InitDataRow reads it
                // back.
                DatabaseWrapper.SetDataRowFieldValue(dr, ModeCoeffsColumns._Direction.ToString(), Convert.ToInt32(this._ModeCoeff.Direction));
                // Real and Imag go through Value, so they are written as doubles widened from the
                // stored floats.
                DatabaseWrapper.SetDataRowFieldValue(dr, ModeCoeffsColumns._Real.ToString(), this.Value.Real);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModeCoeffsColumns._Imag.ToString(), this.Value.Imaginary);

                success = true;
            }
            catch (Exception excep)
            {
                Logger.Error(excep);
                success = false;
            }

            return success;
		}

		/// <summary>
		/// Commits to the mode shape table.
		/// </summary>
		public bool CommitToDatabase(eCommitType commitType, string projectFilename)
		{
			// Uses Table.Shapes when no table is given.
			return CommitToDatabase(commitType, projectFilename, Table.Shapes);
		}

		public bool CommitToDatabase(eCommitType commitType, string projectFilename, Table table)
        {
            // Starts true; an exception while opening the connection is logged and returns
            // false.
            bool success = true;

            try
            {
                // The connection is disposed when the block ends, including when the commit
                // throws.
                using (SQLiteConnection conn = DBH.NewSqliteConnection(projectFilename))
                {
                    conn.Open();

                    // The result from the wrapper replaces the initial true, so a failed commit
                    // returns false after being logged.
                    success = DatabaseWrapper.CommitRowToDatabase<CNetModeCoeff>(conn, table, this, commitType);
                    if (!success)
                        Logger.Error("[" + Table.Shapes.ToString() + "]: CommitToDatabase - failed to commit modeCoeff item");
                }
            }
            catch (System.Exception excep)
            {
                Logger.Error(excep);
                success = false;
            }

            return success;
        }

    }// end class
}// end namespace
