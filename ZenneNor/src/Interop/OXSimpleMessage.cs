namespace ZenneNor.Interop {
    /// <summary>
    /// A wrapper class for IOXSimpleMessage instances
    /// </summary>
    public class OXSimpleMessage {

        /// <summary>
        /// PR_SENT_REPRESENTING_ENTRYID, _NAME, _SEARCH_KEY, _ADDRTYPE and _EMAIL_ADDRESS: on whose
        /// behalf the message is sent.
        /// </summary>
        private static readonly uint[] SENT_PROPERTIES = { 0x00410102, 0x0042001F, 0x003B0102, 0x0064001F, 0x0065001F };

        private readonly SYTENOR.IOXSimpleMessage message;

        public OXSimpleMessage(SYTENOR.IOXSimpleMessage message) {
            this.message = message;
        }

        /// <summary>
        /// Removes the sent-on-behalf properties, so the message goes out with the default alias.
        /// </summary>
        public void ClearSentProperties() {
            foreach (uint tag in SENT_PROPERTIES) {
                message.DeleteProp(tag);
            }
        }
    }
}
