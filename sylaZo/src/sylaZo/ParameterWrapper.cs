/*
 * Presents a parameter through the COM-visible IParameter and CParameter interfaces, keeping its
 * data in the CNetParameter base. Two identifiers are kept apart: the base Id is exposed as
 * Database, while DatabaseId is a separate base value.
 */
using LibWorkspace;
using zalteNia;
using lorbeVio;
using System;
using System.Runtime.InteropServices;

namespace sylaZo
{
    [Guid("d395b2e8-56f9-46ae-8e09-ec8b5123427e")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class ParameterWrapper : CNetParameter, IParameter, CParameter
    {
        public ParameterWrapper(CNetParameter parameter)
        {
            Name = parameter.Name;
            Value = parameter.Value;
            DatabaseId = parameter.DatabaseId;
            DefaultValue = parameter.DefaultValue;
            Id = parameter.Id;

            IsNew = parameter.IsNew;
        }

        /// <summary>
        /// Maps the source's Database into Id; DefaultValue and IsNew are not copied and keep their
        /// defaults.
        /// </summary>
        public ParameterWrapper(CParameter cParameter)
        {
            Name = cParameter.Name;
            Value = cParameter.Value;
            DatabaseId = cParameter.DatabaseId;
            Id = cParameter.Database;
            MODIFIED = cParameter.MODIFIED;
        }

        /// <summary>
        /// Casting to CNetParameter selects the first constructor, so the copy keeps DefaultValue,
        /// IsNew and Id but not the modified flag.
        /// </summary>
        CParameter IParameter.Clone()
        {
            return new ParameterWrapper((CNetParameter)this);
        }

        public void UpdateAttributes(ref int plData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only Name, Value and DatabaseId are written to the target, so its Database value is left
        /// as it was.
        /// </summary>
        public void Copy(CParameter pParameter)
        {
            pParameter.Name = Name;
            pParameter.Value = Value;
            pParameter.DatabaseId = DatabaseId;
        }

        public bool MODIFIED
        {
            get { return Modified; }
            set { Modified = value; }
        }

        object IParameter.Parent
        {
            get { return new MeasurementWrapper((CNetMeasurement)Parent); }
            // The dynamic cast makes the MeasurementWrapper constructor overload be chosen at run
            // time from the actual type of value.
            set { Parent = new MeasurementWrapper((dynamic)value); }
        }

        public string Database
        {
            get { return Id; }
            set { Id = value; }
        }
        string IParameter.DatabaseId
        {
            get { return base.DatabaseId; }
            set { base.DatabaseId = value; }
        }
    }
}
