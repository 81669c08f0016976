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
        Loading = 100
    }
}
