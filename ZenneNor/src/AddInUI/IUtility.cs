/*
 * Declares the contracts between the Outlook add-in and its user interface: commands that a ribbon
 * control shows and runs, a UI object that answers Office ribbon callbacks, status text, balloon
 * tips and dialog requests, and handlers for error dialogs. Each ribbon callback receives the
 * IRibbonControl that asked, so one implementation can serve many controls.
 */
using Office = Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using ZenneNor.AddInCall;
using Microsoft.Office.Core;
using System.Windows.Forms;

namespace ZenneNor.AddInUI
{
    public interface IAddInCommand
    {
        string MenuLabel { get; }
		string Label { get; }
		string Screentip { get; }
		string Supertip { get; }
		bool Enabled { get; }
		bool Visible { get; }
        /// <summary>
        /// Must be a PictureDisp
        /// </summary>
		stdole.IPictureDisp Image { get; }
        /// <summary>
        /// The owner window becomes the parent of any dialog the command opens.
        /// </summary>
        void Invoke(IWin32Window owner);
    }

    public interface IAddInUI
    {
		void SetStatusMessage(string message);

		void Init(Explorer explorer, bool disabled);
		void Init();
        void Shutdown();
        
        /// <summary>
        /// Both take their arguments as one JSON string and return a string.
        /// </summary>
        string ShowErrorDialog(string jsonArg);
        string ShowMessageBox(string jsonArg);
        void AddPropertyPages(PropertyPages pages, MAPIFolder folder);

		string GetCustomUI(string RibbonID);

		void OnAction(Office.IRibbonControl control);
		/// <summary>
		/// cancelDefault is passed by reference so the handler can set it to suppress the built-in
		/// Office action.
		/// </summary>
		void OnToggleAction(Office.IRibbonControl control, bool pressed, ref bool cancelDefault);
		bool GetVisible(Office.IRibbonControl control);
		bool GetEnabled(Office.IRibbonControl control);
		void OnLoad(Office.IRibbonUI ribbonUI);
		stdole.IPictureDisp GetImage(Office.IRibbonControl control);
		string GetLabel(IRibbonControl control);
		string GetScreentip(IRibbonControl control);
		string GetSupertip(IRibbonControl control);

        void ShowBalloonTip(int timeout, string tipTitle, string tipText, ToolTipIcon tipIcon);
    }

    public interface IErrorHandler 
    {
        bool LimitToOutlook { get; }
        ErrorDialogResult Handle(ErrorDialogCall call, IWin32Window owner);
    }
}
