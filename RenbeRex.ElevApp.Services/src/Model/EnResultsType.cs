using System;
using System.Runtime.Serialization;
namespace RenbeRex.ElevApp.Services.Model
{
    [Serializable]
    [DataContract]
    public enum EnResultsType
    {
        [EnumMember]
        DataOk = 1,      
        [EnumMember]
        DataNo = 2,
        [EnumMember]
        No = 3,
        [EnumMember]
        Confirm = 4,      
        [EnumMember]
        Error = 99,
        [EnumMember]
        Alert = 98,
        [EnumMember]
        Loading = 100,
        /// <summary>
        /// The callers read Success and Corretto as one outcome, and OK and Ok as another.
        /// </summary>
        [EnumMember]
        Success = 5,
        Corretto = Success,
        [EnumMember]
        OK = 6,
        Ok = OK,
        [EnumMember]
        OperationOK = 7,
        [EnumMember]
        InfoMessage = 8,
        [EnumMember]
        Warning = 9,
        [EnumMember]
        SessioneScaduta = 10,
        [EnumMember]
        NoData = 11,
        [EnumMember]
        Invalid = 12,
        [EnumMember]
        Incomplete = 13,
        [EnumMember]
        ErroreGenerico = 14,
        /// <summary>
        /// The new-visit page reads these two where the wrapper it calls passes on only OK and
        /// Warning, as the round's page reads them.
        /// </summary>
        ErrorGenericoMsg = Warning,
        DataFound = OK
    }
}
