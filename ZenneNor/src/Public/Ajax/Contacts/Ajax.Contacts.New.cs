using System;
using System.Collections.Generic;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Contacts
{
    /// <summary>
    /// Creates one contact in Contact.FolderId. Without an image, the contact goes as a JSON PUT
    /// body. With ImageFileName set, it goes as a POST with the file and the JSON.
    /// </summary>
    public class ContactNewRequest : BaseRequest<ContactNewResponse>
    {
        
        /// <summary>
        /// The contact that should be created.
        /// </summary>
        public Contact Contact { get; set; }

        /// <summary>
        /// Represents the optional picture that should be uploaded with the new contact.
        /// </summary>
        public string ImageFileName { get; set; }

        private bool ContainsImage
        {
            get
            {
                return !String.IsNullOrEmpty(ImageFileName);
            }
        }

        public ContactNewRequest(Contact contact)
            : this(contact, null)
        {
        }

        public ContactNewRequest(Contact contact, string imageFileName)
        {
            // A contact that already has an Id is refused. A null contact fails here with
            // NullReferenceException.
            if (contact.Id != null)
            {
                throw new InvalidOperationException("A new contact must not have an ID");
            }

            this.Contact = contact;

            ImageFileName = imageFileName;
        }

        /// <summary>
        /// The HTTP Method that should be used by the request.
        /// </summary>
        public override RequestMethod Method
        {
            get
            {
                // Method, PostData and PutData all depend on ContainsImage, so exactly one of
                // PostData and PutData is non-null, and it matches the method chosen.
                if (!ContainsImage)
                {
                    return RequestMethod.Put;
                }
                else
                {
                    return RequestMethod.Post;
                }
            }
        }

        /// <summary>
        /// The relative URL of the request on the given AJAX Endpoint.
        /// </summary>
        public override string RelativeURL
        {
            get { return "/ajax/contacts?action=new"; }
        }

        /// <summary>
        /// The query string parameters that should be attached to the requested URL.
        /// </summary>
        public override System.Collections.Generic.List<Parameter> URLParameters
        {
            get 
            { 
                // FolderId is read when the parameters are built, not in the constructor, so
                // changes to Contact after construction are sent.
                return new List<Parameter>()
                {
                    new Parameter("folder", this.Contact.FolderId)
                }; 
            }
        }

        /// <summary>
        /// The data to be submitted via POST.
        /// </summary>
        public override ZenneNor.Public.Ajax.PostData PostData
        {
            get
            {
                if (ContainsImage)
                {
                    PostData p = new PostData();
                    // The file part is added before the contact JSON.
                    p.AddFile(ImageFileName);
                    p.AddJSON(this.Contact);
                    return p;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Arbitrary data which should be passed to the request during a PUT operation.
        /// </summary>
        public override string PutData
        {
            get 
            { 
                if (ContainsImage)
                {
                    return null;
                }
                else
                {
                    return JsonWriter.Serialize(this.Contact);
                }
            }
        }

    }

    /// <summary>
    /// Represents the server's response to creation of a new contact.
    /// </summary>
    public class ContactNewResponse : BaseResponse
    {

        [JsonName("data")]
        public ContactData Data
        {
            get;
            set;
        }

        /// <summary>
        /// Represents the data object appended to a ContactNewResponse
        /// </summary>
        public class ContactData
        {

            /// <summary>
            /// Identification number of the created contact.
            /// </summary>
            [JsonName("id")]
            [System.ComponentModel.DefaultValue(null)]
            public String Id { get; set; }

            /// <summary>
            /// Returns the String representation of this object's data.
            /// </summary>
            public override string ToString()
            {
                return Id;
            }
            
        }

    }
}
