using System;
using System.Collections.Generic;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Contacts
{
    public class ContactUpdateRequest : BaseRequest<ContactUpdateResponse>
    {
        /// <summary>
        /// The Contact to be sent.
        /// </summary>
        public Contact Contact { get; set; }

        /// <summary>
        /// If there is an Image, which Data should be sent.
        /// </summary>
        public string ImageFileName { get; set; }

        /// <summary>
        /// Timestamp at witch the action on the server should be executed.
        /// </summary>
        public String TimeStamp { get; set; }

        /// <summary>
        /// An image exists only when ImageFileName is non-empty; this one check decides the method,
        /// the multipart body and the PUT body together.
        /// </summary>
        private bool ContainsImage
        {
            get { return !String.IsNullOrEmpty(ImageFileName); }
        }
        /// <summary>
        /// a new ContactUpdateRequest wich updates the contact on the server
        /// </summary>
        /// <param name="contact">The contact data</param>
        public ContactUpdateRequest(Contact contact) : this(contact, null) { }

        /// <summary>
        /// a new ContactUpdateRequest wich updates the contact on the server
        /// </summary>
        /// <param name="contact">The contact data</param>
        /// <param name="imageFileName">a full path to the file containing the picture for this contact</param>
        public ContactUpdateRequest(Contact contact, string imageFileName) : this(contact, imageFileName, null) { }

        /// <summary>
        /// a new ContactUpdateRequest wich updates the contact on the server
        /// </summary>
        /// <param name="contact">The contactdata</param>
        /// <param name="imageFileName">a full path to the file containing the picture for this contact</param>
        /// <param name="timestamp">the timestamp in milliseconds</param>
        public ContactUpdateRequest(Contact contact, string imageFileName, string timestamp) 
        {
            Contact = contact;
            ImageFileName = imageFileName;
            TimeStamp = timestamp;
        }

        public override RequestMethod Method
        {
            get 
            {
                // Without an image the contact goes as a JSON PUT body; with one, a multipart POST
                // is needed to carry the file.
                if (!ContainsImage) { return RequestMethod.Put; }
                return RequestMethod.Post;
            }
        }

        public override string RelativeURL
        {
            get { return "/ajax/contacts?action=update"; }
        }
        public override List<Parameter> URLParameters
        {
            get
            {
                // Contact must be non-null here, since folder, id and the fallback timestamp are
                // all read from it.
                return new List<Parameter>() { 
                    new Parameter("folder", Contact.FolderId),
                    new Parameter("id", Contact.Id),
                    new Parameter("timestamp", TimeStamp != null ? TimeStamp : Contact.JsonLastModified.ToString())
                };
            }
        }
        public override PostData PostData
        {
            get
            {
                // The file part is added before the contact JSON in the multipart body.
                if (ContainsImage)
                {
                    PostData output = new PostData();
                    output.AddFile(ImageFileName);
                    output.AddJSON(Contact);
                    return output;
                }
                return null;
            }
        }
        public override string PutData
        {
            get
            {
                // PUT and POST bodies are exclusive: with an image the contact travels in
                // PostData, so no PUT body is sent.
                if (ContainsImage) { return null; }

                return JsonFx.Json.JsonWriter.Serialize(Contact);
            }
        }
    }

    public class ContactUpdateResponse : BaseResponse
    {

    }
}
