/*
 * Values 0 to 2 rate a feature as forbidden, optional or required, while 3 and 4 act as plain
 * booleans.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
  [Serializable]
  [DataContract]
    public enum EnMobileSetting
    {
        [EnumMember]
        NonConsentito = 0,
        [EnumMember]
        Consentito_Facoltativo = 1,
        [EnumMember]
        Obbligatorio = 2,
        [EnumMember]
        False = 3,
        [EnumMember]
        True = 4,
        /// <summary>
        /// NO and Enable alias False and True without EnumMember, so they serialize under those
        /// names.
        /// </summary>
        NO = False,
        Enable = True
    }
}
