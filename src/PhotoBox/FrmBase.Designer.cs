namespace Lorririx.PhotoBox
{
    partial class FrmBase
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPassWord = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCloseAlbum = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCategory = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddCategory = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRenameCategory = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDelCategory = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportCategory = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPhoto = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRenamePhoto = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMovePhoto = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDelPhoto = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportPhoto = new System.Windows.Forms.ToolStripMenuItem();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.tvCategory = new System.Windows.Forms.TreeView();
            this.splitPhoto = new System.Windows.Forms.SplitContainer();
            this.lvPhotos = new System.Windows.Forms.ListView();
            this.colId = new System.Windows.Forms.ColumnHeader();
            this.colTitle = new System.Windows.Forms.ColumnHeader();
            this.colDate = new System.Windows.Forms.ColumnHeader();
            this.colCategory = new System.Windows.Forms.ColumnHeader();
            this.imgThumbs = new System.Windows.Forms.ImageList(this.components);
            this.picPhoto = new System.Windows.Forms.PictureBox();
            this.menuStrip.SuspendLayout();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.splitPhoto.Panel1.SuspendLayout();
            this.splitPhoto.Panel2.SuspendLayout();
            this.splitPhoto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuCategory,
            this.mnuPhoto});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(784, 25);
            this.menuStrip.TabIndex = 0;
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNew,
            this.mnuOpen,
            this.mnuPassWord,
            this.mnuCloseAlbum,
            this.mnuExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Text = "文件(&F)";
            // 
            // mnuNew
            // 
            this.mnuNew.Name = "mnuNew";
            this.mnuNew.Text = "新建相册(&N)";
            this.mnuNew.Click += new System.EventHandler(this.mnuNew_Click);
            // 
            // mnuOpen
            // 
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Text = "打开相册(&O)";
            this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            // 
            // mnuPassWord
            // 
            this.mnuPassWord.Name = "mnuPassWord";
            this.mnuPassWord.Text = "修改密码(&P)";
            this.mnuPassWord.Click += new System.EventHandler(this.mnuPassWord_Click);
            // 
            // mnuCloseAlbum
            // 
            this.mnuCloseAlbum.Name = "mnuCloseAlbum";
            this.mnuCloseAlbum.Text = "关闭相册(&C)";
            this.mnuCloseAlbum.Click += new System.EventHandler(this.mnuCloseAlbum_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Text = "退出(&X)";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuCategory
            // 
            this.mnuCategory.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddCategory,
            this.mnuRenameCategory,
            this.mnuDelCategory,
            this.mnuExportCategory});
            this.mnuCategory.Name = "mnuCategory";
            this.mnuCategory.Text = "类别(&C)";
            // 
            // mnuAddCategory
            // 
            this.mnuAddCategory.Name = "mnuAddCategory";
            this.mnuAddCategory.Text = "添加类别";
            this.mnuAddCategory.Click += new System.EventHandler(this.mnuAddCategory_Click);
            // 
            // mnuRenameCategory
            // 
            this.mnuRenameCategory.Name = "mnuRenameCategory";
            this.mnuRenameCategory.Text = "重命名类别";
            this.mnuRenameCategory.Click += new System.EventHandler(this.mnuRenameCategory_Click);
            // 
            // mnuDelCategory
            // 
            this.mnuDelCategory.Name = "mnuDelCategory";
            this.mnuDelCategory.Text = "删除类别";
            this.mnuDelCategory.Click += new System.EventHandler(this.mnuDelCategory_Click);
            // 
            // mnuExportCategory
            // 
            this.mnuExportCategory.Name = "mnuExportCategory";
            this.mnuExportCategory.Text = "导出类别";
            this.mnuExportCategory.Click += new System.EventHandler(this.mnuExportCategory_Click);
            // 
            // mnuPhoto
            // 
            this.mnuPhoto.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuImport,
            this.mnuRenamePhoto,
            this.mnuMovePhoto,
            this.mnuDelPhoto,
            this.mnuExportPhoto});
            this.mnuPhoto.Name = "mnuPhoto";
            this.mnuPhoto.Text = "照片(&P)";
            // 
            // mnuImport
            // 
            this.mnuImport.Name = "mnuImport";
            this.mnuImport.Text = "导入照片";
            this.mnuImport.Click += new System.EventHandler(this.mnuImport_Click);
            // 
            // mnuRenamePhoto
            // 
            this.mnuRenamePhoto.Name = "mnuRenamePhoto";
            this.mnuRenamePhoto.Text = "重命名照片";
            this.mnuRenamePhoto.Click += new System.EventHandler(this.mnuRenamePhoto_Click);
            // 
            // mnuMovePhoto
            // 
            this.mnuMovePhoto.Name = "mnuMovePhoto";
            this.mnuMovePhoto.Text = "移动照片";
            this.mnuMovePhoto.Click += new System.EventHandler(this.mnuMovePhoto_Click);
            // 
            // mnuDelPhoto
            // 
            this.mnuDelPhoto.Name = "mnuDelPhoto";
            this.mnuDelPhoto.Text = "删除照片";
            this.mnuDelPhoto.Click += new System.EventHandler(this.mnuDelPhoto_Click);
            // 
            // mnuExportPhoto
            // 
            this.mnuExportPhoto.Name = "mnuExportPhoto";
            this.mnuExportPhoto.Text = "导出照片";
            this.mnuExportPhoto.Click += new System.EventHandler(this.mnuExportPhoto_Click);
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Location = new System.Drawing.Point(0, 25);
            this.splitMain.Name = "splitMain";
            // 
            // splitMain.Panel1
            // 
            this.splitMain.Panel1.Controls.Add(this.tvCategory);
            // 
            // splitMain.Panel2
            // 
            this.splitMain.Panel2.Controls.Add(this.splitPhoto);
            this.splitMain.Size = new System.Drawing.Size(784, 536);
            this.splitMain.SplitterDistance = 200;
            this.splitMain.TabIndex = 1;
            // 
            // tvCategory
            // 
            this.tvCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvCategory.HideSelection = false;
            this.tvCategory.Name = "tvCategory";
            this.tvCategory.TabIndex = 0;
            this.tvCategory.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvCategory_AfterSelect);
            // 
            // splitPhoto
            // 
            this.splitPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitPhoto.Name = "splitPhoto";
            this.splitPhoto.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitPhoto.Panel1
            // 
            this.splitPhoto.Panel1.Controls.Add(this.lvPhotos);
            // 
            // splitPhoto.Panel2
            // 
            this.splitPhoto.Panel2.Controls.Add(this.picPhoto);
            this.splitPhoto.Size = new System.Drawing.Size(580, 536);
            this.splitPhoto.SplitterDistance = 260;
            this.splitPhoto.TabIndex = 0;
            // 
            // lvPhotos
            // 
            this.lvPhotos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colId,
            this.colTitle,
            this.colDate,
            this.colCategory});
            this.lvPhotos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPhotos.FullRowSelect = true;
            this.lvPhotos.HideSelection = false;
            this.lvPhotos.LargeImageList = this.imgThumbs;
            this.lvPhotos.Name = "lvPhotos";
            this.lvPhotos.TabIndex = 0;
            this.lvPhotos.UseCompatibleStateImageBehavior = false;
            this.lvPhotos.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPhotos_ColumnClick);
            this.lvPhotos.SelectedIndexChanged += new System.EventHandler(this.lvPhotos_SelectedIndexChanged);
            // 
            // colId
            // 
            this.colId.Text = "Id";
            // 
            // colTitle
            // 
            this.colTitle.Text = "Title";
            this.colTitle.Width = 160;
            // 
            // colDate
            // 
            this.colDate.Text = "Date";
            this.colDate.Width = 160;
            // 
            // colCategory
            // 
            this.colCategory.Text = "Category";
            // 
            // imgThumbs
            // 
            this.imgThumbs.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgThumbs.ImageSize = new System.Drawing.Size(96, 96);
            // 
            // picPhoto
            // 
            this.picPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPhoto.Name = "picPhoto";
            this.picPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPhoto.TabIndex = 0;
            this.picPhoto.TabStop = false;
            // 
            // FrmBase
            // 
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "FrmBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "相册";
            this.Load += new System.EventHandler(this.FrmBase_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            this.splitMain.ResumeLayout(false);
            this.splitPhoto.Panel1.ResumeLayout(false);
            this.splitPhoto.Panel2.ResumeLayout(false);
            this.splitPhoto.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuNew;
        private System.Windows.Forms.ToolStripMenuItem mnuOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuPassWord;
        private System.Windows.Forms.ToolStripMenuItem mnuCloseAlbum;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuCategory;
        private System.Windows.Forms.ToolStripMenuItem mnuAddCategory;
        private System.Windows.Forms.ToolStripMenuItem mnuRenameCategory;
        private System.Windows.Forms.ToolStripMenuItem mnuDelCategory;
        private System.Windows.Forms.ToolStripMenuItem mnuExportCategory;
        private System.Windows.Forms.ToolStripMenuItem mnuPhoto;
        private System.Windows.Forms.ToolStripMenuItem mnuImport;
        private System.Windows.Forms.ToolStripMenuItem mnuRenamePhoto;
        private System.Windows.Forms.ToolStripMenuItem mnuMovePhoto;
        private System.Windows.Forms.ToolStripMenuItem mnuDelPhoto;
        private System.Windows.Forms.ToolStripMenuItem mnuExportPhoto;
        private System.Windows.Forms.SplitContainer splitMain;
        private System.Windows.Forms.TreeView tvCategory;
        private System.Windows.Forms.SplitContainer splitPhoto;
        private System.Windows.Forms.ListView lvPhotos;
        private System.Windows.Forms.ColumnHeader colId;
        private System.Windows.Forms.ColumnHeader colTitle;
        private System.Windows.Forms.ColumnHeader colDate;
        private System.Windows.Forms.ColumnHeader colCategory;
        private System.Windows.Forms.ImageList imgThumbs;
        private System.Windows.Forms.PictureBox picPhoto;
    }
}
