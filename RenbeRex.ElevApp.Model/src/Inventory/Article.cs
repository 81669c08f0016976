/*
 * Inventory article that extends ModelBase and adds four string members and an EnStatoArticolo
 * value. With DataContractSerializer, [DataContract] takes precedence over [Serializable], so only
 * members marked [DataMember] are written. The KnownType entries let ModelBase and List<ModelBase>
 * instances be read where they appear inside this contract.
 */
namespace RenbeRex.ElevApp.Model.Inventory
{
    using RenbeRex.AppMag.Model;
    using RenbeRex.Global.Model;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [Serializable]
    [KnownType(typeof(List<ModelBase>))]
    [KnownType(typeof(ModelBase))]
    [DataContract()]
    public class Article : ModelBase
    {
        #region Construction
        public Article()
        {
        }
        #endregion

        #region Properties
        [DataMember()]
        public string Code { get; set; }

        [DataMember()]
        public string Family { get; set; }

        [DataMember()]
        public string Description { get; set; }

        [DataMember()]
        public string Um { get; set; }

        /// <summary>
        /// Left unset, it holds the enum's zero value.
        /// </summary>
        [DataMember()]
        public EnStatoArticolo StatoArticolo { get; set; }
        #endregion
    }
}
