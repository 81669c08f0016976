/*
 * Gathers one elevator's full registry: location, contract terms, administrator, fee and
 * derogation amounts, suspension dates, additional taxes, and inspection data with attached
 * documents. The class does not derive from ModelBase. The KnownType attributes register
 * AdditionalTax, AziDocument and their lists with the data-contract serializer. Amounts are kept
 * as doubles and as separately set strings. AziDocument, declared alongside, holds a document id
 * and file name and carries DataContract without Serializable.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [KnownType(typeof(AdditionalTax))]
    [KnownType(typeof(AziDocument))]
    [KnownType(typeof(List<AdditionalTax>))]
    [KnownType(typeof(List<AziDocument>))]
    [DataContract]
    public class Elevator_Registry 
    {
        /// <summary>
        /// Starts three inspection strings as empty rather than null. The data-contract serializer
        /// skips constructors, so a deserialized instance holds only what the payload supplies.
        /// </summary>
        public Elevator_Registry()
        {            
            Inspection_Visit_Prescr   = "";
            Inspection_Visit_Result   = "";
            Inspection_Visit_DateLast = "";
        }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Cap { get; set; }
        [DataMember]
        public string Locality { get; set; }
        [DataMember]
        public string Prov { get; set; }
        [DataMember]
        public string Matr { get; set; }
        [DataMember]
        public string Contract_Description { get; set; }
        [DataMember]
        public string Contract_SignDate { get; set; }
        [DataMember]
        public string Contract_Number { get; set; }
        [DataMember]
        public string Contract_Effect { get; set; }
       /// <summary>
       /// Plain ints default to 0, so an unset renewal period or notice period cannot be told apart
       /// from an explicit zero.
       /// </summary>
       [DataMember]
        public int Contract_Month_Renewal { get; set; }
       [DataMember]
        public int Contract_DaysNotice { get; set; }
        [DataMember]
        public string Contract_CancellationDate { get; set; }
        [DataMember]
        public string Contract_TerminationDate { get; set; }
        [DataMember]
        public Amministrator_Details Administrator { get; set; }
        [DataMember]
        public string Fee_DateEffect { get; set; }
        [DataMember]
        public string Fee_Amount_tostring { get; set; }   
        [DataMember]
        public double Fee_Amount { get; set; }
        [DataMember]
        public string Fee_Type { get; set; }
        [DataMember]
        public double Derogation_Amount { get; set; }       
        [DataMember]
        public string Derogation_Amount_tostring { get; set; }
        [DataMember]
        public string Derogation_Date { get; set; }
        /// <summary>
        /// These two dates and the pair below them are separate members with different spellings.
        /// Each pair is serialized on its own and nothing here links them.
        /// </summary>
        [DataMember]
        public string Suspensione_DateStart { get; set; }
        [DataMember]
        public string Suspensione_DateEnd { get; set; }
        [DataMember]
        public string Suspension_DateStart { get; set; }
        [DataMember]
        public string Suspension_DateEnd { get; set; }
        /// <summary>
        /// Stays null until assigned because the constructor does not create the list, so readers
        /// must allow for null.
        /// </summary>
        [DataMember]
        public List<AdditionalTax> Additional_Tax { get; set; }
        [DataMember]
        public string Inspection_Visit_DateLast { get; set; }
        [DataMember]
        public string Inspection_Agency_Description { get; set; }
        [DataMember]
        public string Inspection_Agency_Locality { get; set; }
        [DataMember]
        public string Inspection_Visit_Result { get; set; }
        [DataMember]
        public string Inspection_Agency_Date_Expected { get; set; }
        [DataMember]
        public string Inspection_Visit_Prescr { get; set; }
        /// <summary>
        /// Also null until assigned, since the constructor creates no list.
        /// </summary>
        [DataMember]
        public List<AziDocument> Inspection_Visit_Attach { get; set; }
        [DataMember]
        public int Administrator_Type { get; set; }
        [DataMember]
        public string Customer_Description { get; set; }
        [DataMember]
        public int Customer_Code { get; set; }
        [DataMember]
        public string Fabbr { get; set; }
        [DataMember]
        public string CodiceDescrittivo { get; set; }
    }
    [DataContract]
    public class AziDocument
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string FileName { get; set; }
    }
}
