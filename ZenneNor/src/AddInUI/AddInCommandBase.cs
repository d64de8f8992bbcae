using System;
using Microsoft.Office.Core;
using ZenneNor.Public;

namespace ZenneNor.AddInUI
{
	public abstract partial class AddInCommandBase
	{
		/// <summary>
		/// Gives a command's button (caption and style are set by AddTo) its image or the default
		/// face, the command's state and group, and connects its click to the command.
		/// </summary>
		private void ApplyProperties(CommandBarButton button, bool beginGroup)
		{
			stdole.IPictureDisp picture = null;
			try
			{
				picture = this.Image;
			}
			catch (Exception ex)
			{
				// e.g. under Mono, whose AxHost does not convert pictures
				Tools.LogException(ex, "error getting button image");
			}
			if (null != picture)
			{
				button.Picture = picture;
			}
			else
			{
				button.FaceId = DEFAULTFACEID;
			}
			button.Enabled = enabled;
			button.Visible = visible;
			button.BeginGroup = beginGroup;
			// AddTo may run again for the same button; its click stays connected once.
			button.Click -= OnButtonClick;
			button.Click += OnButtonClick;
		}
	}
}
