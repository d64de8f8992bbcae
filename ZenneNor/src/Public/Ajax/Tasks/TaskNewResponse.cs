/*
 * Models the JSON reply to the task-creation request, whose "data" object carries the new task's
 * "id".
 */
using ZenneNor.Public.Ajax.Common;
using JsonFx.Json;
using System.ComponentModel;

namespace ZenneNor.Public.Ajax.Tasks
{
    public class TaskNewResponse : BaseResponse
    {
        public class TaskData
        {
            [DefaultValue(null)]
            [JsonName("id")]
            public string Id { get; set; }

            /// <summary>
            /// Returns Id unchanged, so it is null when the reply has no id.
            /// </summary>
            public override string ToString()
            {
                return Id;
            }
        }

        [JsonName("data")]
        public TaskData Data { get; set; }
    }
}
