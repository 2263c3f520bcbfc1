/*
 * Modal dialog that shows a User's fields in text boxes and, when OK is pressed, writes the edited
 * name, image path and URL back into that same User object. The id is shown read-only and is never
 * written back. The browse button opens a file picker starting in the owning MainForm's image
 * directory, and Cancel leaves the User unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FelicaSample
{
	/// <summary>
	/// ユーザ情報を編集するダイアログです。
	/// </summary>
	public class UserForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelId;
		private System.Windows.Forms.TextBox textBoxId;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label labelImageFile;
		private System.Windows.Forms.TextBox textBoxImageFile;
		private System.Windows.Forms.Button buttonImageFile;
		private System.Windows.Forms.Label labelUrl;
		private System.Windows.Forms.TextBox textBoxUrl;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private MainForm form;
		private User user;

		public UserForm(MainForm form, User user)
		{
			InitializeComponent();
			this.form = form;
			this.user = user;
			textBoxId.Text = user.id.ToString();
			textBoxName.Text = user.name;
			textBoxImageFile.Text = user.imageFile;
			textBoxUrl.Text = user.url;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.labelId = new System.Windows.Forms.Label();
			this.textBoxId = new System.Windows.Forms.TextBox();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelImageFile = new System.Windows.Forms.Label();
			this.textBoxImageFile = new System.Windows.Forms.TextBox();
			this.buttonImageFile = new System.Windows.Forms.Button();
			this.labelUrl = new System.Windows.Forms.Label();
			this.textBoxUrl = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// labelId
			// 
			this.labelId.Location = new System.Drawing.Point(8, 12);
			this.labelId.Name = "labelId";
			this.labelId.Size = new System.Drawing.Size(64, 16);
			this.labelId.TabIndex = 0;
			this.labelId.Text = "ID:";
			// 
			// textBoxId
			// 
			this.textBoxId.Location = new System.Drawing.Point(80, 8);
			this.textBoxId.Name = "textBoxId";
			this.textBoxId.ReadOnly = true;
			this.textBoxId.Size = new System.Drawing.Size(208, 19);
			this.textBoxId.TabIndex = 1;
			this.textBoxId.Text = "";
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 40);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(64, 16);
			this.labelName.TabIndex = 2;
			this.labelName.Text = "名前:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(80, 36);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(208, 19);
			this.textBoxName.TabIndex = 3;
			this.textBoxName.Text = "";
			// 
			// labelImageFile
			// 
			this.labelImageFile.Location = new System.Drawing.Point(8, 68);
			this.labelImageFile.Name = "labelImageFile";
			this.labelImageFile.Size = new System.Drawing.Size(64, 16);
			this.labelImageFile.TabIndex = 4;
			this.labelImageFile.Text = "画像:";
			// 
			// textBoxImageFile
			// 
			this.textBoxImageFile.Location = new System.Drawing.Point(80, 64);
			this.textBoxImageFile.Name = "textBoxImageFile";
			this.textBoxImageFile.Size = new System.Drawing.Size(152, 19);
			this.textBoxImageFile.TabIndex = 5;
			this.textBoxImageFile.Text = "";
			// 
			// buttonImageFile
			// 
			this.buttonImageFile.Location = new System.Drawing.Point(240, 62);
			this.buttonImageFile.Name = "buttonImageFile";
			this.buttonImageFile.Size = new System.Drawing.Size(48, 23);
			this.buttonImageFile.TabIndex = 6;
			this.buttonImageFile.Text = "参照";
			this.buttonImageFile.Click += new System.EventHandler(this.buttonImageFile_Click);
			// 
			// labelUrl
			// 
			this.labelUrl.Location = new System.Drawing.Point(8, 96);
			this.labelUrl.Name = "labelUrl";
			this.labelUrl.Size = new System.Drawing.Size(64, 16);
			this.labelUrl.TabIndex = 7;
			this.labelUrl.Text = "URL:";
			// 
			// textBoxUrl
			// 
			this.textBoxUrl.Location = new System.Drawing.Point(80, 92);
			this.textBoxUrl.Name = "textBoxUrl";
			this.textBoxUrl.Size = new System.Drawing.Size(208, 19);
			this.textBoxUrl.TabIndex = 8;
			this.textBoxUrl.Text = "";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(128, 124);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 9;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(213, 124);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 10;
			this.buttonCancel.Text = "キャンセル";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "画像ファイル|*.jpg;*.jpeg;*.png;*.gif;*.bmp|すべてのファイル|*.*";
			// 
			// UserForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(296, 155);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxUrl);
			this.Controls.Add(this.labelUrl);
			this.Controls.Add(this.buttonImageFile);
			this.Controls.Add(this.textBoxImageFile);
			this.Controls.Add(this.labelImageFile);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxId);
			this.Controls.Add(this.labelId);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ユーザ情報";
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonImageFile_Click(object sender, System.EventArgs e)
		{
			// form must be non-null here, since the constructor does not check it.
			openFileDialog.InitialDirectory = form.imageDirectory;
			if(openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				textBoxImageFile.Text = openFileDialog.FileName;
			}
		}

		/// <summary>
		/// Because buttonOK has DialogResult.OK and is the AcceptButton, both a click and Enter run
		/// this and then close the dialog with OK, so callers read changes from the User they
		/// passed.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			user.name = textBoxName.Text;
			user.imageFile = textBoxImageFile.Text;
			user.url = textBoxUrl.Text;
		}
	}
}
