/*
 * Holds one document's name, id, report name and URL, content and type as strings for JSON
 * exchange through Newtonsoft attributes. The content is exposed under both "document" and
 * "Document" keys, which read and write one shared field.
 */
using System.ComponentModel;
using Newtonsoft.Json;


namespace Core
{
    public class MobileDocument:WCCModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string _docName;
        [JsonProperty("DocName")]
        public string DocName
        {
            get
            {
                return _docName;
            }
            set
            {
                // Formatting through "{0}" turns a null value into an empty string, so this getter
                // never returns null once set; DocId, ReportName and ReportURL follow the same
                // rule.
                _docName = string.Format("{0}", value);
            }
        }

        private string _docID;
        [JsonProperty("DocId")]
        public string DocId
        {
            get
            {
                return _docID;
            }
            set
            {
                _docID = string.Format("{0}", value);
            }
        }

        private string _reportName;
        [JsonProperty("reportName")]
        public string ReportName
        {
            get
            {
                return _reportName;
            }
            set
            {
                _reportName = string.Format("{0}", value);
            }
        }

        private string _reportURL;
        [JsonProperty("reportURL")]
        public string ReportURL
        {
            get
            {
                return _reportURL;
            }
            set
            {
                _reportURL = string.Format("{0}", value);
            }
        }

        private string _document;
        [JsonProperty("document")]
        public string Document
        {
            get
            {
                return _document;
            }
            set
            {
                // Unlike the setters above, null is stored as is here and in DocumentType.
                _document = value;
            }
        }

        /// <summary>
        /// Shares _document with Document, so serialising writes the same content under both keys;
        /// when reading JSON that carries both, the one read last wins.
        /// </summary>
        [JsonProperty("Document")]
        public string Document2
        {
            get
            {
                return _document;
            }
            set
            {
                _document = value;
            }
        }

        private string _documentType;
        [JsonProperty("DocType")]
        public string DocumentType
        {
            get
            {
                return _documentType;
            }
            set
            {
                _documentType = value;
            }
        }


        /// <summary>
        /// Assigns through the setters, so null names, id, report name or URL become empty strings
        /// while a null document or type stays null.
        /// </summary>
        public MobileDocument(string docID, string docName, string reportName, string reportURL, string document, string documentType)
        {
            DocName = docName;
            DocId = docID;
            ReportName = reportName;
            ReportURL = reportURL;
            Document = document;
            DocumentType = documentType;
        }

        /// <summary>
        /// Gives Newtonsoft a public parameterless constructor to use when deserialising, leaving
        /// every field null until set.
        /// </summary>
        public MobileDocument()
        { }
    }
}
