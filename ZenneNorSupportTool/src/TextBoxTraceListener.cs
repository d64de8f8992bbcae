using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ZenneNor.SupportTool
{
    /// <summary>
    /// trace listener that will redirect trace output to a textbox
    /// </summary>
    public class TextBoxTraceListener : TraceListener
    {
        /// <summary>
        /// Write can be called from any thread, so text reaches the box only through this delegate
        /// on the UI thread.
        /// </summary>
        delegate void StringSendDelegate(string message);
        private TextBoxBase textBox;
        private StringSendDelegate stringSend;

        /// <summary>
        /// initializing constructor
        /// </summary>
        /// <param name="textBox">textbox to write messages to</param>
        public TextBoxTraceListener(TextBoxBase textBox)
        {
            if (null == textBox) { throw new ArgumentNullException("textBox"); }
            this.textBox = textBox;
            stringSend = new StringSendDelegate(SendString);
        }

        /// <summary>
        /// write message to trace
        /// </summary>
        /// <param name="message"></param>
        public override void Write(string message)
        {
            // BeginInvoke queues the update on the UI thread and returns at once. It needs the
            // text box's window handle to exist already.
            textBox.BeginInvoke(stringSend, new object[] { message });
        }

        /// <summary>
        /// write message ot trace and append a new line
        /// </summary>
        /// <param name="message"></param>
        public override void WriteLine(string message)
        {
            // The newline is appended before SendString cuts off the prefix, so it survives the
            // cut.
            Write(message + System.Environment.NewLine);
        }

        private void SendString(string message)
        {
            int delLength, closeBracketIndex;

            // if required allocate new "free" space
            if (textBox.MaxLength < (textBox.Text.Length + message.Length))
            {
                // delete at least 10% free, move to beginning 
                delLength = message.Length + (textBox.MaxLength / 10);
                // If freeing room would take the whole box, the box is cleared. Otherwise the
                // oldest delLength characters are dropped. Example: MaxLength 1000 and a 100-char
                // message give delLength 100 + 100 = 200.
                if (delLength >= textBox.MaxLength)
                {
                    // simple complete reset
                    textBox.Clear();
                }
                else if (delLength < textBox.TextLength)
                {
                    // substring current text
                    textBox.Text = textBox.Text.Substring(delLength);
                }
            }
            // remove time stamps etc.
            closeBracketIndex = message.IndexOf(']');
            // Only text from two characters past the first ']' is shown, so "[12:00:01] Foo"
            // becomes "Foo". A message with no ']' after its first character is dropped.
            if (0 < closeBracketIndex)
            {
                textBox.AppendText(message.Substring(Math.Min(closeBracketIndex + 2, message.Length)));
            }
        }
    }
}
