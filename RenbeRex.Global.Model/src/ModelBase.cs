using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RenbeRex.Global.Model
{
    [DataContract]
    [Serializable]
    public class ModelBase
    {
        public ModelBase()
        {

        }

        /// <summary>
        /// Builds a model that already holds one validation entry.
        /// </summary>
        public ModelBase(string code, string text, EnValidateType validateType, List<DictionaryTagValue> labels)
        {
            SetValidate(code, text, validateType, labels);
        }
        public ModelBase(string code, string text, EnValidateType validateType)
        {
            SetValidate(code, text, validateType);
        }


        /// <summary>
        /// Copies only the list reference, so both models share the same entries; a null argument
        /// leaves this model unchanged.
        /// </summary>
        public void SetValidate(ModelBase model)
        {
            if (model != null)
                this.validation = model.validation;
        }

        [DataMember]
        public object Data { get; set; }

        [DataMember]
        public DateTime? DataLastUpdate { get; set; }

        /// <summary>
        /// A DataMember, as in ModelEntityBase: the app reads it from the server's replies (the
        /// elevator's customer, sent again with its NFC tag).
        /// </summary>
        [DataMember]
        public int CustomerCode { get; set; }

        [DataMember]
        public string CompanyCode { get; set; }

        /// <summary>
        /// Private but marked as a member, so it is still serialized without being reachable from
        /// code.
        /// </summary>
        [DataMember]
        private List<DictionaryTagValue> labels { get; set; }

        [DataMember]
        public List<Validation> validation { get; set; }

        public void SetValidate(string text)
        {
            // Each SetValidate overload replaces the whole list, so only the last message is kept.
            validation = new List<Validation>();
            validation.Add(new Validation { Text = text });

        }

        public void SetValidate(string code, string text, EnValidateType validateType, List<DictionaryTagValue> tags)
        {
            validation = new List<Validation>();
            validation.Add(new Validation { Code = code, Text = text, ValidateType = validateType, labels = tags });
        }

        public void SetValidate(string code, string text, EnValidateType validateType)
        {
            validation = new List<Validation>();
            validation.Add(new Validation { Code = code, Text = text, ValidateType = validateType });

        }

        /// <summary>
        /// Returns the first entry's text, or an empty string when the list is null or empty.
        /// </summary>
        public string ToText()
        {
            if (validation != null && validation.Count > 0)
            {
                return validation[0].Text;
            }

            return "";
        }

        /// <summary>
        /// Returns text only when the first entry is OperationOk; any other type or a null or empty
        /// list gives an empty string.
        /// </summary>
        public string GetOperationMessage()
        {
            if (validation != null && validation.Count > 0)
            {
                if (validation[0].ValidateType != EnValidateType.OperationOk) return "";
                return validation[0].Text;
            }

            return "";
        }

        /// <summary>
        /// Valid means no entries at all; even an OperationOk message makes this false.
        /// </summary>
        public bool IsValid()
        {
            return ((this.validation == null || this.validation.Count == 0));
        }

        /// <summary>
        /// True only when every entry is OperationOk; a null or empty list gives false, the
        /// opposite of IsValid.
        /// </summary>
        public bool IsValid_returnMessage()
        {
            if (this.validation != null && this.validation.Count > 0)
            {
                return this.validation.Where(M => (M.ValidateType == EnValidateType.OperationOk)).Count() == this.validation.Count;
            }
            else
            {
                return false;
            }
        }
    }
}
