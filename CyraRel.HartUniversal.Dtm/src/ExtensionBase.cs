using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Parameter.Rules;
using MmSoftware.DtmManager.Parameter.Types;
using System.Collections.Generic;
using System.Linq;

namespace CyraRel.HartUniversal.Dtm
{
    /// <summary>
    /// Static helper class
    /// </summary>
    public static class ExtensionBase
    {

        /// <summary>
        ///  The translation method summarized to shorten the string over all classes and files.
        /// </summary>
        /// <param name="constant">Standard translatoin string</param>
        /// <returns>It returns the wurrent translated string </returns>
        public static ResourceToken C(string constant)
        {
            // C wraps the key as a single-argument token, while T passes an empty first argument;
            // keep the two forms apart, since callers choose between them per string.
            return new ResourceToken(constant);
        }

        /// <summary>
        ///  The translation method summarized to shorten the string over all classes and files.
        /// </summary>
        /// <param name="constant">Global translatoin string</param>
        /// <returns>It returns the wurrent translated string </returns>
        public static ResourceToken T(string constant)
        {
            return new ResourceToken("", constant);
        }
        /// <summary>
        /// Dependency callback: state must carry the Id of the enumeration parameter to follow, and
        /// the target takes that entry's caption as its unit.
        /// </summary>
        public static void UpdateUnit(PropertyChangedInfo propertychangedinfo, IList<IParameter> referencingparameters, IParameter targetparameter, ushort targetpropertyid, object state)

  {
      EnumerationOnlineParameter eoParameter = referencingparameters.FirstOrDefault(p => p.Id == (string)state) as EnumerationOnlineParameter;
      FloatOnlineParameter targetParam = targetparameter as FloatOnlineParameter;
      // Quietly does nothing when the Id is not among the referencing parameters or either side
      // has another type.
      if (eoParameter == null || targetParam == null)
      {
          return;
      }
      targetParam.Unit = eoParameter.SelectedEntry.Caption;
  }
        /// <summary>
        /// Callback with two referencing bool parameters in a fixed order: index 0 is read as
        /// PV-lower-than-SV, index 1 as SV-lower-than-PV.
        /// </summary>
        internal static void UpdateValueAccordingToInversion(PropertyChangedInfo propertychangedinfo, IList<IParameter> referencingparameters, IParameter targetparameter, ushort targetpropertyid, object state)

  {
     
            BoolOnlineParameter targetParam = targetparameter as BoolOnlineParameter;
            if (targetParam == null)
            {
                return;
            }
            // Assumes at least two referencing parameters, both BoolOnlineParameter; a shorter
            // list or another type throws here.
            bool isPvLowerThanSv = (referencingparameters[0] as BoolOnlineParameter).Value;
            bool isSvLowerThanPv = (referencingparameters[1] as BoolOnlineParameter).Value;
            // The result equals the XOR of the two flags: true, false gives true; true, true gives
            // false; false, true gives true.
            if(isPvLowerThanSv)
                targetParam.Value = !isSvLowerThanPv;
            else
                targetParam.Value = isSvLowerThanPv;


  }

        }
}
