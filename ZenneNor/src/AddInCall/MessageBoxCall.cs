/*
 * Defines the JSON shape of an add-in request to show a message box and of its reply. Icon and
 * button choices travel as integers under their JSON names and are exposed as Windows Forms enums
 * through wrappers the serializer ignores. The result keeps the dialog outcome as an int in Data
 * and casts it back when read.
 */
using JsonFx.Json;
using System.Windows.Forms;

namespace ZenneNor.AddInCall {
    /// <summary>
    /// This class represents an add-in call to show a message box
    /// </summary>
    public class MessageBoxCall : AddInCall<MessageBoxCall> {
        [JsonName("caption")]
        [System.ComponentModel.DefaultValue(null)]
        public string Caption { get; set; }

        [JsonName("message")]
        [System.ComponentModel.DefaultValue(null)]
        public string Message { get; set; }

        [JsonName("icon")]
        [System.ComponentModel.DefaultValue((int) MessageBoxIcon.None)]
        public int JsonIcon { get; set; }

        [JsonIgnore]
        public MessageBoxIcon Icon {
            // Plain casts in both directions, so an integer with no matching enum member passes
            // through unchanged.
            get { return (MessageBoxIcon) JsonIcon; }
            set { JsonIcon = (int) value; }
        }

        [JsonName("buttons")]
        [System.ComponentModel.DefaultValue((int) MessageBoxButtons.OK)]
        public int JsonButtons { get; set; }

        [JsonIgnore]
        public MessageBoxButtons Buttons {
            get { return (MessageBoxButtons) JsonButtons; }
            set { JsonButtons = (int) value; }
        }

        [JsonName("modal")]
        public bool Modal { get; set; }

    }

    public class MessageBoxResult : BaseResult {

        public MessageBoxResult(DialogResult result) {
            DialogResult = result;
        }

        public override object Data { get; set; }
      
        [JsonIgnore]
        public DialogResult DialogResult {
            // Reading unboxes Data to DialogResult, which relies on Data still holding the int
            // stored by the setter.
            get { return (DialogResult) Data; }
            set { Data = (int) value; }
        }

    }
}
