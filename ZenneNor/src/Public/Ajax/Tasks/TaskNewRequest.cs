using ZenneNor.Public.Ajax.Common;
using ZenneNor.Public.Ajax.Tasks;
using JsonFx.Json;
using System.Collections.Generic;
using System;

namespace ZenneNor.Public.Ajax.Tasks
{
    /// <summary>
    /// Creates a task on the server. The target folder goes in the query string and the task fields
    /// go in the PUT body.
    /// </summary>
    public class TaskNewRequest : BaseRequest<TaskNewResponse>
    {
        public Task Task { get; set; }

        /// <summary>
        /// Initializes a new TaskNewRequest to create a new task
        /// </summary>
        /// <param name="task">Task has to have a FolderID, all other IDs have to be null</param>
        public TaskNewRequest(Task task)
        {
            // A null task throws NullReferenceException here. The server assigns the ID, which
            // comes back in TaskNewResponse.Data.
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
                return new List<Parameter> {
                    new Parameter("folder", Task.FolderId)
                };
            }
        }

        public override string PutData
        {
            // JsonFx writes members under their JsonName keys and leaves out those marked
            // JsonIgnore.
            get { return JsonWriter.Serialize(Task); }
        }
    }
}
