/*
 * Holds what a client needs to call the services: two URLs, user, user id and password, company
 * and customer codes, language, an optional timeout, an authentication type and a test flag. None
 * of its members carry serialization attributes.
 */
using System;
using System.Xml.Serialization;

namespace RenbeRex.Global.Model
{
    public class ServiceCredential
    {
        /// <summary>
        /// Backing store for UrlWcf; the setter saves the value as given and only the getter
        /// rewrites it.
        /// </summary>
        private string _urlWcf { get; set; }

        public int IdLanguage { get; set; }

        public string UrlWebService { get; set; }


        public string UrlWcf
        {
            get
            {
                // With IsTest the stored URL is upper-cased and "/ELEVAPP/SERVICES" is replaced by
                // the test path, so "x/ElevApp/Services" becomes "X/TEST/ELEVAPP/SERVICES/"; a URL
                // without that segment is only upper-cased, and a null URL throws here.
                if (IsTest == true)
                {
                    return this._urlWcf.ToUpper().Replace("/ELEVAPP/SERVICES", "/TEST/ELEVAPP/SERVICES/");
                }
                else
                {
                    return this._urlWcf;
                }
            }
            set { this._urlWcf = value; }
        }

        public string User { get; set; }

        public string UserId { get; set; }

        public string Password { get; set; }

        public string CompayCode { get; set; }

        public string CompayDescription { get; set; }

        public string UserLogged { get; set; }

        public int? Timeout { get; set; }

        public string Company { get; set; }

        public string CustomerCode { get; set; }

        public bool IsTest { get; set; }

        public int? TipoAutenticazione { get; set; }

    }
}
