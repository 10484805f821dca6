using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DatabaseObjectSearcher;
using DatabaseObjectSearcherUI.Controls;
using Microsoft.SqlServer.Management.Smo;

namespace DatabaseObjectSearcherUI
{
	[Guid("4c410c93-d66b-495a-9de2-99d5bde4a3b9")]
	public class SearchToolWindow : UserControl
	{
		private System.ComponentModel.IContainer components;
		private TextBox searchText;
		private ImageListBox resultList;
		private ImageList iconList;

		private DatabaseObjectSearcher.DatabaseObjectSearcher searcher;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchToolWindow));
			this.searchText = new System.Windows.Forms.TextBox();
			this.iconList = new System.Windows.Forms.ImageList(this.components);
			this.resultList = new DatabaseObjectSearcherUI.Controls.ImageListBox();
			this.SuspendLayout();
			// searchText
			this.searchText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.searchText.Location = new System.Drawing.Point(11, 7);
			this.searchText.Name = "searchText";
			this.searchText.Size = new System.Drawing.Size(249, 20);
			this.searchText.TabIndex = 0;
			this.searchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.searchText_KeyDown);
			// iconList
			this.iconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iconList.ImageStream")));
			this.iconList.TransparentColor = System.Drawing.Color.Transparent;
			this.iconList.Images.SetKeyName(0, "database.png");
			this.iconList.Images.SetKeyName(1, "storedprocedure.png");
			this.iconList.Images.SetKeyName(2, "TableHS.png");
			this.iconList.Images.SetKeyName(3, "view.png");
			// resultList
			this.resultList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)  
            | System.Windows.Forms.AnchorStyles.Left)  
            | System.Windows.Forms.AnchorStyles.Right)));
			this.resultList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.resultList.FormattingEnabled = true;
			this.resultList.ImageList = this.iconList;
			this.resultList.ItemHeight = 16;
			this.resultList.Location = new System.Drawing.Point(11, 34);
			this.resultList.Name = "resultList";
			this.resultList.Size = new System.Drawing.Size(249, 84);
			this.resultList.TabIndex = 1;
			this.resultList.DoubleClick += new System.EventHandler(this.resultList_DoubleClick);
			this.resultList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.resultList_KeyDown);
			// SearchToolWindow
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.resultList);
			this.Controls.Add(this.searchText);
			this.Name = "SearchToolWindow";
			this.Size = new System.Drawing.Size(272, 140);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public SearchToolWindow()
		{
			this.InitializeComponent();

			this.GotFocus += new EventHandler(SearchToolWindow_GotFocus);
			this.searchText.GotFocus += new EventHandler(SearchToolWindow_GotFocus);
			this.searchText.TextChanged += new EventHandler(searchText_TextChanged);
		}

		void searchText_TextChanged(object sender, EventArgs e)
		{
			resultList.Items.Clear();
		
			if (searchText.Text.Length > 1)
			{
				if (searcher != null)
				{
					List<DatabaseSearchResult> results = searcher.FindMatchingObjects(searchText.Text);

					foreach (var result in results)
					{
						if (result.Result is Microsoft.SqlServer.Management.Smo.StoredProcedure)
						{
							var sp = result.Result as StoredProcedure;
							var item = new ImageListItem(sp.Name + " - procedure - " + sp.Parent.Name, 1, false);
							item.Tag = result;
							resultList.Items.Add(item);
						}
						else if (result.Result is Microsoft.SqlServer.Management.Smo.Table)
						{
							var table = result.Result as Table;
							var item = new ImageListItem(table.Name + " - table - " + table.Parent.Name, 2, false);
							item.Tag = result;
							resultList.Items.Add(item);
						}
						else if (result.Result is Microsoft.SqlServer.Management.Smo.View)
						{
							var view = result.Result as Microsoft.SqlServer.Management.Smo.View;
							var item = new ImageListItem(view.Name + " - view - " + view.Parent.Name, 3, false);
							item.Tag = result;
							resultList.Items.Add(item);
						}
						else if (result.Result is Microsoft.SqlServer.Management.Smo.Database)
						{
							var database = result.Result as Database;
							var item = new ImageListItem(database.Name + " - database", 0, false);
							item.Tag = result;
							resultList.Items.Add(item);
						}

					}
				}
			}
			
		}

		void SearchToolWindow_GotFocus(object sender, EventArgs e)
		{
			searcher = SearcherController.Current.GetSearcher();
		}

		private void resultList_DoubleClick(object sender, EventArgs e)
		{
			SelectCurrentItemInObjectExplorer();
		}

		private void searchText_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Enter)
			{
				if (resultList.Items != null && resultList.Items.Count > 0)
				{
					resultList.SelectedIndex = 0;
					resultList.Focus();
				}
			}
		}

		private void resultList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				SelectCurrentItemInObjectExplorer();
			}
		}

		private void SelectCurrentItemInObjectExplorer()
		{
			if (resultList.SelectedItem != null)
			{
				ImageListItem currentItem = resultList.SelectedItem as ImageListItem;

				if (currentItem != null)
				{
					var result = currentItem.Tag as DatabaseSearchResult;
					if (result != null)
					{
						SearcherController.Current.SelectSMOObject(result.Result, result.Connection);
					}
					
				}

			}
		}
	}
}
