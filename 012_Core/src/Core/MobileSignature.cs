/*
 * Models a signature record exchanged as JSON: document identifiers, completion status, signee
 * options and a timestamp. The timestamp arrives as text under "SignatureDateTime"; its setter
 * stores the raw string and parses it into SignatureDateTime2, falling back to the current local
 * time when the text is missing or unreadable. The full constructor sets the parsed timestamp
 * directly and leaves the raw string unset, so only the JSON path fills both forms.
 */
using System;
using Newtonsoft.Json;
using DraviRia.ServiceModels;

namespace Core
{
    public class MobileSignature : WCCModel
    {
        #region Constructors


        /// <summary>
        /// The public parameterless constructor lets Json.NET create the object before filling
        /// properties from the keys.
        /// </summary>
        public MobileSignature()
        {
            
        }

        /// <summary>
        /// Note the mapping: signID goes to SignDocID and docID to CLDDocID; Document,
        /// SignatureDoc, SigneeInfo and CompletedStatusString stay null.
        /// </summary>
        public MobileSignature(string signID, string docID, string docName, string completedStatus, 
            MobileSigneeOption[] signee, DateTime signatureDateTime)
        {
            SignDocID = signID;
            DocName = docName;
            CLDDocID = docID;
            CompletedStatus = completedStatus;
            Signee = signee;
            SignatureDateTime2 = signatureDateTime;
        }
        #endregion

        #region Properties
        [JsonProperty("SignDocID")]
        public string SignDocID { get; set; }

        [JsonProperty("DocName")]
        public string DocName { get; set; }

        [JsonProperty("CompletedStatus")]
        public string CompletedStatus { get; set; }

        [JsonProperty("CLDDocID")]
        public string CLDDocID { get; set; }

        [JsonProperty("Document")]
        public string Document { get; set; }

        [JsonProperty("SignatureDoc")]
        public string SignatureDoc { get; set; }

        [JsonProperty("Signee")]
        public MobileSigneeOption[] Signee { get; set; }

        /// <summary>
        /// Who signed the document, as the server words it; shown once the signature is completed.
        /// </summary>
        [JsonProperty("SigneeInfo")]
        public string SigneeInfo { get; set; }

        public DateTime SignatureDateTime2 { get; set; }

        string _signatureDateTimeService { get; set; }

        [JsonProperty("SignatureDateTime")]
        public string SignatureDateTimeService
        {
            get { return _signatureDateTimeService; }
            set
            {
                _signatureDateTimeService = value;

                if (string.IsNullOrEmpty(value))
                {
                    SignatureDateTime2 = DateTime.Now;
                    return;
                }

                try
                {
                    // Convert.ToDateTime reads the text by the current culture, so the same string
                    // can parse differently under other regional settings.
                    SignatureDateTime2 = Convert.ToDateTime(SignatureDateTimeService);
                }
                catch (Exception)
                {
                    SignatureDateTime2 = DateTime.Now;
                }
            }
        }

        public string CompletedStatusString { get; set; }
        #endregion
    }
}
