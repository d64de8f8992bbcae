/*
 * Builds the request that creates a contact. Without an image the contact is sent as a JSON PUT
 * body. With an image file name it becomes a POST whose form data carries the file and then the
 * contact JSON.
 */
namespace ZenneNor.Public.Ajax.Contacts
{
	using JsonFx.Json;
	using System.Collections.Generic;
	using System;

	public class ContactNewRequest : BaseRequest<ContactNewResponse>
	{
		public Contact Contact { get; set; }
		public string ImageFileName { get; set; }		// if counted with an image, an HTTP-Request is made to upload it

		private bool ContainsImage
		{
			get
			{
				return !String.IsNullOrEmpty(ImageFileName);
			}
		}

		public ContactNewRequest(Contact contact) : this(contact, null)
		{
		}

		/// <summary>
		/// Throws if the contact already has an Id. A null contact throws a NullReferenceException
		/// at this same check.
		/// </summary>
		public ContactNewRequest(Contact contact, string imageFileName)
		{
			if (contact.Id != null)
			{
				throw new InvalidOperationException("A new contact must not have an ID");
			}
			Contact = contact;
			ImageFileName = imageFileName;
		}

		public override RequestMethod Method
		{
			get
			{
				return ContainsImage ? RequestMethod.Post : RequestMethod.Put;
			}
		}

		public override string RelativeURL
		{
			get
			{
				return "/ajax/contacts?action=new";
			}
		}
		public override List<Parameter> URLParameters
		{
			get
			{
				// The target folder is read from Contact.FolderId each time the URL parameters are
				// built.
				return new List<Parameter>{
					new Parameter("folder", Contact.FolderId)
				};
			}
		}

		public override PostData PostData
		{
			get
			{
				PostData postData = null;
				if (ContainsImage)
				{
					postData = new PostData();
					postData.AddFile(ImageFileName);
					postData.AddJSON(Contact);
				}
				return postData;
			}
		}

		public override string PutData
		{
			get
			{
				string data = null;
				if (!ContainsImage)
				{
					data = JsonWriter.Serialize(Contact);
				}
				return data;
			}
		}

	}
}
