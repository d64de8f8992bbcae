namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The item's event dispinterface as ItemEvents_10_SinkHelperEx implements it; the connection
    /// point calls these methods by their DISPIDs.
    /// </summary>
    [Guid("0006302B-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ItemEvents_10Ex
    {
        [DispId(0xF003)] void Open(ref bool Cancel);
        [DispId(0xF006)] void CustomAction(object Action, object Response, ref bool Cancel);
        [DispId(0xF008)] void CustomPropertyChange(string Name);
        [DispId(0xF468)] void Forward(object Forward, ref bool Cancel);
        [DispId(0xF004)] void Close(ref bool Cancel);
        [DispId(0xF009)] void PropertyChange(string Name);
        [DispId(0xF001)] void Read();
        [DispId(0xF466)] void Reply(object Response, ref bool Cancel);
        [DispId(0xF467)] void ReplyAll(object Response, ref bool Cancel);
        [DispId(0xF005)] void Send(ref bool Cancel);
        [DispId(0xF002)] void Write(ref bool Cancel);
        [DispId(0xF00A)] void BeforeCheckNames(ref bool Cancel);
        [DispId(0xF00B)] void AttachmentAdd(Attachment Attachment);
        [DispId(0xF00C)] void AttachmentRead(Attachment Attachment);
        [DispId(0xF00D)] void BeforeAttachmentSave(Attachment Attachment, ref bool Cancel);
        [DispId(0xFA75)] void BeforeDelete(object Item, ref bool Cancel);
    }
}
