/*
 * Sends a contact update whose shape depends on whether an image file name is set: with one it
 * posts the file and the contact JSON together, otherwise it puts the serialized contact as the
 * body. Method, PostData and PutData all branch on the same ContainsImage test, so exactly one of
 * PostData and PutData is non-null.
 */
using System.Collections.Generic;

namespace ZenneNor.Public.Ajax.Contacts {
    public class ContactUpdateRequest : BaseRequest<ContactUpdateResponse> {
        public Contact Contact { get; set; }
        public string TimeStamp { get; set; }
        public string ImageFileName { get; set; }
        /// <summary>
        /// Null and empty names both count as no image.
        /// </summary>
        private bool ContainsImage { get { return !string.IsNullOrEmpty(ImageFileName); } }

        public ContactUpdateRequest(Contact contact)
            : this(contact, null) { }

        public ContactUpdateRequest(Contact contact, string imageFileName)
            : this(contact, imageFileName, null) { }

        /// <summary>
        /// A null timestamp makes URLParameters fall back to the contact's own last-modified value.
        /// </summary>
        public ContactUpdateRequest(Contact contact, string imageFileName, string timestamp)
        {
            this.Contact = contact;
            this.ImageFileName = imageFileName;
            this.TimeStamp = timestamp;
        }

        public override RequestMethod Method {
            get {
                if(!ContainsImage) return RequestMethod.Put;
                return RequestMethod.Post;
            }
        }

        public override string RelativeURL {
            get { return "/ajax/contacts?action=update"; }
        }

        /// <summary>
        /// Contact must be set before this is read, since its folder and id supply the first two
        /// values.
        /// </summary>
        public override List<Parameter> URLParameters {
            get { return new List<Parameter> { 
                new Parameter("folder", Contact.FolderId),
                new Parameter("id", Contact.Id),
                new Parameter("timestamp", TimeStamp != null ? TimeStamp : Contact.JsonLastModified.ToString())
            };
            }
        }


        public override PostData PostData {
            get {
                if(ContainsImage) {
                    PostData data = new PostData();
                    // The file is added before the contact JSON.
                    data.AddFile(ImageFileName);
                    data.AddJSON(Contact);
                    return data;
                }
                return null;
            }
        }


        public override string PutData {
            get {
                if (ContainsImage) {
                    return null;
                }
                else {
                    return JsonFx.Json.JsonWriter.Serialize(Contact);
                }
            }
        }
    }
}
