/*
 * Builds the PUT request that creates a task: the constructor refuses a task that already has an
 * ID, the task's folder goes in the URL, and the whole task is serialized to JSON as the body.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

namespace ZenneNor.Public.Ajax.Tasks
{
	public class TaskNewRequest : BaseRequest<TaskNewResponse>
	{
		public Task Task { get; set; }

		/// <summary>
		/// Creates a new TaskNewRequest
		/// </summary>
		/// <param name="task">Task to create</param>
		public TaskNewRequest(Task task)
		{
			if (task.Id != null)
			{
				throw new InvalidOperationException("A new task must not have an ID");
			}

			Task = task;
		}

		public override RequestMethod Method
		{
			get { return RequestMethod.Put; }
		}

		public override string RelativeURL
		{
			get { return "/ajax/tasks?action=new"; }
		}

		public override List<Parameter> URLParameters
		{
			get
			{
				return new List<Parameter>() {
					new Parameter("folder", Task.FolderId)
				};
			}
		}

		public override string PutData
		{
			get
			{
				// Typed wrappers such as Status and Priority are marked JsonIgnore, so their
				// values travel through the numeric status and priority fields.
				return JsonWriter.Serialize(Task);
			}
		}

	}

}
