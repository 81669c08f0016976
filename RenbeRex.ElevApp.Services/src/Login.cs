/*
 * Shapes a login response: GetLoginAccess holds an error text and a list of LoginAccess rows, each
 * with an access flag, a user token and two text fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.ElevApp.Services
{
    [DataContract]
    public class GetLoginAccess
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public List<LoginAccess> results { get; set; }
    }

    public class LoginAccess
    {
        public bool Access { get; set; }
        public string TokenUser { get; set; }
        public string StringaSediSoloConAziUsPgm { get; set; }
        public string MsgBoxMessage { get; set; }
    }
}
