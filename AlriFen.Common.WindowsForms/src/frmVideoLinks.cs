using System;
using System.Drawing;
using System.Windows.Forms;
namespace AlriFen.Common.WindowsForms
{
	public class frmVideoLinks : Form
	{
		#region Constructors
		public frmVideoLinks()
		{
			InitializeComponent();
			Canceled = false;
			Localization.Utility.ArrangeAllResources(this);
			FormClosing += frmVideoLinks_FormClosing;
		}
		#endregion
		#region Method Overrides
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// No item starts selected, so Enter does nothing until the user picks a link.
			lstLinks.SelectedIndex = -1;
		}
		#endregion
		#region Event Handlers
		private void frmVideoLinks_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing by the window's close box without a choice counts as a cancel. Enter or a
			// double-click on a selected item sets selectionMade first.
			if(e.CloseReason == CloseReason.UserClosing && !selectionMade)
			{
				Canceled = true;
			}
		}
		private void dbclick(object sender, EventArgs e) 
		{
			Form_OnKeyDown(sender,new KeyEventArgs(Keys.Enter));
		}
		#endregion
		#region Properties
		public bool Canceled { get; set; }
		private bool selectionMade;
		#endregion
		private void Form_OnKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{	
				lstLinks.SelectedIndex = -1;
				Canceled = true;
				Close();
			}
			if(e.KeyCode == Keys.Enter)
			{
				if(lstLinks.SelectedItem != null) { selectionMade = true; Close(); }
			}
		}
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Designer generated code
		private void InitializeComponent()
		{
			this.lstLinks = new ListBox();
			this.SuspendLayout();
			// 
			// lstLinks
			// 
			this.lstLinks.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right;
			this.lstLinks.FormattingEnabled = true;
			this.lstLinks.Location = new Point(0, 0);
			this.lstLinks.Name = "lstLinks";
			this.lstLinks.Size = new Size(209, 121);
			this.lstLinks.TabIndex = 0;
			this.lstLinks.DoubleClick += this.dbclick;
			// 
			// frmVideoLinks
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(210, 124);
			this.Controls.Add(this.lstLinks);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.Name = "frmVideoLinks";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Tag = "184";
			this.Text = "Videos In This Link";
			this.KeyDown += this.Form_OnKeyDown;
			this.ResumeLayout(false);
		}
		private System.ComponentModel.IContainer components;
		public ListBox lstLinks;
		#endregion
	}
}
