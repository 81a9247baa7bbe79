/*
 * Builds a one-line text summary of up to ten event parameters, each of which may arrive as a COM
 * object or as a .NET CEventParameter. COM arguments are read through late-bound property access
 * into a new CEventParameter, and other arguments are cast. Parameters that are null, of another
 * type, or of type EVENT_EMPTY add nothing. The summary gets the "Parameters: " prefix only when
 * something was written.
 */
using System;
using System.Reflection;
using ELSAVIO.Common.Enums;

using mpNetDispatch;

#pragma warning disable CS1717

namespace zalteNia
{
    public static class Events
    {
        #region Handling COM objects ---------------------------------------

        /// <summary>
        /// Reads a property by name through reflection's late binding, which for a COM object goes
        /// through its dispatch interface. Returns null for a null object or an empty name. If the
        /// property is missing or its getter fails, InvokeMember's exception is not caught here and
        /// reaches the caller.
        /// </summary>
        public static object GetCOMProperty(Object ComObject, string PropertyName)
        {
            object oVal = null;

            // --> Error Handling
            if (ComObject == null) return oVal;
            if (String.IsNullOrEmpty(PropertyName)) return oVal;
            Type actualtype = ComObject.GetType();
            if (actualtype == null) return oVal;
            // <-- Error Handling

            oVal = actualtype.InvokeMember(PropertyName, BindingFlags.GetProperty, null, ComObject, null);

            return oVal;
        }

        /// <summary>
        /// Copies the Type and Value properties of a COM event parameter into a new
        /// CEventParameter. Returns null for null or non-COM input. If Type comes back null,
        /// Convert.ToInt32 yields 0, and a number with no named enum member is kept as a plain
        /// value.
        /// </summary>
        private static CEventParameter GetCOMEventParameter(object pvarEvent)
        {
            CEventParameter eveParam = null;

            if (pvarEvent == null) return eveParam;

            if (pvarEvent.GetType().IsCOMObject)
            {
                eveParam = new CEventParameter();

                eveParam.Type = (netEventParameterType) (Convert.ToInt32(GetCOMProperty(pvarEvent, "Type")));
                eveParam.Value = GetCOMProperty(pvarEvent, "Value");
            }

            return eveParam;
        }

        #endregion

        /// <summary>
        /// The ten arguments are handled identically, in order. Each is resolved to a
        /// CEventParameter and appended as "ParN = Type : Value; " unless it is empty. N is the
        /// argument slot, so skipped slots leave gaps: if only arguments 1 and 3 are usable, the
        /// text holds Par1 and Par3 and no Par2.
        /// </summary>
        public static string GetParametersString(
                object pvarEvent1,
                object pvarEvent2,
                object pvarEvent3,
                object pvarEvent4,
                object pvarEvent5,
                object pvarEvent6,
                object pvarEvent7,
                object pvarEvent8,
                object pvarEvent9,
                object pvarEvent10
            )
        {
            string eveParam = string.Empty;
            CEventParameter eveObj = null;

            if (pvarEvent1 != null)
            {
                // A non-COM object that is not a CEventParameter becomes null through the "as"
                // cast and is skipped without error.
                if (pvarEvent1.GetType().IsCOMObject)
                    eveObj = GetCOMEventParameter(pvarEvent1);
                else
                    eveObj = pvarEvent1 as CEventParameter;
            }

            if (eveObj != null)
            {
                // Type is formatted as its enum member name, and Value by its own ToString, so a
                // null Value prints as nothing after the colon.
                if (eveObj.Type != netEventParameterType.EVENT_EMPTY)
                    eveParam += String.Format("Par1 = {0} : {1}; ", eveObj.Type, eveObj.Value);
            }

            // eveObj must be reset before each slot. Otherwise a null or unusable argument would
            // reuse the previous slot's parameter and print it again under the new number.
            eveObj = null;
            if (pvarEvent2 != null)
            {
                if (pvarEvent2.GetType().IsCOMObject)
                    eveObj = GetCOMEventParameter(pvarEvent2);
                else
                    eveObj = pvarEvent2 as CEventParameter;
            }

            if (eveObj != null)
            {
                if (eveObj.Type != netEventParameterType.EVENT_EMPTY)
                    eveParam += String.Format("Par2 = {0} : {1}; ", eveObj.Type, eveObj.Value);
            }

            eveObj = null;
            if (pvarEvent3 != null)
            {
                if (pvarEvent3.GetType().IsCOMObject)
                    eveObj = GetCOMEventParameter(pvarEvent3);
                else
                    eveObj = pvarEvent3 as CEventParameter;
            }

            if (eveObj != null)
            {
                if (eveObj.Type != netEventParameterType.EVENT_EMPTY)
                    eveParam += String.Format("Par3 = {0} : {1}; ", eveObj.Type, eveObj.Value);
            }

            eveObj = null;
            if (pvarEvent4 != null)
            {
                if (pvarEvent4.GetType().IsCOMObject)
                    eveObj = GetCOMEventParameter(pvarEvent4);
                else
                    eveObj = pvarEvent4 as CEventParameter;
            }

            if (eveObj != null)
            {
                if (eveObj.Type != netEventParameterType.EVENT_EMPTY)
                    eveParam += String.Format("Par4 = {0} : {1}; ", eveObj.Type, eveObj.Value);
            }

            eveObj = null;
            if (pvarEvent5 != null)
            {
                if (pvarEvent5.GetType().IsCOMObject)
                    eveObj = GetCOMEventParameter(pvarEvent5);
                else
                    eveObj = pvarEvent5 as CEventParameter;
            }

            if (eveObj != null)
            {
                if (eveObj.Type != netEventParameterType.EVENT_EMPTY)
                    eveParam += String.Format("Par5 = {0} : {1}; ", eveObj.Type, eveObj.Value);
            }

            eveObj = null;
            if (pvarEvent6 != null)
            {
                if (pvarEvent6.GetType().IsCOMObject)
                    eveObj = GetCOMEventParameter(pvarEvent6);
                else
                    eveObj = pvarEvent6 as CEventParameter;
            }

            if (eveObj != null)
            {
                if (eveObj.Type != netEventParameterType.EVENT_EMPTY)
                    eveParam += String.Format("Par6 = {0} : {1}; ", eveObj.Type, eveObj.Value);
            }

            eveObj = null;
            if (pvarEvent7 != null)
            {
                if (pvarEvent7.GetType().IsCOMObject)
                    eveObj = GetCOMEventParameter(pvarEvent7);
                else
                    eveObj = pvarEvent7 as CEventParameter;
            }

            if (eveObj != null)
            {
                if (eveObj.Type != netEventParameterType.EVENT_EMPTY)
                    eveParam += String.Format("Par7 = {0} : {1}; ", eveObj.Type, eveObj.Value);
            }

            eveObj = null;
            if (pvarEvent8 != null)
            {
                if (pvarEvent8.GetType().IsCOMObject)
                    eveObj = GetCOMEventParameter(pvarEvent8);
                else
                    eveObj = pvarEvent8 as CEventParameter;
            }

            if (eveObj != null)
            {
                if (eveObj.Type != netEventParameterType.EVENT_EMPTY)
                    eveParam += String.Format("Par8 = {0} : {1}; ", eveObj.Type, eveObj.Value);
            }

            eveObj = null;
            if (pvarEvent9 != null)
            {
                if (pvarEvent9.GetType().IsCOMObject)
                    eveObj = GetCOMEventParameter(pvarEvent9);
                else
                    eveObj = pvarEvent9 as CEventParameter;
            }

            if (eveObj != null)
            {
                if (eveObj.Type != netEventParameterType.EVENT_EMPTY)
                    eveParam += String.Format("Par9 = {0} : {1}; ", eveObj.Type, eveObj.Value);
            }

            eveObj = null;
            if (pvarEvent10 != null)
            {
                if (pvarEvent10.GetType().IsCOMObject)
                    eveObj = GetCOMEventParameter(pvarEvent10);
                else
                    eveObj = pvarEvent10 as CEventParameter;
            }

            if (eveObj != null)
            {
                if (eveObj.Type != netEventParameterType.EVENT_EMPTY)
                    eveParam += String.Format("Par10 = {0} : {1}; ", eveObj.Type, eveObj.Value);
            }

            //Escape newlines.
            //Escape carriage returns.
            eveParam = eveParam.Replace("\r\n", " ");

            // The replacement above matches only the two-character CRLF sequence, so a lone \r or
            // \n inside a value stays in the text. With no usable parameters the result is the
            // empty string and no prefix is added.
            if (!String.IsNullOrWhiteSpace(eveParam))
            {
                eveParam = "Parameters: " + eveParam;
            }


            // Example: a first parameter with value 5 and all others empty gives "Parameters: Par1
            // = <type name> : 5; ", ending with a space.
            return eveParam;
        }
    }
}
