namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Exposes the folder's BeforeFolderMove and BeforeItemMove over IConnectionPoint, as
    /// ItemEvents_10_EventProviderEx does for items, with one sink advised on the first add and
    /// unadvised when the last handler is removed.
    /// </summary>
    internal sealed class MAPIFolderEvents_12_EventProviderEx : MAPIFolderEvents_12_Event
    {
        IConnectionPointContainer m_ConnectionPointContainer;
        IConnectionPoint m_ConnectionPoint;
        MAPIFolderEvents_12_SinkHelperEx m_Sink = new MAPIFolderEvents_12_SinkHelperEx();

        public MAPIFolderEvents_12_EventProviderEx(MAPIFolder folder)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)folder;
        }

        void Init()
        {
            if (this.m_ConnectionPoint != null) return;
            Guid IID_MAPIFolderEvents_12 = typeof(MAPIFolderEvents_12Ex).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref IID_MAPIFolderEvents_12, out this.m_ConnectionPoint);
            this.m_ConnectionPoint.Advise(this.m_Sink, out this.m_Sink.m_dwCookie);
        }

        void Release()
        {
            if (this.m_ConnectionPoint == null || this.m_Sink.m_BeforeFolderMoveDelegate != null || this.m_Sink.m_BeforeItemMoveDelegate != null) return;
            this.m_ConnectionPoint.Unadvise(this.m_Sink.m_dwCookie);
            this.m_ConnectionPoint = null;
        }

        public event MAPIFolderEvents_12_BeforeFolderMoveEventHandler BeforeFolderMove
        {
            add { this.Init(); this.m_Sink.m_BeforeFolderMoveDelegate += value; }
            remove { this.m_Sink.m_BeforeFolderMoveDelegate -= value; this.Release(); }
        }

        public event MAPIFolderEvents_12_BeforeItemMoveEventHandler BeforeItemMove
        {
            add { this.Init(); this.m_Sink.m_BeforeItemMoveDelegate += value; }
            remove { this.m_Sink.m_BeforeItemMoveDelegate -= value; this.Release(); }
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class MAPIFolderEvents_12_SinkHelperEx : MAPIFolderEvents_12Ex
    {
        public int m_dwCookie;
        public MAPIFolderEvents_12_BeforeFolderMoveEventHandler m_BeforeFolderMoveDelegate;
        public MAPIFolderEvents_12_BeforeItemMoveEventHandler m_BeforeItemMoveDelegate;

        internal MAPIFolderEvents_12_SinkHelperEx()
        {
        }

        public void BeforeFolderMove(MAPIFolder MoveTo, ref bool Cancel)
        {
            if (this.m_BeforeFolderMoveDelegate != null) this.m_BeforeFolderMoveDelegate(MoveTo, ref Cancel);
        }

        public void BeforeItemMove(object Item, MAPIFolder MoveTo, ref bool Cancel)
        {
            if (this.m_BeforeItemMoveDelegate != null) this.m_BeforeItemMoveDelegate(Item, MoveTo, ref Cancel);
        }
    }

    [Guid("000630F7-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface MAPIFolderEvents_12Ex
    {
        [DispId(0xFBA8)] void BeforeFolderMove(MAPIFolder MoveTo, ref bool Cancel);
        [DispId(0xFBA9)] void BeforeItemMove(object Item, MAPIFolder MoveTo, ref bool Cancel);
    }
}
