/*
 * Shows the server's mail filter rules in a checked list and lets the user add, edit, delete,
 * enable or disable and reorder them locally, sending the changes to the server only when OK is
 * clicked. Loading fills the list; edits set a rule's Changed flag, deletions are held in a
 * pending list and moves set a flag. On save, rules are created or updated first, then deletions
 * are sent, then the new order. A failing server call is shown to the user and the save goes on
 * with the next step.
 */
using ZenneNor.Public;
using ZenneNor.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace ZenneNor.Forms
{
	public class MailFilterDialog : OXDialogBase
	{
		/// <summary>
		/// Set by MoveItem; SaveMailFilter sends a reorder request only when this is true.
		/// </summary>
		private bool           orderChanged;
		/// <summary>
		/// Set in LoadMailFilter when the server returned at least one rule.
		/// </summary>
		private bool           alreadyHadRules;
		/// <summary>
		/// Rules removed from the list, kept until SaveMailFilter deletes their server copies.
		/// </summary>
		private List<Public.Ajax.MailFilter.MailFilterRule>  deletedRules = new List<Public.Ajax.MailFilter.MailFilterRule>();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonNew;
		private System.Windows.Forms.Button buttonEdit;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonUp;
		private System.Windows.Forms.Button buttonDown;
		private System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
		private System.Windows.Forms.ToolStripPanel TopToolStripPanel;
		private System.Windows.Forms.ToolStripPanel RightToolStripPanel;
		private System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
		private System.Windows.Forms.ToolStripContentPanel ContentPanel;
		private System.Windows.Forms.Button buttonTop;
		private System.Windows.Forms.Button buttonBottom;
		private System.Windows.Forms.ToolTip toolTip;
		private CheckedListBoxEx checkedListBoxFilters;

		/// <summary>
		/// Unwraps the selected list entry to its rule; null when nothing is selected.
		/// </summary>
		private Public.Ajax.MailFilter.MailFilterRule SelectedRule
		{
			get
			{
				if (null != checkedListBoxFilters.SelectedItem)
					return (checkedListBoxFilters.SelectedItem as CheckedListBoxEx.CheckedListBoxItem).Item as Public.Ajax.MailFilter.MailFilterRule;
				return null;
			}
		}
		

		public MailFilterDialog()
		{
			this.InitializeComponent();
			buttonTop.Image =    Utils.GetImage("move_top.png");
			buttonUp.Image =     Utils.GetImage("move_up.png");
			buttonDown.Image =   Utils.GetImage("move_down.png");
			buttonBottom.Image = Utils.GetImage("move_bottom.png");
		}
		

		/// <summary>
		/// Clears the list before filling it, so a null or empty result leaves it empty; each
		/// entry's check box starts from the rule's Active value.
		/// </summary>
		private void LoadMailFilter()
		{
			Public.Ajax.MailFilter.MailFilterRule[] rules = Public.HttpAPI.GetMailFilterRules();
			checkedListBoxFilters.Items.Clear();
			if ( ( null != rules ) && ( 0 < rules.Length ) )
			{
				alreadyHadRules = true;
				foreach ( Public.Ajax.MailFilter.MailFilterRule rule in rules )
					checkedListBoxFilters.Items.Add(new CheckedListBoxEx.CheckedListBoxItem(rule, !IsVacationNotice(rule)), rule.Active);
			}
		}


		private void SaveMailFilter()
		{
			// Search new and changed rules
			for (int i = 0, cnt = checkedListBoxFilters.Items.Count; i < cnt; i++)
			{
				Public.Ajax.MailFilter.MailFilterRule  rule = (checkedListBoxFilters.Items[i] as CheckedListBoxEx.CheckedListBoxItem).Item as Public.Ajax.MailFilter.MailFilterRule;
				// Only a real difference between check box and Active marks the rule Changed, so
				// ticking a box off and on again causes no update.
				if ( rule.Active != checkedListBoxFilters.GetItemChecked(i) )
				{
					rule.Active = checkedListBoxFilters.GetItemChecked(i);
					rule.Changed = true;
				}
				// An Id of int.MinValue means the rule has no server copy yet, so it is created;
				// the returned Id replaces it so the reorder step below can send it.
				if ( int.MinValue == rule.Id )
				{
					try
					{
						rule.Id = HttpAPI.CreateMailFilterRule(rule);
					}
					catch(Exception ex)
					{
						Utils.ShowException(ex);
					}
				}
				else if ( rule.Changed )
				{
					try
					{
						HttpAPI.UpdateMailFilterRule(rule);
					}
					catch(Exception ex)
					{
						Utils.ShowException(ex);
					}
				}
			}
			// Delete removed rules
			if ( null != deletedRules && 0 < deletedRules.Count )
			{
				foreach ( Public.Ajax.MailFilter.MailFilterRule rule in deletedRules )
				{
					// A rule added and deleted in the same session has no server copy, so nothing
					// is sent for it.
					if ( int.MinValue != rule.Id ) // never created on the server
						try
						{
							HttpAPI.DeleteMailFilterRule(rule.Id);
						}
						catch(Exception ex)
						{
							Utils.ShowException(ex);
						}
				}
			}
			// Reorder
			if ( orderChanged )
			{
				// Ids in list order from top to bottom; for example, list [7, 3, 9] with 9 moved
				// to the top is sent as [9, 7, 3].
				int[]  order = new int[checkedListBoxFilters.Items.Count];
				for (int i = 0, cnt = checkedListBoxFilters.Items.Count; i < cnt; i++)
				{
					Public.Ajax.MailFilter.MailFilterRule  rule = (checkedListBoxFilters.Items[i] as CheckedListBoxEx.CheckedListBoxItem).Item as Public.Ajax.MailFilter.MailFilterRule;
					order[i] = rule.Id;
				}
				try
				{
					HttpAPI.ReorderMailFilterRules(order);
				}
				catch(Exception ex)
				{
					Utils.ShowException(ex);
				}
			}
		}


		private void OnMailFilterDialogLoad(object sender, EventArgs e)
		{
			// The previous cursor is restored in finally, even when loading fails.
			Cursor savedCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			this.SuspendLayout();
			try
			{
				Image icon = Utils.GetImage("mailfilter16.png");
				if ( null != icon )
				{
					// The icon handle is taken from a Bitmap copy of the image, which is disposed
					// right after.
					using(Bitmap bmp = new Bitmap(icon))
						this.Icon = Icon.FromHandle(bmp.GetHicon());
				}
				LoadMailFilter();
				// Called with nothing selected after a fresh load, so Edit, Delete and all move
				// buttons start disabled.
				OnCheckedListBoxFiltersSelectedIndexChanged(null, null);
			}
			catch(Exception ex)
			{
				// Loading failures close the dialog instead of showing a list that may be
				// incomplete.
				Utils.ShowException(ex, Resources.GenericErrorMessage);
				this.Close();
			}
			finally
			{
				this.ResumeLayout();
				Cursor.Current = savedCursor;
			}
		}


		private void OnButtonOKClick(object sender, System.EventArgs e)
		{
			Cursor savedCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// SaveMailFilter catches each server call's failure itself, so the dialog closes
				// even when some changes were not saved.
				SaveMailFilter();
				this.Close();

			}
			finally
			{
				Cursor.Current = savedCursor;
			}
		}


		/// <summary>
		/// Removes the entry from the list at once, but the server copy is only deleted on save;
		/// the button states are then refreshed for the new selection.
		/// </summary>
		private void ObButtonDeleteClick(object sender, EventArgs e)
		{
			object  checkedListBoxItem = checkedListBoxFilters.SelectedItem;
			if ( null != checkedListBoxItem )
			{
				checkedListBoxFilters.Items.Remove(checkedListBoxItem);
				Public.Ajax.MailFilter.MailFilterRule  rule = (checkedListBoxItem as CheckedListBoxEx.CheckedListBoxItem).Item as Public.Ajax.MailFilter.MailFilterRule;
				deletedRules.Add(rule);
				OnCheckedListBoxFiltersSelectedIndexChanged(null, null);
			}
		}


		/// <summary>
		/// A new rule starts with one "stop" action and the default name, and is added only if the
		/// rule dialog returns OK; it is then checked, selected and marked Changed.
		/// </summary>
		private void OnButtonNewClick(object sender, EventArgs e)
		{
			MailFilterRuleDialog dlg = new MailFilterRuleDialog();
			dlg.Icon = this.Icon;
			Public.Ajax.MailFilter.MailFilterRule rule = new Public.Ajax.MailFilter.MailFilterRule();
			rule.ActionCmds = new Public.Ajax.MailFilter.MailFilterActionCommand[1];
			rule.ActionCmds[0] = new Public.Ajax.MailFilter.MailFilterActionCommand();
			rule.ActionCmds[0].Id = "stop";
			rule.RuleName = Resources.MailFilterNewRuleName;
			dlg.Rule = rule;
			if ( DialogResult.OK == dlg.ShowDialog( this ) )
			{
				dlg.Rule.Changed = true;
				int i = checkedListBoxFilters.Items.Add(new CheckedListBoxEx.CheckedListBoxItem(dlg.Rule, true), true);
				checkedListBoxFilters.SelectedIndex = i;
				OnCheckedListBoxFiltersSelectedIndexChanged(null, null);
			}
		}


		private void OnButtonEditClick(object sender, EventArgs e)
		{
			Public.Ajax.MailFilter.MailFilterRule  rule = this.SelectedRule;
			if ( null != rule )
			{
				// Vacation notices are never opened here; the Edit button is also disabled for
				// them.
				if ( IsVacationNotice(rule) )
				{
					Logger.Warning("Won't allow editing a vacation notice in mail filter dialog.");
					return;
				}
				try
				{
					MailFilterRuleDialog dlg = new MailFilterRuleDialog();
					dlg.Icon = this.Icon;
					dlg.Rule = rule;
					if ( DialogResult.OK == dlg.ShowDialog( this ) )
					{
						rule.Changed = true;
					}
				}
				catch(NotImplementedException ni)
				{
					Public.Tools.LogException( ni, "Detected unsupported mailfilter rule");
					MessageBox.Show(this, string.Format( Resources.ErrorUnsupportedMailFilterRule, rule.RuleName), ZenneNor.Configuration.Settings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}


		/// <summary>
		/// Only the first flag decides; a "vacation" flag in a later position is ignored.
		/// </summary>
		private static bool IsVacationNotice(Public.Ajax.MailFilter.MailFilterRule rule)
		{
			return ( null != rule.Flags ) && ( 0 < rule.Flags.Length ) && "vacation".Equals(rule.Flags[0]);
		}


		private static bool IsAutoforward(Public.Ajax.MailFilter.MailFilterRule rule)
		{
			return ( null != rule.Flags ) && ( 0 < rule.Flags.Length ) && "autoforward".Equals(rule.Flags[0]);
		}


		/// <summary>
		/// Top and Bottom follow Up and Down. For example, with three rules and index 0 selected,
		/// Up and Top are disabled while Down and Bottom stay enabled unless the rule is a vacation
		/// notice or an autoforward.
		/// </summary>
		private void OnCheckedListBoxFiltersSelectedIndexChanged(object sender, EventArgs e)
		{
			Public.Ajax.MailFilter.MailFilterRule  rule = this.SelectedRule;
			if ( null == rule )
			{
				buttonUp.Enabled = buttonDown.Enabled = buttonEdit.Enabled = buttonDelete.Enabled = false;
			}
			else
			{
				buttonUp.Enabled = (0 != checkedListBoxFilters.SelectedIndex) && !IsAutoforward(rule) && !IsVacationNotice(rule);
				buttonDown.Enabled = (checkedListBoxFilters.Items.Count - 1 != checkedListBoxFilters.SelectedIndex) && !IsAutoforward(rule) && !IsVacationNotice(rule);
				buttonDelete.Enabled = true;
				buttonEdit.Enabled = !IsVacationNotice(rule);
			}
			buttonTop.Enabled = buttonUp.Enabled;
			buttonBottom.Enabled = buttonDown.Enabled;
		}


		/// <summary>
		/// With no selection SelectedIndex is -1, which MoveItem rejects.
		/// </summary>
		private void OnButtonTopClick(object sender, EventArgs e)
		{
			int fromIndex = checkedListBoxFilters.SelectedIndex;
			MoveItem(fromIndex, 0);
		}


		private void OnButtonUpClick(object sender, EventArgs e)
		{
			int fromIndex = checkedListBoxFilters.SelectedIndex;
			MoveItem(fromIndex, fromIndex - 1);
		}


		private void OnButtonDownClick(object sender, EventArgs e)
		{
			int fromIndex = checkedListBoxFilters.SelectedIndex;
			MoveItem(fromIndex, fromIndex + 1);
		}


		private void OnButtonBottomClick(object sender, EventArgs e)
		{
			int fromIndex = checkedListBoxFilters.SelectedIndex;
			MoveItem(fromIndex, checkedListBoxFilters.Items.Count - 1);
		}


		/// <summary>
		/// Does nothing when either index is out of range or both are equal. For [A, B, C] moving 0
		/// to 2: removing A gives [B, C], inserting at 2 gives [B, C, A].
		/// </summary>
		private void MoveItem(int fromIdx, int toIdx)
		{
			if (   ( -1 < fromIdx ) && ( -1 < toIdx )
				&& ( checkedListBoxFilters.Items.Count > fromIdx ) && ( checkedListBoxFilters.Items.Count > toIdx )
				&& ( fromIdx != toIdx ) )
			{
				object item = checkedListBoxFilters.Items[fromIdx];
				// Check state and selection are read before removal because they are lost with the
				// removed entry.
				CheckState state = checkedListBoxFilters.GetItemCheckState(fromIdx);
				bool selected = checkedListBoxFilters.GetSelected(fromIdx);
				// remove
				checkedListBoxFilters.Items.RemoveAt(fromIdx);
				// insert
				checkedListBoxFilters.Items.Insert(toIdx, item);
				checkedListBoxFilters.SetItemCheckState(toIdx, state);
				checkedListBoxFilters.SetSelected(toIdx, selected);
				orderChanged = true;
			}
		}


		/// <summary>
		/// Disposes the designer component container, which owns the tool tip, before the base
		/// cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailFilterDialog));
			this.buttonNew = new System.Windows.Forms.Button();
			this.buttonEdit = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonUp = new System.Windows.Forms.Button();
			this.buttonDown = new System.Windows.Forms.Button();
			this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
			this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
			this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
			this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
			this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
			this.buttonTop = new System.Windows.Forms.Button();
			this.buttonBottom = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.checkedListBoxFilters = new CheckedListBoxEx();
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
			// buttonNew
			// 
			resources.ApplyResources(this.buttonNew, "buttonNew");
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.UseVisualStyleBackColor = true;
			this.buttonNew.Click += new System.EventHandler(this.OnButtonNewClick);
			// 
			// buttonEdit
			// 
			resources.ApplyResources(this.buttonEdit, "buttonEdit");
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.UseVisualStyleBackColor = true;
			this.buttonEdit.Click += new System.EventHandler(this.OnButtonEditClick);
			// 
			// buttonDelete
			// 
			resources.ApplyResources(this.buttonDelete, "buttonDelete");
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.ObButtonDeleteClick);
			// 
			// buttonUp
			// 
			resources.ApplyResources(this.buttonUp, "buttonUp");
			this.buttonUp.Name = "buttonUp";
			this.toolTip.SetToolTip(this.buttonUp, resources.GetString("buttonUp.ToolTip"));
			this.buttonUp.UseVisualStyleBackColor = true;
			this.buttonUp.Click += new System.EventHandler(this.OnButtonUpClick);
			// 
			// buttonDown
			// 
			resources.ApplyResources(this.buttonDown, "buttonDown");
			this.buttonDown.Name = "buttonDown";
			this.toolTip.SetToolTip(this.buttonDown, resources.GetString("buttonDown.ToolTip"));
			this.buttonDown.UseVisualStyleBackColor = true;
			this.buttonDown.Click += new System.EventHandler(this.OnButtonDownClick);
			// 
			// BottomToolStripPanel
			// 
			resources.ApplyResources(this.BottomToolStripPanel, "BottomToolStripPanel");
			this.BottomToolStripPanel.Name = "BottomToolStripPanel";
			this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			// 
			// TopToolStripPanel
			// 
			resources.ApplyResources(this.TopToolStripPanel, "TopToolStripPanel");
			this.TopToolStripPanel.Name = "TopToolStripPanel";
			this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			// 
			// RightToolStripPanel
			// 
			resources.ApplyResources(this.RightToolStripPanel, "RightToolStripPanel");
			this.RightToolStripPanel.Name = "RightToolStripPanel";
			this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			// 
			// LeftToolStripPanel
			// 
			resources.ApplyResources(this.LeftToolStripPanel, "LeftToolStripPanel");
			this.LeftToolStripPanel.Name = "LeftToolStripPanel";
			this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			// 
			// ContentPanel
			// 
			resources.ApplyResources(this.ContentPanel, "ContentPanel");
			// 
			// buttonTop
			// 
			resources.ApplyResources(this.buttonTop, "buttonTop");
			this.buttonTop.Name = "buttonTop";
			this.toolTip.SetToolTip(this.buttonTop, resources.GetString("buttonTop.ToolTip"));
			this.buttonTop.UseVisualStyleBackColor = true;
			this.buttonTop.Click += new System.EventHandler(this.OnButtonTopClick);
			// 
			// buttonBottom
			// 
			resources.ApplyResources(this.buttonBottom, "buttonBottom");
			this.buttonBottom.Name = "buttonBottom";
			this.toolTip.SetToolTip(this.buttonBottom, resources.GetString("buttonBottom.ToolTip"));
			this.buttonBottom.UseVisualStyleBackColor = true;
			this.buttonBottom.Click += new System.EventHandler(this.OnButtonBottomClick);
			// 
			// checkedListBoxFilters
			// 
			resources.ApplyResources(this.checkedListBoxFilters, "checkedListBoxFilters");
			this.checkedListBoxFilters.FormattingEnabled = true;
			this.checkedListBoxFilters.Name = "checkedListBoxFilters";
			this.checkedListBoxFilters.SelectedIndexChanged += new System.EventHandler(this.OnCheckedListBoxFiltersSelectedIndexChanged);
			// 
			// $this - Dialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.buttonNew);
			this.Controls.Add(this.buttonEdit);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonTop);
			this.Controls.Add(this.checkedListBoxFilters);
			this.Controls.Add(this.buttonUp);
			this.Controls.Add(this.buttonDown);
			this.Controls.Add(this.buttonBottom);
			this.Name = "MailFilterDialog";
			this.Load += new System.EventHandler(this.OnMailFilterDialogLoad);
			this.Controls.SetChildIndex(this.buttonBottom, 0);
			this.Controls.SetChildIndex(this.buttonDown, 0);
			this.Controls.SetChildIndex(this.buttonUp, 0);
			this.Controls.SetChildIndex(this.checkedListBoxFilters, 0);
			this.Controls.SetChildIndex(this.buttonTop, 0);
			this.Controls.SetChildIndex(this.buttonDelete, 0);
			this.Controls.SetChildIndex(this.buttonEdit, 0);
			this.Controls.SetChildIndex(this.buttonNew, 0);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.Controls.SetChildIndex(this.labelHorizLine, 0);
			this.Controls.SetChildIndex(this.labelHorizLine2, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.panelTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
