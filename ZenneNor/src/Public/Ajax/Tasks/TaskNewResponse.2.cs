/*
 * Holds the server's reply to task creation, taking the new task's ID from "data.id"; ToString
 * returns that ID.
 */
using System.ComponentModel;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Tasks
{
	public class TaskNewResponse : BaseResponse
	{
		[JsonName("data")]
		public TaskData Data { get; set; }

		public class TaskData {
			[JsonName("id")]
			[DefaultValue(null)]
			public string Id { get; set; }

			public override string ToString()
			{
				return Id;
			}
		}
	}
}
