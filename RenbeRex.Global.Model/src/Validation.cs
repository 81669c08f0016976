/*
 * Defines the Validation entry that ModelBase keeps in its list and the EnValidateType kinds it
 * uses, together with two enums that give numbers to database versions and to customer
 * customizations. A Validation carries its text, kind and optional labels over the wire, while its
 * Code stays on the side that set it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.Global.Model
{
    /// <summary>
    /// Each name spells its own number, so Vers_030069 is 30069; the members are not listed in
    /// numeric order, so code has to compare values, not positions.
    /// </summary>
    public enum QuaneLixDB_Version
    {
        Vers_030069 = 30069,
        Vers_030082 = 30082,
        Vers_030083 = 30083,
        Vers_030084 = 30084,
        Vers_030091 = 30091,
        Vers_030098 = 30098,
        Vers_030099 = 30099,
        Vers_030102 = 30102,
        Vers_030097 = 30097,
        Vers_040008 = 40008,
        Vers_040024 = 40024,
        Vers_040104 = 40104,
        Vers_040106 = 40106,
        Vers_040108 = 40108,
        Vers_040109 = 40109,
        Vers_040200 = 40200,
        Vers_040201 = 40201,
    }


    public enum EnCodiceClientePersonalizzazioni
    {
        nothing = 0,
        RenbeRex = 1,
        Solritro = 2,
    }

    /// <summary>
    /// The numbers are not consecutive, and the serializer writes the member name rather than the
    /// number.
    /// </summary>
    [DataContract]
    [Serializable]
    public enum EnValidateType
    {
        [EnumMember]
        Alert = 98,
        [EnumMember]
        Error = 99,
        [EnumMember]
        Confirm = 4,
        /// <summary>
        /// ModelBase treats this kind as success: GetOperationMessage returns text only for it.
        /// </summary>
        [EnumMember]
        OperationOk = 1
    }

    [DataContract]
    [Serializable]
    public class Validation
    {
        [DataMember]
        public string Text { get; set; }


        /// <summary>
        /// Has no DataMember, so it is left out when a Validation is serialized and arrives as
        /// null.
        /// </summary>
        public string Code { get; set; }


        [DataMember]
        public EnValidateType ValidateType { get; set; }


        [DataMember]
        public List<DictionaryTagValue> labels { get; set; }
    }
}
