using JsonFx.Json;
using System.ComponentModel;
namespace ZenneNor.AddInCall {
	/// <summary>
	/// This class represents an add-in call to remove a profile
	/// </summary>
	public class RemoveProfileCall : AddInCall<RemoveProfileCall> {
		
		[JsonName("service_id")]
		[System.ComponentModel.DefaultValue(null)]
		public string SerivceId { get; set; }    
	}
	
	public class RemoveProfileResult : BaseResult {

		public override object Data { get; set; }
	}
}
