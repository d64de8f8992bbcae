/*
 * Exposes one public method per item event of ItemEvents_10Ex, each forwarding its arguments to
 * the matching delegate field when that field is set. The delegates are public fields, so code
 * that creates the object assigns the handlers it wants, and events with no handler are ignored.
 * Methods with a ref bool parameter pass it by reference, so a value a handler writes is what the
 * caller of the method reads afterwards. Nothing in the class orders the calls or keeps state
 * between them beyond the assigned fields.
 */
namespace Microsoft.Office.Interop.Outlook {
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM callers
    /// reach this object only through the interfaces it implements; FHidden marks the type as
    /// hidden in its type library.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class ItemEvents_10_SinkHelperEx : ItemEvents_10Ex {
        
        public int m_dwCookie;
        
        /// <summary>
        /// Each delegate field serves exactly one forwarding method below; if a multicast delegate
        /// is assigned, invoking it calls every target in order.
        /// </summary>
        public ItemEvents_10_BeforeCheckNamesEventHandler m_BeforeCheckNamesDelegate;
        
        public ItemEvents_10_CustomPropertyChangeEventHandler m_CustomPropertyChangeDelegate;
        
        public ItemEvents_10_AttachmentAddEventHandler m_AttachmentAddDelegate;
        
        public ItemEvents_10_BeforeAttachmentSaveEventHandler m_BeforeAttachmentSaveDelegate;
        
        public ItemEvents_10_AttachmentReadEventHandler m_AttachmentReadDelegate;
        
        public ItemEvents_10_CustomActionEventHandler m_CustomActionDelegate;
        
        public ItemEvents_10_PropertyChangeEventHandler m_PropertyChangeDelegate;
        
        public ItemEvents_10_ReadEventHandler m_ReadDelegate;

        public ItemEvents_10_CloseEventHandler m_CloseDelegate; 

        public ItemEvents_10_WriteEventHandler m_WriteDelegate;
        
        public ItemEvents_10_OpenEventHandler m_OpenDelegate;
        
        public ItemEvents_10_ForwardEventHandler m_ForwardDelegate;
        
        public ItemEvents_10_SendEventHandler m_SendDelegate;
        
        public ItemEvents_10_ReplyEventHandler m_ReplyDelegate;
        
        public ItemEvents_10_ReplyAllEventHandler m_ReplyAllDelegate;
        
        public ItemEvents_10_BeforeDeleteEventHandler m_BeforeDeleteDelegate;
        
        /// <summary>
        /// Being internal, instances can be created only from within the same assembly; every
        /// delegate field starts null, so each method is a no-op until a handler is assigned.
        /// </summary>
        internal ItemEvents_10_SinkHelperEx() {
        }
        
        /// <summary>
        /// If no handler is set, flagRef1 comes back to the caller unchanged; otherwise whatever
        /// the handler stores in it is returned through the reference.
        /// </summary>
        public void BeforeCheckNames(ref bool flagRef1) {
            if ((this.m_BeforeCheckNamesDelegate != null)) {
                this.m_BeforeCheckNamesDelegate(ref flagRef1);
            }
        }
        
        public void CustomPropertyChange(string text1) {
            if ((this.m_CustomPropertyChangeDelegate != null)) {
                this.m_CustomPropertyChangeDelegate(text1);
            }
        }
        
        public void AttachmentAdd(Attachment attachment1) {
            if ((this.m_AttachmentAddDelegate != null)) {
                this.m_AttachmentAddDelegate(attachment1);
            }
        }
        
        public void BeforeAttachmentSave(Attachment attachment1, ref bool flagRef1) {
            if ((this.m_BeforeAttachmentSaveDelegate != null)) {
                this.m_BeforeAttachmentSaveDelegate(attachment1, ref flagRef1);
            }
        }
        
        public void AttachmentRead(Attachment attachment1) {
            if ((this.m_AttachmentReadDelegate != null)) {
                this.m_AttachmentReadDelegate(attachment1);
            }
        }
        
        /// <summary>
        /// Both object arguments are passed through as received, without checks or conversion.
        /// </summary>
        public void CustomAction(object obj1, object obj2, ref bool flagRef1) {
            if ((this.m_CustomActionDelegate != null)) {
                this.m_CustomActionDelegate(obj1, obj2, ref flagRef1);
            }
        }
        
        public void PropertyChange(string text1) {
            if ((this.m_PropertyChangeDelegate != null)) {
                this.m_PropertyChangeDelegate(text1);
            }
        }
        
        /// <summary>
        /// Read has no arguments, so the handler gets nothing but the call itself.
        /// </summary>
        public void Read() {
            if ((this.m_ReadDelegate != null)) {
                this.m_ReadDelegate();
            }
        }

        public void Close(ref bool flagRef1) {
            if ((this.m_CloseDelegate != null)) {
                this.m_CloseDelegate(ref flagRef1);
            }
        }
        
        public void Write(ref bool flagRef1) {
            if ((this.m_WriteDelegate != null)) {
                this.m_WriteDelegate(ref flagRef1);
            }
        }
        
        public void Open(ref bool flagRef1) {
            if ((this.m_OpenDelegate != null)) {
                this.m_OpenDelegate(ref flagRef1);
            }
        }
        
        public void Forward(object obj1, ref bool flagRef1) {
            if ((this.m_ForwardDelegate != null)) {
                this.m_ForwardDelegate(obj1, ref flagRef1);
            }
        }
        
        public void Send(ref bool flagRef1) {
            if ((this.m_SendDelegate != null)) {
                this.m_SendDelegate(ref flagRef1);
            }
        }
        
        public void Reply(object obj1, ref bool flagRef1) {
            if ((this.m_ReplyDelegate != null)) {
                this.m_ReplyDelegate(obj1, ref flagRef1);
            }
        }
        
        public void ReplyAll(object obj1, ref bool flagRef1) {
            if ((this.m_ReplyAllDelegate != null)) {
                this.m_ReplyAllDelegate(obj1, ref flagRef1);
            }
        }
        
        /// <summary>
        /// With several handlers combined in one delegate, each sees the flag value left by the one
        /// before it, and the caller receives the value set by the last.
        /// </summary>
        public void BeforeDelete(object obj1, ref bool flagRef1) {
            if ((this.m_BeforeDeleteDelegate != null)) {
                this.m_BeforeDeleteDelegate(obj1, ref flagRef1);
            }

        }
    }
}
