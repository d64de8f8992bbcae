using System;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenneNor.Configuration;

namespace ZenneNor.Outlook
{
    /// <summary>
    /// The button a task dialog was closed with, and the state of its check box.
    /// </summary>
    public class TaskDialogCheckBoxResult
    {
        public bool? ResultCheckbox { get; set; }
        public TaskDialogResult ResultDialog { get; set; }
    }

    /// <summary>
    /// Task dialogs with a "do not show again" check box. Whether the user suppressed a dialog is
    /// kept by its name in the registry, under the add-in's key.
    /// </summary>
    public static class TaskDialogTools
    {
        private static readonly string SuppressedDialogsKey = Config.GetDefaults().RegistryKey + "SuppressedDialogs";

        public static bool IsSuppressedDialog(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SuppressedDialogsKey))
            {
                return null != key && 1 == Convert.ToInt32(key.GetValue(name, 0));
            }
        }

        public static void SuppressDialog(string name, bool suppress)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SuppressedDialogsKey))
            {
                key.SetValue(name, suppress ? 1 : 0, RegistryValueKind.DWord);
            }
        }

        public static TaskDialogCheckBoxResult ShowTaskDialog(TaskDialogStandardIcon icon, string text, string instructionText, string checkBoxText, TaskDialogStandardButtons buttons)
        {
            TaskDialog dialog = new TaskDialog { Caption = Settings.ProductName, Icon = icon, Text = text, InstructionText = instructionText, FooterCheckBoxText = checkBoxText, StandardButtons = buttons };
            TaskDialogResult result = dialog.Show();
            return new TaskDialogCheckBoxResult { ResultDialog = result, ResultCheckbox = dialog.FooterCheckBoxChecked };
        }
    }
}
