/*
 * A time-card window that reads card IDs from a FeliCa reader and records arrival and departure
 * times per user. A background thread polls the reader every RxIntervalTime milliseconds and uses
 * Invoke to pass each ID to CheckMatchId on the form's thread. CheckMatchId sends admin IDs to a
 * tab toggle and an admin view, sends user IDs to ShowTimeCard, which records a time, and enables
 * the register buttons for unknown IDs. Users, admins and time cards live in three Hashtables
 * keyed by long card ID. These are loaded from tab-separated text files beside the executable in
 * the constructor and written back in Dispose.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace FelicaSample
{
	/// <summary>
	/// MainForm の概要の説明です。
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonExit;
		private System.Windows.Forms.Label labelId;
		private System.Windows.Forms.Label labelRegistedId;
		private System.Windows.Forms.Button buttonRegister;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.TabPage tabPageOption;
		private System.Windows.Forms.TextBox textBoxMessage;
		private System.Windows.Forms.CheckBox checkBoxMessage;
		private System.Windows.Forms.TabPage tabPageTimeCard;
		private System.Windows.Forms.GroupBox groupBoxCommand;
		private System.Windows.Forms.Button buttonOpen;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.ListView listViewTimeCard;
		private System.Windows.Forms.ColumnHeader columnHeaderDate;
		private System.Windows.Forms.ColumnHeader columnHeaderIn;
		private System.Windows.Forms.ColumnHeader columnHeaderOut;
		private System.Windows.Forms.Label labelBaseDate;
		private System.Windows.Forms.Label labelUser;
		private System.Windows.Forms.PictureBox pictureBoxImage;
		private System.Windows.Forms.TextBox textBoxInDefault;
		private System.Windows.Forms.TextBox textBoxOutDefault;
		private System.Windows.Forms.Label labelInDefault;
		private System.Windows.Forms.Label labelOutDefault;
		private System.Windows.Forms.GroupBox groupBoxAdmin;
		private System.Windows.Forms.GroupBox groupBoxTimeDefault;
		private System.Windows.Forms.TabPage tabPageAdmin;
		private System.Windows.Forms.ListView listViewAdmin;
		private System.Windows.Forms.ColumnHeader columnHeaderAdminId;
		private System.Windows.Forms.ColumnHeader columnHeaderAdminName;
		private System.Windows.Forms.TabPage tabPageUser;
		private System.Windows.Forms.ListView listViewUser;
		private System.Windows.Forms.Button buttonRegisterUser;
		private System.Windows.Forms.TextBox textBoxUserId;
		private System.Windows.Forms.Label labelUserId;
		private System.Windows.Forms.Label labelUsers;
		private System.Windows.Forms.ColumnHeader columnHeaderUserId;
		private System.Windows.Forms.ColumnHeader columnHeaderUserName;
		/// <summary>
		/// Pause in milliseconds after each poll, passed to Thread.Sleep in PollingWorker.
		/// </summary>
		private const int RxIntervalTime = 500;
		private Felica felica;
		/// <summary>
		/// Set only by ChangeComponentState; buttonOpen_Click runs InitFelica first only while this
		/// is None.
		/// </summary>
		private Modes mode = Modes.None;
		/// <summary>
		/// Null while no poll thread runs; StartThread creates a thread only when this is null, so
		/// these methods keep at most one running.
		/// </summary>
		private Thread rxThread = null;
		private int rxIntervalTime = RxIntervalTime;
		/// <summary>
		/// Registered users keyed by boxed long card ID; values are User objects.
		/// </summary>
		private Hashtable userHolder = new Hashtable();
		/// <summary>
		/// TimeCard per user, keyed by the same long ID as userHolder; SaveCard and LoadCard only
		/// visit IDs present in userHolder.
		/// </summary>
		private Hashtable cardHolder = new Hashtable();
		/// <summary>
		/// Admins keyed by long card ID; an ID found here is handled as admin before userHolder is
		/// checked.
		/// </summary>
		private Hashtable adminHolder = new Hashtable();
		/// <summary>
		/// Every data path is built from Application.StartupPath, so data files sit in the
		/// program's own folder.
		/// </summary>
		private string userFileName = Application.StartupPath + @"\user.txt";
		private string adminFileName = Application.StartupPath + @"\admin.txt";
		private string cardDirectory = Application.StartupPath + @"\timecard";
		private string settingFileName = Application.StartupPath + @"\setting.txt";
		public string imageDirectory = Application.StartupPath + @"\image";
		private string noImageFile = Application.StartupPath + @"\image\noimage.jpg";

		/// <summary>
		/// Becomes true only as the last step of the constructor.
		/// </summary>
		private bool initialized = false;
		public bool Initialized
		{
			get {return initialized;}
		}
		private string message = "";
		private string statusMessage = "";
		/// <summary>
		/// Zero stands for no card; the ID text boxes then show "No Card".
		/// </summary>
		private long currentId = 0;
		private bool messageEnabled = true;
		private System.Windows.Forms.TextBox textBoxAdminId;
		private System.Windows.Forms.CheckBox checkBoxEmphasizeLate;
		private bool emphasizeLateFlag = false;
		/// <summary>
		/// Toggled on every admin card read. True leaves all tabs usable with their titles, and
		/// false locks the view to tab 0 and blanks the other titles. It starts true, so the tabs
		/// stay open until the first admin read.
		/// </summary>
		private bool adminFlag = true;
		private TextBox textBoxCardName;
		/// <summary>
		/// Number of day rows in the time-card list; with 12 the list starts 5 days before the
		/// picked date.
		/// </summary>
		private int cardCntMax = 12;
		private User currentUser = null;
		private User currentAdmin = null;
		private DateTimePicker dateTimePicker;
		private Label labelSelectUser;
		private ComboBox comboBoxSelectUser;

		private int[] DayOfMonth = {0, 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31};

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// Util receives the form and reader before any load step runs, and the load steps
			// report errors through Util.PrintMessage.
			felica = new Felica(this);
			Util.form = this;
			Util.felica = felica;
			// LoadSettings runs first so the saved default times are in the text boxes before they
			// are parsed below. LoadCard must follow LoadUser because it only looks for card files
			// of users already in userHolder.
			LoadSettings();
			LoadAdmin();
			LoadUser();
			LoadCard();
			// When the stored value differs from the designer default, setting Checked raises
			// CheckedChanged, whose handler copies the same value back.
			checkBoxMessage.Checked = messageEnabled;
			checkBoxEmphasizeLate.Checked = emphasizeLateFlag;
			if(emphasizeLateFlag == false)
			{
				textBoxInDefault.Enabled = false;
				textBoxOutDefault.Enabled = false;
			}
			else
			{
				textBoxInDefault.Enabled = true;
				textBoxOutDefault.Enabled = true;
			}
			// If the in-time text does not parse, the out time is skipped too, and the failed
			// fields keep DateTime's default value.
			try
			{
				defaultInTime = DateTime.Parse(textBoxInDefault.Text);
				defaultOutTime = DateTime.Parse(textBoxOutDefault.Text);
			}
			catch(Exception ex)
			{
				Util.PrintMessage(ex.ToString());
			}
			ChangeComponentState(Modes.None);
			// Id 0 is taken as no card, so this clears the picture and name and draws the list
			// with dates only.
			ShowTimeCard(0);
			tabControl.SelectedIndex = 0;
			initialized = true;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Each call writes all four data files from memory before the reader is shut down.
			SaveAdmin();
			SaveUser();
			SaveCard();
			SaveSettings();

			StopThread();
			// Errors from closing the reader, releasing the library or base disposal are
			// discarded.
			try
			{
				felica.CloseReaderWriter();
				felica.DisposeLibrary();
				if(disposing)
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}
			catch(Exception){}
		}

		/// <summary>
		/// Runs on the form's thread and returns true only for a known admin or user ID. Nothing
		/// compares id with currentId, so a card left on the reader reaches this branch again on
		/// every poll. An admin card therefore toggles adminFlag each time, and a user card calls
		/// ShowTimeCard each time.
		/// </summary>
		bool CheckMatchId(long id)
		{
			// 決められたID一致の動作

			// no card
			if(id < 0)
			{
				// カードが見つからなかった場合は、選択を外す．
				if(currentId != 0)
				{
					SetCurrentId(0);
					SetListViewAdminColor(0);
					SetListViewUserColor(0);
					Util.PrintMessage(true, "No Card");
					ShowTimeCard(0);
					buttonRegister.Enabled = false;
					buttonRegisterUser.Enabled = false;
				}
				return false;
			}

			// error
			if(id == 0)
			{
				return false;
			}

			if(adminHolder.ContainsKey(id))
			{
				// 管理者IDであった場合
				SetCurrentId(id);
				SetListViewAdminColor(id);
				SetListViewUserColor(id);
				// adminFlag is flipped before ChangeTabVisible, because the tab change it causes
				// fires tabControl_SelectedIndexChanged, which would snap back to tab 0 while the
				// flag is false.
				adminFlag = !adminFlag;
				ChangeTabVisible(adminFlag);
				ShowTimeCardAdmin(id);
				buttonRegister.Enabled = false;
				buttonRegisterUser.Enabled = false;
				return true;
			}
			else if(userHolder.ContainsKey(id))
			{
				// ユーザIDであった場合
				SetCurrentId(id);
				SetListViewUserColor(id);
				ShowTimeCard(id);
				buttonRegisterUser.Enabled = false;
				buttonRegister.Enabled = false;
				return true;
			}
			else
			{
				// ユーザID、管理者IDでなかった場合、登録ボタンを有効にする．登録は、管理者画面でする．
				SetCurrentId(id);
				buttonRegister.Enabled = true; 
				buttonRegisterUser.Enabled = true; 
			}
			return false;
		}

		/// <summary>
		/// Shows the admin's picture and name and fills the user combo box. Setting SelectedIndex
		/// to 0 fires comboBoxSelectUser_SelectedIndexChanged, which picks currentUser by name and
		/// draws that user's list.
		/// </summary>
		void ShowTimeCardAdmin( long id )
		{
			// コンボリストを設定
			// 管理者用
			if(adminHolder.Contains(id) == false)
			{
				return;
			}
			if(adminFlag == false && tabControl.SelectedIndex != 0)				// ユーザタブが前面だったら
			{
				tabControl.SelectedIndex = 0;									// タイムカードタブを前面に
			}
			currentAdmin = (User)adminHolder[id];
			LoadImage(currentAdmin.imageFile);
			textBoxCardName.Text = currentAdmin.name;
			// Changing the picker raises ValueChanged, and UpdateListViewCard runs only when the
			// date differs from the one already shown.
			dateTimePicker.Value = DateTime.Today;

			labelSelectUser.Enabled = true;
			comboBoxSelectUser.Enabled = true;
			comboBoxSelectUser.Items.Clear();
			foreach(User user in userHolder.Values)
			{
				if(user == null)
				{
					continue;
				}
				comboBoxSelectUser.Items.Add(user.name.ToString());
			}
			if(comboBoxSelectUser.Items.Count > 0)
			{
				comboBoxSelectUser.SelectedIndex = 0;
			}
			tabControl.Update();
		}

		/// <summary>
		/// For a registered user this records one step per call. A missing card gets a new TimeCard
		/// with today's in time; otherwise a missing in time is set, then a missing out time. Once
		/// both exist, only a message is shown. For example, taps at 9:02, 18:10 and 18:15 record
		/// in, record out, then report the day as already registered.
		/// </summary>
		void ShowTimeCard(long id)
		{
			// card behavior
			if(userHolder.Contains(id) == false)
			{
				// SetPicture(null) also disposes the picture shown before.
				SetPicture(null);
				pictureBoxImage.Refresh();
				currentUser = null;
				textBoxCardName.Text = "Felicaカードを置いてください．";
				UpdateListViewCard();

				labelSelectUser.Enabled = false;
				comboBoxSelectUser.Enabled = false;
				tabControl.Update();
				return;
			}

			// Leaves any other tab for the time-card tab whenever the tab control is enabled.
			if(tabControl.Enabled == true && tabControl.SelectedIndex != 0)	// ユーザタブが前面だったら
			{
				tabControl.SelectedIndex = 0;								// タイムカードタブを前面に
			}

			labelSelectUser.Enabled = false;
			comboBoxSelectUser.Enabled = false;
			currentUser = (User)userHolder[id];
			LoadImage(currentUser.imageFile);
			textBoxCardName.Text = currentUser.name;
			dateTimePicker.Value = DateTime.Today;

			TimeCard tcard = null;
			DateTime now = DateTime.Now;
			if(cardHolder.Contains(id))
			{
				tcard = (TimeCard)cardHolder[id];
				if(tcard.GetInTime(now) == null)
				{
					tcard.SetInTime(now);
					Util.PrintMessage(true,"出社登録:{0},{1}", now.ToShortDateString(), now.ToShortTimeString());
				}
				else if(tcard.GetOutTime(now) == null)
				{
					tcard.SetOutTime(now);
					Util.PrintMessage(true,"退社登録:{0},{1}",now.ToShortDateString(), now.ToShortTimeString());
				}
				else
				{
					// out check
					tcard.GetOutTime(now);
					Util.PrintMessage(true,"今日のデータは既に登録されています．");
				}
			}
			else
			{
				tcard = new TimeCard(currentUser);
				tcard.SetInTime(now);
				Util.PrintMessage(true,"出社登録:{0}, {1}", now.ToShortDateString(), now.ToShortTimeString());
				cardHolder.Add(id, tcard);
			}
			// Redraws after the time is stored, because the picker change above may already have
			// drawn the list without it.
			UpdateListViewCard();		// カードのデータをリストビューに反映
			tabControl.Update();

		}

		/// <summary>
		/// A null or empty name falls back to noImageFile. Reading the bytes first leaves no handle
		/// open on the file. Copying into a new Bitmap gives an image that does not depend on the
		/// stream, and the using blocks dispose both temporaries. On any error the message is
		/// printed and the shown picture stays.
		/// </summary>
		void LoadImage(string fileName)
		{
			if(fileName == "" || fileName == null)
			{
				fileName = noImageFile;
			}
			try
			{
				using(Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName))))
				using(Bitmap tmp = new Bitmap(image))
				{
					SetPicture(Util.ResizeImage(tmp, pictureBoxImage.Size));
				}
			}
			catch(Exception ex)
			{
				Util.PrintMessage(ex.ToString());
			}
		}

		/// <summary>
		/// Takes ownership of the passed image. The old one is disposed only after the box points
		/// at the new one, so callers must neither dispose what they pass nor keep the old image.
		/// </summary>
		void SetPicture(Image image)
		{
			// 表示する画像を差し替え、前の画像を破棄する
			Image old = pictureBoxImage.Image;
			pictureBoxImage.Image = image;
			if(old != null)
			{
				old.Dispose();
			}
		}

		/// <summary>
		/// False selects tab 0 and blanks the titles of tabs 1 to 3;
		/// tabControl_SelectedIndexChanged then keeps tab 0 in front while adminFlag is false.
		/// </summary>
		void ChangeTabVisible(bool admin)
		{
			if(admin == true )
			{
				tabControl.SelectedIndex = 1;
				tabPageAdmin.Text = "管理(メイン)";
				tabPageUser.Text = "管理(ユーザ)";
				tabPageOption.Text = "デバッグ";
			}
			else
			{
				tabControl.SelectedIndex = 0;
				tabPageAdmin.Text = "";
				tabPageUser.Text = "";
				tabPageOption.Text = "";
			}
		}

		void StartThread()
		{
			if(rxThread == null)
			{
				rxThread = new Thread(new ThreadStart(PollingWorker));
				rxThread.Start();
			}
		}

		void StopThread()
		{
			if(rxThread != null)
			{
				// Abort raises ThreadAbortException inside PollingWorker, which catches it.
				// Clearing the field lets StartThread create a fresh thread later.
				rxThread.Abort();
				rxThread = null;
			}
		}

		/// <summary>
		/// None and Init enable the same buttons, as do Open and Read; the shown code never selects
		/// Open.
		/// </summary>
		enum Modes
		{
			None, Init, Open, Read
		}


		/// <summary>
		/// Invoke blocks until CheckMatchId finishes on the form's thread, so polls never overlap
		/// and tmpId still holds the value just polled. Any exception other than an abort ends the
		/// loop and the thread. rxThread then stays non-null, so StartThread does nothing until
		/// StopThread clears it.
		/// </summary>
		private void PollingWorker()
		{
			long tmpId = 0;
			try
			{
				while (true)
				{
					tmpId = felica.Polling();
					this.Invoke(new MethodInvoker(delegate { CheckMatchId(tmpId); }));	// コントロールはフォームのスレッドで操作する
					Thread.Sleep(rxIntervalTime);
				}
			}
			catch(ThreadAbortException){}			// by Stop Thread
			catch(Exception ex)
			{
				Util.PrintMessage(ex.ToString());
			}
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxAdminId = new System.Windows.Forms.TextBox();
			this.labelId = new System.Windows.Forms.Label();
			this.labelRegistedId = new System.Windows.Forms.Label();
			this.buttonRegister = new System.Windows.Forms.Button();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageTimeCard = new System.Windows.Forms.TabPage();
			this.comboBoxSelectUser = new System.Windows.Forms.ComboBox();
			this.labelSelectUser = new System.Windows.Forms.Label();
			this.textBoxCardName = new System.Windows.Forms.TextBox();
			this.pictureBoxImage = new System.Windows.Forms.PictureBox();
			this.labelUser = new System.Windows.Forms.Label();
			this.labelBaseDate = new System.Windows.Forms.Label();
			this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.listViewTimeCard = new System.Windows.Forms.ListView();
			this.columnHeaderDate = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderIn = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderOut = new System.Windows.Forms.ColumnHeader();
			this.tabPageAdmin = new System.Windows.Forms.TabPage();
			this.groupBoxTimeDefault = new System.Windows.Forms.GroupBox();
			this.checkBoxEmphasizeLate = new System.Windows.Forms.CheckBox();
			this.textBoxOutDefault = new System.Windows.Forms.TextBox();
			this.labelInDefault = new System.Windows.Forms.Label();
			this.textBoxInDefault = new System.Windows.Forms.TextBox();
			this.labelOutDefault = new System.Windows.Forms.Label();
			this.groupBoxAdmin = new System.Windows.Forms.GroupBox();
			this.listViewAdmin = new System.Windows.Forms.ListView();
			this.columnHeaderAdminId = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderAdminName = new System.Windows.Forms.ColumnHeader();
			this.groupBoxCommand = new System.Windows.Forms.GroupBox();
			this.buttonOpen = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonExit = new System.Windows.Forms.Button();
			this.tabPageUser = new System.Windows.Forms.TabPage();
			this.labelUsers = new System.Windows.Forms.Label();
			this.buttonRegisterUser = new System.Windows.Forms.Button();
			this.textBoxUserId = new System.Windows.Forms.TextBox();
			this.labelUserId = new System.Windows.Forms.Label();
			this.listViewUser = new System.Windows.Forms.ListView();
			this.columnHeaderUserId = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderUserName = new System.Windows.Forms.ColumnHeader();
			this.tabPageOption = new System.Windows.Forms.TabPage();
			this.checkBoxMessage = new System.Windows.Forms.CheckBox();
			this.textBoxMessage = new System.Windows.Forms.TextBox();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.tabControl.SuspendLayout();
			this.tabPageTimeCard.SuspendLayout();
			this.tabPageAdmin.SuspendLayout();
			this.groupBoxTimeDefault.SuspendLayout();
			this.groupBoxAdmin.SuspendLayout();
			this.groupBoxCommand.SuspendLayout();
			this.tabPageUser.SuspendLayout();
			this.tabPageOption.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxAdminId
			// 
			this.textBoxAdminId.Location = new System.Drawing.Point(72, 16);
			this.textBoxAdminId.Name = "textBoxAdminId";
			this.textBoxAdminId.Size = new System.Drawing.Size(120, 19);
			this.textBoxAdminId.TabIndex = 8;
			this.textBoxAdminId.Text = "";
			// 
			// labelId
			// 
			this.labelId.Location = new System.Drawing.Point(8, 16);
			this.labelId.Name = "labelId";
			this.labelId.Size = new System.Drawing.Size(56, 16);
			this.labelId.TabIndex = 9;
			this.labelId.Text = "カードのID";
			// 
			// labelRegistedId
			// 
			this.labelRegistedId.Location = new System.Drawing.Point(8, 40);
			this.labelRegistedId.Name = "labelRegistedId";
			this.labelRegistedId.Size = new System.Drawing.Size(64, 16);
			this.labelRegistedId.TabIndex = 11;
			this.labelRegistedId.Text = "管理者";
			// 
			// buttonRegister
			// 
			this.buttonRegister.Enabled = false;
			this.buttonRegister.Location = new System.Drawing.Point(200, 16);
			this.buttonRegister.Name = "buttonRegister";
			this.buttonRegister.Size = new System.Drawing.Size(80, 23);
			this.buttonRegister.TabIndex = 9;
			this.buttonRegister.Text = "管理者登録";
			this.buttonRegister.Click += new System.EventHandler(this.buttonRegisterAdmin_Click);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageTimeCard);
			this.tabControl.Controls.Add(this.tabPageAdmin);
			this.tabControl.Controls.Add(this.tabPageUser);
			this.tabControl.Controls.Add(this.tabPageOption);
			this.tabControl.Location = new System.Drawing.Point(0, 8);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(304, 344);
			this.tabControl.TabIndex = 8;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabPageTimeCard
			// 
			this.tabPageTimeCard.Controls.Add(this.comboBoxSelectUser);
			this.tabPageTimeCard.Controls.Add(this.labelSelectUser);
			this.tabPageTimeCard.Controls.Add(this.textBoxCardName);
			this.tabPageTimeCard.Controls.Add(this.pictureBoxImage);
			this.tabPageTimeCard.Controls.Add(this.labelUser);
			this.tabPageTimeCard.Controls.Add(this.labelBaseDate);
			this.tabPageTimeCard.Controls.Add(this.dateTimePicker);
			this.tabPageTimeCard.Controls.Add(this.listViewTimeCard);
			this.tabPageTimeCard.Location = new System.Drawing.Point(4, 21);
			this.tabPageTimeCard.Name = "tabPageTimeCard";
			this.tabPageTimeCard.Size = new System.Drawing.Size(296, 319);
			this.tabPageTimeCard.TabIndex = 3;
			this.tabPageTimeCard.Text = "タイムカード";
			// 
			// comboBoxSelectUser
			// 
			this.comboBoxSelectUser.Location = new System.Drawing.Point(24, 104);
			this.comboBoxSelectUser.Name = "comboBoxSelectUser";
			this.comboBoxSelectUser.Size = new System.Drawing.Size(144, 20);
			this.comboBoxSelectUser.TabIndex = 20;
			this.comboBoxSelectUser.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectUser_SelectedIndexChanged);
			// 
			// labelSelectUser
			// 
			this.labelSelectUser.Location = new System.Drawing.Point(16, 88);
			this.labelSelectUser.Name = "labelSelectUser";
			this.labelSelectUser.Size = new System.Drawing.Size(88, 16);
			this.labelSelectUser.TabIndex = 19;
			this.labelSelectUser.Text = "表示するユーザ:";
			// 
			// textBoxCardName
			// 
			this.textBoxCardName.Location = new System.Drawing.Point(24, 24);
			this.textBoxCardName.Name = "textBoxCardName";
			this.textBoxCardName.ReadOnly = true;
			this.textBoxCardName.Size = new System.Drawing.Size(144, 19);
			this.textBoxCardName.TabIndex = 18;
			this.textBoxCardName.Text = "";
			// 
			// pictureBoxImage
			// 
			this.pictureBoxImage.BackColor = System.Drawing.Color.White;
			this.pictureBoxImage.Location = new System.Drawing.Point(184, 8);
			this.pictureBoxImage.Name = "pictureBoxImage";
			this.pictureBoxImage.Size = new System.Drawing.Size(100, 100);
			this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxImage.TabIndex = 17;
			this.pictureBoxImage.TabStop = false;
			// 
			// labelUser
			// 
			this.labelUser.Location = new System.Drawing.Point(16, 8);
			this.labelUser.Name = "labelUser";
			this.labelUser.Size = new System.Drawing.Size(56, 16);
			this.labelUser.TabIndex = 3;
			this.labelUser.Text = "ユーザ名:";
			// 
			// labelBaseDate
			// 
			this.labelBaseDate.Location = new System.Drawing.Point(16, 48);
			this.labelBaseDate.Name = "labelBaseDate";
			this.labelBaseDate.Size = new System.Drawing.Size(72, 16);
			this.labelBaseDate.TabIndex = 2;
			this.labelBaseDate.Text = "表示基準日:";
			// 
			// dateTimePicker
			// 
			this.dateTimePicker.Location = new System.Drawing.Point(24, 64);
			this.dateTimePicker.MaxDate = new System.DateTime(2050, 12, 31, 0, 0, 0, 0);
			this.dateTimePicker.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateTimePicker.Name = "dateTimePicker";
			this.dateTimePicker.Size = new System.Drawing.Size(144, 19);
			this.dateTimePicker.TabIndex = 1;
			this.dateTimePicker.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
			// 
			// listViewTimeCard
			// 
			this.listViewTimeCard.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
			this.listViewTimeCard.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.columnHeaderDate,
																								this.columnHeaderIn,
																								this.columnHeaderOut});
			this.listViewTimeCard.GridLines = true;
			this.listViewTimeCard.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listViewTimeCard.Location = new System.Drawing.Point(8, 128);
			this.listViewTimeCard.Name = "listViewTimeCard";
			this.listViewTimeCard.Size = new System.Drawing.Size(280, 192);
			this.listViewTimeCard.TabIndex = 0;
			this.listViewTimeCard.View = System.Windows.Forms.View.Details;
			// 
			// columnHeaderDate
			// 
			this.columnHeaderDate.Text = "日付";
			this.columnHeaderDate.Width = 80;
			// 
			// columnHeaderIn
			// 
			this.columnHeaderIn.Text = "出社時刻";
			this.columnHeaderIn.Width = 80;
			// 
			// columnHeaderOut
			// 
			this.columnHeaderOut.Text = "退社時刻";
			this.columnHeaderOut.Width = 80;
			// 
			// tabPageAdmin
			// 
			this.tabPageAdmin.Controls.Add(this.groupBoxTimeDefault);
			this.tabPageAdmin.Controls.Add(this.groupBoxAdmin);
			this.tabPageAdmin.Controls.Add(this.groupBoxCommand);
			this.tabPageAdmin.Location = new System.Drawing.Point(4, 21);
			this.tabPageAdmin.Name = "tabPageAdmin";
			this.tabPageAdmin.Size = new System.Drawing.Size(296, 319);
			this.tabPageAdmin.TabIndex = 1;
			this.tabPageAdmin.Text = "管理(メイン)";
			// 
			// groupBoxTimeDefault
			// 
			this.groupBoxTimeDefault.Controls.Add(this.checkBoxEmphasizeLate);
			this.groupBoxTimeDefault.Controls.Add(this.textBoxOutDefault);
			this.groupBoxTimeDefault.Controls.Add(this.labelInDefault);
			this.groupBoxTimeDefault.Controls.Add(this.textBoxInDefault);
			this.groupBoxTimeDefault.Controls.Add(this.labelOutDefault);
			this.groupBoxTimeDefault.Location = new System.Drawing.Point(8, 200);
			this.groupBoxTimeDefault.Name = "groupBoxTimeDefault";
			this.groupBoxTimeDefault.Size = new System.Drawing.Size(280, 88);
			this.groupBoxTimeDefault.TabIndex = 23;
			this.groupBoxTimeDefault.TabStop = false;
			this.groupBoxTimeDefault.Text = "基準時刻の設定";
			// 
			// checkBoxEmphasizeLate
			// 
			this.checkBoxEmphasizeLate.Location = new System.Drawing.Point(16, 24);
			this.checkBoxEmphasizeLate.Name = "checkBoxEmphasizeLate";
			this.checkBoxEmphasizeLate.Size = new System.Drawing.Size(216, 16);
			this.checkBoxEmphasizeLate.TabIndex = 22;
			this.checkBoxEmphasizeLate.Text = "基準時刻より遅い/早い場合強調表示";
			this.checkBoxEmphasizeLate.CheckedChanged += new System.EventHandler(this.checkBoxEmphasizeLate_CheckedChanged);
			// 
			// textBoxOutDefault
			// 
			this.textBoxOutDefault.Location = new System.Drawing.Point(184, 56);
			this.textBoxOutDefault.Name = "textBoxOutDefault";
			this.textBoxOutDefault.Size = new System.Drawing.Size(72, 19);
			this.textBoxOutDefault.TabIndex = 19;
			this.textBoxOutDefault.Text = "18:00";
			this.textBoxOutDefault.Leave += new System.EventHandler(this.textBoxOutDefault_Leave);
			// 
			// labelInDefault
			// 
			this.labelInDefault.Location = new System.Drawing.Point(8, 56);
			this.labelInDefault.Name = "labelInDefault";
			this.labelInDefault.Size = new System.Drawing.Size(32, 16);
			this.labelInDefault.TabIndex = 20;
			this.labelInDefault.Text = "出社:";
			// 
			// textBoxInDefault
			// 
			this.textBoxInDefault.Location = new System.Drawing.Point(48, 56);
			this.textBoxInDefault.Name = "textBoxInDefault";
			this.textBoxInDefault.Size = new System.Drawing.Size(72, 19);
			this.textBoxInDefault.TabIndex = 18;
			this.textBoxInDefault.Text = "9:00";
			this.textBoxInDefault.Leave += new System.EventHandler(this.textBoxInDefault_Leave);
			// 
			// labelOutDefault
			// 
			this.labelOutDefault.Location = new System.Drawing.Point(144, 56);
			this.labelOutDefault.Name = "labelOutDefault";
			this.labelOutDefault.Size = new System.Drawing.Size(32, 16);
			this.labelOutDefault.TabIndex = 21;
			this.labelOutDefault.Text = "退社:";
			// 
			// groupBoxAdmin
			// 
			this.groupBoxAdmin.Controls.Add(this.buttonRegister);
			this.groupBoxAdmin.Controls.Add(this.listViewAdmin);
			this.groupBoxAdmin.Controls.Add(this.textBoxAdminId);
			this.groupBoxAdmin.Controls.Add(this.labelRegistedId);
			this.groupBoxAdmin.Controls.Add(this.labelId);
			this.groupBoxAdmin.Location = new System.Drawing.Point(8, 72);
			this.groupBoxAdmin.Name = "groupBoxAdmin";
			this.groupBoxAdmin.Size = new System.Drawing.Size(288, 120);
			this.groupBoxAdmin.TabIndex = 22;
			this.groupBoxAdmin.TabStop = false;
			this.groupBoxAdmin.Text = "管理者設定";
			// 
			// listViewAdmin
			// 
			this.listViewAdmin.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnHeaderAdminId,
																							 this.columnHeaderAdminName});
			this.listViewAdmin.GridLines = true;
			this.listViewAdmin.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listViewAdmin.Location = new System.Drawing.Point(8, 56);
			this.listViewAdmin.MultiSelect = false;
			this.listViewAdmin.Name = "listViewAdmin";
			this.listViewAdmin.Size = new System.Drawing.Size(272, 56);
			this.listViewAdmin.TabIndex = 16;
			this.listViewAdmin.View = System.Windows.Forms.View.Details;
			this.listViewAdmin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewAdmin_KeyDown);
			this.listViewAdmin.DoubleClick += new System.EventHandler(this.listViewAdmin_DoubleClick);
			// 
			// columnHeaderAdminId
			// 
			this.columnHeaderAdminId.Text = "ID";
			this.columnHeaderAdminId.Width = 120;
			// 
			// columnHeaderAdminName
			// 
			this.columnHeaderAdminName.Text = "Name";
			this.columnHeaderAdminName.Width = 140;
			// 
			// groupBoxCommand
			// 
			this.groupBoxCommand.Controls.Add(this.buttonOpen);
			this.groupBoxCommand.Controls.Add(this.buttonClose);
			this.groupBoxCommand.Controls.Add(this.buttonExit);
			this.groupBoxCommand.Location = new System.Drawing.Point(8, 8);
			this.groupBoxCommand.Name = "groupBoxCommand";
			this.groupBoxCommand.Size = new System.Drawing.Size(288, 56);
			this.groupBoxCommand.TabIndex = 17;
			this.groupBoxCommand.TabStop = false;
			this.groupBoxCommand.Text = "コマンド";
			// 
			// buttonOpen
			// 
			this.buttonOpen.Location = new System.Drawing.Point(8, 24);
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.TabIndex = 1;
			this.buttonOpen.Text = "開始";
			this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Enabled = false;
			this.buttonClose.Location = new System.Drawing.Point(104, 24);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.TabIndex = 2;
			this.buttonClose.Text = "停止";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonExit
			// 
			this.buttonExit.Location = new System.Drawing.Point(192, 24);
			this.buttonExit.Name = "buttonExit";
			this.buttonExit.Size = new System.Drawing.Size(88, 23);
			this.buttonExit.TabIndex = 3;
			this.buttonExit.Text = "終了";
			this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
			// 
			// tabPageUser
			// 
			this.tabPageUser.Controls.Add(this.labelUsers);
			this.tabPageUser.Controls.Add(this.buttonRegisterUser);
			this.tabPageUser.Controls.Add(this.textBoxUserId);
			this.tabPageUser.Controls.Add(this.labelUserId);
			this.tabPageUser.Controls.Add(this.listViewUser);
			this.tabPageUser.Location = new System.Drawing.Point(4, 21);
			this.tabPageUser.Name = "tabPageUser";
			this.tabPageUser.Size = new System.Drawing.Size(296, 319);
			this.tabPageUser.TabIndex = 4;
			this.tabPageUser.Text = "管理(ユーザ)";
			// 
			// labelUsers
			// 
			this.labelUsers.Location = new System.Drawing.Point(8, 48);
			this.labelUsers.Name = "labelUsers";
			this.labelUsers.Size = new System.Drawing.Size(88, 16);
			this.labelUsers.TabIndex = 13;
			this.labelUsers.Text = "ユーザID";
			// 
			// buttonRegisterUser
			// 
			this.buttonRegisterUser.Enabled = false;
			this.buttonRegisterUser.Location = new System.Drawing.Point(216, 16);
			this.buttonRegisterUser.Name = "buttonRegisterUser";
			this.buttonRegisterUser.Size = new System.Drawing.Size(72, 23);
			this.buttonRegisterUser.TabIndex = 12;
			this.buttonRegisterUser.Text = "ユーザ登録";
			this.buttonRegisterUser.Click += new System.EventHandler(this.buttonRegisterUser_Click);
			// 
			// textBoxUserId
			// 
			this.textBoxUserId.Location = new System.Drawing.Point(88, 16);
			this.textBoxUserId.Name = "textBoxUserId";
			this.textBoxUserId.Size = new System.Drawing.Size(120, 19);
			this.textBoxUserId.TabIndex = 10;
			this.textBoxUserId.Text = "";
			// 
			// labelUserId
			// 
			this.labelUserId.Location = new System.Drawing.Point(8, 16);
			this.labelUserId.Name = "labelUserId";
			this.labelUserId.Size = new System.Drawing.Size(56, 16);
			this.labelUserId.TabIndex = 11;
			this.labelUserId.Text = "カードのID";
			// 
			// listViewUser
			// 
			this.listViewUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.columnHeaderUserId,
																						   this.columnHeaderUserName});
			this.listViewUser.Location = new System.Drawing.Point(8, 64);
			this.listViewUser.Name = "listViewUser";
			this.listViewUser.Size = new System.Drawing.Size(280, 248);
			this.listViewUser.TabIndex = 0;
			this.listViewUser.View = System.Windows.Forms.View.Details;
			this.listViewUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewUser_KeyDown);
			this.listViewUser.DoubleClick += new System.EventHandler(this.listViewUser_DoubleClick);
			// 
			// columnHeaderUserId
			// 
			this.columnHeaderUserId.Text = "ID";
			this.columnHeaderUserId.Width = 110;
			// 
			// columnHeaderUserName
			// 
			this.columnHeaderUserName.Text = "Name";
			this.columnHeaderUserName.Width = 147;
			// 
			// tabPageOption
			// 
			this.tabPageOption.Controls.Add(this.checkBoxMessage);
			this.tabPageOption.Controls.Add(this.textBoxMessage);
			this.tabPageOption.Location = new System.Drawing.Point(4, 21);
			this.tabPageOption.Name = "tabPageOption";
			this.tabPageOption.Size = new System.Drawing.Size(296, 319);
			this.tabPageOption.TabIndex = 2;
			this.tabPageOption.Text = "デバッグ";
			// 
			// checkBoxMessage
			// 
			this.checkBoxMessage.Checked = true;
			this.checkBoxMessage.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxMessage.Location = new System.Drawing.Point(8, 8);
			this.checkBoxMessage.Name = "checkBoxMessage";
			this.checkBoxMessage.Size = new System.Drawing.Size(136, 24);
			this.checkBoxMessage.TabIndex = 3;
			this.checkBoxMessage.Text = "メッセージを表示する";
			this.checkBoxMessage.CheckedChanged += new System.EventHandler(this.checkBoxMessage_CheckedChanged);
			// 
			// textBoxMessage
			// 
			this.textBoxMessage.Location = new System.Drawing.Point(8, 40);
			this.textBoxMessage.Multiline = true;
			this.textBoxMessage.Name = "textBoxMessage";
			this.textBoxMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxMessage.Size = new System.Drawing.Size(280, 272);
			this.textBoxMessage.TabIndex = 2;
			this.textBoxMessage.Text = "";
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 346);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(306, 22);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 14;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(306, 368);
			this.ControlBox = false;
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Felica Timecard";
			this.Closed += new System.EventHandler(this.MainForm_Closed);
			this.tabControl.ResumeLayout(false);
			this.tabPageTimeCard.ResumeLayout(false);
			this.tabPageAdmin.ResumeLayout(false);
			this.groupBoxTimeDefault.ResumeLayout(false);
			this.groupBoxAdmin.ResumeLayout(false);
			this.groupBoxCommand.ResumeLayout(false);
			this.tabPageUser.ResumeLayout(false);
			this.tabPageOption.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Stores the mode before the switch, so mode always matches the last requested state,
		/// including values the switch ignores.
		/// </summary>
		void ChangeComponentState(Modes m)
		{
			mode = m;
			switch(mode)
			{
				case Modes.None:
					buttonClose.Enabled = false;
					buttonOpen.Enabled = true;
					buttonExit.Enabled = true;
					break;
				case Modes.Init:
					buttonClose.Enabled = false;
					buttonOpen.Enabled = true;
					buttonExit.Enabled = true;
					break;
				case Modes.Open:
					buttonClose.Enabled = true;
					buttonOpen.Enabled = false;
					buttonExit.Enabled = true;
					break;
				case Modes.Read:
					buttonClose.Enabled = true;
					buttonOpen.Enabled = false;
					buttonExit.Enabled = true;
					break;
				default:
					break;
			}
		}

		#region [FormHandler]
		
		public bool MessageEnabled
		{
			get {return messageEnabled;}
		}

		/// <summary>
		/// The text goes through a field that the Invoke target reads under lock(this), so this may
		/// be called from any thread.
		/// </summary>
		public void SetStatusBar(string message)
		{
			statusMessage	 = message;
			statusBar.Invoke(new EventHandler(StatusBarMessageUpdate));
		}

		public void SetMessage(string message)
		{
			this.message = message;
			this.Invoke(new EventHandler(TextBoxMessageUpdate));	// デバッグのタブが未表示でもフォームのスレッドで更新する
		}

		/// <summary>
		/// Both ID boxes are refreshed through Invoke, so this works from the poll thread and from
		/// the form's thread.
		/// </summary>
		public void SetCurrentId(long id)
		{
			currentId = id;
			textBoxAdminId.Invoke(new EventHandler(TextBoxAdminIdUpdate));
			textBoxUserId.Invoke(new EventHandler(TextBoxUserIdUpdate));
		}

		public long GetCurrentId()
		{
			return currentId;
		}

		#endregion

		#region [FormHandleUpdater]
		private void StatusBarMessageUpdate(object sender, EventArgs e)
		{
			lock(this)
			{
				statusBar.Text = statusMessage;
			}
			statusBar.Update();
		}


		private void TextBoxMessageUpdate(object sender, EventArgs e)
		{
			lock(this)
			{
				// Each message is put in front of the existing text, so the newest line is on top.
				textBoxMessage.Text = message + "\r\n" + textBoxMessage.Text;
			}			
			textBoxMessage.Update();
		}

		private void TextBoxAdminIdUpdate(object sender, EventArgs e)
		{
			lock(this)
			{
				// Zero shows "No Card" here and in TextBoxUserIdUpdate; any other value is shown
				// as its decimal digits.
				if(currentId == 0)
				{
					textBoxAdminId.Text = "No Card";
				}
				else
				{
					textBoxAdminId.Text = currentId.ToString();
				}
			}			
			textBoxAdminId.Update();
		}

		private void TextBoxUserIdUpdate(object sender, EventArgs e)
		{
			lock(this)
			{
				if(currentId == 0)
				{
					textBoxUserId.Text = "No Card";
				}
				else
				{
					textBoxUserId.Text = currentId.ToString();
				}
			}			
			textBoxUserId.Update();
		}

		/// <summary>
		/// Tears down any open reader and thread before setting up the library again. A failed step
		/// returns with mode still None, so the next Open click runs the whole setup again. Init is
		/// set only when all three steps succeed.
		/// </summary>
		private void InitFelica()
		{
			ChangeComponentState(Modes.None);
			StopThread();
			felica.CloseReaderWriter();
			felica.DisposeLibrary();
			if(false == felica.InitLibrary()){return;}
			if(false == felica.GetLibraryVersion()){return;}
			if(false == felica.GetCopyrightInfo()){return;}
			ChangeComponentState(Modes.Init);
		}

		#endregion

		#region [action handler]
		private void buttonExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// After a Close click the mode is Init, so reopening skips library setup. A failed open or
		/// firmware check returns with the buttons unchanged.
		/// </summary>
		private void buttonOpen_Click(object sender, System.EventArgs e)
		{
			if(mode==Modes.None)InitFelica();
			if(false==felica.OpenReaderWriterAuto()){return;}
			if(false==felica.CheckFirmwareVersion()){return;}
			StartThread();
			ChangeComponentState(Modes.Read);
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			StopThread();
			felica.CloseReaderWriter();
			// Init rather than None, so the next Open keeps the loaded library.
			ChangeComponentState(Modes.Init);
		}

		/// <summary>
		/// Registers the last unknown card as an admin with empty fields. The duplicate check scans
		/// the list view's ID column, not adminHolder. A single row with an empty ID is treated as
		/// a placeholder and replaced rather than appended to. Int64.Parse cannot fail here because
		/// the text comes from a long.
		/// </summary>
		private void buttonRegisterAdmin_Click(object sender, System.EventArgs e)
		{
			string id = GetCurrentId().ToString();
			// admin list
			bool flag = false;
			foreach (ListViewItem lvi in listViewAdmin.Items)
			{
				if(lvi.SubItems[0].Text == id)
				{
					flag = true;
					break;
				}
			}
			if(flag)
			{
				Util.PrintMessage(true, "Error: IDは既に登録済みです．");
				return;
			}
			long lid = Int64.Parse(id);

			Util.PrintMessage(true, "IDを登録しました．");

			if(!adminHolder.ContainsKey(lid))
			{
				User tmp = new User(lid, "", "", "");
				adminHolder.Add(lid, tmp);
			}

			if(listViewAdmin.Items.Count == 1 && (listViewAdmin.Items[0].SubItems[0].Text == ""))
			{
				string[] items = {id, ""};
				listViewAdmin.Items[0] = new ListViewItem(items);
			}
			else
			{
				string[] items = {id, ""};
				listViewAdmin.Items.Add(new ListViewItem(items));
			}

			buttonRegister.Enabled = false;	
			buttonRegisterUser.Enabled = false;	
			return;
		}

		/// <summary>
		/// Opens UserForm on the stored User, or on a new one if the ID is missing. On OK the
		/// object is put back in adminHolder and its name copied to the second column.
		/// </summary>
		private void listViewAdmin_DoubleClick(object sender, EventArgs e)
		{
			if(listViewAdmin.SelectedItems.Count == 0)
			{
				return;
			}
			long id = Int64.Parse(listViewAdmin.SelectedItems[0].SubItems[0].Text);
			User user = null;
			if(adminHolder.ContainsKey(id))
			{
				user = (User)adminHolder[id];
			}
			else
			{
				user = new User(id, "", "", "");
			}
			UserForm userForm = new UserForm(this, user);
			DialogResult dr = userForm.ShowDialog();
			if(dr == DialogResult.OK)
			{
				if(adminHolder.ContainsKey(id))
				{
					adminHolder[id] = user;
				}
				else
				{
					adminHolder.Add(id, user);
				}
				listViewAdmin.SelectedItems[0].SubItems[1].Text = user.name.ToString();
			}
			userForm.Dispose();
		}

		/// <summary>
		/// Delete removes only the first selected row and its adminHolder entry; the file on disk
		/// changes at the next Dispose.
		/// </summary>
		private void listViewAdmin_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				if(listViewAdmin.SelectedIndices.Count == 0)
				{
					return;
				}
				// delete selected item
				int index = listViewAdmin.SelectedIndices[0];
				long id = Int64.Parse(listViewAdmin.Items[index].SubItems[0].Text);
				if(listViewAdmin.Items[index] != null)
				{
					if(adminHolder.Contains(id))
					{
						adminHolder.Remove(id);
					}
					listViewAdmin.Items.RemoveAt(index);
				}
			}
		}

		private void checkBoxMessage_CheckedChanged(object sender, EventArgs e)
		{
			messageEnabled = checkBoxMessage.Checked;
		}

		/// <summary>
		/// Same flow as admin registration against userHolder. Here both buttons are disabled even
		/// when the ID was already listed.
		/// </summary>
		private void buttonRegisterUser_Click(object sender, EventArgs e)
		{
			string id = GetCurrentId().ToString();
			// user list
			bool flag = false;
			foreach (ListViewItem lvi in listViewUser.Items)
			{
				if(lvi.SubItems[0].Text == id)
				{
					flag = true;
					break;
				}
			}
			if(flag)
			{
				Util.PrintMessage(true, "Error: IDは既に登録済みです．");
			}
			else
			{
				long lid = Int64.Parse(id);

				Util.PrintMessage(true, "IDを登録しました．");

				if(!userHolder.ContainsKey(lid))
				{
					User tmp = new User(lid, "", "", "");
					userHolder.Add(lid, tmp);
				}

				if(listViewUser.Items.Count == 1 && (listViewUser.Items[0].SubItems[0].Text == ""))
				{
					string[] items = {id, ""};
					listViewUser.Items[0] = new ListViewItem(items);
				}
				else
				{
					string[] items = {id, ""};
					listViewUser.Items.Add(new ListViewItem(items));
				}
			}
			buttonRegister.Enabled = false;	
			buttonRegisterUser.Enabled = false;	
		}

		/// <summary>
		/// Same edit flow as listViewAdmin_DoubleClick, applied to userHolder and the user list.
		/// </summary>
		private void listViewUser_DoubleClick(object sender, EventArgs e)
		{
			if(listViewUser.SelectedItems.Count == 0)
			{
				return;
			}
			long id = Int64.Parse(listViewUser.SelectedItems[0].SubItems[0].Text);
			User user = null;
			if(userHolder.ContainsKey(id))
			{
				user = (User)userHolder[id];
			}
			else
			{
				user = new User(id, "", "", "");
			}
			UserForm userForm = new UserForm(this, user);
			DialogResult dr = userForm.ShowDialog();
			if(dr == DialogResult.OK)
			{
				if(userHolder.ContainsKey(id))
				{
					userHolder[id] = user;
				}
				else
				{
					userHolder.Add(id, user);
				}
				listViewUser.SelectedItems[0].SubItems[1].Text = user.name.ToString();
			}
			userForm.Dispose();
		}

		/// <summary>
		/// Removes the first selected user row and its userHolder entry; the user's TimeCard stays
		/// in cardHolder, but SaveCard writes no file for it.
		/// </summary>
		private void listViewUser_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				if(listViewUser.SelectedIndices.Count == 0)
				{
					return;
				}
				// delete selected item
				int index = listViewUser.SelectedIndices[0];
				long id = Int64.Parse(listViewUser.Items[index].SubItems[0].Text);
				if(listViewUser.Items[index] != null)
				{
					if(userHolder.Contains(id))
					{
						userHolder.Remove(id);
					}
					listViewUser.Items.RemoveAt(index);
				}
			}
		}

		#endregion

		/// <summary>
		/// Only enables or disables the text boxes; the parsed default times are kept either way.
		/// </summary>
		private void checkBoxEmphasizeLate_CheckedChanged(object sender, EventArgs e)
		{
			emphasizeLateFlag = checkBoxEmphasizeLate.Checked;
			if(emphasizeLateFlag == false)
			{
				textBoxInDefault.Enabled = false;
				textBoxOutDefault.Enabled = false;
			}
			else
			{
				textBoxInDefault.Enabled = true;
				textBoxOutDefault.Enabled = true;
			}
		}

		private void dateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			UpdateListViewCard();
		}

		/// <summary>
		/// While adminFlag is false, any tab change is sent straight back to tab 0.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(adminFlag == false && tabControl.SelectedIndex != 0)				// ユーザタブが前面だったら
			{
				tabControl.SelectedIndex = 0;									// タイムカードタブを前面に
			}
		}

		/// <summary>
		/// Picks the user by display name. With equal names, the first match in the Hashtable's
		/// arbitrary order wins. Any exception here is discarded and the list stays as it was.
		/// </summary>
		private void comboBoxSelectUser_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				foreach(User user in userHolder.Values)
				{
					if(user.name == (string)comboBoxSelectUser.SelectedItem)
					{
						currentUser = user;
						break;
					}
				}
				UpdateListViewCard();
			}
			catch(Exception){}
		}

		/// <summary>
		/// DateTime.Parse of a time-only text such as "9:00" gives that time on the day of parsing;
		/// UpdateListViewCard compares whole DateTime values against these.
		/// </summary>
		DateTime defaultInTime;
		DateTime defaultOutTime;
		private void textBoxInDefault_Leave(object sender, EventArgs e)
		{
			// Parses again only when the text differs from the stored value in short-time form. On
			// bad input the old value stays, and SaveSettings writes that value, not the text.
			if(textBoxInDefault.Text != defaultInTime.ToShortTimeString())
			{
				try
				{
					defaultInTime = DateTime.Parse(textBoxInDefault.Text);
					Util.PrintMessage(true, "基準出社時間:{0}", defaultInTime.ToShortTimeString());
				}
				catch(Exception ex)
				{
					Util.PrintMessage(true, ex.Message);
				}
			}
		}

		private void textBoxOutDefault_Leave(object sender, EventArgs e)
		{
			if(textBoxOutDefault.Text != defaultOutTime.ToShortTimeString())
			{
				try
				{
					defaultOutTime = DateTime.Parse(textBoxOutDefault.Text);
					Util.PrintMessage(true, "基準退社時間:{0}", defaultOutTime.ToShortTimeString());
				}
				catch(Exception ex)
				{
					Util.PrintMessage(true, ex.Message);
				}
			}
		}

		private void MainForm_Closed(object sender, EventArgs e)
		{
			// Closing the window disposes the form, and with it the data files are saved.
			this.Dispose();
		}

		#region [ListViewAction]
		/// <summary>
		/// Id 0 grays every row. Any other id only turns the matching row black and leaves the rest
		/// untouched, so rows stay black until the next call with 0.
		/// </summary>
		private void SetListViewAdminColor(long id)
		{
			foreach(ListViewItem lvi in listViewAdmin.Items)
			{
				if(id == 0)
				{
					lvi.ForeColor = Color.Gray;
				}
				else if(lvi.SubItems[0].Text == id.ToString())
				{
					lvi.ForeColor = Color.Black;
				}
			}
		}

		private void SetListViewUserColor(long id)
		{
			foreach(ListViewItem lvi in listViewUser.Items)
			{
				if(id == 0)
				{
					lvi.ForeColor = Color.Gray;
				}
				else if(lvi.SubItems[0].Text == id.ToString())
				{
					lvi.ForeColor = Color.Black;
				}
			}
		}

		/// <summary>
		/// Appends every admin in gray without clearing the list first, so it suits a single call
		/// after loading. A lone row with an empty ID is replaced.
		/// </summary>
		private void UpdateListViewAdmin()
		{
			foreach(User user in adminHolder.Values)
			{
				if(listViewAdmin.Items.Count == 1 && (listViewAdmin.Items[0].SubItems[0].Text == ""))
				{
					string[] items = {user.id.ToString(), user.name.ToString()};
					listViewAdmin.Items[0] = new ListViewItem(items);
					listViewAdmin.Items[0].ForeColor = Color.Gray;
				}
				else
				{
					string[] items = {user.id.ToString(), user.name.ToString()};
					ListViewItem lvi = new ListViewItem(items);
					lvi.ForeColor = Color.Gray;
					listViewAdmin.Items.Add(lvi);
				}
			}
		}

		private void UpdateListViewUser()
		{
			foreach(User user in userHolder.Values)
			{
				if(listViewUser.Items.Count == 1 && (listViewUser.Items[0].SubItems[0].Text == ""))
				{
					string[] items = {user.id.ToString(), user.name.ToString()};
					listViewUser.Items[0] = new ListViewItem(items);
					listViewUser.Items[0].ForeColor = Color.Gray;
				}
				else
				{
					string[] items = {user.id.ToString(), user.name.ToString()};
					ListViewItem lvi = new ListViewItem(items);
					lvi.ForeColor = Color.Gray;
					listViewUser.Items.Add(lvi);
				}
			}
		}

		/// <summary>
		/// Draws cardCntMax rows counted from the picked date. With 12 and a base of the 10th, the
		/// rows run from the 5th to the 16th, and the 10th is shaded light blue. Each row's
		/// short-date text is the key used to look up the in and out times. When emphasis is on, a
		/// later in time or an earlier out time is wrapped in brackets and colored red.
		/// </summary>
		private void UpdateListViewCard()
		{
			DateTime baseDate = dateTimePicker.Value;
			DateTime sDate = baseDate.AddDays(-(cardCntMax/2 - 1));
			listViewTimeCard.Items.Clear();
			for(int i = 0; i < cardCntMax; i++)
			{
				DateTime d1 = sDate.AddDays(i);
				string sD1 = d1.ToShortDateString();
				string[] items = {sD1, "", ""};
				ListViewItem lvi = new ListViewItem(items);
				if(sD1 == baseDate.ToShortDateString())
				{
					lvi.BackColor = Color.LightBlue;
				}
				listViewTimeCard.Items.Add(lvi);
			}
			TimeCard tcard = null;
			if(currentUser != null && cardHolder.Contains(currentUser.id))
			{
				// current card exist
				tcard = (TimeCard)cardHolder[currentUser.id];
				foreach(ListViewItem lvi in listViewTimeCard.Items)
				{
					string sDate1 = tcard.GetInTime(lvi.SubItems[0].Text);
					string sDate2 = tcard.GetOutTime(lvi.SubItems[0].Text); 
					if(sDate1 != null)
					{
						lvi.SubItems[1].Text = sDate1;
					}
					if(sDate2 != null)
					{
						lvi.SubItems[2].Text = sDate2;
					}
					// emphasize late
					if(emphasizeLateFlag)
					{
						if(sDate1 != null && (DateTime.Parse(sDate1) > defaultInTime))
						{
							lvi.SubItems[1].ForeColor = Color.Red;	
							lvi.SubItems[1].Text = "[" + lvi.SubItems[1].Text + "]";
						}
						if(sDate2 != null && (DateTime.Parse(sDate2) < defaultOutTime))
						{
							lvi.SubItems[2].ForeColor = Color.Red;	
							lvi.SubItems[2].Text = "[" + lvi.SubItems[2].Text + "]";
						}
					}
				}
			}
			listViewTimeCard.Update();
		}

		/// <summary>
		/// Writes a header line starting with '#', then one tab-separated line of two bools and two
		/// short times, which LoadSettings reads back. Only IOException is caught.
		/// </summary>
		void SaveSettings()
		{
			StreamWriter sw = null;
			try
			{
				sw = new StreamWriter(settingFileName, false);
				sw.WriteLine("#Setting: MessageEnabled, EmphasizeLateEnabled, TimeInDefault, TimeOutDefault");
				sw.WriteLine(string.Format("{0}\t{1}\t{2}\t{3}", 
					messageEnabled, emphasizeLateFlag, 
					defaultInTime.ToShortTimeString(),defaultOutTime.ToShortTimeString()));
			}
			catch(IOException ex)
			{
				Util.PrintMessage(ex.ToString());
			}
			finally
			{
				if(sw != null)
				{
					sw.Close();
				}
				sw = null;
			}
		}

		/// <summary>
		/// Takes the first line that is not a comment and has at least four tab-separated fields.
		/// It fills the fields and text boxes, which the constructor then parses.
		/// </summary>
		void LoadSettings()
		{
			StreamReader sr = null;
			try
			{
				if(! File.Exists(settingFileName))
				{
					return;
				}
				sr = new StreamReader(settingFileName);
				string line;
				while(true)
				{
					line = sr.ReadLine();
					if(line == null)
					{
						break;
					}
					if(line.StartsWith("#"))
					{
						continue;
					}
					string[] items = line.Split("\t".ToCharArray());
					if(items.Length < 4)
					{
						continue;
					}
					messageEnabled = bool.Parse(items[0]);
					emphasizeLateFlag = bool.Parse(items[1]);
					textBoxInDefault.Text = items[2];
					textBoxOutDefault.Text = items[3];
					break;
				}
			}
			catch(IOException ex)
			{
				Util.PrintMessage(ex.ToString());
			}
			finally
			{
				if(sr != null)
				{
					sr.Close();
				}
				sr = null;
			}
		}

		/// <summary>
		/// Overwrites the file with one line per user, ID, name, image and url separated by tabs. A
		/// null value stops the loop.
		/// </summary>
		void SaveUser()
		{
			StreamWriter sw = new StreamWriter(userFileName, false);
			try
			{
				string tmp;
				foreach (User user in userHolder.Values)
				{
					if(user == null)
					{
						break;
					}
					tmp = string.Format("{0}\t{1}\t{2}\t{3}", user.id, user.name,user.imageFile, user.url);
					sw.WriteLine(tmp);
				}
			}
			catch(Exception ex)
			{
				Util.PrintMessage(ex.ToString());
			}
			sw.Close();
		}

		void SaveAdmin()
		{
			StreamWriter sw = new StreamWriter(adminFileName, false);
			try
			{
				string tmp;
				foreach (User admin in adminHolder.Values)
				{
					if(admin == null)
					{
						break;
					}
					tmp = string.Format("{0}\t{1}\t{2}\t{3}", admin.id, admin.name, admin.imageFile, admin.url);
					sw.WriteLine(tmp);
				}
			}
			catch(Exception ex)
			{
				Util.PrintMessage(ex.ToString());
			}
			sw.Close();
		}

		/// <summary>
		/// Writes one file per user, named by ID, with lines of date, in and out separated by tabs.
		/// Cards whose ID is not in userHolder are not written.
		/// </summary>
		void SaveCard()
		{
			if(Directory.Exists(cardDirectory) == false)
			{
				Directory.CreateDirectory(cardDirectory);
			}
			foreach(User user in userHolder.Values)
			{
				// save timecards
				string fileName = cardDirectory + "\\" + user.id.ToString() + ".txt";
				if(cardHolder.Contains(user.id))
				{
					TimeCard tcard = (TimeCard)cardHolder[user.id];
					StreamWriter sw = new StreamWriter(fileName, false);
					try
					{
						Hashtable htable = tcard.GetInOutTimeAll();
						foreach (InOutTime ioTime in htable.Values)
						{
							if(ioTime == null)
							{
								break;
							}
							string data = string.Format("{0}\t{1}\t{2}", ioTime.date, ioTime.inTime, ioTime.outTime);
							sw.WriteLine(data);
						}
					}
					catch(Exception ex)
					{
						Util.PrintMessage(ex.ToString());
					}
					sw.Close();
				}
			}
		}

		/// <summary>
		/// Lines with fewer than four fields are skipped. A bad number or a duplicate ID throws,
		/// which ends the loop, keeps the users read so far and skips filling the list view.
		/// </summary>
		void LoadUser()
		{
			if(File.Exists(userFileName) == false)
			{
				return;
			}
			StreamReader sr = new StreamReader(userFileName);
			try
			{
				string line;
				while(true)
				{
					line = sr.ReadLine();
					if(line == null)
					{
						break;
					}
					string[] items = line.Split("\t".ToCharArray());
					if(items.Length < 4)
					{
						continue;
					}
					long id = Int64.Parse(items[0]);
					string name = items[1];
					string image = items[2];
					string url = items[3];
					User user = new User(id, name, image, url);
					userHolder.Add(id, user);
				}
				UpdateListViewUser();
			}
			catch(Exception ex)
			{
				Util.PrintMessage(ex.ToString());
			}
			sr.Close();
		}

		void LoadAdmin()
		{
			if(File.Exists(adminFileName) == false)
			{
				return;
			}
			StreamReader sr = new StreamReader(adminFileName);
			try
			{
				string line;
				while(true)
				{
					line = sr.ReadLine();
					if(line == null)
					{
						break;
					}
					string[] items = line.Split("\t".ToCharArray());
					if(items.Length < 4)
					{
						continue;
					}
					long id = Int64.Parse(items[0]);
					string name = items[1];
					string image = items[2];
					string url = items[3];
					adminHolder.Add(id, new User(id, name, image, url));
				}
				UpdateListViewAdmin();
			}
			catch(Exception ex)
			{
				Util.PrintMessage(ex.ToString());
			}
			sr.Close();
		}

		/// <summary>
		/// Reads each user's card file line by line. When a read throws, that user's TimeCard is
		/// not added. The list is redrawn at the end only when the card folder exists.
		/// </summary>
		void LoadCard()
		{
			if(Directory.Exists(cardDirectory) == false)
			{
				return;
			}
			foreach(User user in userHolder.Values)
			{
				// load timecards
				string fileName = cardDirectory + "\\" + user.id.ToString() + ".txt";
				if(File.Exists(fileName) == true)
				{
					TimeCard tcard = new TimeCard(user);
					StreamReader sr = new StreamReader(fileName);
					try
					{
						string line;
						while(true)
						{
							line = sr.ReadLine();
							if(line == null)
							{
								break;
							}
							string[] items = line.Split("\t".ToCharArray());
							if(items.Length < 3)
							{
								continue;
							}
							string date = items[0];
							string in1 = items[1];
							string out1 = items[2];
							tcard.SetInTime(date, in1);
							tcard.SetOutTime(date, out1);
						}
						cardHolder.Add(user.id, tcard);
					}
					catch(Exception ex)
					{
						Util.PrintMessage(ex.ToString());
					}
					sr.Close();
				}
			}
			UpdateListViewCard();
		}

		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop until the form closes.
			Application.Run(new MainForm());
		}
	}
}
