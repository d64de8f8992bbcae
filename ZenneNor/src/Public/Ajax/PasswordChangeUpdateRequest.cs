/*
 * Changes the user's password with a PUT whose body is a JSON object holding old_password and
 * new_password.
 */
namespace ZenneNor.Public.Ajax
{
    using JsonFx.Json;

	public class PasswordChangeUpdateRequest : BaseRequest<PasswordChangeUpdateResponse>
	{
		public string OldPassword { get; set; }
		public string NewPassword { get; set; }

		public PasswordChangeUpdateRequest(string oldPassword, string newPassword)
		{
			OldPassword = oldPassword;
			NewPassword = newPassword;
		}

		public override RequestMethod Method
		{
			get
			{
				return RequestMethod.Put;
			}
		}

		public override string RelativeURL
		{
			get
			{
				return "/ajax/passwordchange?action=update";
			}
		}

		public override string PutData
		{
			get
			{
				// The private PasswordHolder gives the two passwords their JSON names. A new one
				// is built on each read of PutData, so the current property values are always
				// used.
				PasswordHolder bodyData = new PasswordHolder();
				bodyData.OldPassword = OldPassword;
				bodyData.NewPassword = NewPassword;
				return JsonWriter.Serialize(bodyData);
			}
		}

		private class PasswordHolder
		{
			[JsonName("new_password")]
			public string NewPassword { get; set; }
			[JsonName("old_password")]
			public string OldPassword { get; set; }
		}
	}
}
