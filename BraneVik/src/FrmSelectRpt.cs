/*
 * A fixed-size dialog lists report rows from the RptDesc table under one root node and records
 * which node the user picks. On Load it borrows the shared connection from frmMain, appends
 * mSumItemName to the title, creates the root tagged "0" and fills it through GenRptTrees. Each
 * selection copies the node's Tag and Text into mCurrentItemId and mCurrentItemName. OK sets
 * DialogResult.OK, so after the dialog closes a caller can read mCurrentItemId.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using BraneVik;
namespace BraneVik
{
	/// <summary>
	/// frmSelectRpt 
	/// </summary>
	public class frmSelectRpt : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox imgSplitter;
		private System.Windows.Forms.TreeView tvTreeView;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList tvImageList;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		public string mSumParentId = "";
		public string mSumItemId = "";
		public string mSumItemName = "";
		public string mCurrentItemId = "";
		private string mCurrentItemName = "";
		private System.Data.SqlClient.SqlConnection Cn;
		public frmSelectRpt()
		{
			InitializeComponent();
			//
			// Required for Win Form Designer support
			//
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmSelectRpt));
			this.imgSplitter = new System.Windows.Forms.PictureBox();
			this.tvTreeView = new System.Windows.Forms.TreeView();
			this.tvImageList = new System.Windows.Forms.ImageList(this.components);
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// imgSplitter
			// 
			this.imgSplitter.Cursor = System.Windows.Forms.Cursors.SizeWE;
			this.imgSplitter.Location = new System.Drawing.Point(200, 24);
			this.imgSplitter.Name = "imgSplitter";
			this.imgSplitter.Size = new System.Drawing.Size(8, 200);
			this.imgSplitter.TabIndex = 0;
			this.imgSplitter.TabStop = false;
			// 
			// tvTreeView
			// 
			this.tvTreeView.HideSelection = false;
			this.tvTreeView.ImageList = this.tvImageList;
			this.tvTreeView.Location = new System.Drawing.Point(0, 0);
			this.tvTreeView.Name = "tvTreeView";
			this.tvTreeView.Size = new System.Drawing.Size(328, 256);
			this.tvTreeView.TabIndex = 2;
			this.tvTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTreeView_AfterSelect);
			// 
			// tvImageList
			// 
			this.tvImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.tvImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tvImageList.ImageStream")));
			this.tvImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(48, 280);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "确定(&O)";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(176, 280);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "取消(&C)";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmSelectRpt
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(328, 317);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.tvTreeView);
			this.Controls.Add(this.imgSplitter);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelectRpt";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "附加报表";
			this.Load += new System.EventHandler(this.frmSelectRpt_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			System.Windows.Forms.Application.Run(new frmSelectRpt());
		}

		private void frmSelectRpt_Load(object sender, System.EventArgs e)
		{
			// GenRptTrees runs a reader on this connection without opening it, so frmMain.Cn has
			// to be open before the form loads.
			Cn = frmMain.Cn;
			this.Text = this.Text + "：　" + mSumItemName;
			TreeNode tn;
			tn = tvTreeView.Nodes.Add("报表");
			tn.Tag = "0";
			tn.ImageIndex = 5;
			tn.SelectedImageIndex = 5;  
			GenRptTrees(tn);
			tn.Expand();
		}
		private void GenRptTrees(TreeNode ParentNode)
		{
			TreeNode tn;
			string sMx, sTitle;
			SqlCommand cmd;
			cmd = Cn.CreateCommand();
            // Rows are added in DisplayOrder, and one fixed RptId is left out of the list.
            cmd.CommandText = "select RptId,RptName,RptType from RptDesc where rptid<>'1000000000000000'   order by DisplayOrder";
			// The reader must be closed before any other command runs on the same connection,
			// which happens at the end of the loop.
			SqlDataReader dr = cmd.ExecuteReader();
			while (dr.Read())
			{
				sTitle = dr["RptName"].ToString();
				sMx = dr["RptId"].ToString();
				tn = ParentNode.Nodes.Add(sTitle);
				tn.Tag = sMx;
				tn.ImageIndex = 7;
				tn.SelectedImageIndex = 7;
			}
			dr.Close();
			return;
		}

		private void tvTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Picking the root node gives "0", so a caller cannot tell it apart from a report only
			// by whether an id was set.
			mCurrentItemId = e.Node.Tag.ToString();
			mCurrentItemName = e.Node.Text;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult before Close makes ShowDialog return OK; the cancel button
			// returns Cancel through its own DialogResult.
			DialogResult=DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}		
	}
}
