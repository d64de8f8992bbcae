/*
 * Lets the user pick address-book entries into a second list. The upper list is a virtual-mode
 * view of every entry in GlobalAddressBook. Its rows are built only when asked for and kept in
 * itemCache. Add copies the selected users and distribution lists into the ordinary listViewTemp,
 * skipping any entry whose ID is already there, and Remove deletes rows from it. After the dialog
 * closes, the caller reads SelectedItems. Virtual row i always stands for address-book entry i +
 * 1, so row 0 is entry 1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Office.Interop.Outlook;

namespace ZenneNor.Forms
{


 public class SelectUsersDialog : OXDialogBase
  {
    #region Private constants
   #endregion

    #region Private Variables

    /// <summary>
    /// One slot per address-book entry, indexed by virtual row; a null slot has not been built yet.
    /// It is allocated on Load with the same count as VirtualListSize.
    /// </summary>
    private System.Windows.Forms.ListViewItem[] itemCache;

    #endregion
        
    #region Public Properties

    /// <summary>
    /// Builds a new list on every read from the rows currently in listViewTemp, wrapping each row's
    /// AddressEntry tag; rows without one are skipped. The order follows listViewTemp's ascending
    /// sort.
    /// </summary>
    public List<UserListViewItem> SelectedItems
    {
      get
      {
        List<UserListViewItem> list = new List<UserListViewItem>();
        AddressEntry addressEntry;
        foreach (ListViewItem item in this.listViewTemp.Items)
        {
          addressEntry = item.Tag as AddressEntry;
          if (addressEntry != null)
            list.Add(new UserListViewItem(addressEntry));
        }
        return list;
      }
    }
    #endregion
    
    #region Constructors
		public SelectUsersDialog()
    {
      InitializeComponent();

      this.listViewUsers.SmallImageList = UserListViewItem.ImageListIcons;
      // The designer adds exactly two groups, so indices 0 and 1 are the users and groups headers.
      this.listViewUsers.Groups[0].Header = ZenneNor.Properties.Resources.ListViewGroupUsers;
      this.listViewUsers.Groups[1].Header = ZenneNor.Properties.Resources.ListViewGroupGroups;

      this.listViewTemp.SmallImageList = UserListViewItem.ImageListIcons;
    }
    #endregion

    #region Event Handling

    private void OnSelectUsersDialogLoad(object sender, EventArgs e)
    {
      // Mono refuses Items.Clear on a virtual-mode list; a new dialog's list is empty anyway.
      if (!this.listViewUsers.VirtualMode)
        this.listViewUsers.Items.Clear();
      // The virtual list size fixes how many rows the list view will ask for; it must equal the
      // address book count or lookups run past the cache.
      // The cache comes first: Mono's list asks for its items as soon as the size is set.
      this.itemCache = new ListViewItem[GlobalAddressBook.Instance.Count];
      this.listViewUsers.VirtualListSize = GlobalAddressBook.Instance.Count;

      // Both columns get half the list width less 20 pixels; a 400-pixel list gives 180 each.
      this.listViewUsers.Columns[0].Width = this.listViewUsers.Columns[1].Width = this.listViewUsers.Width / 2 - 20;
      // Calling the selection handlers directly sets the starting Enabled state of the Remove and
      // Add buttons.
      OnListViewTempSelectedIndexChanged(this.listViewTemp, null);
      OnListViewUsersSelectedIndexChanged(this.listViewUsers, null);
    }

    private void OnButtonAddClick(object sender, EventArgs e)
    {
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      try
      {
        // A virtual list exposes its selection only as indices, so each row has to be fetched by
        // index.
        System.Windows.Forms.ListView.SelectedIndexCollection indices = this.listViewUsers.SelectedIndices;
        if (indices == null || 1 > indices.Count)
          return;
        RetrieveVirtualItemEventArgs retrieveVirtualItemEventArgs;
        ListViewItem item;
        AddressEntry addressEntry;
        foreach (int index in indices)
        {
          retrieveVirtualItemEventArgs = new RetrieveVirtualItemEventArgs(index);
          // Going through the retrieve handler reuses the cached row, or builds and caches it on a
          // miss.
          this.listViewUsers_RetrieveVirtualItem(null, retrieveVirtualItemEventArgs);
          item = retrieveVirtualItemEventArgs.Item;
          if (item != null)
          {
            addressEntry = item.Tag as AddressEntry;
            // Entries of any other display type are shown greyed but are never added.
            if (addressEntry != null && (addressEntry.DisplayType == OlDisplayType.olUser || OlDisplayType.olDistList == addressEntry.DisplayType))
            {
              // Linear scan comparing IDs keeps listViewTemp free of duplicates; each added entry
              // costs one pass over its rows.
              bool flag = false;
              foreach (ListViewItem listViewItem in this.listViewTemp.Items)
              {
                AddressEntry tag = listViewItem.Tag as AddressEntry;
                if (tag != null && tag.ID == addressEntry.ID)
                {
                  flag = true;
                  break;
                }
              }
              if (!flag)
                this.listViewTemp.Items.Add(this.CreateItem(addressEntry));
            }
          }
        }
        this.listViewTemp.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        this.listViewTemp.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
      }
      finally
      {
        // Runs even on the early return for an empty selection, so the wait cursor never stays.
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
      }
    }

    private void OnListViewUsersSelectedIndexChanged(object sender, EventArgs e)
    {
      System.Windows.Forms.ListView.SelectedIndexCollection indices = this.listViewUsers.SelectedIndices;
      this.buttonAdd.Enabled = indices != null && 0 < indices.Count;
    }

    /// <summary>
    /// In virtual mode, range selections raise this event and not SelectedIndexChanged, so the Add
    /// button state is refreshed here too.
    /// </summary>
    private void listViewUsers_VirtualItemsSelectionRangeChanged(object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e)
    {
      OnListViewUsersSelectedIndexChanged(sender, null);
    }

    private void OnButtonRemoveClick(object sender, EventArgs e)
    {
      System.Windows.Forms.ListView.SelectedListViewItemCollection selectedItems = this.listViewTemp.SelectedItems;
      if (selectedItems != null && 0 < selectedItems.Count)
      {
        foreach (ListViewItem item in selectedItems)
          this.listViewTemp.Items.Remove(item);
        this.listViewTemp.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        this.listViewTemp.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        // Removing rows clears their selection, so the Remove button state is updated.
        OnListViewTempSelectedIndexChanged(null, null);
      }
    }

    private void OnListViewTempSelectedIndexChanged(object sender, EventArgs e)
    {
      System.Windows.Forms.ListView.SelectedListViewItemCollection selectedItems = this.listViewTemp.SelectedItems;
      this.buttonRemove.Enabled = selectedItems != null && 0 < selectedItems.Count;
    }

    private void OnButtonOKClick(object sender, EventArgs e)
    {
      // DialogResult is set before Close so that ShowDialog returns this value.
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
      Close();
    }

    private void OnListViewUsersDoubleClick(object sender, EventArgs e)
    {
      OnButtonAddClick(sender, e);
    }

    private void OnButtonCancelClick(object sender, EventArgs e)
    {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// Serves a row from itemCache, building and storing it on a miss. If no address-book entry
    /// exists for the index, null is stored, so the next request tries again.
    /// </summary>
    private void listViewUsers_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
      e.Item = itemCache[e.ItemIndex];
      if (e.Item == null)
      {
        //a cache miss, so create a new ListViewItem and pass it back
        e.Item = this.CreateItem(e.ItemIndex);
        itemCache[e.ItemIndex] = e.Item;
      }
    }

    private ListViewItem CreateItem(int idx)
    {
      // The address book is indexed from 1, and the row index from 0. Returns null when GetEntry
      // finds nothing.
      AddressEntry addressEntry = GlobalAddressBook.Instance.GetEntry(idx + 1);
      if (addressEntry != null)
        return this.CreateItem(addressEntry);
      return null;
    }

    private ListViewItem CreateItem(AddressEntry addressEntry)
    {
      // Subitems are name then address, matching the two columns. Tag keeps the entry for Add and
      // SelectedItems.
      ListViewItem listViewItem = new ListViewItem(new string[]{addressEntry.Name, addressEntry.Address});
      listViewItem.Tag = addressEntry;
      // Image 0 marks a user and image 1 a distribution list. Any other type gets image 2 and grey
      // text, matching the types Add refuses.
      if (addressEntry.DisplayType == OlDisplayType.olUser)
        listViewItem.ImageIndex = 0;
      else if (OlDisplayType.olDistList == addressEntry.DisplayType)
        listViewItem.ImageIndex = 1;
      else
      {
        listViewItem.ImageIndex = 2;
        listViewItem.ForeColor = SystemColors.GrayText;
      }
      return listViewItem;
    }

    /// <summary>
    /// Prefills the missing slots of the range the list is about to show, so the retrieve calls
    /// that follow hit the cache.
    /// </summary>
    private void listViewUsers_CacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
    {
      //check if any of the required items are already in the cache, if not create them
      for (int i = e.StartIndex; i < e.EndIndex; i++)
      {
        if (this.itemCache[i] == null)
          this.itemCache[i] = this.CreateItem(i);
      }
    }

    private void listViewUsers_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
    {
      // FindEntryWithPrefix gives a 1-based position, and 0 or less means no match, leaving
      // e.Index untouched. For example, a result of 5 selects row 4.
      int num = GlobalAddressBook.Instance.FindEntryWithPrefix(e.Text);
      if (0 >= num)
        return;
      e.Index = num - 1;
    }

    private void textBox1_TextChanged(object sender, EventArgs e)
    {
      // A prefix search from row 0. On a virtual list it is answered by
      // listViewUsers_SearchForVirtualItem. The match is scrolled into view and selected, which in
      // turn updates the Add button.
      ListViewItem listViewItem = this.listViewUsers.FindItemWithText(this.textBoxSearch.Text, false, 0, true);
      if (listViewItem == null)
        return;
      listViewItem.EnsureVisible();
      listViewItem.Selected = true;
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    #region Designer generated code
		private void InitializeComponent()
    {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectUsersDialog));
			this.listViewUsers = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderEMail = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.listViewTemp = new System.Windows.Forms.ListView();
			this.columnHeaderTempName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderTempEMail = new System.Windows.Forms.ColumnHeader();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.textBoxSearch = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			resources.ApplyResources(this.panelTop, "panelTop");
			// 
			// labelHorizLine
			// 
			resources.ApplyResources(this.labelHorizLine, "labelHorizLine");
			// 
			// labelHorizLine2
			// 
			resources.ApplyResources(this.labelHorizLine2, "labelHorizLine2");
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Click += new System.EventHandler(this.OnButtonCancelClick);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Click += new System.EventHandler(this.OnButtonOKClick);
			// 
			// labelHeader
			// 
			resources.ApplyResources(this.labelHeader, "labelHeader");
			// 
			// labelSubHeader
			// 
			resources.ApplyResources(this.labelSubHeader, "labelSubHeader");
			// 
			// listViewUsers
			// 
			resources.ApplyResources(this.listViewUsers, "listViewUsers");
			this.listViewUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderEMail});
			this.listViewUsers.FullRowSelect = true;
			this.listViewUsers.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewUsers.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewUsers.Groups1")))});
			this.listViewUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listViewUsers.HideSelection = false;
			this.listViewUsers.Name = "listViewUsers";
			this.listViewUsers.ShowItemToolTips = true;
			this.listViewUsers.UseCompatibleStateImageBehavior = false;
			this.listViewUsers.View = System.Windows.Forms.View.Details;
			this.listViewUsers.VirtualMode = true;
			this.listViewUsers.SearchForVirtualItem += new System.Windows.Forms.SearchForVirtualItemEventHandler(this.listViewUsers_SearchForVirtualItem);
			this.listViewUsers.VirtualItemsSelectionRangeChanged += new System.Windows.Forms.ListViewVirtualItemsSelectionRangeChangedEventHandler(this.listViewUsers_VirtualItemsSelectionRangeChanged);
			this.listViewUsers.SelectedIndexChanged += new System.EventHandler(this.OnListViewUsersSelectedIndexChanged);
			this.listViewUsers.DoubleClick += new System.EventHandler(this.OnListViewUsersDoubleClick);
			this.listViewUsers.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listViewUsers_RetrieveVirtualItem);
			this.listViewUsers.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler(this.listViewUsers_CacheVirtualItems);
			// 
			// columnHeaderName
			// 
			resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
			// 
			// columnHeaderEMail
			// 
			resources.ApplyResources(this.columnHeaderEMail, "columnHeaderEMail");
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// listViewTemp
			// 
			resources.ApplyResources(this.listViewTemp, "listViewTemp");
			this.listViewTemp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderTempName,
            this.columnHeaderTempEMail});
			this.listViewTemp.FullRowSelect = true;
			this.listViewTemp.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewTemp.HideSelection = false;
			this.listViewTemp.Name = "listViewTemp";
			this.listViewTemp.ShowGroups = false;
			this.listViewTemp.ShowItemToolTips = true;
			this.listViewTemp.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewTemp.UseCompatibleStateImageBehavior = false;
			this.listViewTemp.View = System.Windows.Forms.View.Details;
			this.listViewTemp.SelectedIndexChanged += new System.EventHandler(this.OnListViewTempSelectedIndexChanged);
			// 
			// columnHeaderTempName
			// 
			resources.ApplyResources(this.columnHeaderTempName, "columnHeaderTempName");
			// 
			// columnHeaderTempEMail
			// 
			resources.ApplyResources(this.columnHeaderTempEMail, "columnHeaderTempEMail");
			// 
			// buttonAdd
			// 
			resources.ApplyResources(this.buttonAdd, "buttonAdd");
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.OnButtonAddClick);
			// 
			// buttonRemove
			// 
			resources.ApplyResources(this.buttonRemove, "buttonRemove");
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new System.EventHandler(this.OnButtonRemoveClick);
			// 
			// textBoxSearch
			// 
			resources.ApplyResources(this.textBoxSearch, "textBoxSearch");
			this.textBoxSearch.Name = "textBoxSearch";
			this.textBoxSearch.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// SelectUsersDialog
			// 
			this.AcceptButton = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = null;
			this.Controls.Add(this.listViewUsers);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.listViewTemp);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.textBoxSearch);
			this.Controls.Add(this.label2);
			this.Name = "SelectUsersDialog";
			this.Load += new System.EventHandler(this.OnSelectUsersDialogLoad);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.textBoxSearch, 0);
			this.Controls.SetChildIndex(this.buttonRemove, 0);
			this.Controls.SetChildIndex(this.listViewTemp, 0);
			this.Controls.SetChildIndex(this.buttonAdd, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.listViewUsers, 0);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.Controls.SetChildIndex(this.labelHorizLine, 0);
			this.Controls.SetChildIndex(this.labelHorizLine2, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.panelTop.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
        }
		#endregion

    #region Private Variables
    /// <summary>
    /// May stay null, which is why Dispose checks it first.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ListView listViewUsers;
    private System.Windows.Forms.ColumnHeader columnHeaderName;
    private System.Windows.Forms.ColumnHeader columnHeaderEMail;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ListView listViewTemp;
    private System.Windows.Forms.Button buttonAdd;
    private System.Windows.Forms.Button buttonRemove;
    private System.Windows.Forms.ColumnHeader columnHeaderTempName;
    private System.Windows.Forms.ColumnHeader columnHeaderTempEMail;
    private System.Windows.Forms.TextBox textBoxSearch;
    private System.Windows.Forms.Label label2;
    #endregion
  }
}
