/*
 * Lets the signed-in user view and edit their own contact record across three tabs and a picture
 * box. On Load, the record is fetched by the configured user ID, every field control is two-way
 * bound to it, its change tracking is reset, and the stored picture is requested asynchronously.
 * The request callback decodes the picture and hands it back to the picture box on the UI thread.
 * Adding or removing a picture sets the picture box's ImageLocation and the contactImageDeleted
 * flag, and the OK handler reads both to decide whether the picture changed. On OK, only the
 * changed fields plus Id, FolderId and LastModified go to the server, with the chosen file if
 * there is one, and the dialog stays open if that call fails.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenneNor.Public.Ajax.Image;

#endregion

namespace ZenneNor.Forms {
	/// <summary>
	/// Dialog where the signed-in user edits their own contact record. It loads the record and its
	/// picture from the server and, on OK, sends back only the changed fields and, if needed, the
	/// picture.
	/// </summary>
	public class PersonalDataDialog : OXDialogBase {
		#region Members

		/// <summary>
		/// The contact being edited and the source of every binding. It stays null until GetUser
		/// returns in the Load handler. The OK handler reads its Changed flag and GetChanges, and
		/// its Image1URL decides whether a picture is requested and whether a chosen file differs
		/// from the stored one.
		/// </summary>
		private ZenneNor.Public.Ajax.Contacts.Contact user;
        /// <summary>
        /// Kept as a field because the async callback needs the same request instance to call
        /// EndGetResponse.
        /// </summary>
        private ImageGetRequest contactImageRequest;
        /// <summary>
        /// Set by Remove and cleared when a new file is picked. It is read only on OK.
        /// </summary>
        private bool contactImageDeleted;
		/// <summary>
		/// Designer container that owns the tooltip. Dispose releases it.
		/// </summary>
		private IContainer components;
		private TabControl tcMain;
		private TabPage tabPageBusiness;
		private SplitContainer splitContainerBusiness;
		private Label lblBState;
		private Label lblBEmail;
		private Label lblBMobile;
		private Label lblBFax;
		private Label lblBPhone1;
		private Label lblBCountry;
		private Label lblBZIPCity;
		private Label lblBStreet;
		private Label lblBCompany;
		private Label lblBDisplayname;
		private Label lblBFirstname;
		private Label lblBLastname;
		private Label lblBTitle;
		private TextBox tbBState;
		private TextBox tbBCountry;
		private TextBox tbBCity;
		private TextBox tbBZIP;
		private TextBox tbBStreet;
		private TextBox tbBCompany;
		private TextBox tbBEmail;
		private TextBox tbBMobile;
		private TextBox tbBFax;
		private TextBox tbBPhone1;
		private TextBox tbBDisplayname;
		private TextBox tbBFirstname;
		private TextBox tbBLastname;
		private TextBox tbBTitle;
		private Label lblBEmployeeID;
		private Label lblBPosition;
		private Label lblBDepartment;
		private Label lblBRoomnumber;
		private Label lblBIM;
		private Label lblBURL;
		private Label lblBPhoneCompany;
		private Label lblBPhone2;
		private Label lblBSuffix;
		private Label lblBMiddlename;
		/// <summary>
		/// Bound to the contact's NumberEmployees property in InitDataBindings.
		/// </summary>
		private TextBox tbBExployeeID;
		private TextBox tbBRoomnumber;
		private TextBox tbBPosition;
		private TextBox tbBDepartment;
		private TextBox tbBIM;
		private TextBox tbBURL;
		private TextBox tbBPhoneCompany;
		private TextBox tbBPhone2;
		private TextBox tbBMiddlename;
		private TextBox tbBSuffix;
		private TabPage tabPagePrivate;
		private SplitContainer splitContainerPrivate;
		private SplitContainer splitContainerPrivate2;
		private Label lblPIPPhone;
		private Label lblPMobile;
		private Label lblPFax;
		private Label lblPPhone2;
		private Label lblPPhone1;
		private Label lblPNickname;
		private Label lblPBirthday;
		private Label lblPEmail;
		private Label lblPProfession;
		private TextBox tbPEmail;
		private TextBox tbPIPPhone;
		private TextBox tbPMobile;
		private TextBox tbPFax;
		private TextBox tbPPhone2;
		private TextBox tbPPhone1;
		private TextBox tbPNickname;
		private TextBox tbPProfession;
		/// <summary>
		/// Shows one of three things: the placeholder, the downloaded picture (set through Image),
		/// or a file the user chose (set through ImageLocation). Only the ImageLocation case is
		/// uploaded on OK.
		/// </summary>
		private PictureBox pbMain;
		private Label lblPPager;
		private Label lblPIM;
		private Label lblPAnniversary;
		private Label lblPMaritalStatus;
		private Label lblPCountry;
		private Label lblPState;
		private Label lblPCity;
		private Label lblPZIP;
		private Label lblPStreet;
		private TextBox tbPPager;
		private TextBox tbPIM;
		private TextBox tbPMaritalStatus;
		private TextBox tbPCountry;
		private TextBox tbPState;
		private TextBox tbPCity;
		private TextBox tbPZIP;
		private TextBox tbPStreet;
		/// <summary>
		/// Bound on Value to the contact's Birthday, so the fixed date set in InitializeComponent
		/// only shows until the binding supplies the loaded value. dtpPAnniversary works the same
		/// way with Anniversary.
		/// </summary>
		private DateTimePickerEx dtpPBirthday;
		private Label lblPComments;
		private TextBox tbPComments;
		private DateTimePickerEx dtpPAnniversary;
		private TabPage tabPageAdditional;
		private SplitContainer splitContainerAdditional;
		private Label lblAZIPCity;
		private Label lblAOptional8;
		private Label lblAOptional10;
		private Label lblAOptional7;
		private Label lblAOptional6;
		private Label lblAOptional9;
		private Label lblAOptional4;
		private Label lblAOptional5;
		private Label lblAOptional2;
		private Label lblAOptional3;
		private Label lblAFax;
		private Label lblAState;
		private Label lblACountry;
		private Label lblAPhone;
		private Label lblAEmail;
		private Label lblAPhoneCar;
		private Label lblASpouse;
		private Label lblAOptional1;
		private Label lblAStreet;
        private TextBox tbAOptional9;
        private TextBox tbAOptional10;
        private TextBox tbAOptional8;
        private TextBox tbAOptional7;
        private TextBox tbAOptional6;
        private TextBox tbAOptional5;
        private TextBox tbAOptional4;
        private TextBox tbAOptional3;
        private TextBox tbAOptional2;
        private TextBox tbAOptional1;
        private TextBox tbASpouse;
        private TextBox tbAPhoneCar;
        private TextBox tbAEmail;
        private TextBox tbAFax;
        private TextBox tbAPhone;
        private TextBox tbACountry;
        private TextBox tbAState;
        private TextBox tbACity;
        private TextBox tbAZIP;
        private TextBox tbAStreet;
        private Label lblAOptional20;
        private Label lblAOptional19;
        private Label lblAOptional18;
        private Label lblAOptional17;
        private Label lblAOptional16;
        private Label lblAOptional15;
        private Label lblAOptional14;
        private Label lblAOptional13;
        private Label lblAOptional12;
        private Label lblATelex;
        private Label lblAChildren;
        private Label lblAAssistent;
        private Label lblAOptional11;
        private Label lblABranches;
        private Label lblAManager;
        private Label lblATaxID;
        private Label lblACommercialRegister;
        private Label lblASalesVolume;
        private Label lblATTYTDD;
        private TextBox tbAOptional20;
        private TextBox tbAOptional19;
        private TextBox tbAOptional18;
        private TextBox tbAOptional17;
        private TextBox tbAOptional16;
        private TextBox tbAOptional15;
        private TextBox tbAOptional14;
        private TextBox tbAOptional13;
        private TextBox tbAOptional12;
        private TextBox tbAOptional11;
        private TextBox tbAChildren;
        private TextBox tbATelex;
        private TextBox tbAAssistent;
        private TextBox tbAManager;
        private TextBox tbABranches;
        private TextBox tbACommercialRegister;
        private TextBox tbATaxID;
        private TextBox tbASalesVolume;
        private TextBox tbATTYTDD;
        /// <summary>
        /// Its image is set in the Load handler. Clicking pbMain runs the same click handler as
        /// this button.
        /// </summary>
        private Button buttonAddPicture;
        /// <summary>
        /// Marks the picture for removal locally. The server hears of it only on OK.
        /// </summary>
        private Button buttonRemove;
        /// <summary>
        /// Holds the hover text of the two picture buttons. It is created on the components
        /// container, so it is disposed with it.
        /// </summary>
        private ToolTip toolTip;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a PersonalDataDialog instance. 
		/// </summary>
		public PersonalDataDialog() {
			// Builds all controls and wires the Load, OK and picture event handlers. Nothing is
			// fetched until Load fires.
			InitializeComponent();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Loads the current user's contact from the server, binds it to the controls, and starts
		/// an async picture download. Any failure is shown to the user and the dialog is closed.
		/// </summary>
		private void OnPersonalDataDialogLoad(object sender, EventArgs e) {
			// Saved so the finally block can restore whatever cursor was active before loading.
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			// Layout is suspended while bindings fill dozens of controls. The finally block
			// resumes it and restores the cursor even on error.
			SuspendLayout();

			Logger.Info("Initialzing personal data dialog...");

			try {
				// GetImage can return null, and in that case the dialog keeps its default icon.
				Image icon = Utils.GetImage("personalinformation16.png");
				if (null != icon) {
					// Assign icon also to notice icon in task bar
					using (Bitmap bitmap = new Bitmap(icon)) {
						// The Bitmap copy exists only to produce an icon handle. The using block
						// disposes the copy right after.
						Icon = Icon.FromHandle(bitmap.GetHicon());
					}
				}

				// Images for the two picture buttons come from the same helper as the icon and
				// placeholder.
				buttonAddPicture.Image = Utils.GetImage("picture_add.png");
				buttonRemove.Image = Utils.GetImage("picture_remove.png");
				Logger.Verbose("About to get user ID from config...");

				// Retrieve user object from server
				string userId = ZenneNor.Configuration.Settings.UserID;
				Logger.Verbose("User ID '{0}' received successfully.", userId);

				Logger.Verbose("About to get user data for user id {0}...", userId);
				// Must succeed before InitDataBindings, because every binding targets this object.
				user = ZenneNor.Public.HttpAPI.GetUser(userId);
				Logger.Verbose("User data received successfully.");

				// Establish all bindings at once :)
				InitDataBindings();
				// Clears change tracking after the bindings are set up. The Changed check and
				// GetChanges in the OK handler should then reflect only edits made in this dialog.
				user.Reset();

                // The placeholder is shown right away. It stays if the contact has no picture URL
                // or the download fails.
                pbMain.Image = Utils.GetImage("dummypicture.png");
                // A null or empty URL means no picture is stored. In that case no request is made
                // and contactImageRequest stays null.
                if (!String.IsNullOrEmpty(user.Image1URL)) {
                    Logger.Verbose("Begin requesting user picture from server, image url is {0}...", user.Image1URL);
                    // Stored in the field before BeginGetResponse so that ContactImageReceived can
                    // finish this same request.
                    contactImageRequest = new ImageGetRequest(user.Image1URL);
                    // The picture loads asynchronously so a slow server does not hold up opening
                    // the dialog.
                    contactImageRequest.BeginGetResponse(ContactImageReceived, null);
                }

				Logger.Info("Personal data dialog initialized.");
			}
			catch (Exception ex) {
				// Reports the failure with the generic message. The exception may come from the
				// icon, the server call or any binding.
				Utils.ShowException(ex, ZenneNor.Properties.Resources.GenericErrorMessage);
				// The dialog is closed because without a user object there is nothing to bind or
				// save.
				Close();
			}
			finally {
				// Matches the SuspendLayout above. It also runs after Close in the catch path.
				ResumeLayout();
				Cursor.Current = oldCursor;
			}
		}

        /// <summary>
        /// Completion callback for the picture request. Empty data, server errors and exceptions
        /// are only logged, and the placeholder stays in place.
        /// </summary>
        private void ContactImageReceived(IAsyncResult result) {
            try {
                // Finishes the request started in the Load handler. Any exception thrown here is
                // caught below and only logged.
                ImageGetResponse response = contactImageRequest.EndGetResponse(result);
                // A null response, a response with errors, or zero bytes all count as "no
                // picture".
                if (null != response && !response.HasErrors && null != response.RawData && 0 < response.RawData.Length) {
                    ImageConverter imgCv = new ImageConverter();
                    // ImageConverter builds an Image from the raw byte array.
                    System.Drawing.Image contactImage = imgCv.ConvertFrom(response.RawData) as System.Drawing.Image;
                    // The callback may run on a worker thread, so the assignment is posted to the
                    // UI thread that owns pbMain. BeginInvoke returns without waiting for it.
                    pbMain.BeginInvoke((MethodInvoker)delegate { pbMain.Image = contactImage; });
                    Logger.Verbose("Contact image loaded successfully.");
                }
                else {
                    // Thrown so that this case goes through the same logging path as real
                    // exceptions.
                    throw new ApplicationException("No image data found in response");
                }
            }
            catch (Exception ex) {
                // Every failure ends here, including the missing-data case above. The user sees
                // nothing, and the placeholder set during Load remains.
                ZenneNor.Public.Tools.LogException(ex, String.Format("Error loading contact image"));
            }
        }
        
        /// <summary>
        /// Two-way bindings between the controls and the loaded contact. The property names must
        /// match Contact's public properties, otherwise the Binding fails when it first reads the
        /// value.
        /// </summary>
        private void InitDataBindings() {
			// Each line ties one control property to one Contact property by name. Edits are
			// written back to user when the control validates, which is the default update mode
			// for a Binding.
			tbBTitle.DataBindings.Add(new Binding("Text", user, "Title"));
			tbBLastname.DataBindings.Add(new Binding("Text", user, "LastName"));
			tbBFirstname.DataBindings.Add(new Binding("Text", user, "FirstName"));
			tbBDisplayname.DataBindings.Add(new Binding("Text", user, "DisplayName"));
			tbBMiddlename.DataBindings.Add(new Binding("Text", user, "MiddleName"));
			tbBSuffix.DataBindings.Add(new Binding("Text", user, "Suffix"));
			tbBPhone1.DataBindings.Add(new Binding("Text", user, "TelephoneBusiness1"));
			tbBFax.DataBindings.Add(new Binding("Text", user, "FaxBusiness"));
			tbBMobile.DataBindings.Add(new Binding("Text", user, "CellularTelephone1"));
			tbBEmail.DataBindings.Add(new Binding("Text", user, "Email1"));
			tbBPhone2.DataBindings.Add(new Binding("Text", user, "TelephoneBusiness2"));
			tbBPhoneCompany.DataBindings.Add(new Binding("Text", user, "TelephoneCompany"));
			tbBIM.DataBindings.Add(new Binding("Text", user, "InstantMessenger1"));
			tbBURL.DataBindings.Add(new Binding("Text", user, "URL"));
			tbBCompany.DataBindings.Add(new Binding("Text", user, "Company"));
			tbBStreet.DataBindings.Add(new Binding("Text", user, "StreetBusiness"));
			tbBZIP.DataBindings.Add(new Binding("Text", user, "PostalCodeBusiness"));
			tbBCity.DataBindings.Add(new Binding("Text", user, "CityBusiness"));
			tbBCountry.DataBindings.Add(new Binding("Text", user, "CountryBusiness"));
			tbBState.DataBindings.Add(new Binding("Text", user, "StateBusiness"));
			tbBDepartment.DataBindings.Add(new Binding("Text", user, "Department"));
			tbBPosition.DataBindings.Add(new Binding("Text", user, "Position"));
			tbBRoomnumber.DataBindings.Add(new Binding("Text", user, "RoomNumber"));
			tbBExployeeID.DataBindings.Add(new Binding("Text", user, "NumberEmployees"));
			tbPProfession.DataBindings.Add(new Binding("Text", user, "Profession"));
			// Date pickers bind on Value, not Text. The same holds for dtpPAnniversary below.
			dtpPBirthday.DataBindings.Add(new Binding("Value", user, "Birthday"));
			tbPNickname.DataBindings.Add(new Binding("Text", user, "Nickname"));
			tbPPhone1.DataBindings.Add(new Binding("Text", user, "TelephoneHome1"));
			tbPPhone2.DataBindings.Add(new Binding("Text", user, "TelephoneHome2"));
			tbPStreet.DataBindings.Add(new Binding("Text", user, "StreetHome"));
			tbPZIP.DataBindings.Add(new Binding("Text", user, "PostalCodeHome"));
			tbPCity.DataBindings.Add(new Binding("Text", user, "CityHome"));
			tbPState.DataBindings.Add(new Binding("Text", user, "StateHome"));
			tbPCountry.DataBindings.Add(new Binding("Text", user, "CountryHome"));
			tbPFax.DataBindings.Add(new Binding("Text", user, "FaxHome"));
			tbPMobile.DataBindings.Add(new Binding("Text", user, "CellularTelephone2"));
			tbPIPPhone.DataBindings.Add(new Binding("Text", user, "TelephoneIP"));
			tbPEmail.DataBindings.Add(new Binding("Text", user, "Email2"));
			tbPMaritalStatus.DataBindings.Add(new Binding("Text", user, "MaritalStatus"));
			dtpPAnniversary.DataBindings.Add(new Binding("Value", user, "Anniversary"));
			tbPIM.DataBindings.Add(new Binding("Text", user, "InstantMessenger2"));
			tbPPager.DataBindings.Add(new Binding("Text", user, "TelephonePager"));
			// The comments box on the private tab is bound to the contact's Note property.
			tbPComments.DataBindings.Add(new Binding("Text", user, "Note"));
			tbAStreet.DataBindings.Add(new Binding("Text", user, "StreetOther"));
			tbAZIP.DataBindings.Add(new Binding("Text", user, "PostalCodeOther"));
			tbACity.DataBindings.Add(new Binding("Text", user, "CityOther"));
			tbAState.DataBindings.Add(new Binding("Text", user, "StateOther"));
			tbACountry.DataBindings.Add(new Binding("Text", user, "CountryOther"));
			tbAPhone.DataBindings.Add(new Binding("Text", user, "TelephoneOther"));
			tbAFax.DataBindings.Add(new Binding("Text", user, "FaxOther"));
			tbAEmail.DataBindings.Add(new Binding("Text", user, "Email3"));
			tbAPhoneCar.DataBindings.Add(new Binding("Text", user, "TelephoneCar"));
			tbASpouse.DataBindings.Add(new Binding("Text", user, "SpouseName"));
			tbATTYTDD.DataBindings.Add(new Binding("Text", user, "TelephoneTTYTDD"));
			tbASalesVolume.DataBindings.Add(new Binding("Text", user, "SalesVolume"));
			tbATaxID.DataBindings.Add(new Binding("Text", user, "TaxID"));
			tbACommercialRegister.DataBindings.Add(new Binding("Text", user, "CommercialRegister"));
			tbABranches.DataBindings.Add(new Binding("Text", user, "Branches"));
			tbAManager.DataBindings.Add(new Binding("Text", user, "ManagerName"));
			tbAAssistent.DataBindings.Add(new Binding("Text", user, "AssistentName"));
			tbATelex.DataBindings.Add(new Binding("Text", user, "TelephoneTelex"));
			tbAChildren.DataBindings.Add(new Binding("Text", user, "NumberOfChildren"));
			// The twenty optional boxes map in order to Userfield01 through Userfield20, with
			// two-digit numbering on the contact side.
			tbAOptional1.DataBindings.Add(new Binding("Text", user, "Userfield01"));
			tbAOptional2.DataBindings.Add(new Binding("Text", user, "Userfield02"));
			tbAOptional3.DataBindings.Add(new Binding("Text", user, "Userfield03"));
			tbAOptional4.DataBindings.Add(new Binding("Text", user, "Userfield04"));
			tbAOptional5.DataBindings.Add(new Binding("Text", user, "Userfield05"));
			tbAOptional6.DataBindings.Add(new Binding("Text", user, "Userfield06"));
			tbAOptional7.DataBindings.Add(new Binding("Text", user, "Userfield07"));
			tbAOptional8.DataBindings.Add(new Binding("Text", user, "Userfield08"));
			tbAOptional9.DataBindings.Add(new Binding("Text", user, "Userfield09"));
			tbAOptional10.DataBindings.Add(new Binding("Text", user, "Userfield10"));
			tbAOptional11.DataBindings.Add(new Binding("Text", user, "Userfield11"));
			tbAOptional12.DataBindings.Add(new Binding("Text", user, "Userfield12"));
			tbAOptional13.DataBindings.Add(new Binding("Text", user, "Userfield13"));
			tbAOptional14.DataBindings.Add(new Binding("Text", user, "Userfield14"));
			tbAOptional15.DataBindings.Add(new Binding("Text", user, "Userfield15"));
			tbAOptional16.DataBindings.Add(new Binding("Text", user, "Userfield16"));
			tbAOptional17.DataBindings.Add(new Binding("Text", user, "Userfield17"));
			tbAOptional18.DataBindings.Add(new Binding("Text", user, "Userfield18"));
			tbAOptional19.DataBindings.Add(new Binding("Text", user, "Userfield19"));
			tbAOptional20.DataBindings.Add(new Binding("Text", user, "Userfield20"));
		}

		/// <summary>
		/// Closes without sending anything. Edits that the bindings already pushed into user remain
		/// in that object but are not sent.
		/// </summary>
		private void OnButtonCancelClick(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Decides whether the picture changed, skips the server call when nothing changed, and
		/// otherwise sends the change set. It relies on user having been loaded and on Reset having
		/// run after the bindings were set up.
		/// </summary>
		private void OnButtonOKClick(object sender, EventArgs e) {
			Logger.Info("About to update personal data...");
            
            // True only when OK must send a new picture or a removal.
            bool contactImageChanged = false;
            // ImageLocation is set only when the user picks a file. A downloaded server picture
            // goes into Image instead, so a non-empty ImageLocation means a local file was chosen.
            if (!String.IsNullOrEmpty(pbMain.ImageLocation)) {
                // A chosen file counts as a change when the contact has no picture URL yet, or
                // when the path does not end with the stored URL.
                if (String.IsNullOrEmpty(user.Image1URL)
                    || !pbMain.ImageLocation.EndsWith(user.Image1URL)) {
                    // For example, if Image1URL holds a server URL and a local file was chosen,
                    // the local path does not end with that URL, so this line runs. With no URL at
                    // all it runs too.
                    contactImageChanged = true;
                }
            } else if (!String.IsNullOrEmpty(user.Image1URL)
                && true == contactImageDeleted) {
                // An empty Image1 is set so the removal is part of the change set that GetChanges
                // returns.
                user.Image1 = String.Empty;
                // A removal counts only when a URL was stored. If the contact never had a picture,
                // Remove followed by OK sends nothing for the picture.
                contactImageChanged = true;
            }
            

			// If nothing has changed return without sending update request
			if (!user.Changed && !contactImageChanged) {
				Logger.Info("No changes detected in user data, skipping update request.");
				// The result is still OK, so the caller treats an unchanged save like a successful
				// one.
				DialogResult = DialogResult.OK;
				Close();
				return;
			}

			// The wait cursor covers only the server call. The early return above never sets it.
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try {
				// GetChanges carries only the modified fields. Id, FolderId and LastModified are
				// copied in so the server can find the record and check its modification
				// timestamp.
				ZenneNor.Public.Ajax.Contacts.Contact changedContact = user.GetChanges();
				changedContact.LastModified = user.LastModified;
				changedContact.Id = user.Id;
				changedContact.FolderId = user.FolderId;

                // The overload with a file path is used only when a new local picture was chosen.
                // A removal travels as the emptied Image1 field through the plain overload.
                if (contactImageChanged
                    && !String.IsNullOrEmpty(pbMain.ImageLocation)) {
                    // Sends the chosen file path along with the changed fields.
                    ZenneNor.Public.HttpAPI.UpdateContact(changedContact, pbMain.ImageLocation);
                } else {
				    // Also used for a removal, where the emptied Image1 is among the changes.
				    ZenneNor.Public.HttpAPI.UpdateContact(changedContact);
                }
				Logger.Info("User data updated successfully.");

				// Reached only after UpdateContact returns without throwing.
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex) {
				// The dialog stays open on failure, so the user's edits are kept and OK can be
				// pressed again.
				Utils.ShowException(ex);
			}
			finally {
				Cursor.Current = oldCursor;
			}
		}

        /// <summary>
        /// Clicking the picture behaves exactly like the Add Picture button.
        /// </summary>
        private void OnPbMainClick(object sender, EventArgs e) {
            OnButtonAddPictureClick(sender, e);
        }

        private void OnButtonAddPictureClick(object sender, EventArgs e) {
            // A new file dialog is created on each click, so the previous choice of folder and
            // filter is not kept by this code.
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();

            // Each argument is one label|pattern pair, and the outer format joins the eight pairs
            // with '|', as the Filter property expects. The labels for the bitmap, all-picture and
            // all-files entries come from localized resources.
            openFileDialog.Filter = String.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}"
                ,String.Format("{0}|*.bmp;*.dib", ZenneNor.Properties.Resources.OpenFileBitmapFiles)
                ,"JPEG|*.jpg;*.jpeg;*.jpe;*.jfif"
                ,"GIF|*.gif"
                ,"TIFF|*.tif;*.tiff"
                ,"PNG|*.png"
                ,"ICO|*.ico"
                ,String.Format("{0}|*.bmp;*.dib;*.jpg;*.jpeg;*.jpe;*.jfif;*.gif;*.tif;*.tiff;*.png;*.ico", ZenneNor.Properties.Resources.OpenFilePictureFiles)
                ,String.Format("{0}|*.*", ZenneNor.Properties.Resources.OpenFileAllFiles));
            // FilterIndex is 1-based. With the eight filter pairs above, 7 selects the combined
            // picture-file entry.
            openFileDialog.FilterIndex = 7; // "All Picture Files"

            // Passing this as owner keeps the picker modal over this dialog. Cancelling the picker
            // leaves the picture and the flag as they were.
            if (DialogResult.OK == openFileDialog.ShowDialog(this)) {
                try {
                    // Setting ImageLocation makes pbMain show that file. It is also the value the
                    // OK handler checks to detect a chosen picture.
                    pbMain.ImageLocation = openFileDialog.FileName;
                    // Choosing a new file cancels an earlier Remove, so OK uploads the file
                    // instead of clearing the picture.
                    contactImageDeleted = false;
                }
                catch (Exception exc) {
                    // If the assignment throws, the flag reset above is skipped, so an earlier
                    // Remove still stands.
                    Utils.ShowException(exc, "Unable to set image");
                }
            }
        }

        /// <summary>
        /// Changes only local state. The removal is sent on OK, and Cancel discards it.
        /// </summary>
        void OnButtonRemoveClick(object sender, EventArgs e) {
            // ImageLocation is cleared so that OK no longer sees a chosen file. The placeholder is
            // then set through Image.
            pbMain.ImageLocation = null;
            // The placeholder goes into Image so that ImageLocation stays empty.
            pbMain.Image = Utils.GetImage("dummypicture.png");
            // The OK handler reads this only while ImageLocation is empty.
            contactImageDeleted = true;
        }

		#endregion

		#region Initialize

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Only the designer container, which holds the tooltip, is disposed here. Everything
			// else is left to base.Dispose.
			if (disposing && components != null) {
				components.Dispose();
			}
			// Always called, whether or not disposing is true, so the base form can release its
			// own resources.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support 
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonalDataDialog));
			this.tcMain = new System.Windows.Forms.TabControl();
			this.tabPageBusiness = new System.Windows.Forms.TabPage();
			this.splitContainerBusiness = new System.Windows.Forms.SplitContainer();
			this.lblBState = new System.Windows.Forms.Label();
			this.lblBEmail = new System.Windows.Forms.Label();
			this.lblBMobile = new System.Windows.Forms.Label();
			this.lblBFax = new System.Windows.Forms.Label();
			this.lblBPhone1 = new System.Windows.Forms.Label();
			this.lblBCountry = new System.Windows.Forms.Label();
			this.lblBZIPCity = new System.Windows.Forms.Label();
			this.lblBStreet = new System.Windows.Forms.Label();
			this.lblBCompany = new System.Windows.Forms.Label();
			this.lblBDisplayname = new System.Windows.Forms.Label();
			this.lblBFirstname = new System.Windows.Forms.Label();
			this.lblBLastname = new System.Windows.Forms.Label();
			this.lblBTitle = new System.Windows.Forms.Label();
			this.tbBState = new System.Windows.Forms.TextBox();
			this.tbBCountry = new System.Windows.Forms.TextBox();
			this.tbBCity = new System.Windows.Forms.TextBox();
			this.tbBZIP = new System.Windows.Forms.TextBox();
			this.tbBStreet = new System.Windows.Forms.TextBox();
			this.tbBCompany = new System.Windows.Forms.TextBox();
			this.tbBEmail = new System.Windows.Forms.TextBox();
			this.tbBMobile = new System.Windows.Forms.TextBox();
			this.tbBFax = new System.Windows.Forms.TextBox();
			this.tbBPhone1 = new System.Windows.Forms.TextBox();
			this.tbBDisplayname = new System.Windows.Forms.TextBox();
			this.tbBFirstname = new System.Windows.Forms.TextBox();
			this.tbBLastname = new System.Windows.Forms.TextBox();
			this.tbBTitle = new System.Windows.Forms.TextBox();
			this.lblBEmployeeID = new System.Windows.Forms.Label();
			this.lblBPosition = new System.Windows.Forms.Label();
			this.lblBDepartment = new System.Windows.Forms.Label();
			this.lblBRoomnumber = new System.Windows.Forms.Label();
			this.lblBIM = new System.Windows.Forms.Label();
			this.lblBURL = new System.Windows.Forms.Label();
			this.lblBPhoneCompany = new System.Windows.Forms.Label();
			this.lblBPhone2 = new System.Windows.Forms.Label();
			this.lblBSuffix = new System.Windows.Forms.Label();
			this.lblBMiddlename = new System.Windows.Forms.Label();
			this.tbBExployeeID = new System.Windows.Forms.TextBox();
			this.tbBRoomnumber = new System.Windows.Forms.TextBox();
			this.tbBPosition = new System.Windows.Forms.TextBox();
			this.tbBDepartment = new System.Windows.Forms.TextBox();
			this.tbBIM = new System.Windows.Forms.TextBox();
			this.tbBURL = new System.Windows.Forms.TextBox();
			this.tbBPhoneCompany = new System.Windows.Forms.TextBox();
			this.tbBPhone2 = new System.Windows.Forms.TextBox();
			this.tbBMiddlename = new System.Windows.Forms.TextBox();
			this.tbBSuffix = new System.Windows.Forms.TextBox();
			this.tabPagePrivate = new System.Windows.Forms.TabPage();
			this.splitContainerPrivate = new System.Windows.Forms.SplitContainer();
			this.splitContainerPrivate2 = new System.Windows.Forms.SplitContainer();
			this.dtpPBirthday = new ZenneNor.Forms.DateTimePickerEx();
			this.lblPIPPhone = new System.Windows.Forms.Label();
			this.lblPMobile = new System.Windows.Forms.Label();
			this.lblPFax = new System.Windows.Forms.Label();
			this.lblPPhone2 = new System.Windows.Forms.Label();
			this.lblPPhone1 = new System.Windows.Forms.Label();
			this.lblPNickname = new System.Windows.Forms.Label();
			this.lblPBirthday = new System.Windows.Forms.Label();
			this.lblPEmail = new System.Windows.Forms.Label();
			this.lblPProfession = new System.Windows.Forms.Label();
			this.tbPEmail = new System.Windows.Forms.TextBox();
			this.tbPIPPhone = new System.Windows.Forms.TextBox();
			this.tbPMobile = new System.Windows.Forms.TextBox();
			this.tbPFax = new System.Windows.Forms.TextBox();
			this.tbPPhone2 = new System.Windows.Forms.TextBox();
			this.tbPPhone1 = new System.Windows.Forms.TextBox();
			this.tbPNickname = new System.Windows.Forms.TextBox();
			this.tbPProfession = new System.Windows.Forms.TextBox();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonAddPicture = new System.Windows.Forms.Button();
			this.dtpPAnniversary = new ZenneNor.Forms.DateTimePickerEx();
			this.pbMain = new System.Windows.Forms.PictureBox();
			this.lblPPager = new System.Windows.Forms.Label();
			this.lblPIM = new System.Windows.Forms.Label();
			this.lblPAnniversary = new System.Windows.Forms.Label();
			this.lblPMaritalStatus = new System.Windows.Forms.Label();
			this.lblPCountry = new System.Windows.Forms.Label();
			this.lblPState = new System.Windows.Forms.Label();
			this.lblPCity = new System.Windows.Forms.Label();
			this.lblPZIP = new System.Windows.Forms.Label();
			this.lblPStreet = new System.Windows.Forms.Label();
			this.tbPPager = new System.Windows.Forms.TextBox();
			this.tbPIM = new System.Windows.Forms.TextBox();
			this.tbPMaritalStatus = new System.Windows.Forms.TextBox();
			this.tbPCountry = new System.Windows.Forms.TextBox();
			this.tbPState = new System.Windows.Forms.TextBox();
			this.tbPCity = new System.Windows.Forms.TextBox();
			this.tbPZIP = new System.Windows.Forms.TextBox();
			this.tbPStreet = new System.Windows.Forms.TextBox();
			this.lblPComments = new System.Windows.Forms.Label();
			this.tbPComments = new System.Windows.Forms.TextBox();
			this.tabPageAdditional = new System.Windows.Forms.TabPage();
			this.splitContainerAdditional = new System.Windows.Forms.SplitContainer();
			this.lblAZIPCity = new System.Windows.Forms.Label();
			this.lblAOptional8 = new System.Windows.Forms.Label();
			this.lblAOptional10 = new System.Windows.Forms.Label();
			this.lblAOptional7 = new System.Windows.Forms.Label();
			this.lblAOptional6 = new System.Windows.Forms.Label();
			this.lblAOptional9 = new System.Windows.Forms.Label();
			this.lblAOptional4 = new System.Windows.Forms.Label();
			this.lblAOptional5 = new System.Windows.Forms.Label();
			this.lblAOptional2 = new System.Windows.Forms.Label();
			this.lblAOptional3 = new System.Windows.Forms.Label();
			this.lblAFax = new System.Windows.Forms.Label();
			this.lblAState = new System.Windows.Forms.Label();
			this.lblACountry = new System.Windows.Forms.Label();
			this.lblAPhone = new System.Windows.Forms.Label();
			this.lblAEmail = new System.Windows.Forms.Label();
			this.lblAPhoneCar = new System.Windows.Forms.Label();
			this.lblASpouse = new System.Windows.Forms.Label();
			this.lblAOptional1 = new System.Windows.Forms.Label();
			this.lblAStreet = new System.Windows.Forms.Label();
			this.tbAOptional9 = new System.Windows.Forms.TextBox();
			this.tbAOptional10 = new System.Windows.Forms.TextBox();
			this.tbAOptional8 = new System.Windows.Forms.TextBox();
			this.tbAOptional7 = new System.Windows.Forms.TextBox();
			this.tbAOptional6 = new System.Windows.Forms.TextBox();
			this.tbAOptional5 = new System.Windows.Forms.TextBox();
			this.tbAOptional4 = new System.Windows.Forms.TextBox();
			this.tbAOptional3 = new System.Windows.Forms.TextBox();
			this.tbAOptional2 = new System.Windows.Forms.TextBox();
			this.tbAOptional1 = new System.Windows.Forms.TextBox();
			this.tbASpouse = new System.Windows.Forms.TextBox();
			this.tbAPhoneCar = new System.Windows.Forms.TextBox();
			this.tbAEmail = new System.Windows.Forms.TextBox();
			this.tbAFax = new System.Windows.Forms.TextBox();
			this.tbAPhone = new System.Windows.Forms.TextBox();
			this.tbACountry = new System.Windows.Forms.TextBox();
			this.tbAState = new System.Windows.Forms.TextBox();
			this.tbACity = new System.Windows.Forms.TextBox();
			this.tbAZIP = new System.Windows.Forms.TextBox();
			this.tbAStreet = new System.Windows.Forms.TextBox();
			this.lblAOptional20 = new System.Windows.Forms.Label();
			this.lblAOptional19 = new System.Windows.Forms.Label();
			this.lblAOptional18 = new System.Windows.Forms.Label();
			this.lblAOptional17 = new System.Windows.Forms.Label();
			this.lblAOptional16 = new System.Windows.Forms.Label();
			this.lblAOptional15 = new System.Windows.Forms.Label();
			this.lblAOptional14 = new System.Windows.Forms.Label();
			this.lblAOptional13 = new System.Windows.Forms.Label();
			this.lblAOptional12 = new System.Windows.Forms.Label();
			this.lblATelex = new System.Windows.Forms.Label();
			this.lblAChildren = new System.Windows.Forms.Label();
			this.lblAAssistent = new System.Windows.Forms.Label();
			this.lblAOptional11 = new System.Windows.Forms.Label();
			this.lblABranches = new System.Windows.Forms.Label();
			this.lblAManager = new System.Windows.Forms.Label();
			this.lblATaxID = new System.Windows.Forms.Label();
			this.lblACommercialRegister = new System.Windows.Forms.Label();
			this.lblASalesVolume = new System.Windows.Forms.Label();
			this.lblATTYTDD = new System.Windows.Forms.Label();
			this.tbAOptional20 = new System.Windows.Forms.TextBox();
			this.tbAOptional19 = new System.Windows.Forms.TextBox();
			this.tbAOptional18 = new System.Windows.Forms.TextBox();
			this.tbAOptional17 = new System.Windows.Forms.TextBox();
			this.tbAOptional16 = new System.Windows.Forms.TextBox();
			this.tbAOptional15 = new System.Windows.Forms.TextBox();
			this.tbAOptional14 = new System.Windows.Forms.TextBox();
			this.tbAOptional13 = new System.Windows.Forms.TextBox();
			this.tbAOptional12 = new System.Windows.Forms.TextBox();
			this.tbAOptional11 = new System.Windows.Forms.TextBox();
			this.tbAChildren = new System.Windows.Forms.TextBox();
			this.tbATelex = new System.Windows.Forms.TextBox();
			this.tbAAssistent = new System.Windows.Forms.TextBox();
			this.tbAManager = new System.Windows.Forms.TextBox();
			this.tbABranches = new System.Windows.Forms.TextBox();
			this.tbACommercialRegister = new System.Windows.Forms.TextBox();
			this.tbATaxID = new System.Windows.Forms.TextBox();
			this.tbASalesVolume = new System.Windows.Forms.TextBox();
			this.tbATTYTDD = new System.Windows.Forms.TextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.panelTop.SuspendLayout();
			this.tcMain.SuspendLayout();
			this.tabPageBusiness.SuspendLayout();
			this.splitContainerBusiness.Panel1.SuspendLayout();
			this.splitContainerBusiness.Panel2.SuspendLayout();
			this.splitContainerBusiness.SuspendLayout();
			this.tabPagePrivate.SuspendLayout();
			this.splitContainerPrivate.Panel1.SuspendLayout();
			this.splitContainerPrivate.Panel2.SuspendLayout();
			this.splitContainerPrivate.SuspendLayout();
			this.splitContainerPrivate2.Panel1.SuspendLayout();
			this.splitContainerPrivate2.Panel2.SuspendLayout();
			this.splitContainerPrivate2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbMain)).BeginInit();
			this.tabPageAdditional.SuspendLayout();
			this.splitContainerAdditional.Panel1.SuspendLayout();
			this.splitContainerAdditional.Panel2.SuspendLayout();
			this.splitContainerAdditional.SuspendLayout();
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
			// tcMain
			// 
			resources.ApplyResources(this.tcMain, "tcMain");
			this.tcMain.Controls.Add(this.tabPageBusiness);
			this.tcMain.Controls.Add(this.tabPagePrivate);
			this.tcMain.Controls.Add(this.tabPageAdditional);
			this.tcMain.Name = "tcMain";
			this.tcMain.SelectedIndex = 0;
			// 
			// tabPageBusiness
			// 
			this.tabPageBusiness.BackColor = System.Drawing.Color.Transparent;
			this.tabPageBusiness.Controls.Add(this.splitContainerBusiness);
			resources.ApplyResources(this.tabPageBusiness, "tabPageBusiness");
			this.tabPageBusiness.Name = "tabPageBusiness";
			this.tabPageBusiness.UseVisualStyleBackColor = true;
			// 
			// splitContainerBusiness
			// 
			resources.ApplyResources(this.splitContainerBusiness, "splitContainerBusiness");
			this.splitContainerBusiness.Name = "splitContainerBusiness";
			// 
			// splitContainerBusiness.Panel1
			// 
			this.splitContainerBusiness.Panel1.Controls.Add(this.lblBState);
			this.splitContainerBusiness.Panel1.Controls.Add(this.lblBEmail);
			this.splitContainerBusiness.Panel1.Controls.Add(this.lblBMobile);
			this.splitContainerBusiness.Panel1.Controls.Add(this.lblBFax);
			this.splitContainerBusiness.Panel1.Controls.Add(this.lblBPhone1);
			this.splitContainerBusiness.Panel1.Controls.Add(this.lblBCountry);
			this.splitContainerBusiness.Panel1.Controls.Add(this.lblBZIPCity);
			this.splitContainerBusiness.Panel1.Controls.Add(this.lblBStreet);
			this.splitContainerBusiness.Panel1.Controls.Add(this.lblBCompany);
			this.splitContainerBusiness.Panel1.Controls.Add(this.lblBDisplayname);
			this.splitContainerBusiness.Panel1.Controls.Add(this.lblBFirstname);
			this.splitContainerBusiness.Panel1.Controls.Add(this.lblBLastname);
			this.splitContainerBusiness.Panel1.Controls.Add(this.lblBTitle);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBState);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBCountry);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBCity);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBZIP);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBStreet);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBCompany);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBEmail);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBMobile);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBFax);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBPhone1);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBDisplayname);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBFirstname);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBLastname);
			this.splitContainerBusiness.Panel1.Controls.Add(this.tbBTitle);
			// 
			// splitContainerBusiness.Panel2
			// 
			this.splitContainerBusiness.Panel2.Controls.Add(this.lblBEmployeeID);
			this.splitContainerBusiness.Panel2.Controls.Add(this.lblBPosition);
			this.splitContainerBusiness.Panel2.Controls.Add(this.lblBDepartment);
			this.splitContainerBusiness.Panel2.Controls.Add(this.lblBRoomnumber);
			this.splitContainerBusiness.Panel2.Controls.Add(this.lblBIM);
			this.splitContainerBusiness.Panel2.Controls.Add(this.lblBURL);
			this.splitContainerBusiness.Panel2.Controls.Add(this.lblBPhoneCompany);
			this.splitContainerBusiness.Panel2.Controls.Add(this.lblBPhone2);
			this.splitContainerBusiness.Panel2.Controls.Add(this.lblBSuffix);
			this.splitContainerBusiness.Panel2.Controls.Add(this.lblBMiddlename);
			this.splitContainerBusiness.Panel2.Controls.Add(this.tbBExployeeID);
			this.splitContainerBusiness.Panel2.Controls.Add(this.tbBRoomnumber);
			this.splitContainerBusiness.Panel2.Controls.Add(this.tbBPosition);
			this.splitContainerBusiness.Panel2.Controls.Add(this.tbBDepartment);
			this.splitContainerBusiness.Panel2.Controls.Add(this.tbBIM);
			this.splitContainerBusiness.Panel2.Controls.Add(this.tbBURL);
			this.splitContainerBusiness.Panel2.Controls.Add(this.tbBPhoneCompany);
			this.splitContainerBusiness.Panel2.Controls.Add(this.tbBPhone2);
			this.splitContainerBusiness.Panel2.Controls.Add(this.tbBMiddlename);
			this.splitContainerBusiness.Panel2.Controls.Add(this.tbBSuffix);
			// 
			// lblBState
			// 
			resources.ApplyResources(this.lblBState, "lblBState");
			this.lblBState.Name = "lblBState";
			// 
			// lblBEmail
			// 
			resources.ApplyResources(this.lblBEmail, "lblBEmail");
			this.lblBEmail.Name = "lblBEmail";
			// 
			// lblBMobile
			// 
			resources.ApplyResources(this.lblBMobile, "lblBMobile");
			this.lblBMobile.Name = "lblBMobile";
			// 
			// lblBFax
			// 
			resources.ApplyResources(this.lblBFax, "lblBFax");
			this.lblBFax.Name = "lblBFax";
			// 
			// lblBPhone1
			// 
			resources.ApplyResources(this.lblBPhone1, "lblBPhone1");
			this.lblBPhone1.Name = "lblBPhone1";
			// 
			// lblBCountry
			// 
			resources.ApplyResources(this.lblBCountry, "lblBCountry");
			this.lblBCountry.Name = "lblBCountry";
			// 
			// lblBZIPCity
			// 
			resources.ApplyResources(this.lblBZIPCity, "lblBZIPCity");
			this.lblBZIPCity.Name = "lblBZIPCity";
			// 
			// lblBStreet
			// 
			resources.ApplyResources(this.lblBStreet, "lblBStreet");
			this.lblBStreet.Name = "lblBStreet";
			// 
			// lblBCompany
			// 
			resources.ApplyResources(this.lblBCompany, "lblBCompany");
			this.lblBCompany.Name = "lblBCompany";
			// 
			// lblBDisplayname
			// 
			resources.ApplyResources(this.lblBDisplayname, "lblBDisplayname");
			this.lblBDisplayname.Name = "lblBDisplayname";
			// 
			// lblBFirstname
			// 
			resources.ApplyResources(this.lblBFirstname, "lblBFirstname");
			this.lblBFirstname.Name = "lblBFirstname";
			// 
			// lblBLastname
			// 
			resources.ApplyResources(this.lblBLastname, "lblBLastname");
			this.lblBLastname.Name = "lblBLastname";
			// 
			// lblBTitle
			// 
			resources.ApplyResources(this.lblBTitle, "lblBTitle");
			this.lblBTitle.Name = "lblBTitle";
			// 
			// tbBState
			// 
			resources.ApplyResources(this.tbBState, "tbBState");
			this.tbBState.Name = "tbBState";
			// 
			// tbBCountry
			// 
			resources.ApplyResources(this.tbBCountry, "tbBCountry");
			this.tbBCountry.Name = "tbBCountry";
			// 
			// tbBCity
			// 
			resources.ApplyResources(this.tbBCity, "tbBCity");
			this.tbBCity.Name = "tbBCity";
			// 
			// tbBZIP
			// 
			resources.ApplyResources(this.tbBZIP, "tbBZIP");
			this.tbBZIP.Name = "tbBZIP";
			// 
			// tbBStreet
			// 
			resources.ApplyResources(this.tbBStreet, "tbBStreet");
			this.tbBStreet.Name = "tbBStreet";
			// 
			// tbBCompany
			// 
			resources.ApplyResources(this.tbBCompany, "tbBCompany");
			this.tbBCompany.Name = "tbBCompany";
			// 
			// tbBEmail
			// 
			resources.ApplyResources(this.tbBEmail, "tbBEmail");
			this.tbBEmail.Name = "tbBEmail";
			this.tbBEmail.ReadOnly = true;
			// 
			// tbBMobile
			// 
			resources.ApplyResources(this.tbBMobile, "tbBMobile");
			this.tbBMobile.Name = "tbBMobile";
			// 
			// tbBFax
			// 
			resources.ApplyResources(this.tbBFax, "tbBFax");
			this.tbBFax.Name = "tbBFax";
			// 
			// tbBPhone1
			// 
			resources.ApplyResources(this.tbBPhone1, "tbBPhone1");
			this.tbBPhone1.Name = "tbBPhone1";
			// 
			// tbBDisplayname
			// 
			resources.ApplyResources(this.tbBDisplayname, "tbBDisplayname");
			this.tbBDisplayname.Name = "tbBDisplayname";
			// 
			// tbBFirstname
			// 
			resources.ApplyResources(this.tbBFirstname, "tbBFirstname");
			this.tbBFirstname.Name = "tbBFirstname";
			// 
			// tbBLastname
			// 
			resources.ApplyResources(this.tbBLastname, "tbBLastname");
			this.tbBLastname.Name = "tbBLastname";
			// 
			// tbBTitle
			// 
			resources.ApplyResources(this.tbBTitle, "tbBTitle");
			this.tbBTitle.Name = "tbBTitle";
			// 
			// lblBEmployeeID
			// 
			resources.ApplyResources(this.lblBEmployeeID, "lblBEmployeeID");
			this.lblBEmployeeID.Name = "lblBEmployeeID";
			// 
			// lblBPosition
			// 
			resources.ApplyResources(this.lblBPosition, "lblBPosition");
			this.lblBPosition.Name = "lblBPosition";
			// 
			// lblBDepartment
			// 
			resources.ApplyResources(this.lblBDepartment, "lblBDepartment");
			this.lblBDepartment.Name = "lblBDepartment";
			// 
			// lblBRoomnumber
			// 
			resources.ApplyResources(this.lblBRoomnumber, "lblBRoomnumber");
			this.lblBRoomnumber.Name = "lblBRoomnumber";
			// 
			// lblBIM
			// 
			resources.ApplyResources(this.lblBIM, "lblBIM");
			this.lblBIM.Name = "lblBIM";
			// 
			// lblBURL
			// 
			resources.ApplyResources(this.lblBURL, "lblBURL");
			this.lblBURL.Name = "lblBURL";
			// 
			// lblBPhoneCompany
			// 
			resources.ApplyResources(this.lblBPhoneCompany, "lblBPhoneCompany");
			this.lblBPhoneCompany.Name = "lblBPhoneCompany";
			// 
			// lblBPhone2
			// 
			resources.ApplyResources(this.lblBPhone2, "lblBPhone2");
			this.lblBPhone2.Name = "lblBPhone2";
			// 
			// lblBSuffix
			// 
			resources.ApplyResources(this.lblBSuffix, "lblBSuffix");
			this.lblBSuffix.Name = "lblBSuffix";
			// 
			// lblBMiddlename
			// 
			resources.ApplyResources(this.lblBMiddlename, "lblBMiddlename");
			this.lblBMiddlename.Name = "lblBMiddlename";
			// 
			// tbBExployeeID
			// 
			resources.ApplyResources(this.tbBExployeeID, "tbBExployeeID");
			this.tbBExployeeID.Name = "tbBExployeeID";
			// 
			// tbBRoomnumber
			// 
			resources.ApplyResources(this.tbBRoomnumber, "tbBRoomnumber");
			this.tbBRoomnumber.Name = "tbBRoomnumber";
			// 
			// tbBPosition
			// 
			resources.ApplyResources(this.tbBPosition, "tbBPosition");
			this.tbBPosition.Name = "tbBPosition";
			// 
			// tbBDepartment
			// 
			resources.ApplyResources(this.tbBDepartment, "tbBDepartment");
			this.tbBDepartment.Name = "tbBDepartment";
			// 
			// tbBIM
			// 
			resources.ApplyResources(this.tbBIM, "tbBIM");
			this.tbBIM.Name = "tbBIM";
			// 
			// tbBURL
			// 
			resources.ApplyResources(this.tbBURL, "tbBURL");
			this.tbBURL.Name = "tbBURL";
			// 
			// tbBPhoneCompany
			// 
			resources.ApplyResources(this.tbBPhoneCompany, "tbBPhoneCompany");
			this.tbBPhoneCompany.Name = "tbBPhoneCompany";
			// 
			// tbBPhone2
			// 
			resources.ApplyResources(this.tbBPhone2, "tbBPhone2");
			this.tbBPhone2.Name = "tbBPhone2";
			// 
			// tbBMiddlename
			// 
			resources.ApplyResources(this.tbBMiddlename, "tbBMiddlename");
			this.tbBMiddlename.Name = "tbBMiddlename";
			// 
			// tbBSuffix
			// 
			resources.ApplyResources(this.tbBSuffix, "tbBSuffix");
			this.tbBSuffix.Name = "tbBSuffix";
			// 
			// tabPagePrivate
			// 
			this.tabPagePrivate.BackColor = System.Drawing.Color.Transparent;
			this.tabPagePrivate.Controls.Add(this.splitContainerPrivate);
			resources.ApplyResources(this.tabPagePrivate, "tabPagePrivate");
			this.tabPagePrivate.Name = "tabPagePrivate";
			this.tabPagePrivate.UseVisualStyleBackColor = true;
			// 
			// splitContainerPrivate
			// 
			resources.ApplyResources(this.splitContainerPrivate, "splitContainerPrivate");
			this.splitContainerPrivate.Name = "splitContainerPrivate";
			// 
			// splitContainerPrivate.Panel1
			// 
			this.splitContainerPrivate.Panel1.Controls.Add(this.splitContainerPrivate2);
			// 
			// splitContainerPrivate.Panel2
			// 
			this.splitContainerPrivate.Panel2.Controls.Add(this.lblPComments);
			this.splitContainerPrivate.Panel2.Controls.Add(this.tbPComments);
			// 
			// splitContainerPrivate2
			// 
			resources.ApplyResources(this.splitContainerPrivate2, "splitContainerPrivate2");
			this.splitContainerPrivate2.Name = "splitContainerPrivate2";
			// 
			// splitContainerPrivate2.Panel1
			// 
			this.splitContainerPrivate2.Panel1.Controls.Add(this.dtpPBirthday);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.lblPIPPhone);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.lblPMobile);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.lblPFax);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.lblPPhone2);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.lblPPhone1);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.lblPNickname);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.lblPBirthday);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.lblPEmail);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.lblPProfession);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.tbPEmail);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.tbPIPPhone);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.tbPMobile);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.tbPFax);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.tbPPhone2);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.tbPPhone1);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.tbPNickname);
			this.splitContainerPrivate2.Panel1.Controls.Add(this.tbPProfession);
			// 
			// splitContainerPrivate2.Panel2
			// 
			this.splitContainerPrivate2.Panel2.Controls.Add(this.buttonRemove);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.buttonAddPicture);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.dtpPAnniversary);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.pbMain);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.lblPPager);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.lblPIM);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.lblPAnniversary);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.lblPMaritalStatus);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.lblPCountry);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.lblPState);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.lblPCity);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.lblPZIP);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.lblPStreet);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.tbPPager);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.tbPIM);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.tbPMaritalStatus);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.tbPCountry);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.tbPState);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.tbPCity);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.tbPZIP);
			this.splitContainerPrivate2.Panel2.Controls.Add(this.tbPStreet);
			// 
			// dtpPBirthday
			// 
			resources.ApplyResources(this.dtpPBirthday, "dtpPBirthday");
			this.dtpPBirthday.Name = "dtpPBirthday";
			this.dtpPBirthday.Value = new System.DateTime(2009, 12, 2, 0, 0, 0, 0);
			// 
			// lblPIPPhone
			// 
			resources.ApplyResources(this.lblPIPPhone, "lblPIPPhone");
			this.lblPIPPhone.Name = "lblPIPPhone";
			// 
			// lblPMobile
			// 
			resources.ApplyResources(this.lblPMobile, "lblPMobile");
			this.lblPMobile.Name = "lblPMobile";
			// 
			// lblPFax
			// 
			resources.ApplyResources(this.lblPFax, "lblPFax");
			this.lblPFax.Name = "lblPFax";
			// 
			// lblPPhone2
			// 
			resources.ApplyResources(this.lblPPhone2, "lblPPhone2");
			this.lblPPhone2.Name = "lblPPhone2";
			// 
			// lblPPhone1
			// 
			resources.ApplyResources(this.lblPPhone1, "lblPPhone1");
			this.lblPPhone1.Name = "lblPPhone1";
			// 
			// lblPNickname
			// 
			resources.ApplyResources(this.lblPNickname, "lblPNickname");
			this.lblPNickname.Name = "lblPNickname";
			// 
			// lblPBirthday
			// 
			resources.ApplyResources(this.lblPBirthday, "lblPBirthday");
			this.lblPBirthday.Name = "lblPBirthday";
			// 
			// lblPEmail
			// 
			resources.ApplyResources(this.lblPEmail, "lblPEmail");
			this.lblPEmail.Name = "lblPEmail";
			// 
			// lblPProfession
			// 
			resources.ApplyResources(this.lblPProfession, "lblPProfession");
			this.lblPProfession.Name = "lblPProfession";
			// 
			// tbPEmail
			// 
			resources.ApplyResources(this.tbPEmail, "tbPEmail");
			this.tbPEmail.Name = "tbPEmail";
			// 
			// tbPIPPhone
			// 
			resources.ApplyResources(this.tbPIPPhone, "tbPIPPhone");
			this.tbPIPPhone.Name = "tbPIPPhone";
			// 
			// tbPMobile
			// 
			resources.ApplyResources(this.tbPMobile, "tbPMobile");
			this.tbPMobile.Name = "tbPMobile";
			// 
			// tbPFax
			// 
			resources.ApplyResources(this.tbPFax, "tbPFax");
			this.tbPFax.Name = "tbPFax";
			// 
			// tbPPhone2
			// 
			resources.ApplyResources(this.tbPPhone2, "tbPPhone2");
			this.tbPPhone2.Name = "tbPPhone2";
			// 
			// tbPPhone1
			// 
			resources.ApplyResources(this.tbPPhone1, "tbPPhone1");
			this.tbPPhone1.Name = "tbPPhone1";
			// 
			// tbPNickname
			// 
			resources.ApplyResources(this.tbPNickname, "tbPNickname");
			this.tbPNickname.Name = "tbPNickname";
			// 
			// tbPProfession
			// 
			resources.ApplyResources(this.tbPProfession, "tbPProfession");
			this.tbPProfession.Name = "tbPProfession";
			// 
			// buttonRemove
			// 
			resources.ApplyResources(this.buttonRemove, "buttonRemove");
			this.buttonRemove.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonRemove.FlatAppearance.BorderSize = 0;
			this.buttonRemove.Name = "buttonRemove";
			this.toolTip.SetToolTip(this.buttonRemove, resources.GetString("buttonRemove.ToolTip"));
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new System.EventHandler(this.OnButtonRemoveClick);
			// 
			// buttonAddPicture
			// 
			resources.ApplyResources(this.buttonAddPicture, "buttonAddPicture");
			this.buttonAddPicture.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonAddPicture.FlatAppearance.BorderSize = 0;
			this.buttonAddPicture.Name = "buttonAddPicture";
			this.toolTip.SetToolTip(this.buttonAddPicture, resources.GetString("buttonAddPicture.ToolTip"));
			this.buttonAddPicture.UseVisualStyleBackColor = true;
			this.buttonAddPicture.Click += new System.EventHandler(this.OnButtonAddPictureClick);
			// 
			// dtpPAnniversary
			// 
			resources.ApplyResources(this.dtpPAnniversary, "dtpPAnniversary");
			this.dtpPAnniversary.Name = "dtpPAnniversary";
			this.dtpPAnniversary.Value = new System.DateTime(2009, 12, 2, 0, 0, 0, 0);
			// 
			// pbMain
			// 
			resources.ApplyResources(this.pbMain, "pbMain");
			this.pbMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbMain.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pbMain.Name = "pbMain";
			this.pbMain.TabStop = false;
			this.pbMain.Click += new System.EventHandler(this.OnPbMainClick);
			// 
			// lblPPager
			// 
			resources.ApplyResources(this.lblPPager, "lblPPager");
			this.lblPPager.Name = "lblPPager";
			// 
			// lblPIM
			// 
			resources.ApplyResources(this.lblPIM, "lblPIM");
			this.lblPIM.Name = "lblPIM";
			// 
			// lblPAnniversary
			// 
			resources.ApplyResources(this.lblPAnniversary, "lblPAnniversary");
			this.lblPAnniversary.Name = "lblPAnniversary";
			// 
			// lblPMaritalStatus
			// 
			resources.ApplyResources(this.lblPMaritalStatus, "lblPMaritalStatus");
			this.lblPMaritalStatus.Name = "lblPMaritalStatus";
			// 
			// lblPCountry
			// 
			resources.ApplyResources(this.lblPCountry, "lblPCountry");
			this.lblPCountry.Name = "lblPCountry";
			// 
			// lblPState
			// 
			resources.ApplyResources(this.lblPState, "lblPState");
			this.lblPState.Name = "lblPState";
			// 
			// lblPCity
			// 
			resources.ApplyResources(this.lblPCity, "lblPCity");
			this.lblPCity.Name = "lblPCity";
			// 
			// lblPZIP
			// 
			resources.ApplyResources(this.lblPZIP, "lblPZIP");
			this.lblPZIP.Name = "lblPZIP";
			// 
			// lblPStreet
			// 
			resources.ApplyResources(this.lblPStreet, "lblPStreet");
			this.lblPStreet.Name = "lblPStreet";
			// 
			// tbPPager
			// 
			resources.ApplyResources(this.tbPPager, "tbPPager");
			this.tbPPager.Name = "tbPPager";
			// 
			// tbPIM
			// 
			resources.ApplyResources(this.tbPIM, "tbPIM");
			this.tbPIM.Name = "tbPIM";
			// 
			// tbPMaritalStatus
			// 
			resources.ApplyResources(this.tbPMaritalStatus, "tbPMaritalStatus");
			this.tbPMaritalStatus.Name = "tbPMaritalStatus";
			// 
			// tbPCountry
			// 
			resources.ApplyResources(this.tbPCountry, "tbPCountry");
			this.tbPCountry.Name = "tbPCountry";
			// 
			// tbPState
			// 
			resources.ApplyResources(this.tbPState, "tbPState");
			this.tbPState.Name = "tbPState";
			// 
			// tbPCity
			// 
			resources.ApplyResources(this.tbPCity, "tbPCity");
			this.tbPCity.Name = "tbPCity";
			// 
			// tbPZIP
			// 
			resources.ApplyResources(this.tbPZIP, "tbPZIP");
			this.tbPZIP.Name = "tbPZIP";
			// 
			// tbPStreet
			// 
			resources.ApplyResources(this.tbPStreet, "tbPStreet");
			this.tbPStreet.Name = "tbPStreet";
			// 
			// lblPComments
			// 
			resources.ApplyResources(this.lblPComments, "lblPComments");
			this.lblPComments.Name = "lblPComments";
			// 
			// tbPComments
			// 
			resources.ApplyResources(this.tbPComments, "tbPComments");
			this.tbPComments.Name = "tbPComments";
			// 
			// tabPageAdditional
			// 
			this.tabPageAdditional.BackColor = System.Drawing.Color.Transparent;
			this.tabPageAdditional.Controls.Add(this.splitContainerAdditional);
			resources.ApplyResources(this.tabPageAdditional, "tabPageAdditional");
			this.tabPageAdditional.Name = "tabPageAdditional";
			this.tabPageAdditional.UseVisualStyleBackColor = true;
			// 
			// splitContainerAdditional
			// 
			resources.ApplyResources(this.splitContainerAdditional, "splitContainerAdditional");
			this.splitContainerAdditional.Name = "splitContainerAdditional";
			// 
			// splitContainerAdditional.Panel1
			// 
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAZIPCity);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAOptional8);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAOptional10);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAOptional7);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAOptional6);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAOptional9);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAOptional4);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAOptional5);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAOptional2);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAOptional3);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAFax);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAState);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblACountry);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAPhone);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAEmail);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAPhoneCar);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblASpouse);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAOptional1);
			this.splitContainerAdditional.Panel1.Controls.Add(this.lblAStreet);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAOptional9);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAOptional10);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAOptional8);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAOptional7);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAOptional6);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAOptional5);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAOptional4);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAOptional3);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAOptional2);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAOptional1);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbASpouse);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAPhoneCar);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAEmail);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAFax);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAPhone);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbACountry);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAState);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbACity);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAZIP);
			this.splitContainerAdditional.Panel1.Controls.Add(this.tbAStreet);
			// 
			// splitContainerAdditional.Panel2
			// 
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblAOptional20);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblAOptional19);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblAOptional18);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblAOptional17);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblAOptional16);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblAOptional15);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblAOptional14);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblAOptional13);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblAOptional12);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblATelex);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblAChildren);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblAAssistent);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblAOptional11);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblABranches);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblAManager);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblATaxID);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblACommercialRegister);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblASalesVolume);
			this.splitContainerAdditional.Panel2.Controls.Add(this.lblATTYTDD);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbAOptional20);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbAOptional19);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbAOptional18);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbAOptional17);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbAOptional16);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbAOptional15);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbAOptional14);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbAOptional13);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbAOptional12);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbAOptional11);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbAChildren);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbATelex);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbAAssistent);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbAManager);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbABranches);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbACommercialRegister);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbATaxID);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbASalesVolume);
			this.splitContainerAdditional.Panel2.Controls.Add(this.tbATTYTDD);
			// 
			// lblAZIPCity
			// 
			resources.ApplyResources(this.lblAZIPCity, "lblAZIPCity");
			this.lblAZIPCity.Name = "lblAZIPCity";
			// 
			// lblAOptional8
			// 
			resources.ApplyResources(this.lblAOptional8, "lblAOptional8");
			this.lblAOptional8.Name = "lblAOptional8";
			// 
			// lblAOptional10
			// 
			resources.ApplyResources(this.lblAOptional10, "lblAOptional10");
			this.lblAOptional10.Name = "lblAOptional10";
			// 
			// lblAOptional7
			// 
			resources.ApplyResources(this.lblAOptional7, "lblAOptional7");
			this.lblAOptional7.Name = "lblAOptional7";
			// 
			// lblAOptional6
			// 
			resources.ApplyResources(this.lblAOptional6, "lblAOptional6");
			this.lblAOptional6.Name = "lblAOptional6";
			// 
			// lblAOptional9
			// 
			resources.ApplyResources(this.lblAOptional9, "lblAOptional9");
			this.lblAOptional9.Name = "lblAOptional9";
			// 
			// lblAOptional4
			// 
			resources.ApplyResources(this.lblAOptional4, "lblAOptional4");
			this.lblAOptional4.Name = "lblAOptional4";
			// 
			// lblAOptional5
			// 
			resources.ApplyResources(this.lblAOptional5, "lblAOptional5");
			this.lblAOptional5.Name = "lblAOptional5";
			// 
			// lblAOptional2
			// 
			resources.ApplyResources(this.lblAOptional2, "lblAOptional2");
			this.lblAOptional2.Name = "lblAOptional2";
			// 
			// lblAOptional3
			// 
			resources.ApplyResources(this.lblAOptional3, "lblAOptional3");
			this.lblAOptional3.Name = "lblAOptional3";
			// 
			// lblAFax
			// 
			resources.ApplyResources(this.lblAFax, "lblAFax");
			this.lblAFax.Name = "lblAFax";
			// 
			// lblAState
			// 
			resources.ApplyResources(this.lblAState, "lblAState");
			this.lblAState.Name = "lblAState";
			// 
			// lblACountry
			// 
			resources.ApplyResources(this.lblACountry, "lblACountry");
			this.lblACountry.Name = "lblACountry";
			// 
			// lblAPhone
			// 
			resources.ApplyResources(this.lblAPhone, "lblAPhone");
			this.lblAPhone.Name = "lblAPhone";
			// 
			// lblAEmail
			// 
			resources.ApplyResources(this.lblAEmail, "lblAEmail");
			this.lblAEmail.Name = "lblAEmail";
			// 
			// lblAPhoneCar
			// 
			resources.ApplyResources(this.lblAPhoneCar, "lblAPhoneCar");
			this.lblAPhoneCar.Name = "lblAPhoneCar";
			// 
			// lblASpouse
			// 
			resources.ApplyResources(this.lblASpouse, "lblASpouse");
			this.lblASpouse.Name = "lblASpouse";
			// 
			// lblAOptional1
			// 
			resources.ApplyResources(this.lblAOptional1, "lblAOptional1");
			this.lblAOptional1.Name = "lblAOptional1";
			// 
			// lblAStreet
			// 
			resources.ApplyResources(this.lblAStreet, "lblAStreet");
			this.lblAStreet.Name = "lblAStreet";
			// 
			// tbAOptional9
			// 
			resources.ApplyResources(this.tbAOptional9, "tbAOptional9");
			this.tbAOptional9.Name = "tbAOptional9";
			// 
			// tbAOptional10
			// 
			resources.ApplyResources(this.tbAOptional10, "tbAOptional10");
			this.tbAOptional10.Name = "tbAOptional10";
			// 
			// tbAOptional8
			// 
			resources.ApplyResources(this.tbAOptional8, "tbAOptional8");
			this.tbAOptional8.Name = "tbAOptional8";
			// 
			// tbAOptional7
			// 
			resources.ApplyResources(this.tbAOptional7, "tbAOptional7");
			this.tbAOptional7.Name = "tbAOptional7";
			// 
			// tbAOptional6
			// 
			resources.ApplyResources(this.tbAOptional6, "tbAOptional6");
			this.tbAOptional6.Name = "tbAOptional6";
			// 
			// tbAOptional5
			// 
			resources.ApplyResources(this.tbAOptional5, "tbAOptional5");
			this.tbAOptional5.Name = "tbAOptional5";
			// 
			// tbAOptional4
			// 
			resources.ApplyResources(this.tbAOptional4, "tbAOptional4");
			this.tbAOptional4.Name = "tbAOptional4";
			// 
			// tbAOptional3
			// 
			resources.ApplyResources(this.tbAOptional3, "tbAOptional3");
			this.tbAOptional3.Name = "tbAOptional3";
			// 
			// tbAOptional2
			// 
			resources.ApplyResources(this.tbAOptional2, "tbAOptional2");
			this.tbAOptional2.Name = "tbAOptional2";
			// 
			// tbAOptional1
			// 
			resources.ApplyResources(this.tbAOptional1, "tbAOptional1");
			this.tbAOptional1.Name = "tbAOptional1";
			// 
			// tbASpouse
			// 
			resources.ApplyResources(this.tbASpouse, "tbASpouse");
			this.tbASpouse.Name = "tbASpouse";
			// 
			// tbAPhoneCar
			// 
			resources.ApplyResources(this.tbAPhoneCar, "tbAPhoneCar");
			this.tbAPhoneCar.Name = "tbAPhoneCar";
			// 
			// tbAEmail
			// 
			resources.ApplyResources(this.tbAEmail, "tbAEmail");
			this.tbAEmail.Name = "tbAEmail";
			// 
			// tbAFax
			// 
			resources.ApplyResources(this.tbAFax, "tbAFax");
			this.tbAFax.Name = "tbAFax";
			// 
			// tbAPhone
			// 
			resources.ApplyResources(this.tbAPhone, "tbAPhone");
			this.tbAPhone.Name = "tbAPhone";
			// 
			// tbACountry
			// 
			resources.ApplyResources(this.tbACountry, "tbACountry");
			this.tbACountry.Name = "tbACountry";
			// 
			// tbAState
			// 
			resources.ApplyResources(this.tbAState, "tbAState");
			this.tbAState.Name = "tbAState";
			// 
			// tbACity
			// 
			resources.ApplyResources(this.tbACity, "tbACity");
			this.tbACity.Name = "tbACity";
			// 
			// tbAZIP
			// 
			resources.ApplyResources(this.tbAZIP, "tbAZIP");
			this.tbAZIP.Name = "tbAZIP";
			// 
			// tbAStreet
			// 
			resources.ApplyResources(this.tbAStreet, "tbAStreet");
			this.tbAStreet.Name = "tbAStreet";
			// 
			// lblAOptional20
			// 
			resources.ApplyResources(this.lblAOptional20, "lblAOptional20");
			this.lblAOptional20.Name = "lblAOptional20";
			// 
			// lblAOptional19
			// 
			resources.ApplyResources(this.lblAOptional19, "lblAOptional19");
			this.lblAOptional19.Name = "lblAOptional19";
			// 
			// lblAOptional18
			// 
			resources.ApplyResources(this.lblAOptional18, "lblAOptional18");
			this.lblAOptional18.Name = "lblAOptional18";
			// 
			// lblAOptional17
			// 
			resources.ApplyResources(this.lblAOptional17, "lblAOptional17");
			this.lblAOptional17.Name = "lblAOptional17";
			// 
			// lblAOptional16
			// 
			resources.ApplyResources(this.lblAOptional16, "lblAOptional16");
			this.lblAOptional16.Name = "lblAOptional16";
			// 
			// lblAOptional15
			// 
			resources.ApplyResources(this.lblAOptional15, "lblAOptional15");
			this.lblAOptional15.Name = "lblAOptional15";
			// 
			// lblAOptional14
			// 
			resources.ApplyResources(this.lblAOptional14, "lblAOptional14");
			this.lblAOptional14.Name = "lblAOptional14";
			// 
			// lblAOptional13
			// 
			resources.ApplyResources(this.lblAOptional13, "lblAOptional13");
			this.lblAOptional13.Name = "lblAOptional13";
			// 
			// lblAOptional12
			// 
			resources.ApplyResources(this.lblAOptional12, "lblAOptional12");
			this.lblAOptional12.Name = "lblAOptional12";
			// 
			// lblATelex
			// 
			resources.ApplyResources(this.lblATelex, "lblATelex");
			this.lblATelex.Name = "lblATelex";
			// 
			// lblAChildren
			// 
			resources.ApplyResources(this.lblAChildren, "lblAChildren");
			this.lblAChildren.Name = "lblAChildren";
			// 
			// lblAAssistent
			// 
			resources.ApplyResources(this.lblAAssistent, "lblAAssistent");
			this.lblAAssistent.Name = "lblAAssistent";
			// 
			// lblAOptional11
			// 
			resources.ApplyResources(this.lblAOptional11, "lblAOptional11");
			this.lblAOptional11.Name = "lblAOptional11";
			// 
			// lblABranches
			// 
			resources.ApplyResources(this.lblABranches, "lblABranches");
			this.lblABranches.Name = "lblABranches";
			// 
			// lblAManager
			// 
			resources.ApplyResources(this.lblAManager, "lblAManager");
			this.lblAManager.Name = "lblAManager";
			// 
			// lblATaxID
			// 
			resources.ApplyResources(this.lblATaxID, "lblATaxID");
			this.lblATaxID.Name = "lblATaxID";
			// 
			// lblACommercialRegister
			// 
			resources.ApplyResources(this.lblACommercialRegister, "lblACommercialRegister");
			this.lblACommercialRegister.Name = "lblACommercialRegister";
			// 
			// lblASalesVolume
			// 
			resources.ApplyResources(this.lblASalesVolume, "lblASalesVolume");
			this.lblASalesVolume.Name = "lblASalesVolume";
			// 
			// lblATTYTDD
			// 
			resources.ApplyResources(this.lblATTYTDD, "lblATTYTDD");
			this.lblATTYTDD.Name = "lblATTYTDD";
			// 
			// tbAOptional20
			// 
			resources.ApplyResources(this.tbAOptional20, "tbAOptional20");
			this.tbAOptional20.Name = "tbAOptional20";
			// 
			// tbAOptional19
			// 
			resources.ApplyResources(this.tbAOptional19, "tbAOptional19");
			this.tbAOptional19.Name = "tbAOptional19";
			// 
			// tbAOptional18
			// 
			this.tbAOptional18.AcceptsReturn = true;
			resources.ApplyResources(this.tbAOptional18, "tbAOptional18");
			this.tbAOptional18.Name = "tbAOptional18";
			// 
			// tbAOptional17
			// 
			this.tbAOptional17.AcceptsReturn = true;
			resources.ApplyResources(this.tbAOptional17, "tbAOptional17");
			this.tbAOptional17.Name = "tbAOptional17";
			// 
			// tbAOptional16
			// 
			resources.ApplyResources(this.tbAOptional16, "tbAOptional16");
			this.tbAOptional16.Name = "tbAOptional16";
			// 
			// tbAOptional15
			// 
			resources.ApplyResources(this.tbAOptional15, "tbAOptional15");
			this.tbAOptional15.Name = "tbAOptional15";
			// 
			// tbAOptional14
			// 
			resources.ApplyResources(this.tbAOptional14, "tbAOptional14");
			this.tbAOptional14.Name = "tbAOptional14";
			// 
			// tbAOptional13
			// 
			resources.ApplyResources(this.tbAOptional13, "tbAOptional13");
			this.tbAOptional13.Name = "tbAOptional13";
			// 
			// tbAOptional12
			// 
			resources.ApplyResources(this.tbAOptional12, "tbAOptional12");
			this.tbAOptional12.Name = "tbAOptional12";
			// 
			// tbAOptional11
			// 
			resources.ApplyResources(this.tbAOptional11, "tbAOptional11");
			this.tbAOptional11.Name = "tbAOptional11";
			// 
			// tbAChildren
			// 
			resources.ApplyResources(this.tbAChildren, "tbAChildren");
			this.tbAChildren.Name = "tbAChildren";
			// 
			// tbATelex
			// 
			resources.ApplyResources(this.tbATelex, "tbATelex");
			this.tbATelex.Name = "tbATelex";
			// 
			// tbAAssistent
			// 
			resources.ApplyResources(this.tbAAssistent, "tbAAssistent");
			this.tbAAssistent.Name = "tbAAssistent";
			// 
			// tbAManager
			// 
			resources.ApplyResources(this.tbAManager, "tbAManager");
			this.tbAManager.Name = "tbAManager";
			// 
			// tbABranches
			// 
			resources.ApplyResources(this.tbABranches, "tbABranches");
			this.tbABranches.Name = "tbABranches";
			// 
			// tbACommercialRegister
			// 
			resources.ApplyResources(this.tbACommercialRegister, "tbACommercialRegister");
			this.tbACommercialRegister.Name = "tbACommercialRegister";
			// 
			// tbATaxID
			// 
			resources.ApplyResources(this.tbATaxID, "tbATaxID");
			this.tbATaxID.Name = "tbATaxID";
			// 
			// tbASalesVolume
			// 
			resources.ApplyResources(this.tbASalesVolume, "tbASalesVolume");
			this.tbASalesVolume.Name = "tbASalesVolume";
			// 
			// tbATTYTDD
			// 
			resources.ApplyResources(this.tbATTYTDD, "tbATTYTDD");
			this.tbATTYTDD.Name = "tbATTYTDD";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.tcMain);
			this.Name = "PersonalDataDialog";
			this.Load += new System.EventHandler(this.OnPersonalDataDialogLoad);
			this.Controls.SetChildIndex(this.tcMain, 0);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.Controls.SetChildIndex(this.labelHorizLine, 0);
			this.Controls.SetChildIndex(this.labelHorizLine2, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.panelTop.ResumeLayout(false);
			this.tcMain.ResumeLayout(false);
			this.tabPageBusiness.ResumeLayout(false);
			this.splitContainerBusiness.Panel1.ResumeLayout(false);
			this.splitContainerBusiness.Panel1.PerformLayout();
			this.splitContainerBusiness.Panel2.ResumeLayout(false);
			this.splitContainerBusiness.Panel2.PerformLayout();
			this.splitContainerBusiness.ResumeLayout(false);
			this.tabPagePrivate.ResumeLayout(false);
			this.splitContainerPrivate.Panel1.ResumeLayout(false);
			this.splitContainerPrivate.Panel2.ResumeLayout(false);
			this.splitContainerPrivate.Panel2.PerformLayout();
			this.splitContainerPrivate.ResumeLayout(false);
			this.splitContainerPrivate2.Panel1.ResumeLayout(false);
			this.splitContainerPrivate2.Panel1.PerformLayout();
			this.splitContainerPrivate2.Panel2.ResumeLayout(false);
			this.splitContainerPrivate2.Panel2.PerformLayout();
			this.splitContainerPrivate2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbMain)).EndInit();
			this.tabPageAdditional.ResumeLayout(false);
			this.splitContainerAdditional.Panel1.ResumeLayout(false);
			this.splitContainerAdditional.Panel1.PerformLayout();
			this.splitContainerAdditional.Panel2.ResumeLayout(false);
			this.splitContainerAdditional.Panel2.PerformLayout();
			this.splitContainerAdditional.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
